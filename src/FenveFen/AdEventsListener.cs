/*
 * Keeps, for each ad type, the latest availability that each network reported, and passes every
 * report on to its own listeners. The first instance survives scene loads and subscribes to the
 * four AdsInterop availability events; each handler tags the report with its EventSource and calls
 * AdEvent. AdEvent stores the flag in that type's dictionary before raising OnAdEvent. GetSrcReady
 * then answers whether any network of a type is currently ready.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace FenveFen
{
	public class AdEventsListener : MonoBehaviour
	{
		public enum EventSource 
		{Banner, Interstitial, Rewarded, Native};

		/// <summary>
		/// Carries the network name, ad type and availability flag; AdEvent raises it only after
		/// the value is stored, so a listener that calls GetSrcReady sees the new state.
		/// </summary>
		public static Action<string, EventSource, bool> OnAdEvent;


		public static AdEventsListener Instance;


		/// <summary>
		/// Each dictionary maps a network name to the last availability it reported for one ad
		/// type.
		/// </summary>
		Dictionary<string, bool> banner_ready = new Dictionary<string, bool> ();
		Dictionary<string, bool> interstitial_ready = new Dictionary<string, bool> ();
		Dictionary<string, bool> native_ready = new Dictionary<string, bool> ();
		Dictionary<string, bool> rewarded_ready = new Dictionary<string, bool> ();


		void Awake ()
		{
			// Later copies are destroyed without subscribing, so one report is never recorded or
			// raised twice.
			if (Instance == null) {
				Instance = this;
				DontDestroyOnLoad (gameObject);				
				Subscribe ();
			}else {
				Debug.LogWarning ("Not allowed multiple instances of AdEventsListener");
				Destroy (gameObject);
			}
		}





		#region Ads Events Interop
		void Subscribe ()
		{
			AdsInterop.OnBannerEvent += AdsInterop_OnBannerEvent;
			AdsInterop.OnInterstitialEvent += AdsInterop_OnInterEvent;
			AdsInterop.OnNativeEvent += AdsInterop_OnNativeEvent;
			AdsInterop.OnRewardedEvent += AdsInterop_OnRewardedEvent;
		}

		void Unsubscribe ()
		{
			AdsInterop.OnBannerEvent -= AdsInterop_OnBannerEvent;
			AdsInterop.OnInterstitialEvent -= AdsInterop_OnInterEvent;
			AdsInterop.OnNativeEvent -= AdsInterop_OnNativeEvent;
			AdsInterop.OnRewardedEvent -= AdsInterop_OnRewardedEvent;
		}
		void AdsInterop_OnRewardedEvent (string net, bool available)
		{
			AdEvent (net, EventSource.Rewarded, available);
		}
		void AdsInterop_OnNativeEvent (string net, bool available)
		{
			AdEvent (net, EventSource.Native, available);
		}
		void AdsInterop_OnInterEvent (string net, bool available)
		{
			AdEvent (net, EventSource.Interstitial, available);
		}
		void AdsInterop_OnBannerEvent (string net, bool available)
		{
			AdEvent (net, EventSource.Banner, available);
		}
		#endregion



		void AdEvent (string net, EventSource src, bool available)
		{
			Dictionary<string, bool> src_ready_dict = GetAdReady (src);
			// A network's first report adds its key and later reports overwrite it, so each
			// network has one entry holding its latest flag.
			if (!src_ready_dict.ContainsKey (net)) {
				src_ready_dict.Add (net, available);
			} else {
				src_ready_dict [net] = available;			
			}
			if (OnAdEvent != null) {
				OnAdEvent (net, src, available);
			}
		}



		public bool GetSrcReady (EventSource src)
		{
			bool ready = false;
			Dictionary<string, bool> src_ready_dict = GetAdReady (src);
			// Stops at the first ready network; an empty dictionary gives false, and {"A": false,
			// "B": true} gives true.
			foreach (KeyValuePair<string, bool> pair in src_ready_dict) {
				if (pair.Value == true) {
					ready = true;
					break;
				}
			}
			return ready;
		}

		/// <summary>
		/// Returns the stored dictionary itself, so changes by a caller alter the recorded state; a
		/// value outside the four cases gets a new empty dictionary.
		/// </summary>
		public Dictionary<string, bool> GetAdReady (EventSource src)
		{
			Dictionary<string, bool> src_ready = new Dictionary<string, bool> ();
			switch (src) {
				case EventSource.Banner:
					src_ready = banner_ready;
					break;
				case EventSource.Interstitial:
					src_ready = interstitial_ready;
					break;
				case EventSource.Native:
					src_ready = native_ready;
				break;
				case EventSource.Rewarded:
					src_ready = rewarded_ready;
					break;
			}
			return src_ready;
		}
	}
}
