/*
 * Pause dialog. Opening it pauses game logic and spawning, syncs the sound toggle to the current
 * music volume and may request an Android interstitial. Closing it resumes both, and closing is
 * all the Replay button does. Menu stops the music and switches the game system to main, and the
 * toggle turns music and effects on or off together.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPauseDlg : UIDlgActiveBase
{
    public Button btnReplay;

    public Button btnMenu;

    public Toggle toggleSound;

    public Button btnNoShowAd;

    public uTools.uTweenScale parentScale;

    private void OnClick_NoShowAd()
    {
        bool flag = InappMgr.Instance.IsHaveInven(0);
        if (!flag)
        {
            InappMgr.Instance.SuccsesPurchase(0);
        }
    }

    protected override void AwakeLogic()
    {
        base.AwakeLogic();
        if (null != this.btnReplay)
        {
            this.btnReplay.onClick.AddListener(this.OnClickRePlay);
        }
        if (null != this.btnMenu)
        {
            this.btnMenu.onClick.AddListener(this.OnClickMenu);
        }
        if (null != this.btnNoShowAd)
        {
            this.btnNoShowAd.onClick.AddListener(this.OnClick_NoShowAd);
        }
        if (null != this.toggleSound)
        {
            this.toggleSound.onValueChanged.AddListener(this.OnClickSound);
        }
    }

    public override void Open()
    {
        base.Open();
        if (null != this.parentScale)
        {
            this.parentScale.ResetPosition();
        }
        XcSingleton<GameLogicMgr>.Instance.SetPause(true);
        MonoSingletonBase<SpawnManager>.Instance.SetPause(true);
        if (null != this.toggleSound)
        {
            // Setting isOn raises onValueChanged when the value changes, which runs OnClickSound
            // and replaces the current volumes with its fixed levels.
            this.toggleSound.isOn = XcSingleton<SoundMgr>.Instance.getBgmVolume > 0f;
        }
        this.ResetAdShow();
        this.GGChaPin();
    }

    private void GGChaPin()
    {
        Debug.Log("此处暂停界面插屏");
        // Only these two GGInt values trigger the call, and GGIsReward is cleared before it.
        if (AdMobMgr.GGInt == "1" || AdMobMgr.GGInt == "2")
        {
            AdMobMgr.GGIsReward = false;
            this.androidGGinit();
        }
    }

    public void androidGGinit()
    {
        // Gets the current Android activity from the UnityPlayer class and calls its GGinit method
        // with no arguments through JNI.
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("GGinit", new object[0]);
    }

    public void ResetAdShow()
    {
        bool flag = null != this.btnNoShowAd && InappMgr.Instance.IsHaveInven(0);
        if (flag)
        {
            this.btnNoShowAd.gameObject.SetActive(false);
        }
        if (null != this.btnNoShowAd)
        {
            this.btnNoShowAd.gameObject.SetActive(false);
        }
    }

    public override void Close()
    {
        base.Close();
        XcSingleton<GameLogicMgr>.Instance.SetPause(false);
        MonoSingletonBase<SpawnManager>.Instance.SetPause(false);
    }

    protected override void UpdateLogic()
    {
        base.UpdateLogic();
    }

    public void OnClickMenu()
    {
        XcSingleton<SoundMgr>.Instance.StopBGM();
        XcSingleton<GameSystemMgr>.Instance.SetState(GameSystemMgr.eSTATE.main);
    }

    public void OnClickRePlay()
    {
        this.Close();
    }

    public void OnClickSound(bool _value)
    {
        // On sets music to 0.3 and effects to 1; off mutes both.
        XcSingleton<SoundMgr>.Instance.SetBgmVolume((!_value) ? 0f : 0.3f, true);
        XcSingleton<SoundMgr>.Instance.SetEffectSoundVolume((!_value) ? 0f : 1f, true);
    }
}
