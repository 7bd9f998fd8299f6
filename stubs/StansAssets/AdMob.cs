// Stand-in for the Stan's Assets ad plugin: rewarded video, banner and interstitial that load and close at once.
using System;
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Pattern;

public class AndroidAdMobController : Singleton<AndroidAdMobController>
{
	public const int BANNER_HEIGHT = 100;	// 50 dp on a 720 px wide screen

	// Device record for the host and tests.
	public static int rewardedShown;
	public static int interstitialsShown;
	public static List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();

	public static void Reset()
	{
		rewardedShown = 0;
		interstitialsShown = 0;
		banners.Clear();
	}

	public event Action OnRewardedVideoLoaded;
	public event Action OnRewardedVideoAdClosed;
	public event Action<int> OnRewardedVideoAdFailedToLoad;
	public event Action<string, int> OnRewarded;
	public event Action OnInterstitialClosed;

	bool rewarded_loaded;
	bool interstitial_loaded;

	public void LoadRewardedVideo()
	{
		rewarded_loaded = true;
		if (OnRewardedVideoLoaded != null) OnRewardedVideoLoaded();
	}

	public void ShowRewardedVideo()
	{
		if (!rewarded_loaded)
			return;
		rewarded_loaded = false;
		rewardedShown++;
		// The reward type and amount are fixed here, whereas the plugin passes on what the ad
		// network reports for the ad unit.
		if (OnRewarded != null) OnRewarded("reward", 1);
		if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner { anchor = anchor, IsLoaded = true, height = BANNER_HEIGHT };
		banners.Add(banner);
		return banner;
	}

	public void LoadInterstitial()
	{
		interstitial_loaded = true;
	}

	public void ShowInterstitial()
	{
		if (!interstitial_loaded)
			return;
		interstitial_loaded = false;
		interstitialsShown++;
		if (OnInterstitialClosed != null) OnInterstitialClosed();
	}
}

public class GoogleMobileAdBanner
{
	public TextAnchor anchor;
	public bool IsLoaded;
	public bool IsVisible;
	public int height;	// pixels, once loaded

	public void Show() { IsVisible = true; }
	public void Hide() { IsVisible = false; }
}
