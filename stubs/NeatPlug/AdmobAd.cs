// Stand-in for NeatPlug's AdMob plugin (AdmobAd, AdmobAdAgent): ads load at once, a banner is shown or hidden,
// a shown interstitial opens and closes at once raising its events; what the player would see is printed as [ad] lines.
using System;
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { Universal_Banner_320x50 }

	public enum AdLayout { Bottom_Centered }

	static AdmobAd instance;

	string bannerId, interstitialId, bannerShape;
	bool childDirected, bannerLoaded, bannerHidden, interstitialReady;

	public static AdmobAd Instance() => instance ??= new AdmobAd();

	public void Init(string bannerAdUnitId, string interstitialAdUnitId, bool tagForChildDirectedTreatment)
	{
		bannerId = bannerAdUnitId;
		interstitialId = interstitialAdUnitId;
		childDirected = tagForChildDirectedTreatment;
	}

	public Vector2 GetAdSizeInPixels(BannerAdType adType)
	{
		string[] size = adType.ToString().Substring(adType.ToString().LastIndexOf('_') + 1).Split('x');
		return new Vector2(int.Parse(size[0]), int.Parse(size[1]));
	}

	void SetBanner(bool loaded, bool hidden)
	{
		bool was = bannerLoaded && !bannerHidden;
		bannerLoaded = loaded;
		bannerHidden = hidden;
		if (was != (loaded && !hidden))
			EngineHost.Print("[ad] neatplug banner " + bannerId + (was ? " hidden" : " shown " + bannerShape + " (child_directed=" + childDirected + ")"));
	}

	public void LoadBannerAd(BannerAdType adType, AdLayout layout, bool hide)
	{
		Vector2 size = GetAdSizeInPixels(adType);
		bannerShape = size.x + "x" + size.y + " " + layout;
		SetBanner(true, hide);
		// Here OnReceiveAd fires before LoadBannerAd returns, while an ad network answers a load
		// request later.
		AdmobAdAgent.ReceiveAd();
	}

	public void ShowBannerAd() => SetBanner(bannerLoaded, false);

	public void HideBannerAd() => SetBanner(bannerLoaded, true);

	public void LoadInterstitialAd()
	{
		interstitialReady = true;
		AdmobAdAgent.ReceiveAdInterstitial();
	}

	public bool IsInterstitialAdReady() => interstitialReady;

	/// <summary>
	/// Opening and closing both happen inside this call here, so OnDismissScreenInterstitial fires
	/// before it returns. With the plugin, the interstitial stays up until the player closes it.
	/// </summary>
	public void ShowInterstitialAd()
	{
		if (!interstitialReady)
			return;
		interstitialReady = false;
		EngineHost.Print("[ad] neatplug interstitial " + interstitialId + " opened (child_directed=" + childDirected + ")");
		AdmobAdAgent.PresentScreenInterstitial();
		EngineHost.Print("[ad] neatplug interstitial " + interstitialId + " closed");
		AdmobAdAgent.DismissScreenInterstitial();
	}
}

public static class AdmobAdAgent
{
	public static event Action OnReceiveAd, OnReceiveAdInterstitial, OnPresentScreenInterstitial, OnDismissScreenInterstitial;

	internal static void ReceiveAd() => OnReceiveAd?.Invoke();
	internal static void ReceiveAdInterstitial() => OnReceiveAdInterstitial?.Invoke();
	internal static void PresentScreenInterstitial() => OnPresentScreenInterstitial?.Invoke();
	internal static void DismissScreenInterstitial() => OnDismissScreenInterstitial?.Invoke();
}
