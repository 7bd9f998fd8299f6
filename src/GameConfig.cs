/*
 * Static state for one round, shared by all scripts: play and pause flags, coin and score as
 * obscured types, all reset by Init, plus fixed depth values for background items.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameConfig {
	public static ObscuredBool is_play = false;
	public static ObscuredBool is_pause = false;
	public static ObscuredBool is_share_reward = false;
	public static ObscuredInt coin = 0;
	public static ObscuredInt score = 0;
	public static int depth_star = -110;
	public static int depth_planet_near = -100;
	public static int depth_planet_far = -120;
	public static void Init() {
		is_play = false;
		is_pause = false;
		coin = 0;
		score = 0;
	}

	public static bool IsBestScore() {
		return UserData.Instance.best_score < score;
	}

	public static bool IsRecordScore() {
		// A record needs at least 3 points and must beat the stored best score.
		return score >= 3 && UserData.Instance.best_score < score;
	}
}
