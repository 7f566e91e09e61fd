/*
 * Routes ad requests that arrive as AdsInterop events to an ordered list of ad network providers
 * built from AdsSettings, and reports provider callbacks back through AdsInterop. OnEnable
 * rebuilds that list, resets the home-ad counters and subscribes. Providers are only initialised
 * and wired to this manager's handlers when InitAds is called. For banner and native ads it keeps
 * visibility flags and, on each change, tells every provider whether it is the one to show;
 * interstitial and rewarded requests go to the first provider that accepts them. Per-type counters
 * decide when the home ads provider is tried first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace FenveFen
{
	public class AdsManager : MonoBehaviour
	{
		public const float REQUEST_INTERVAL = 10f;

		public static AdsManager Instance;

		List <IAdProvider> ad_providers;

		/// <summary>
		/// Position of the home ads provider inside ad_providers, or -1 when the list has none.
		/// </summary>
		int home_ads_index = -1;



		public static bool debug_mode = false;


		float last_interstitial_time = 0;

		/// <summary>
		/// The latest banner and native requests, kept so UpdateBannerAds and UpdateNativeAds can
		/// re-pick a provider whenever readiness changes or a refresh happens.
		/// </summary>
		bool banner_use_home_ads = false;
		bool native_use_home_ads = false;
		bool banner_visible = false;
		bool native_visible = false;




		/// <summary>
		/// Counts shows of one ad type against the home-ad interval named by param; CanUseHome
		/// reads it and IncrementCounter advances it.
		/// </summary>
		class HomeAdCounter
		{
			public int counter;
			public HomeAdsSettings.IntervalParams param;
			public HomeAdCounter (int _counter, HomeAdsSettings.IntervalParams _param)
			{
				counter = _counter;
				param = _param;
			}
			public string ToString ()
			{
				return param + " " + counter;
			}
			public void Increment ()
			{
				counter++;
			}
			public void Set (int val)
			{
				counter = val;
			}
		}

		Dictionary <AdType, HomeAdCounter> ad_counters = new Dictionary<AdType, HomeAdCounter> {
			{ AdType.Interstitial,	new HomeAdCounter(0, HomeAdsSettings.IntervalParams.HOME_INTERSTITIAL_INTERVAL) },
			{ AdType.Banner,		new HomeAdCounter(0, HomeAdsSettings.IntervalParams.HOME_BANNER_INTERVAL) },
			{ AdType.Native,		new HomeAdCounter(0, HomeAdsSettings.IntervalParams.HOME_NATIVE_INTERVAL) },
			{ AdType.Rewarded,		new HomeAdCounter(0, HomeAdsSettings.IntervalParams.HOME_REWARDED_INTERVAL) }
		};

		enum AdType
		{ Banner, Interstitial, Rewarded, Native };




		#region Init Descendants
		public static System.Action<string> OnMessageLogged = null;




		void Awake ()
		{
			if (Instance == null) {
				Instance = this;
				DontDestroyOnLoad (gameObject);
				// DelayedCallHandler is added here only when none exists in the scene.
				DelayedCallHandler delayer = GameObject.FindObjectOfType<DelayedCallHandler> ();
				if (delayer == null) {
					gameObject.AddComponent<DelayedCallHandler> ();
				}
			} else {
				LogMessage ("Not allowed multiple instances of AdsManager");
				Destroy (gameObject);
			}
		}

		/// <summary>
		/// Runs on every enable, so re-enabling rebuilds the provider list and resets all counters.
		/// </summary>
		void OnEnable ()
		{
			Initialize ();
			SubscribeListeners ();
		}

		void OnDisable ()
		{
			UnsubscribeListeners ();
		}
		#endregion



		/// <summary>
		/// Returns null for a network without a case here, and SetProviders then leaves that
		/// network out.
		/// </summary>
		IAdProvider GetProvider (AdNetwork net)
		{
			IAdProvider provider = null;
			switch (net) {
				case AdNetwork.NeatPlug:
					provider = new NeatPlugProvider ();
					break;
				case AdNetwork.GoogleAds:
					provider = new GoogleAdsProvider ();
					break;
				case AdNetwork.HomeAds:
					provider = new HomeAdsProvider ();
					break;
			}
			return provider;
		}



		void Initialize ()
		{
			debug_mode = ProjectSettingsManager.settings.ads_manager_debug;

			AdsSettings.Init ();

			SetProviders (AdsSettings.GetProvidersList ());
			foreach (KeyValuePair <AdType, HomeAdCounter> pair in ad_counters) {
				HomeAdCounter counter = pair.Value;
				// Starting at 1 - interval makes the first home ad fall on the interval-th show:
				// with interval 3 the counter starts at -2, and -2 and -1 give a nonzero remainder
				// while 0 gives zero.
				counter.counter = -HomeAdsSettings.GetAdInterval (counter.param) + 1;
			}
		}

		void SubscribeListeners ()
		{
			AdsInterop.OnShowBannerAd += ShowBanner;
			AdsInterop.OnHideBannerAd += HideBanner;
			AdsInterop.OnShowNativeAd += ShowNativeAd;
			AdsInterop.OnHideNativeAd += HideNativeAd;
			AdsInterop.OnInitialiseAds += InitAds;
			AdsInterop.OnShowInterstitialAd += ShowInterstitial;
			AdsInterop.OnShowRewarded += ShowRewarded;
			AdsInterop.OnRefreshBannerAd += RefreshBannerAd;
			AdsInterop.OnRefreshNativeAd += RefreshNativeAd;
			AdsInterop.OnDisableAds += DisableAds;
			AdsInterop.OnEnableAds += EnableAds;

			HomeAdsSettings.OnHomeAdsIDsUpdated += OnHomeAdsIDsUpdated;
		}

		void UnsubscribeListeners ()
		{
			AdsInterop.OnShowBannerAd -= ShowBanner;
			AdsInterop.OnHideBannerAd -= HideBanner;
			AdsInterop.OnShowNativeAd -= ShowNativeAd;
			AdsInterop.OnHideNativeAd -= HideNativeAd;
			AdsInterop.OnInitialiseAds -= InitAds;
			AdsInterop.OnShowInterstitialAd -= ShowInterstitial;
			AdsInterop.OnShowRewarded -= ShowRewarded;
			AdsInterop.OnRefreshBannerAd -= RefreshBannerAd;
			AdsInterop.OnRefreshNativeAd -= RefreshNativeAd;
			AdsInterop.OnDisableAds -= DisableAds;
			AdsInterop.OnEnableAds -= EnableAds;

			HomeAdsSettings.OnHomeAdsIDsUpdated -= OnHomeAdsIDsUpdated;
		}

		void ShowBanner (bool use_home_ads)
		{
			// The counter is checked before this show increments it.
			use_home_ads = use_home_ads || CanUseHome (AdType.Banner);
			LogMessage ("ShowBanner: use_home_ads " + use_home_ads);
			banner_visible = true;
			banner_use_home_ads = use_home_ads;
			UpdateBannerAds ();
			IncrementCounter (AdType.Banner);
		}

		void HideBanner ()
		{
			banner_visible = false;
			UpdateBannerAds ();
		}

		/// <summary>
		/// The home provider wins when home ads are wanted and it has a banner; otherwise the first
		/// provider in list order with a banner wins. Every provider is called, with true only for
		/// the winner, so every other provider gets false, and all get false while hidden.
		/// </summary>
		void UpdateBannerAds ()
		{
			int home_index = -1;
			if (banner_visible && banner_use_home_ads) {
				IHomeAdsProvider provider = GetHomeAdsProvider ();
				if (provider != null) {
					if (provider.IsBannerAdAvailable ()) {
						home_index = home_ads_index;
					}
				}
			}

			for (int i = 0; i < ad_providers.Count; i++) {
				if (banner_visible && home_index < 0) {
					if (ad_providers [i].IsBannerAdAvailable ()) {
						home_index = i;
					}
				}
				ad_providers [i].ShowBannerAd (banner_visible && i == home_index);
			}
		}

		void RefreshBannerAd (AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
		{
			for (int i = 0; i < ad_providers.Count; i++) {
				ad_providers [i].RefreshBannerAd (ad_pos, ad_size);
			}

			// After the providers refresh, the choice of which provider shows is made again.
			UpdateBannerAds ();
		}



		void ShowNativeAd (bool use_home_ads)
		{
			use_home_ads = use_home_ads || CanUseHome (AdType.Native);
			LogMessage ("ShowNativeAd: use_home_ads " + use_home_ads);
			native_visible = true;
			native_use_home_ads = use_home_ads;
			UpdateNativeAds ();
			IncrementCounter (AdType.Native);
		}

		void HideNativeAd ()
		{
			native_visible = false;
			UpdateNativeAds ();
		}

		/// <summary>
		/// Same selection as UpdateBannerAds, applied to native ads.
		/// </summary>
		void UpdateNativeAds ()
		{
			bool exists = false;
			int home_index = -1;
			if (native_visible && native_use_home_ads) {
				IHomeAdsProvider provider = GetHomeAdsProvider ();
				if (provider != null) {
					if (provider.IsNativeAdAvailable ()) {
						home_index = home_ads_index;
					}
				}
			}
			for (int i = 0; i < ad_providers.Count; i++) {
				if (native_visible && home_index < 0) {
					if (ad_providers [i].IsNativeAdAvailable ()) {
						home_index = i;
					}
				}
				ad_providers [i].ShowNativeAd (!exists && native_visible && i == home_index);
			}
		}

		void RefreshNativeAd (AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
		{
			for (int i = 0; i < ad_providers.Count; i++) {
				ad_providers [i].RefreshNativeAd (ad_pos, ad_size);
			}
			UpdateNativeAds ();
		}




		void ShowInterstitial (bool use_home_ads = false)
		{
			use_home_ads = use_home_ads || CanUseHome (AdType.Interstitial);
			LogMessage ("ShowInterstitial: use_home_ads " + use_home_ads);

			// When the home provider refuses or is absent, the request falls through to the normal
			// list, which can still include the home provider.
			if (use_home_ads) {
				IHomeAdsProvider provider = GetHomeAdsProvider ();
				if (provider != null) {
					if (provider.ShowInterstitialAd ()) {
						return;
					}
				}
			}

			for (int i = 0; i < ad_providers.Count; i++) {
				if (ad_providers [i].ShowInterstitialAd ())
					return;
			}
			// No provider showed anything, so a close is reported at once and callers waiting for
			// one are not left waiting.
			OnInterClosed ();
		}


		void ShowRewarded (bool use_home_ads = false)
		{
			use_home_ads = use_home_ads || CanUseHome (AdType.Rewarded);
			LogMessage ("ShowRewarded: use_home_ads " + use_home_ads);

			if (use_home_ads) {
				IHomeAdsProvider provider = GetHomeAdsProvider ();
				if (provider != null) {
					if (provider.ShowRewardedAd ()) {
						return;
					}
				}
			}

			for (int i = 0; i < ad_providers.Count; i++) {
				if (ad_providers [i].ShowRewardedAd ())
					return;
			}
			// Reports a close when no provider accepted, as for interstitials.
			OnRewardedClosed ();
		}



		/// <summary>
		/// True only when the interval is above 1 and the counter is a multiple of it; with
		/// interval 3 and a start of -2, the 3rd, 6th, 9th shows qualify. An interval of 0 or 1
		/// never picks home ads.
		/// </summary>
		bool CanUseHome (AdType ad_type)
		{
			HomeAdCounter counter = ad_counters [ad_type];

			int int_interval = HomeAdsSettings.GetAdInterval (counter.param);
			bool can_use = int_interval > 1 && counter.counter % int_interval == 0;

			return can_use;
		}



		void IncrementCounter (AdType ad_type)
		{
			ad_counters [ad_type].Increment ();
		}




		/// <summary>
		/// Each provider gets every handler attached and its settings passed, in list order.
		/// </summary>
		public void InitAds (bool ads_enabled, bool children_tagged, bool for_families)
		{
			bool home_set = false;
			LogMessage ("Initialising providers count " + ad_providers.Count);
			for (int i = 0; i < ad_providers.Count; i++) {
				InitialiseProvider (ad_providers [i], ads_enabled, children_tagged, for_families);
				if (!home_set && ad_providers [i].GetNetworkType () == AdNetwork.HomeAds) {
					home_set = true;
				}
			}
		}



		void InitialiseProvider (IAdProvider provider, bool ads_enabled, bool children_tagged, bool for_families)
		{
			// Handlers are attached before Init, so any event a provider raises from within Init
			// reaches them.
			provider.OnInterstitialClosed += OnInterClosed;
			provider.OnBannerReadyChanged += BannerReadyChanged;
			provider.OnNativeReadyChanged += NativeReadyChanged;
			provider.OnRewardedClosed += OnRewardedClosed;
			provider.OnRewardedCompleted += OnRewardedCompleted;
			provider.OnEventOccured += LogEvent;

			provider.OnInterstitialShown += InterstitialShown;
			provider.OnRewardedShown += RewardedShown;

			provider.OnBannerEvent += SendBannerAvailable;
			provider.OnInterstitialEvent += SendInterstitialAvailable;
			provider.OnNativeEvent += SendNativeAvailable;
			provider.OnRewardedEvent += SendRewardedAvailable;

			// The provider states which settings it needs, and AdsSettings supplies only those.
			provider.Init (ads_enabled, children_tagged, for_families, AdsSettings.GetSettings (provider.GetNecessaryParams ()));
		}


		/// <summary>
		/// Builds the new list aside and swaps it in at the end, so ad_providers never holds a
		/// partial list. A network listed twice is added once, in its first position.
		/// </summary>
		public void SetProviders (AdNetwork[] providers)
		{
			int home_index = -1;

			List<IAdProvider> new_providers = new List<IAdProvider> ();
			for (int i = 0; i < providers.Length; i++) {
				AdNetwork net = providers [i];
				if (new_providers.FindIndex (X => X.GetNetworkType () == net) >= 0) {
				} else {
					IAdProvider provider = GetProvider (net);
					if (provider != null) {
						new_providers.Add (provider);

						// The home ads provider also gets its IDs pushed at once, one call per
						// entry in HomeAdsSettings.home_ads_params.
						if (net == AdNetwork.HomeAds) {
							int new_ind = new_providers.Count - 1;
							IHomeAdsProvider home_ads = new_providers [new_ind] as IHomeAdsProvider;
							if (home_ads != null) {
								home_index = new_ind;
								SetHomeAdsProvider (home_ads);
							}
						}
					}
				}

			}
			home_ads_index = home_index;
			ad_providers = new_providers;
		}


		IHomeAdsProvider GetHomeAdsProvider ()
		{
			IHomeAdsProvider provider = null;
			// The bounds check keeps an index from an older list from reaching past the current
			// one.
			if (home_ads_index >= 0 && home_ads_index < ad_providers.Count) {
				provider = ad_providers [home_ads_index] as IHomeAdsProvider;
			}
			return provider;
		}



		void SetHomeAdsProvider (IHomeAdsProvider home_ads_provider)
		{
			if (home_ads_provider != null) {
				for (int i = 0; i < HomeAdsSettings.home_ads_params.Length; i++) {
					UpdateHomeAdsIDs (home_ads_provider, HomeAdsSettings.home_ads_params [i], HomeAdsSettings.GetIDs (HomeAdsSettings.home_ads_params [i]));
				}
			}
		}


		void UpdateHomeAdsIDs (IHomeAdsProvider home_ads_provider, ProviderParams param, string[] ids)
		{
			if (home_ads_provider != null) {
				home_ads_provider.SetHomeAdsIDs (param, ids);
			}
		}


		/// <summary>
		/// Passes IDs that change later on to the current home provider, if there is one.
		/// </summary>
		void OnHomeAdsIDsUpdated (ProviderParams param, string[] ids)
		{
			IHomeAdsProvider home_provider = GetHomeAdsProvider ();
			if (home_provider != null) {
				UpdateHomeAdsIDs (home_provider, param, ids);
			}
		}



		bool HasProvider (AdNetwork net)
		{
			return ad_providers.FindIndex (X => X.GetNetworkType () == net) >= 0;
		}


		void DisableAds ()
		{
			for (int i = 0; i < ad_providers.Count; i++) {
				ad_providers [i].DisableAds ();
			}
		}

		void EnableAds ()
		{
			for (int i = 0; i < ad_providers.Count; i++) {
				ad_providers [i].EnableAds ();
			}
		}




		/// <summary>
		/// OnMessageLogged receives every message whether or not debug_mode is set; error messages
		/// are prefixed with "~" so a listener can tell them apart.
		/// </summary>
		public static void LogMessage (string message, bool error = false)
		{
			if (debug_mode) { 
				if (error) {
					Debug.LogError ("@ AdsError @ " + message);
				} else {
					Debug.Log ("@ Ads @ " + message);
				}
			}
			if (OnMessageLogged != null) { 
				OnMessageLogged ((error ? "~" : string.Empty) + message); 
			}
		}

		public static void LogEvent (string message)
		{
			AnalyticsManager.LogEvent (AnalyticsEvents.Custom, message);
		}

		public delegate void DelayedCallback ();


		/// <summary>
		/// Runs callback after t seconds of scaled time, through a coroutine on this object.
		/// </summary>
		public void DelayedCall (DelayedCallback callback, float t)
		{
			StartCoroutine (WaitAndExecute (callback, t));
		}
		System.Collections.IEnumerator WaitAndExecute (DelayedCallback callback, float t)
		{
			yield return new WaitForSeconds (t);
			callback ();
		}




		#region Availability Events
		public static void SendBannerAvailable (AdNetwork net, bool is_available)
		{
			AdsInterop.BannerEvent (net.ToString (), is_available);
		}

		/// <summary>
		/// A provider's banner readiness changed, so the shown provider is picked again.
		/// </summary>
		void BannerReadyChanged ()
		{
			UpdateBannerAds ();
		}

		/// <summary>
		/// Interstitial and rewarded counters advance only when a provider reports an ad actually
		/// shown, not when one is requested.
		/// </summary>
		void InterstitialShown ()
		{
			IncrementCounter (AdType.Interstitial);
			AdsInterop.InterstitialShown ();
		}

		void OnInterClosed ()
		{
			AdsInterop.InterstitialClosed ();
		}

		public static void SendInterstitialAvailable (AdNetwork net, bool is_available)
		{
			AdsInterop.InterstitialEvent (net.ToString (), is_available);
		}

		void RewardedShown ()
		{
			IncrementCounter (AdType.Rewarded);
			AdsInterop.RewardedShown ();
		}

		void OnRewardedCompleted ()
		{
			AdsInterop.RewardedCompleted ();
		}
	
		void OnRewardedClosed ()
		{
			AdsInterop.RewardedClosed ();
		}

		public static void SendRewardedAvailable (AdNetwork net, bool is_available)
		{
			AdsInterop.RewardedEvent (net.ToString (), is_available);
		}

		void NativeReadyChanged ()
		{
			UpdateNativeAds ();
		}

		public static void SendNativeAvailable (AdNetwork net, bool is_available)
		{
			AdsInterop.NativeEvent (net.ToString (), is_available);
		}
		#endregion
	}
}
