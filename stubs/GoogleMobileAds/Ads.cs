// Stand-in for the Google Mobile Ads SDK: there is no ad network, so each ad loads at once as a
// blank ad, Show opens and closes it at once, and each call is logged.
using System;
using UnityEngine;

// A blank ad never fails, pays a reward, starts a video or leaves the app, so those events are
// never raised.
#pragma warning disable CS0067

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddKeyword(string keyword)
			{
				Debug.Log("ads: keyword " + keyword);
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class CustomNativeTemplateAd
	{
	}

	/// <summary>The events and the load and show cycle that every ad format shares.</summary>
	public class BlankAd
	{
		readonly string kind;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		protected BlankAd(string kind)
		{
			this.kind = kind;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("ads: load " + kind);
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Debug.Log("ads: show " + kind);
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			Debug.Log("ads: destroy " + kind);
			loaded = false;
		}
	}

	public class BannerView : BlankAd
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner " + adUnitId)
		{
		}
	}

	public class InterstitialAd : BlankAd
	{
		public InterstitialAd(string adUnitId) : base("interstitial " + adUnitId)
		{
		}
	}

	public class RewardBasedVideoAd : BlankAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdStarted;

		RewardBasedVideoAd() : base("rewarded video")
		{
		}
	}
}
