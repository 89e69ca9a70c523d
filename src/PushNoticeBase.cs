/*
 * No-op base for local notification backends; subclasses override scheduling and cancelling.
 */
using UnityEngine;

public class PushNoticeBase : MonoBehaviour
{
    public virtual void CancelLocal(int _id)
    {

    }

    public virtual void CancelAll()
    {

    }

    public virtual void SetPushNotice( string _title, string _msg, int _seconds)
    {

    }
}
