/*
 * Wraps Android AdMob rewarded video. Start subscribes to the controller's loaded, closed, failed
 * and rewarded callbacks, starts the first load, and listens for the LoadVideo and ShowVideo
 * events. is_ready records whether a loaded video is waiting: a successful load sets it, and a
 * failed load or a close clears it. The reward callback has an empty body here.
 */
using UnityEngine;
using SA.Common;
using SA.Common.Pattern;
public class KiwiAOS_Mediation : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by all instances and can be read without a reference to one.
	/// </summary>
	public static bool is_ready = false;
	private void Start()
	{
		AndroidAdMobController.Instance.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
		AndroidAdMobController.Instance.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;
		AndroidAdMobController.Instance.OnRewardedVideoAdFailedToLoad += HandleOnRewardedVideoAdFailedToLoad;
		AndroidAdMobController.Instance.OnRewarded += HandleOnOnRewarded;
		LoadRewardedVideoAd();
		EventManager.AddListener(EVENT.LoadVideo, LoadRewardedVideoAd);
		EventManager.AddListener(EVENT.ShowVideo, ShowRewardedVideoAd);
	}

	/// <summary>
	/// Removes the same four controller handlers that Start added, so the controller singleton
	/// holds no delegates to this destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		AndroidAdMobController.Instance.OnRewardedVideoLoaded -= HandleOnRewardedVideoLoaded;
		AndroidAdMobController.Instance.OnRewardedVideoAdClosed -= HandleOnRewardedVideoAdClosed;
		AndroidAdMobController.Instance.OnRewardedVideoAdFailedToLoad -= HandleOnRewardedVideoAdFailedToLoad;
		AndroidAdMobController.Instance.OnRewarded -= HandleOnOnRewarded;
	}

	private void HandleOnOnRewarded(string result, int reward)
	{

	}

	private void HandleOnRewardedVideoAdFailedToLoad(int result)
	{
		is_ready = false;
	}

	private void HandleOnRewardedVideoLoaded()
	{
		is_ready = true;
	}

	private void HandleOnRewardedVideoAdClosed()
	{
		// Reloads after every close. The shown video is gone, so is_ready stays false until this
		// load succeeds.
		is_ready = false;
		LoadRewardedVideoAd();
	}

	void LoadRewardedVideoAd()
	{
		AndroidAdMobController.Instance.LoadRewardedVideo();
	}

	void ShowRewardedVideoAd()
	{
		AndroidAdMobController.Instance.ShowRewardedVideo();
	}
	public enum EVENT
	{
		ShowVideo,
		LoadVideo,
	}
}
