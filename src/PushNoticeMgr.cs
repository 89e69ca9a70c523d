/*
 * Lazily created singleton that survives scene loads. It forwards notification scheduling and
 * clearing to a backend component that it attaches to itself.
 */
using UnityEngine;

public class PushNoticeMgr : MonoBehaviour
{
    private static PushNoticeMgr m_instance;
    private PushNoticeBase m_base;

    public static PushNoticeMgr Instance
    {
        get
        {
            if (null == m_instance)
            {
                GameObject obj = new GameObject("PushNoticeMgr");
                DontDestroyOnLoad(obj);
                m_instance = obj.AddComponent<PushNoticeMgr>();
            }

            return m_instance;
        }
    }

    public void SetPushNotice(string _title, string _msg, int _seconds)
    {
        m_base.SetPushNotice(_title, _msg, _seconds);
    }

    public void Clear()
    {
        m_base.CancelAll();
    }


	
    void Awake()
    {
            // The Android backend is attached on every platform. Because AddComponent runs Awake
            // immediately, m_base is set before Instance returns.
            m_base = gameObject.AddComponent<PushNoticeAndroid>();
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
