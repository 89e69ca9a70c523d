#region Header
/**
 * 名称：游戏结果界面
 
 * 日期：2016.04.23
 * 描述：用于管理游戏结果界面
 **/
#endregion

using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// Result dialog shown after a round. Open banks the round's gold, counts the restart and shows the
/// replay cost. The player can pay to replay, go back to the menu, or claim a 30 gold ad reward.
/// After more than five restarts the buttons hide and the dialog ends itself after two seconds.
/// </summary>
public class UIResultDlg : UIDlgActiveBase
{
    public Button btnNext;
    public Button btnMenu;
    public Text txtReplayGold;
    public Button btnUnityAds;
    public Text textUnityAdsGod;

    public Text textGold;
    /// <summary>
    /// Seconds since Open; time is counted only while m_isAutoEnd is set.
    /// </summary>
    float m_time;
    /// <summary>
    /// Set by Open once the restart count exceeds five; UpdateLogic then records the result without
    /// any button press.
    /// </summary>
    bool m_isAutoEnd;

    protected override void AwakeLogic()
    {
        base.AwakeLogic();
        if (null != btnNext)
        {
            btnNext.onClick.AddListener(OnClickNext);
        }
        if (null != btnMenu)
        {
            btnMenu.onClick.AddListener(OnClickMenu);
        }
        if (null != btnUnityAds)
        {
            btnUnityAds.onClick.AddListener(OnClickAds);
        }
    }

    //激励按钮
    void OnClickAds()
    {
        SpinADS();
    }

