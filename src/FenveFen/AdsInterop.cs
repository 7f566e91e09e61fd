/*
 * Carries ad requests and ad notifications through static events. Each method only raises its
 * matching event, and the ?. means a call with no subscriber does nothing. Nothing is queued, so a
 * request raised before its listener has subscribed is lost. Because the events are static, a
 * subscriber stays attached until it unsubscribes, as ManagerGoogle does in OnDisable.
 */
using System;

namespace FenveFen
{
	/// <summary>
	/// Message hub: the game raises the requests AdsManager listens to; AdsManager raises the
	/// notifications the game and AdEventsListener listen to.
	/// </summary>
	public static class AdsInterop
	{
		/// <summary>
		/// NeatPlugProvider parses this value's name into AdmobAd.AdLayout. A new value needs a
		/// member of the same name there, or Utils.ToEnum throws when the banner is refreshed.
		/// </summary>
		public enum AdPosition
		{
			Bottom_Centered
		}

		/// <summary>
		/// GoogleAdsProvider copies width and height into the SDK's own AdSize, so 320x50 here
		/// becomes a 320x50 banner view.
		/// </summary>
		public class AdSize
		{
			public static readonly AdSize Standard_banner_320x50 = new AdSize (320, 50);
			public readonly int width;
			public readonly int height;

			public AdSize (int w, int h)
			{
				width = w;
				height = h;
			}
		}

		#region Requests
		/// <summary>
		/// Arguments in InitialiseAds order: ads enabled, tag for child-directed treatment,
		/// designed for families.
		/// </summary>
		public static event Action<bool, bool, bool> OnInitialiseAds;
		/// <summary>
		/// The bool is use_home_ads, passed through unchanged.
		/// </summary>
		public static event Action<bool> OnShowBannerAd;
		public static event Action OnHideBannerAd;
		public static event Action<AdPosition, AdSize> OnRefreshBannerAd;
		public static event Action<bool> OnShowNativeAd;
		public static event Action OnHideNativeAd;
		public static event Action<AdPosition, AdSize> OnRefreshNativeAd;
		public static event Action<bool> OnShowInterstitialAd;
		public static event Action<bool> OnShowRewarded;
		public static event Action OnDisableAds;
		public static event Action OnEnableAds;

		/// <summary>
		/// ManagerGoogle.Start calls this once, with every request tagged for children and
		/// families.
		/// </summary>
		public static void InitialiseAds (bool ads_enabled, bool children_tagged, bool for_families)
		{
			OnInitialiseAds?.Invoke (ads_enabled, children_tagged, for_families);
		}

		public static void ShowBannerAd (bool use_home_ads)
		{
			OnShowBannerAd?.Invoke (use_home_ads);
		}

		public static void HideBannerAd ()
		{
			OnHideBannerAd?.Invoke ();
		}

		public static void RefreshBannerAd (AdPosition pos, AdSize size)
		{
			OnRefreshBannerAd?.Invoke (pos, size);
		}

		public static void ShowNativeAd (bool use_home_ads)
		{
			OnShowNativeAd?.Invoke (use_home_ads);
		}

		public static void HideNativeAd ()
		{
			OnHideNativeAd?.Invoke ();
		}

		public static void RefreshNativeAd (AdPosition pos, AdSize size)
		{
			OnRefreshNativeAd?.Invoke (pos, size);
		}

		public static void ShowInterstitialAd (bool use_home_ads)
		{
			OnShowInterstitialAd?.Invoke (use_home_ads);
		}

		public static void ShowRewarded (bool use_home_ads)
		{
			OnShowRewarded?.Invoke (use_home_ads);
		}

		public static void DisableAds ()
		{
			OnDisableAds?.Invoke ();
		}

		public static void EnableAds ()
		{
			OnEnableAds?.Invoke ();
		}
		#endregion

		#region Notifications
		/// <summary>
		/// Raised by the ad side. ManagerGoogle relays the interstitial pair to its own static
		/// events, and ExternalLinksManager hides links between them.
		/// </summary>
		public static event Action OnInterstitialShown;
		public static event Action OnInterstitialClosed;
		public static event Action OnRewardedShown;
		public static event Action OnRewardedCompleted;
		public static event Action OnRewardedClosed;
		/// <summary>
		/// net names the network. In the providers, true follows a load and false follows showing
		/// the ad, which uses it up.
		/// </summary>
		public static event Action<string, bool> OnBannerEvent;
		public static event Action<string, bool> OnInterstitialEvent;
		public static event Action<string, bool> OnNativeEvent;
		public static event Action<string, bool> OnRewardedEvent;

		public static void InterstitialShown ()
		{
			OnInterstitialShown?.Invoke ();
		}

		public static void InterstitialClosed ()
		{
			OnInterstitialClosed?.Invoke ();
		}

		public static void RewardedShown ()
		{
			OnRewardedShown?.Invoke ();
		}

		public static void RewardedCompleted ()
		{
			OnRewardedCompleted?.Invoke ();
		}

		public static void RewardedClosed ()
		{
			OnRewardedClosed?.Invoke ();
		}

		public static void BannerEvent (string net, bool available)
		{
			OnBannerEvent?.Invoke (net, available);
		}

		public static void InterstitialEvent (string net, bool available)
		{
			OnInterstitialEvent?.Invoke (net, available);
		}

		public static void NativeEvent (string net, bool available)
		{
			OnNativeEvent?.Invoke (net, available);
		}

		public static void RewardedEvent (string net, bool available)
		{
			OnRewardedEvent?.Invoke (net, available);
		}
		#endregion
	}
}
