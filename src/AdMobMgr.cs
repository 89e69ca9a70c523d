/*
 * Keeps one persistent ad object that wraps an AdMobBase component and the Android activity calls
 * for ads. Instance creates it on first access, and its Awake resets the static GG fields and
 * calls the activity's init and AllgetInt. AdsIDPaySuccess stores the string it receives in GGInt,
 * which UIMainDlg reads to choose ad buttons and the banner. androidGGinit keeps a callback that
 * GGSuccess fires with true only while GGIsReward is set. CheckUpdate, polled from
 * UIMainDlg.Update, closes the ad once the ads inventory item is owned.
 */
using UnityEngine;

using System;

public class AdMobMgr : MonoBehaviour
{

    private static AdMobMgr m_instance;
    public AdMobBase m_admob;
    public static string GGInt;
	
	public Action<bool> isGG;
	public  static string GGIsSuccess;
	public static bool GGIsReward;

    public static AdMobMgr Instance
    {
        get
        {
            // Awake runs inside AddComponent, so the Android init calls happen during this first
            // access, before m_instance is assigned.
            if (null == m_instance)
            {
                GameObject adMobMgr = new GameObject("AdMobMgr");
                GameObject.DontDestroyOnLoad(adMobMgr);//加载进程序内存里
                m_instance = adMobMgr.AddComponent<AdMobMgr>();
                
            }
            return m_instance;
        }
    }
    public void Init()
    {
        // While m_admob is null, Open, OpenPopup, Close and CheckUpdate return without effect.
        m_admob = this.gameObject.AddComponent<AndAdMob>();
        m_admob.Init();
        Debug.Log("init日志");
    }
    public void CheckUpdate()
    {
        if (null == m_admob)
        {
            return;
        }
        // Each guard exits early, so Close runs only when an ad is showing and the ads item is
        // owned; the main dialog's no-ads button is refreshed first.
        if ( !m_admob.IsShow() )
        {
            return;
        }
        if( !InappMgr.Instance.IsHaveInven(InappMgr.eINVEN_TYPE.eINVEN_ADS) )
        {
            return;
        }
        if ( null != MonoSingletonBase<GameBaseSystem>.Instance )
        {
            if (MonoSingletonBase<GameBaseSystem>.Instance.mainDlg.isOpenDlg)
            {
                MonoSingletonBase<GameBaseSystem>.Instance.mainDlg.ResetAdShow();
            }
        }
        Close();
    }
    public void Open()
    {
        if (null != m_admob)
        {
            m_admob.Open();
        }
    }



    public void OpenPopup()
    {
        if (null != m_admob)
        {
            m_admob.OpenPopup();
        }
    }


    public void Close()
    {
        if (null != m_admob)
        {
            m_admob.Close();
        }
    }


    void Awake()
    {
        Debug.Log("awake日志");
			InitAndroid ();
    }

    void InitAndroid()
    {
        GGInt = "0";
		GGIsSuccess = "no";
		GGIsReward = false;
		Debug.Log ("挂载脚本" + this.gameObject.name);
		androidinit ();
		androidAllgetInt ();

    }
	public void androidinit()
	{
		AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("init");
	}
	public void androidAllgetInt()
	{
		AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("AllgetInt");
	}

	public void androidGGinit(Action<bool> callback)
	{
		isGG = callback;
		AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("GGinit");
	}



	public void JifeiIDSuccess(string msg)
	{
		Debug.Log ("计费取值" + msg);
	}
	public void CeshiIDSuccess(string msg)
	{
		Debug.Log ("测试取值" + msg);
	}
	public void AdsIDPaySuccess(string msg)
	{
		Debug.Log ("广告取值" + msg);
		AdMobMgr.GGInt = msg;
		Debug.Log ("广告实际取值" + AdMobMgr.GGInt);

	}
	public void GGSuccess(string msg)
	{
		Debug.Log ("点击安装成功" + msg);
		GGIsSuccess = msg;
		// UIMainDlg sets GGIsReward before requesting the rewarded flow; without it a success is
		// only logged.
		if (GGIsReward) {
			isGG (true);
		} else {
			Debug.Log ("插屏不奖励");
		}
		
	}

    // Use this for initialization
    void Start()
    {
        Debug.Log("start日志");

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Update1()
    {
        Debug.Log("update日志" + this.gameObject.name);
    }
}
