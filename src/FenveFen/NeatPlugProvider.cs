/*
 * Adapts NeatPlug's AdmobAd singleton to IAdProvider. Init attaches handlers to AdmobAdAgent's
 * static events, initialises the plugin with the two IDs and preloads an interstitial. The
 * initialised flag keeps RefreshBannerAd and ShowInterstitialAd inert before that. Banner
 * readiness comes from the receive callback, and the interstitial reloads after each dismissal.
 * The native and rewarded members report nothing available.
 */
using System;
using System.Collections.Generic;


namespace FenveFen
{
	/// <summary>
	/// Banner and interstitial ads over NeatPlug's AdMob plugin; it has no native or rewarded ads.
	/// </summary>
	public class NeatPlugProvider : IAdProvider
	{
		public event Action OnInterstitialShown;
		public event Action OnInterstitialClosed;
		public event Action OnRewardedShown;
		public event Action OnRewardedCompleted;
		public event Action OnRewardedClosed;
		public event Action OnBannerReadyChanged;
		public event Action OnNativeReadyChanged;
		public event Action<string> OnEventOccured;
		public event Action<AdNetwork, bool> OnBannerEvent;
		public event Action<AdNetwork, bool> OnInterstitialEvent;
		public event Action<AdNetwork, bool> OnNativeEvent;
		public event Action<AdNetwork, bool> OnRewardedEvent;

		/// <summary>
		/// Only the banner and interstitial IDs, the two that Init reads.
		/// </summary>
		ProviderParams[] necessary_params = new ProviderParams[] {
			ProviderParams.NEATPLUG_BANNER_ID,
			ProviderParams.NEATPLUG_INTERSTITIAL_ID
		};

		/// <summary>
		/// Fixed to NeatPlug and used as the prefix of log lines and as the network in every event.
		/// </summary>
		AdNetwork net = AdNetwork.NeatPlug;
		bool ads_enabled = true;
		/// <summary>
		/// Set only after the plugin's Init returns.
		/// </summary>
		bool initialised = false;
		bool banner_loaded = false;



		public AdNetwork GetNetworkType ()
		{
			return net;
		}

		public ProviderParams[] GetNecessaryParams ()
		{
			return necessary_params;
		}

		void LogMessage (string message, bool error = false)
		{
			AdsManager.LogMessage (net + ": " + message, error);
		}



		public void Init (bool ads_enabled, bool children_tagged, bool for_families, Dictionary<ProviderParams, string> settings)
		{
			this.ads_enabled = ads_enabled;
			LogMessage ("Init with " + Utils.ConvertToString (settings));
			string banner_id, interstitial_id;
			settings.TryGetValue (ProviderParams.NEATPLUG_BANNER_ID, out banner_id);
			settings.TryGetValue (ProviderParams.NEATPLUG_INTERSTITIAL_ID, out interstitial_id);

			// Handlers are attached before the plugin is initialised, so the first interstitial
			// load is reported.
			AdmobAdAgent.OnReceiveAd += BannerLoaded;
			AdmobAdAgent.OnReceiveAdInterstitial += InterstitialLoaded;
			AdmobAdAgent.OnPresentScreenInterstitial += InterstitialOpening;
			AdmobAdAgent.OnDismissScreenInterstitial += InterstitialClosed;

			// An ID missing from settings is passed as null.
			AdmobAd.Instance ().Init (banner_id, interstitial_id, children_tagged);
			initialised = true;
			AdmobAd.Instance ().LoadInterstitialAd ();
		}

		public void DisableAds ()
		{
			SetAdsEnabled (false);
		}

		public void EnableAds ()
		{
			SetAdsEnabled (true);
		}

		void SetAdsEnabled (bool enabled)
		{
			ads_enabled = enabled;
			// Only the banner event fires, because native ads are never available here.
			OnBannerReadyChanged?.Invoke ();
		}



		#region Banner
		public bool IsBannerAdAvailable ()
		{
			return ads_enabled && banner_loaded;
		}

		public void ShowBannerAd (bool show)
		{
			// Before the first load nothing is shown or hidden. After it, a show while disabled
			// hides the banner.
			if (banner_loaded) {
				if (show && IsBannerAdAvailable ()) {
					AdmobAd.Instance ().ShowBannerAd ();
				} else {
					AdmobAd.Instance ().HideBannerAd ();
				}
			}
		}

		/// <summary>
		/// The plugin has one banner size, so ad_size is not used.
		/// </summary>
		public void RefreshBannerAd (AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
		{
			if (initialised) {
				banner_loaded = false;
				// The position's name must match an AdmobAd.AdLayout member, for example
				// Bottom_Centered. The banner type is always the 320x50 universal one.
				AdmobAd.Instance ().LoadBannerAd (AdmobAd.BannerAdType.Universal_Banner_320x50, Utils.ToEnum<AdmobAd.AdLayout> (ad_pos.ToString ()), true);
			}
		}

		void BannerLoaded ()
		{
			banner_loaded = true;
			OnBannerEvent?.Invoke (net, true);
			OnBannerReadyChanged?.Invoke ();
		}
		#endregion



		#region Native
		public bool IsNativeAdAvailable ()
		{
			return false;
		}

		public void ShowNativeAd (bool show)
		{
		}

		public void RefreshNativeAd (AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
		{
		}
		#endregion



		#region Interstitial
		public bool ShowInterstitialAd ()
		{
			if (ads_enabled && initialised && AdmobAd.Instance ().IsInterstitialAdReady ()) {
				AdmobAd.Instance ().ShowInterstitialAd ();
				return true;
			}
			return false;
		}

		void InterstitialLoaded ()
		{
			OnInterstitialEvent?.Invoke (net, true);
		}

		void InterstitialOpening ()
		{
			OnInterstitialEvent?.Invoke (net, false);
			OnEventOccured?.Invoke (net + " interstitial shown");
			OnInterstitialShown?.Invoke ();
		}

		void InterstitialClosed ()
		{
			// The next interstitial is requested before listeners hear of the close.
			AdmobAd.Instance ().LoadInterstitialAd ();
			OnInterstitialClosed?.Invoke ();
		}
		#endregion



		/// <summary>
		/// Always false, so the caller must look elsewhere for a rewarded ad.
		/// </summary>
		public bool ShowRewardedAd ()
		{
			return false;
		}
	}
}
