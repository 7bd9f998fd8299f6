/*
 * Unlocks store achievements for the running platform. Awake publishes the component as Instance,
 * and UpdateAchievements passes the kind's enum name to Google Play on Android or to Game Center
 * on iPhone. Any other platform sends nothing.
 */
using UnityEngine;
using SA.Common.Pattern;

public class Kiwi_Platform : MonoBehaviour
{
	public enum ACHIEVEMENT_KIND
	{
		achievement_meet_the_universe,
		achievement_10_points_achieved,
		achievement_20_points_achieved,
		achievement_30_points_achieved,
		achievement_40_points_achieved,
		achievement_50_points_achieved,
		achievement_60_points_achieved,
		achievement_70_points_achieved,
		achievement_80_points_achieved,
		achievement_90_points_achieved,
		achievement_100_points_achieved,
		achievement_share_your_best_score,
	}

	public static Kiwi_Platform Instance;

	void Awake()
	{
		Instance = this;
	}

	// The enum name is the achievement id on both stores.
	public void UpdateAchievements(ACHIEVEMENT_KIND kind)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Singleton<GooglePlayManager>.Instance.UnlockAchievement(kind.ToString());
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Progress 100 reports the achievement as fully complete.
			GameCenterManager.SubmitAchievement(100.0f, kind.ToString());
		}
	}
}
