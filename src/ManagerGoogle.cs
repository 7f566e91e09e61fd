using System;
using FenveFen;
using UnityEngine;

/// <summary>
/// The game's ad front, talking only to AdsInterop. Ads turned off by a purchase stay off across
/// starts (PlayerPrefs).
/// </summary>
public class ManagerGoogle : MonoBehaviour
{
    public static ManagerGoogle Instance;

    public static event Action OnInterstitialShown;
    public static event Action OnInterstitialClosed;

    const string admob_disabled_key = "ManagerGoogle:admob_disabled";

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        AdsInterop.OnInterstitialShown += InterstitialShown;
        AdsInterop.OnInterstitialClosed += InterstitialClosed;
        AdsInterop.OnRewardedShown += RewardedShown;
        AdsInterop.OnRewardedCompleted += RewardedCompleted;
        AdsInterop.OnRewardedClosed += RewardedClosed;
    }

    void OnDisable()
    {
        AdsInterop.OnInterstitialShown -= InterstitialShown;
        AdsInterop.OnInterstitialClosed -= InterstitialClosed;
        AdsInterop.OnRewardedShown -= RewardedShown;
        AdsInterop.OnRewardedCompleted -= RewardedCompleted;
        AdsInterop.OnRewardedClosed -= RewardedClosed;
    }

    /// <summary>
    /// Runs after AdsManager has subscribed in its OnEnable. Every request is tagged for children
    /// and families.
    /// </summary>
    void Start()
    {
        AdsInterop.InitialiseAds(!IsAdmobDisabled(), true, true);
    }

    bool IsAdmobDisabled()
    {
        return PlayerPrefs.GetInt(admob_disabled_key, 0) == 1;
    }

    /// <summary>
    /// With ads turned off the ad counts as closed at once, so a waiting transition goes on.
    /// </summary>
    public void ShowFullscreenBanner(bool use_home_ads, bool force)
    {
        if (IsAdmobDisabled()) InterstitialClosed();
        else AdsInterop.ShowInterstitialAd(use_home_ads);
    }

    public void RefreshSmallBanner(AdsInterop.AdPosition pos, AdsInterop.AdSize size)
    {
        AdsInterop.RefreshBannerAd(pos, size);
    }

    /// <summary>
    /// The panel behind the small banner (Plashka) is sized to the banner and shown with it.
    /// </summary>
    public void ShowSmallBanner(bool use_home_ads)
    {
        if (IsAdmobDisabled()) return;
        AdsInterop.ShowBannerAd(use_home_ads);
        Plashka_Controller.Instance.Get_Size_Banner();
        Plashka_Controller.Instance.Show_Plashka(true);
    }

    public void HideSmallBanner(bool hide)
    {
        AdsInterop.HideBannerAd();
        Plashka_Controller.Instance.Show_Plashka(false);
    }

    public void RefreshNativeBanner(AdsInterop.AdPosition pos, AdsInterop.AdSize size)
    {
        AdsInterop.RefreshNativeAd(pos, size);
    }

    public void ShowNativeBanner(bool use_home_ads)
    {
        if (!IsAdmobDisabled()) AdsInterop.ShowNativeAd(use_home_ads);
    }

    public void HideNativeBanner(bool hide)
    {
        AdsInterop.HideNativeAd();
    }

    public void ShowRewardedVideoAd(bool use_home_ads)
    {
        AdsInterop.ShowRewarded(use_home_ads);
    }

    public void DisableAdmob()
    {
        PlayerPrefs.SetInt(admob_disabled_key, 1);
        PlayerPrefs.Save();
        HideSmallBanner(true);
        AdsInterop.HideNativeAd();
        AdsInterop.DisableAds();
    }

    public void EnableAdmob()
    {
        PlayerPrefs.SetInt(admob_disabled_key, 0);
        PlayerPrefs.Save();
        AdsInterop.EnableAds();
    }

    void InterstitialShown()
    {
        if (OnInterstitialShown != null) OnInterstitialShown();
    }

    void InterstitialClosed()
    {
        if (OnInterstitialClosed != null) OnInterstitialClosed();
    }

    void RewardedShown()
    {
        AudioController.Pause(true);
    }

    void RewardedClosed()
    {
        AudioController.Pause(false);
    }

    void RewardedCompleted()
    {
        ManagerRewardedVideo.instance.VideoPlayComplete();
    }
}
