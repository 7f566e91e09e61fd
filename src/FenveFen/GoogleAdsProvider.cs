/*
 * Init keeps the settings and builds one AdRequest that every load reuses, then preloads the
 * interstitial and the rewarded ad. Banner and native views are built only by the Refresh methods,
 * and each refresh replaces the previous view. The interstitial and the rewarded ad request their
 * successors when closed. ads_enabled gates the banner, the native view and the interstitial, and
 * changing it raises both ready events so that listeners query availability again.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;


namespace FenveFen
{
	/// <summary>
	/// Banner, native, interstitial and rewarded ads over the Google Mobile Ads SDK. Each ad is
	/// requested with the unit ID from the Get...ID methods, which HomeAdsProvider overrides.
	/// </summary>
	public class GoogleAdsProvider : IAdProvider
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
		/// GetNecessaryParams returns this array itself, so a caller that changes its elements
		/// changes them for this provider.
		/// </summary>
		ProviderParams[] necessary_params = new ProviderParams[] {
			ProviderParams.GOOGLEADS_BANNER_ID,
			ProviderParams.GOOGLEADS_INTERSTITIAL_ID,
			ProviderParams.GOOGLEADS_NATIVE_ID,
			ProviderParams.GOOGLEADS_REWARDED_ID
		};

		/// <summary>
		/// Init replaces this with the caller's dictionary. Until then it is empty, so every
		/// Get...ID returns null and nothing is requested.
		/// </summary>
		Dictionary<ProviderParams, string> settings = new Dictionary<ProviderParams, string> ();
		/// <summary>
		/// Null before Init. NewBannerView builds nothing while this is null, so a Refresh before
		/// Init leaves no view.
		/// </summary>
		AdRequest request;
		bool ads_enabled = true;

		BannerView banner;
		BannerView native;
		/// <summary>
		/// A refresh resets these to false and only the load callback sets them true, so
		/// availability is false between a refresh and the next load.
		/// </summary>
		bool banner_loaded = false;
		bool native_loaded = false;
		InterstitialAd interstitial;
		RewardedAd rewarded;



		public virtual AdNetwork GetNetworkType ()
		{
			return AdNetwork.GoogleAds;
		}

		public virtual ProviderParams[] GetNecessaryParams ()
		{
			return necessary_params;
		}

		protected virtual ProviderParams GetBannerParam () { return ProviderParams.GOOGLEADS_BANNER_ID; }
		protected virtual ProviderParams GetInterstitialParam () { return ProviderParams.GOOGLEADS_INTERSTITIAL_ID; }
		protected virtual ProviderParams GetNativeParam () { return ProviderParams.GOOGLEADS_NATIVE_ID; }
		protected virtual ProviderParams GetRewardedParam () { return ProviderParams.GOOGLEADS_REWARDED_ID; }

		protected virtual string GetBannerID () { return GetParam (GetBannerParam ()); }
		protected virtual string GetInterstitialID () { return GetParam (GetInterstitialParam ()); }
		protected virtual string GetNativeID () { return GetParam (GetNativeParam ()); }
		protected virtual string GetRewardedID () { return GetParam (GetRewardedParam ()); }

		/// <summary>
		/// TryGetValue leaves val null for a missing key. Callers check with IsNullOrEmpty, so a
		/// missing ID and an empty ID behave alike.
		/// </summary>
		string GetParam (ProviderParams param)
		{
			string val;
			settings.TryGetValue (param, out val);
			return val;
		}

		protected void LogMessage (string message, bool error = false)
		{
			// GetNetworkType is virtual, so a subclass's lines carry its own network name, for
			// example "HomeAds: Init with {...}".
			AdsManager.LogMessage (GetNetworkType () + ": " + message, error);
		}



		public void Init (bool ads_enabled, bool children_tagged, bool for_families, Dictionary<ProviderParams, string> settings)
		{
			this.ads_enabled = ads_enabled;
			this.settings = settings;
			LogMessage ("Init with " + Utils.ConvertToString (settings));
			// for_families is sent as the extra string "true" or "false".
			request = new AdRequest.Builder ()
				.TagForChildDirectedTreatment (children_tagged)
				.AddExtra ("is_designed_for_families", for_families ? "true" : "false")
				.Build ();
			// Only the fullscreen formats are preloaded here; banner and native wait for a Refresh
			// call.
			RequestInterstitial ();
			RequestRewarded ();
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
			// Views are not hidden here. Listeners must react to the ready events and call Show
			// again, where IsBannerAdAvailable now reads false.
			ads_enabled = enabled;
			OnBannerReadyChanged?.Invoke ();
			OnNativeReadyChanged?.Invoke ();
		}

		/// <summary>
		/// A new view, hidden until ShowBannerAd or ShowNativeAd shows it; none before Init or
		/// without a unit ID.
		/// </summary>
		BannerView NewBannerView (BannerView old, string id, AdsInterop.AdSize ad_size, EventHandler<EventArgs> loaded)
		{
			// The old view is destroyed even when no new one can be built. A refresh with a
			// missing ID therefore leaves the field null, and Show then does nothing.
			if (old != null) {
				old.Destroy ();
			}
			if (request == null || string.IsNullOrEmpty (id)) {
				return null;
			}
			// Always placed at the bottom; the AdsInterop position is not used by this provider.
			BannerView view = new BannerView (id, new AdSize (ad_size.width, ad_size.height), AdPosition.Bottom);
			view.OnAdLoaded += loaded;
			// Hidden straight away so that a load does not put the ad on screen before
			// ShowBannerAd.
			view.Hide ();
			return view;
		}



		#region Banner
		public bool IsBannerAdAvailable ()
		{
			return ads_enabled && banner_loaded;
		}

		public void ShowBannerAd (bool show)
		{
			if (banner != null) {
				// A request to show while ads are disabled or not loaded hides the view instead.
				if (show && IsBannerAdAvailable ()) {
					banner.Show ();
				} else {
					banner.Hide ();
				}
			}
		}

		public void RefreshBannerAd (AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
		{
			banner_loaded = false;
			// The current banner goes in to be destroyed. The result is null without a request or
			// an ID, and ?. then skips LoadAd.
			banner = NewBannerView (banner, GetBannerID (), ad_size, BannerLoaded);
			banner?.LoadAd (request);
		}

		void BannerLoaded (object sender, EventArgs args)
		{
			banner_loaded = true;
			OnBannerEvent?.Invoke (GetNetworkType (), true);
			OnBannerReadyChanged?.Invoke ();
		}
		#endregion



		#region Native
		public bool IsNativeAdAvailable ()
		{
			return ads_enabled && native_loaded;
		}

		public void ShowNativeAd (bool show)
		{
			if (native != null) {
				if (show && IsNativeAdAvailable ()) {
					native.Show ();
				} else {
					native.Hide ();
				}
			}
		}

		public void RefreshNativeAd (AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
		{
			native_loaded = false;
			native = NewBannerView (native, GetNativeID (), ad_size, NativeLoaded);
			native?.LoadAd (request);
		}

		void NativeLoaded (object sender, EventArgs args)
		{
			native_loaded = true;
			OnNativeEvent?.Invoke (GetNetworkType (), true);
			OnNativeReadyChanged?.Invoke ();
		}
		#endregion



		#region Interstitial
		void RequestInterstitial ()
		{
			string id = GetInterstitialID ();
			if (string.IsNullOrEmpty (id)) {
				return;
			}
			interstitial = new InterstitialAd (id);
			// A load reports true. InterstitialOpening reports false, because the shown ad is used
			// up.
			interstitial.OnAdLoaded += (sender, args) => OnInterstitialEvent?.Invoke (GetNetworkType (), true);
			interstitial.OnAdOpening += InterstitialOpening;
			interstitial.OnAdClosed += InterstitialClosed;
			interstitial.LoadAd (request);
		}

		public bool ShowInterstitialAd ()
		{
			if (ads_enabled && interstitial != null && interstitial.IsLoaded ()) {
				interstitial.Show ();
				return true;
			}
			return false;
		}

		void InterstitialOpening (object sender, EventArgs args)
		{
			OnInterstitialEvent?.Invoke (GetNetworkType (), false);
			OnEventOccured?.Invoke (GetNetworkType () + " interstitial shown");
			OnInterstitialShown?.Invoke ();
		}

		void InterstitialClosed (object sender, EventArgs args)
		{
			// The next interstitial starts loading before listeners hear of the close.
			RequestInterstitial ();
			OnInterstitialClosed?.Invoke ();
		}
		#endregion



		#region Rewarded
		void RequestRewarded ()
		{
			string id = GetRewardedID ();
			if (string.IsNullOrEmpty (id)) {
				return;
			}
			rewarded = new RewardedAd (id);
			rewarded.OnAdLoaded += (sender, args) => OnRewardedEvent?.Invoke (GetNetworkType (), true);
			rewarded.OnAdOpening += RewardedOpening;
			// Earning the reward is reported separately from closing, so ManagerGoogle grants the
			// reward only here.
			rewarded.OnUserEarnedReward += (sender, reward) => OnRewardedCompleted?.Invoke ();
			rewarded.OnAdClosed += RewardedClosed;
			rewarded.LoadAd (request);
		}

		/// <summary>
		/// Shown even while ads are disabled: the player asks for it to earn the reward.
		/// </summary>
		public bool ShowRewardedAd ()
		{
			if (rewarded != null && rewarded.IsLoaded ()) {
				rewarded.Show ();
				return true;
			}
			return false;
		}

		void RewardedOpening (object sender, EventArgs args)
		{
			OnRewardedEvent?.Invoke (GetNetworkType (), false);
			OnEventOccured?.Invoke (GetNetworkType () + " rewarded shown");
			OnRewardedShown?.Invoke ();
		}

		void RewardedClosed (object sender, EventArgs args)
		{
			// As with interstitials, the successor is requested before OnRewardedClosed fires.
			RequestRewarded ();
			OnRewardedClosed?.Invoke ();
		}
		#endregion
	}
}
