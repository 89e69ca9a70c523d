using UnityEngine;

/// <summary>
/// Android ads: a smart bottom banner plus a full-screen interstitial tracked by a loaded flag.
/// </summary>
public class AndAdMob : AdMobBase{

    /// <summary>
    /// 하단 배너
    /// </summary>
    private GoogleMobileAdBanner banner1;

    private bool      IsInterstisialsAdReady = false;

    /// <summary>
    /// 초기화.
    /// </summary>
    public override void Init()
    {
        banner1 = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        AndroidAdMob.Client.LoadInterstitialAd();
    }

    /// <summary>
    /// 오픈.
    /// </summary>
    public override void Open()
    {
        // A banner created lazily by Init is shown only if creation succeeded.
        if (banner1 == null)
        {
            if (banner1 == null)
            {
                Init();
            }

            if (banner1 != null)
            {
                banner1.Show();
            }
        }
        else
        {
            banner1.Show();
        }
    }

    public override bool IsShow()
    {
        if (banner1 == null)
        {
            return false;
        }
        // Reports the banner's show-on-load setting rather than whether it is visible now.
        return banner1.ShowOnLoad;
    }
    /// <summary>
    /// 닫기.
    /// </summary>
    public override void Close()
    {
        if (banner1 != null)
        {
            banner1.Hide();
        }
    }

    public override void OpenPopup()
    {
        // Shows the interstitial only if one finished loading; otherwise starts a load so a later
        // call can show it.
        if (IsInterstisialsAdReady == true)
        {
            AndroidAdMob.Client.ShowInterstitialAd();
        }
        else
        {
            AndroidAdMob.Client.LoadInterstitialAd();
        }
    }

    /// <summary>
    /// Unit ids come from GameInfoMgr before the first interstitial load. Awake runs as the component
    /// is added, so the controller is ready before Init creates the banner.
    /// </summary>
    void Awake()
    {
        AndroidAdMobController.Instance.Init(GameInfoMgr.Instance.GetBannerIdx());
       
        AndroidAdMob.Client.SetInterstisialsUnitID(GameInfoMgr.Instance.GetFrontIdx ());
        AndroidAdMob.Client.LoadInterstitialAd();

        AndroidAdMob.Client.OnInterstitialLoaded += OnInterstisialsLoaded;
        AndroidAdMob.Client.OnInterstitialOpened += OnInterstisialsOpen;
    }
    void OnInterstisialsLoaded()
    {
        IsInterstisialsAdReady = true;
    }

    void OnInterstisialsOpen()
    {
        // Cleared when an interstitial opens, since a shown ad must be reloaded before the next
        // one.
        IsInterstisialsAdReady = false;
    }
    void Update () {
    }
}
