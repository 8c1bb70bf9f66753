/*
 * Sets up Google Mobile Ads as a singleton that survives scene loads. Start copies the Android ad
 * unit IDs from the inspector into static fields and begins loading the interstitial and the
 * rewarded video, while the banner is only configured there and loads once RequestBanner is
 * called. Each full-screen ad is reloaded from its closed handler, so one is ready for the next
 * Show call. The static ad objects and IDs are shared by every caller, and the other handlers only
 * log through GameManager's debug switch.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using Object = UnityEngine.Object;

public class ShowAdmobMethods : MonoBehaviour
{
	private const string AD_TAG = "AdMob >> ";

	public string AndroidBannerID;

	public string AndroidInterstitialID;

	public string AndroidRewardedVideoID;

	public string IOSBannerID;

	public string IOSInterstitialID;

	public string IOSRewardedVideoID;

	public bool setupInterstitial;

	public bool setupRewardedVideo;

	public bool setupBanner;

	public BannerPostion bannerPosition;

	/// <summary>
	/// Shared static handle that RequestInterstitial replaces with a new object on each call.
	/// </summary>
	public static InterstitialAd interstitial;

	public static BannerView bannerView;

	public static RewardBasedVideoAd rewardedVideoAd;

	public static string bannerID;

	public static string interstitialID;

	public static string rewardedVideoID;

	public static AdPosition bannerAdPosition;

	private static ShowAdmobMethods _instance;

	/// <summary>
	/// Lazy lookup for callers that run before Awake has stored an instance; it finds the component
	/// in the scene and marks its GameObject to persist across scene loads.
	/// </summary>
	public static ShowAdmobMethods instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType<ShowAdmobMethods>();
				Object.DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	/// <summary>
	/// The first copy to wake becomes the singleton and persists across scene loads; any later copy
	/// destroys its own GameObject, so only one manager handles ad events.
	/// </summary>
	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			Object.DontDestroyOnLoad(this);
		}
		else if (this != _instance)
		{
			Object.Destroy(gameObject);
		}
	}

	private void Start()
	{
		if (setupBanner)
		{
			bannerID = AndroidBannerID;
			// The banner defaults to the top and moves to the bottom only when the inspector
			// choice is Bottom.
			bannerAdPosition = AdPosition.Top;
			if (bannerPosition == BannerPostion.Bottom)
			{
				bannerAdPosition = AdPosition.Bottom;
			}
		}
		if (setupInterstitial)
		{
			interstitialID = AndroidInterstitialID;
			RequestInterstitial(interstitialID);
		}
		if (setupRewardedVideo)
		{
			rewardedVideoID = AndroidRewardedVideoID;
			RequestRewardedVideo(rewardedVideoID);
		}
	}

	private void Update()
	{
	}

	public static void LogDebug(string message)
	{
		// Needs GameManager.instance to exist whenever an ad event fires, because each handler
		// logs through here.
		if (GameManager.instance.ShowDebugLogs)
		{
			Debug.Log(message);
		}
	}

	public static void RequestBanner()
	{
		// Checks the inspector flag, so no banner is created when setupBanner is off; bannerID and
		// bannerAdPosition must already have been set by Start.
		if (instance.setupBanner)
		{
			// Each call builds a new SmartBanner-sized view and replaces the static reference.
			bannerView = new BannerView(bannerID, AdSize.SmartBanner, bannerAdPosition);
			AdRequest request = new AdRequest.Builder().Build();
			bannerView.LoadAd(request);
		}
	}

	public static void RequestInterstitial(string adUnitId)
	{
		// A new ad object is created for each load, and the handlers are attached before LoadAd so
		// the loaded or failed result is received.
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		interstitial.LoadAd(request);
	}

	public static void RequestRewardedVideo(string key)
	{
		AdRequest request = new AdRequest.Builder().Build();
		// The rewarded ad is the plugin's shared singleton, and its handlers are attached before
		// LoadAd so the load result events arrive.
		rewardedVideoAd = RewardBasedVideoAd.Instance;
		rewardedVideoAd.OnAdLoaded += RewardedVideoAdLoaded;
		rewardedVideoAd.OnAdFailedToLoad += RewardedVideoAdFailedToLoad;
		rewardedVideoAd.OnAdOpening += RewardedVideoAdOpening;
		rewardedVideoAd.OnAdClosed += RewardedVideoAdClosed;
		rewardedVideoAd.OnAdLeavingApplication += RewardedVideoAdLeavingApplication;
		rewardedVideoAd.OnAdStarted += RewardedVideoAdStarted;
		rewardedVideoAd.OnAdRewarded += RewardedVideoAdRewarded;
		rewardedVideoAd.LoadAd(request, key);
	}

	public void ShowAdmobInterstitial()
	{
		// Show is skipped silently when nothing has finished loading; interstitial stays null
		// until RequestInterstitial has run.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}

	public void ShowAdmobRewardedVideo()
	{
		// rewardedVideoAd stays null until RequestRewardedVideo has run, for example when
		// setupRewardedVideo is off.
		if (rewardedVideoAd.IsLoaded())
		{
			rewardedVideoAd.Show();
		}
	}

	public static void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		LogDebug("AdMob >> InterstitialLoaded event received.");
	}

	public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		LogDebug("AdMob >> InterstitialFailedToLoad event received with message: " + args.Message);
	}

	public static void HandleInterstitialOpened(object sender, EventArgs args)
	{
		LogDebug("AdMob >> InterstitialOpened event received");
	}

	public static void HandleInterstitialClosing(object sender, EventArgs args)
	{
		LogDebug("AdMob >> InterstitialClosing event received");
	}

	public static void HandleInterstitialClosed(object sender, EventArgs args)
	{
		LogDebug("AdMob >> InterstitialClosed event received");
		// Requesting a new interstitial on close keeps one loading for the next
		// ShowAdmobInterstitial call.
		RequestInterstitial(interstitialID);
	}

	public static void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		LogDebug("AdMob >> InterstitialLeftApplication event received");
	}

	public static void RewardedVideoAdLeavingApplication(object sender, EventArgs args)
	{
		LogDebug("AdMob >> RewardedVideoAdLeavingApplication event received.");
	}

	public static void RewardedVideoAdClosed(object sender, EventArgs args)
	{
		LogDebug("AdMob >> RewardedVideoAdClosed event received.");
		// Reloads the same shared rewarded ad with the stored ID, so another video is ready after
		// each one closes.
		rewardedVideoAd.LoadAd(new AdRequest.Builder().Build(), rewardedVideoID);
	}

	public static void RewardedVideoAdOpening(object sender, EventArgs args)
	{
		LogDebug("AdMob >> RewardedVideoAdOpening event received.");
	}

	public static void RewardedVideoAdLoaded(object sender, EventArgs args)
	{
		LogDebug("AdMob >> RewardedVideoAdLoaded event received.");
	}

	public static void RewardedVideoAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		LogDebug("AdMob >> Rewarded Video Failed to load: " + args.Message);
	}

	public static void RewardedVideoAdStarted(object sender, EventArgs args)
	{
		LogDebug("AdMob >> RewardedVideoAdStarted event received.");
	}

	public static void RewardedVideoAdRewarded(object sender, Reward reward)
	{
		LogDebug("AdMob >> RewardedVideoAdStarted event received with reward : " + reward.Amount);
	}
}
