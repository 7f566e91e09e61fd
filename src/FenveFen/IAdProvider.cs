using System;
using System.Collections.Generic;


namespace FenveFen
{
	/// <summary>
	/// An ad network as AdsManager drives it: initialised once with its settings, then asked to
	/// refresh, show and hide ads; it reports back through the events.
	/// </summary>
	public interface IAdProvider
	{
		event Action OnInterstitialShown;
		event Action OnInterstitialClosed;
		event Action OnRewardedShown;
		event Action OnRewardedCompleted;
		event Action OnRewardedClosed;
		event Action OnBannerReadyChanged;
		event Action OnNativeReadyChanged;
		event Action<string> OnEventOccured;
		event Action<AdNetwork, bool> OnBannerEvent;
		event Action<AdNetwork, bool> OnInterstitialEvent;
		event Action<AdNetwork, bool> OnNativeEvent;
		event Action<AdNetwork, bool> OnRewardedEvent;

		AdNetwork GetNetworkType ();
		ProviderParams[] GetNecessaryParams ();
		void Init (bool ads_enabled, bool children_tagged, bool for_families, Dictionary<ProviderParams, string> settings);

		bool IsBannerAdAvailable ();
		void ShowBannerAd (bool show);
		void RefreshBannerAd (AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size);

		bool IsNativeAdAvailable ();
		void ShowNativeAd (bool show);
		void RefreshNativeAd (AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size);

		/// <summary>
		/// Returns false when no ad is ready, so AdsManager tries the next provider.
		/// </summary>
		bool ShowInterstitialAd ();
		bool ShowRewardedAd ();

		void DisableAds ();
		void EnableAds ();
	}

	/// <summary>
	/// The provider of the maker's own ads, whose unit IDs come from HomeAdsSettings.
	/// </summary>
	public interface IHomeAdsProvider : IAdProvider
	{
		void SetHomeAdsIDs (ProviderParams param, string[] ids);
	}
}
