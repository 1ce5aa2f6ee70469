using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// This is Ad control class : contain All displayed Ads controll functions
/// </summary>
public class ADMb : MonoBehaviour
{

	private static GameObject gmobj;
	private static GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;

	public bool isTesting;
	public BannerAd banner;
	public FullBanner fulladbanner;

	#region Setup
	static string outputMessage = string.Empty;

	public static string OutputMessage
	{
		set { outputMessage = value; }
	}

	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		gmobj = gameObject;
		DontDestroyOnLoad(gameObject);
	}
	void Start()
	{
		rewardBasedVideo = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
		new MyAdEvents(rewardBasedVideo);
	}

	void Update()
	{
		if (fulladbanner == null)
		{
			GameObject adObj = new GameObject("FullAdBanner");
			fulladbanner = adObj.AddComponent<FullBanner>();
			fulladbanner.isTesting = isTesting;
            fulladbanner.Show(false);
        }
	}
	#endregion

	#region Show Functions
	public static void ShoBannerAd()
	{
		if (gmobj != null)
		{
			ADMb me = gmobj.GetComponent<ADMb>();

			HideBanner();
			GameObject adObj = new GameObject("BannerAd");
			me.banner = adObj.AddComponent<BannerAd>();
			me.banner.isTesting = me.isTesting;
			me.banner.RequestBanner();
		}
	}

	public static void HideBanner()
	{
		if (gmobj != null)
		{
			ADMb me = gmobj.GetComponent<ADMb>();

			if (me.banner != null)
			{
				Destroy(me.banner.gameObject);
			}
		}
	}

	public static void ShowFullAd(bool show)
	{
		if (show)
		{
			HideBanner();
		}

		if (gmobj != null)
		{
			ADMb me = gmobj.GetComponent<ADMb>();

			if (me.fulladbanner != null)
			{
				if(show)
					me.fulladbanner.Show(show);

				return;
			}
			GameObject adObj = new GameObject("FullAdBanner");
			me.fulladbanner = adObj.AddComponent<FullBanner>();
			me.fulladbanner.isTesting = me.isTesting;
            me.fulladbanner.Show(show);
        }
	}

	#endregion
}









public class MyAdEvents
{

	public FullBanner fullad;
	public bool isLoading;
	public bool isLoaded;
	public int adType = -1;

	public MyAdEvents() { }

	public MyAdEvents(GoogleMobileAds.Api.InterstitialAd ad)
	{
		ad.OnAdLoaded += OnAdLoaded;
		ad.OnAdFailedToLoad += OnAdFailedToLoad;
		ad.OnAdOpening += OnAdOpening;
		ad.OnAdClosed += HandleClosed;
		ad.OnAdLeavingApplication += OnAdLeavingApplication;
		adType = 1;
		isLoading = true;

	}
	public MyAdEvents(GoogleMobileAds.Api.BannerView ad)
	{
		ad.OnAdLoaded += OnAdLoaded;
		ad.OnAdFailedToLoad += OnAdFailedToLoad;
		ad.OnAdOpening += OnAdOpening;
		ad.OnAdClosed += HandleClosed;
		ad.OnAdLeavingApplication += OnAdLeavingApplication;
		adType = 0;
		isLoading = true;
	}
	public MyAdEvents(GoogleMobileAds.Api.RewardBasedVideoAd ad)
	{
		ad.OnAdLoaded += OnAdLoaded;
		ad.OnAdFailedToLoad += OnAdFailedToLoad;
		ad.OnAdOpening += OnAdOpening;
		ad.OnAdClosed += HandleClosed;
		ad.OnAdLeavingApplication += OnAdLeavingApplication;
		ad.OnAdRewarded += OnVideoAdRewarded;
		ad.OnAdStarted += OnVideoAdStarted;

		adType = 2;
		isLoading = true;
	}

