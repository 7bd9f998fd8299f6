// Stand-in for the Stan's Assets Google Play and Game Center plugins: nobody is signed in; achievements are recorded.
using System.Collections.Generic;
using SA.Common.Pattern;

public class GooglePlayerTemplate
{
	public string playerId;
	public string name;
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	public static List<string> unlockedAchievements = new List<string>();

	public static void Reset()
	{
		unlockedAchievements.Clear();
	}

	public GooglePlayerTemplate player = null;

	public void UnlockAchievement(string achievementId)
	{
		if (!unlockedAchievements.Contains(achievementId)) unlockedAchievements.Add(achievementId);
	}
}

public class GK_Player
{
	public string Id;
	public string Alias;
}

public static class GameCenterManager
{
	public static GK_Player Player = null;
	public static Dictionary<string, float> submittedAchievements = new Dictionary<string, float>();

	public static void Reset()
	{
		Player = null;
		submittedAchievements.Clear();
	}

	public static void SubmitAchievement(float percent, string achievementId)
	{
		submittedAchievements[achievementId] = percent;
	}
}
