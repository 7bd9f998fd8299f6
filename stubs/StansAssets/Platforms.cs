// Stand-in for the Stan's Assets Google Play and Game Center plugins: nobody is signed in; Google Play achievements are recorded.
using System.Collections.Generic;
using SA.Common.Pattern;

public class GooglePlayerTemplate
{
	public string playerId;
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
}

public static class GameCenterManager
{
	public static GK_Player Player = null;

	public static void Reset()
	{
		Player = null;
	}

	public static void SubmitAchievement(float percent, string achievementId) { }
}