	public void OnAdLoaded(object sender, System.EventArgs args)
	{
		isLoaded = true;
		isLoading = false;
	}
	public void OnAdOpening(object sender, System.EventArgs args)
	{
		isLoaded = false;

	}
	public void OnAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
	{
		isLoaded = false;
		isLoading = false;

		if (adType == 1 && fullad != null)
		{
			fullad.DestroyThis();
		}
	}

	public void HandleClosed(object sender, System.EventArgs args)
	{
		isLoaded = false;

		if (adType == 1 && fullad != null)
		{
			fullad.DestroyThis();
		}

	}
	public void OnAdLeavingApplication(object sender, System.EventArgs args)
	{
		isLoaded = false;
		if (adType == 1 && fullad != null)
		{
			fullad.DestroyThis();
		}
	}

	public void OnVideoAdRewarded(object sender, GoogleMobileAds.Api.Reward args)
	{

	}
	public void OnVideoAdStarted(object sender, System.EventArgs args)
	{
		isLoaded = false;

	}
}

public class BannerAd : MonoBehaviour
{
	public BannerView bannerView;
	private MyAdEvents bannerEvents;
	public bool isTesting;

	public void RequestBanner()
	{
#if UNITY_ANDROID
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "ca-app-pub-3940256099942544/2934735716";
#else
        string adUnitId = "unexpected_platform";
#endif

		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		bannerEvents = new MyAdEvents(bannerView);

		bannerView.LoadAd(createAdRequest());
		StartCoroutine(LoadAndDisplayAd());

	}

	IEnumerator LoadAndDisplayAd()
	{
		if (bannerEvents.isLoading)
		{
			while (bannerEvents.isLoading)
			{
				yield return null;
			}
		}

		if (!bannerEvents.isLoaded)
		{
			Destroy(gameObject);
		}
	}

	public void DestroyThisAd()
	{
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		bannerView.Destroy();
	}

	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.AddKeyword("game")
			.Build();
	}
}

public class FullBanner : MonoBehaviour
{
	private InterstitialAd interstitial;
	private MyAdEvents fulladevents;
	public bool isTesting;
	public bool loadAndShow;

	public void RequestInterstitial()
	{
		DontDestroyOnLoad(gameObject);
#if UNITY_ANDROID
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        
#else
        string adUnitId = "unexpected_platform";
#endif

		interstitial = new InterstitialAd(adUnitId);

		fulladevents = new MyAdEvents(interstitial);
		fulladevents.fullad = this;

		interstitial.LoadAd(createAdRequest());

		if (loadAndShow)
		{
			StartCoroutine(LoadAndDisplayAd());
		}
	}

	public void DestroyThis()
	{
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		interstitial.Destroy();
	}
	public void Show(bool loadandshow)
	{
		loadAndShow = loadandshow;

		if (interstitial == null)
		{
			RequestInterstitial();
			return;
		}

		if (loadAndShow)
		{
			StartCoroutine(LoadAndDisplayAd());
		}
	}
	IEnumerator LoadAndDisplayAd()
	{
		if (fulladevents.isLoading)
		{
			while (fulladevents.isLoading)
			{
				yield return null;
			}
		}

		if (!fulladevents.isLoaded)
		{
			Destroy(gameObject);
			yield break;
		}
		if (!interstitial.IsLoaded())
		{
			Destroy(gameObject);
			yield break;
		}
		if (loadAndShow)
		{
			interstitial.Show();
		}
	}

	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
				.AddKeyword("game")
				.Build();
	}
}

namespace GoogleMobileAds.Api
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public AdFailedToLoadEventArgs()
		{

		}

		public string Message { get; set; }
	}
	public class CustomNativeEventArgs : System.EventArgs
	{
		public CustomNativeEventArgs()
		{

		}

		public CustomNativeTemplateAd nativeAd { get; set; }
	}
	
	public class Reward : System.EventArgs
	{
		public Reward()
		{

		}

		public string Type { get; set; }

		public double Amount { get; set; }
	}
	}
