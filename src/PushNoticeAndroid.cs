/*
 * Android implementation of local notifications that forwards scheduling and cancelling to
 * AndroidNotificationManager, with the delay given in seconds. Awake also subscribes to Google
 * Cloud Messaging registration and message events, whose handlers do nothing.
 */
using UnityEngine;

public class PushNoticeAndroid : PushNoticeBase
{
    public override void CancelLocal(int _id)
    {
        // The notification ID must be the one used when the notification was scheduled.
        SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(_id, true);
    }

    public override void CancelAll()
    {
        SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
    }

    public override void SetPushNotice(string _title, string _msg, int _seconds)
    {
        SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(_title, _msg, _seconds);
    }

    void Awake()
    {
        GoogleCloudMessageService.ActionCMDRegistrationResult += HandleActionCMDRegistrationResult;


        GoogleCloudMessageService.ActionCouldMessageLoaded += OnMessageLoaded;
    }

    void HandleActionCMDRegistrationResult(GP_GCM_RegistrationResult res)
    {

    }

    void OnNotificationIdLoaded(int notificationid)
    {
    }

    void OnMessageLoaded(string msg)
    {
       
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
