public class UIPauseDlg : UIDlgActiveBase
{
    public UnityEngine.UI.Button btnReplay;

    public UnityEngine.UI.Button btnMenu;

    public UnityEngine.UI.Toggle toggleSound;

    public UnityEngine.UI.Button btnNoShowAd;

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
        bool flag = null != this.btnReplay;
        if (flag)
        {
            this.btnReplay.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickRePlay));
        }
        bool flag2 = null != this.btnMenu;
        if (flag2)
        {
            this.btnMenu.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickMenu));
        }
        bool flag3 = null != this.btnNoShowAd;
        if (flag3)
        {
            this.btnNoShowAd.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClick_NoShowAd));
        }
        bool flag4 = null != this.toggleSound;
        if (flag4)
        {
            this.toggleSound.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(this.OnClickSound));
        }
    }

    public override void Open()
    {
        base.Open();
        bool flag = null != this.parentScale;
        if (flag)
        {
            this.parentScale.ResetPosition();
        }
        XcSingleton<GameLogicMgr>.Instance.SetPause(true);
        MonoSingletonBase<SpawnManager>.Instance.SetPause(true);
        bool flag2 = null != this.toggleSound;
        if (flag2)
        {
            bool isOn = XcSingleton<SoundMgr>.Instance.getBgmVolume > 0f;
            this.toggleSound.isOn = isOn;
        }
        this.ResetAdShow();
        this.GGChaPin();
    }

    private void GGChaPin()
    {
        UnityEngine.Debug.Log("此处暂停界面插屏");
        bool flag = AdMobMgr.GGInt == "1" || AdMobMgr.GGInt == "2";
        if (flag)
        {
            AdMobMgr.GGIsReward = false;
            this.androidGGinit();
        }
    }

    public void androidGGinit()
    {
        UnityEngine.AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
        UnityEngine.AndroidJavaObject @static = androidJavaClass.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
        @static.Call("GGinit", new object[0]);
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
        XcSingleton<SoundMgr>.Instance.SetBgmVolume((!_value) ? 0f : 0.3f, true);
        XcSingleton<SoundMgr>.Instance.SetEffectSoundVolume((!_value) ? 0f : 1f, true);
    }
}
