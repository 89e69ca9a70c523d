using UnityEngine;

/// <summary>
/// Android ads: a smart bottom banner plus a full-screen interstitial tracked by a loaded flag.
/// </summary>
public class AndAdMob : AdMobBase{

    /// <summary>
    /// 하단 배너
    /// </summary>
    private GoogleMobileAdBanner banner;

    private bool      IsInterstitialAdReady = false;

    /// <summary>
    /// 초기화.
    /// </summary>
    public override void Init()
    {
        banner = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        AndroidAdMob.Client.LoadInterstitialAd();
    }

    /// <summary>
    /// 오픈.
    /// </summary>
    public override void Open()
    {
        // A banner created lazily by Init is shown only if creation succeeded.
        if (banner == null)
        {
            Init();

            if (banner != null)
            {
                banner.Show();
            }
        }
        else
        {
            banner.Show();
        }
    }

    public override bool IsShow()
    {
        if (banner == null)
        {
            return false;
        }
        // Reports the banner's show-on-load setting rather than whether it is visible now.
        return banner.ShowOnLoad;
    }
    /// <summary>
    /// 닫기.
    /// </summary>
    public override void Close()
    {
        if (banner != null)
        {
            banner.Hide();
        }
    }

    public override void OpenPopup()
    {
        // Shows the interstitial only if one finished loading; otherwise starts a load so a later
        // call can show it.
        if (IsInterstitialAdReady == true)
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

        AndroidAdMob.Client.OnInterstitialLoaded += OnInterstitialLoaded;
        AndroidAdMob.Client.OnInterstitialOpened += OnInterstitialOpen;
    }
    void OnInterstitialLoaded()
    {
        IsInterstitialAdReady = true;
    }

    void OnInterstitialOpen()
    {
        // Cleared when an interstitial opens, since a shown ad must be reloaded before the next
        // one.
        IsInterstitialAdReady = false;
    }
    void Update () {
    }
}
