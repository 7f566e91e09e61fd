// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): ads load at once; a shown interstitial
// or rewarded ad opens and closes at once, raising its callbacks; what the player would see is printed as [ad] lines.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum PurchaseResolutionType { }

	public interface ICustomInAppPurchase
	{
		string ProductId { get; }
		void RecordResolution(PurchaseResolutionType resolution);
	}

	public enum AdPosition { Bottom }

	public class AdSize
	{
		internal readonly int width, height;

		public AdSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class AdRequest
	{
		internal bool childDirected;
		internal string extras = "";

		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				request.childDirected = tagForChildDirectedTreatment;
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				request.extras += " " + key + "=" + value;
				return this;
			}

			public AdRequest Build() => request;
		}

		public override string ToString() => "child_directed=" + childDirected + extras;
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;

		readonly string adUnitId;
		readonly AdSize size;
		readonly AdPosition position;
		AdRequest request;
		bool hidden, destroyed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			size = adSize;
			this.position = position;
		}

		bool OnScreen => request != null && !hidden && !destroyed;

		void SetState(Action change)
		{
			bool was = OnScreen;
			change();
			if (OnScreen != was)
				EngineHost.Print("[ad] banner " + adUnitId + (OnScreen ? " shown " + size.width + "x" + size.height + " " + position + " (" + request + ")" : " hidden"));
		}

		/// <summary>
		/// In this stub OnAdLoaded is raised before LoadAd returns, while the Google plugin raises
		/// it later, once the ad has arrived.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			SetState(() => this.request = request);
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() => SetState(() => hidden = false);

		public void Hide() => SetState(() => hidden = true);

		public void Destroy() => SetState(() => destroyed = true);
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;

		readonly string adUnitId, kind;
		AdRequest request;

		public InterstitialAd(string adUnitId) : this(adUnitId, "interstitial") { }

		protected InterstitialAd(string adUnitId, string kind) { this.adUnitId = adUnitId; this.kind = kind; }

		public void LoadAd(AdRequest request)
		{
			this.request = request;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => request != null;

		/// <summary>
		/// Opening, reward and closing all happen inside Show here, so every callback runs before
		/// it returns. With the real plugin, the ad stays on screen until the user closes it.
		/// </summary>
		public void Show()
		{
			if (request == null)
				return;
			Print("opened (" + request + ")");
			request = null;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Opened();
			Print("closed");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void Opened() { }

		protected void Print(string line) => EngineHost.Print("[ad] " + kind + " " + adUnitId + " " + line);
	}

	public class RewardedAd : InterstitialAd
	{
		public event EventHandler<EventArgs> OnUserEarnedReward;

		public RewardedAd(string adUnitId) : base(adUnitId, "rewarded") { }

		/// <summary>
		/// Every show earns the reward in this stub, whereas a real user can close a rewarded ad
		/// before earning it.
		/// </summary>
		protected override void Opened()
		{
			Print("reward earned");
			OnUserEarnedReward?.Invoke(this, EventArgs.Empty);
		}
	}
}
