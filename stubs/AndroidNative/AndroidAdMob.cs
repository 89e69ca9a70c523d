// Stands in for the Android Native plug-in's AdMob (AndroidAdMobController, AndroidAdMob.Client, banners): keeps show/hide state, shows nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public interface GoogleMobileAdBanner
{
    bool ShowOnLoad { get; }
    void Show();
    void Hide();
}

public interface GoogleMobileAdInterface
{
    event Action OnInterstitialLoaded;
    event Action OnInterstitialOpened;
    void SetInterstisialsUnitID(string _unitId);
    void LoadInterstitialAd();
    void ShowInterstitialAd();
}

/// <summary>A banner: it shows on load, so it is on screen from its creation until hidden.</summary>
public class AndroidADBanner : GoogleMobileAdBanner
{
    public bool ShowOnLoad { get { return true; } }
    public bool IsOnScreen { get; private set; } = true;

    public void Show()
    {
        IsOnScreen = true;
    }

    public void Hide()
    {
        IsOnScreen = false;
    }
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>, GoogleMobileAdInterface
{
    public event Action OnInterstitialLoaded;
    public event Action OnInterstitialOpened;

    List<AndroidADBanner> m_banners = new List<AndroidADBanner>();
    bool m_interstitialLoaded;

    /// <summary>For the host: is a banner on screen now.</summary>
    public bool IsBannerOnScreen
    {
        get { return null != m_banners.Find((AndroidADBanner _find) => _find.IsOnScreen); }
    }

    public void Init(string _adUnitId)
    {
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor _anchor, GADBannerSize _size)
    {
        AndroidADBanner banner = new AndroidADBanner();
        m_banners.Add(banner);
        return banner;
    }

    public void SetInterstisialsUnitID(string _unitId)
    {
    }

    /// <summary>The load finishes a frame later and raises OnInterstitialLoaded.</summary>
    public void LoadInterstitialAd()
    {
        AN_Callbacks.Later(() =>
        {
            m_interstitialLoaded = true;
            if (null != OnInterstitialLoaded) OnInterstitialLoaded();
        });
    }

    /// <summary>A loaded interstitial "opens" (nothing is shown) and is used up.</summary>
    public void ShowInterstitialAd()
    {
        if (!m_interstitialLoaded) return;
        m_interstitialLoaded = false;
        AN_Callbacks.Later(() => { if (null != OnInterstitialOpened) OnInterstitialOpened(); });
    }
}

public class AndroidAdMob
{
    public static GoogleMobileAdInterface Client
    {
        get { return AndroidAdMobController.Instance; }
    }
}