    public void androidToast1() //android原生显示方法
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//必须
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//必须
        jo.Call("Toast1");//调用中间类的方法1
    }

    void SpinADS()
    {
        // When GGInt is "2" the reward waits for the native callback; any other value grants it at
        // once.
        bool isGGInt = AdMobMgr.GGInt == "2";
        if (isGGInt)
        {
            this.androidToast1();
            AdMobMgr.GGIsReward = true;
            Debug.Log("点击成功2");
            // Gold is added only if the callback passes true, and the flags are reset inside the
            // callback after the reward.
            AdMobMgr.Instance.androidGGinit((bool callback) =>{

                Debug.Log("点击成功1");
                if (callback)
                {
                    this.RewardUnityAd();
                    AdMobMgr.GGIsSuccess = "no";
                    Debug.Log("点击成功");
                    AdMobMgr.GGIsReward = false;
                }
            });
        }
        else
        {
            this.RewardUnityAd();
        }
    }
    void RewardUnityAd()
    {
        // Hiding the button stops a second claim, since Open never shows it again.
        btnUnityAds.gameObject.SetActive(false);

        // Adds a fixed 30 gold, the same figure Open writes into textUnityAdsGod, and saves at
        // once.
        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(30);
        XcSingleton<GameInfoMgr>.Instance.gameData.SaveFile();
    }

    public override void Open()
    {
        base.Open();
        m_time = 0;
        long nGold = XcSingleton<GameLogicMgr>.Instance.getGold;
        // Negative round gold is clamped to 0, so the saved total never drops here.
        if (nGold < 0)
        {
            nGold = 0;
        }
        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(nGold);
        XcSingleton<GameInfoMgr>.Instance.SaveData();
        if(null != textUnityAdsGod)
        {
            textUnityAdsGod.text = 30.ToString();
        }
        // The count grows on every Open and drives both the replay cost and the auto-end rule.
        XcSingleton<GameInfoMgr>.Instance.getReStartCount +=1;

        // From the sixth Open the player can no longer choose; all three buttons hide and
        // UpdateLogic ends the dialog.
        if(5 < XcSingleton<GameInfoMgr>.Instance.getReStartCount)
        {
            m_isAutoEnd = true;

            if(null != btnMenu)
            {
                btnMenu.gameObject.SetActive(false);
            }
            if (null != btnNext)
            {
                btnNext.gameObject.SetActive(false);
            }
			if (null != btnUnityAds)
			{
				btnUnityAds.gameObject.SetActive(false);
			}
        }

        if( null != txtReplayGold)
        {
            // The cost is 10 gold per restart, so a count of 3 gives 30; OnClickNext charges the
            // same amount.
            int replayCost = 10 * XcSingleton<GameInfoMgr>.Instance.getReStartCount;
            txtReplayGold.text = replayCost.ToString();
        }

        //35%概率弹出广告
        if (UnityEngine.Random.Range(0, 100) < 35 && !InappMgr.Instance.IsHaveInven(0))
        {
            AdMobMgr.Instance.OpenPopup();
        }

        GGAnniu();
        GGChaPin();
    }

    void GGAnniu()
    {
        // The reward button stays visible only when GGInt is "2", the value that SpinADS routes
        // through the callback.
        bool isGG = AdMobMgr.GGInt != "2";
        if (isGG) {
            btnUnityAds.gameObject.SetActive(false);
        }
    }
    void GGChaPin() {
        Debug.Log("此处死亡界面插屏");
        // Both "1" and "2" make every Open call the native GGinit method.
        bool isGG = AdMobMgr.GGInt == "1" || AdMobMgr.GGInt == "2";
        if (isGG)
        {
            AdMobMgr.GGIsReward = false;
            this.androidGGinit();
        }
    }
    public void androidGGinit() //android原生显示方法
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//必须
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//必须
        jo.Call("GGinit");//调用中间类的方法3
    }
    protected override void UpdateLogic()
    {
        base.UpdateLogic();
        if (null != textGold)
        {
            textGold.text = XcSingleton<GameInfoMgr>.Instance.gameData.getGold.ToString();
        }

        if (!m_isAutoEnd)
        {
            return;
        }
        m_time += Time.deltaTime;
        // Two seconds after Open the result is recorded and the state returns to main.
        if(m_time < 2.0f)
        {
            return;
        }
        Result();
        XcSingleton<GameSystemMgr>.Instance.SetState(GameSystemMgr.eSTATE.main);
    }

    void Result()
    {
        // Every recorded round adds to the total. A score of 5 or more also raises the play count,
        // and once that count is 5 or more, each result calls ResetGiveGold.
        XcSingleton<GameInfoMgr>.Instance.gameData.play_total_count++;
        if (XcSingleton<GameInfoMgr>.Instance.gameData.getScore >= 5)
        {
            XcSingleton<GameInfoMgr>.Instance.gameData.SetPlayCount(XcSingleton<GameInfoMgr>.Instance.gameData.getPlayCount + 1);
        }
        if (XcSingleton<GameInfoMgr>.Instance.gameData.getScore > XcSingleton<GameInfoMgr>.Instance.gameData.getBestScore)
        {
            XcSingleton<GameInfoMgr>.Instance.gameData.SetBestScore(XcSingleton<GameInfoMgr>.Instance.gameData.getScore);
        }

        if(XcSingleton<GameInfoMgr>.Instance.gameData.getPlayCount >= 5)
        {
            GameDefine.ResetGiveGold();
        }
        CloudMgr.Instance.GameResult();
        Close();
        XcSingleton<GameInfoMgr>.Instance.SaveData();
    }

    public void OnClickMenu()
    {
        Result();
        // With more than 10 gold, Range(0, 2) returns 0 or 1, giving an even chance of going to
        // the select state instead of main.
        if(XcSingleton<GameInfoMgr>.Instance.gameData.getGold > 10 )
        {
            int nValue = UnityEngine.Random.Range(0, 2);
            if( 0 == nValue)
            {
                XcSingleton<GameSystemMgr>.Instance.SetState(GameSystemMgr.eSTATE.select);
                return;
            }
        }
        XcSingleton<GameSystemMgr>.Instance.SetState(GameSystemMgr.eSTATE.main);
    }

    public void OnClickNext()
    {
        int nCost = 10 * XcSingleton<GameInfoMgr>.Instance.getReStartCount;
        // With too little gold nothing changes and the dialog stays open.
        if(XcSingleton<GameInfoMgr>.Instance.gameData.getGold < nCost)
        {
            return;
        }
        // Gold is taken and saved before the state switches to play.
        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(-nCost);
        XcSingleton<GameInfoMgr>.Instance.SaveData();

        XcSingleton<GameSystemMgr>.Instance.SetState(GameSystemMgr.eSTATE.play);
        Close();
    }
}
