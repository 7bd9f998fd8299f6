/*
 * Drives the game scene through GameHost commands such as "tap", "back" and "click …" and through
 * EngineHost frames, then checks the game's objects, the saved data and recorded lists such as
 * AudioController.played, AndroidSocialGate.shares and GooglePlayManager.unlockedAchievements.
 * Until and Fly count a second as 60 frames, so they run at most seconds × 60 frames. The static
 * properties at the top look up GameManager.Instance on every use, so after a retry reloads the
 * scene they follow the new manager. Most tests start with GameHost.Setup and end by requiring
 * EngineHost.Exceptions to be empty, so an exception thrown inside a frame fails the test even
 * when every other check passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A run through the game scene: start, flight, coins, crash and result, pause, rescue, background,
// and the effects, pools and number labels they use.
public class RunTests
{
	/// <summary>
	/// Read afresh on every use: after a retry these follow the new GameManager, and once the lobby
	/// is loaded GM is null.
	/// </summary>
	static GameManager GM { get { return GameManager.Instance; } }
	static Character Char { get { return GM.character; } }
	static Vector3 Pos { get { return Char.transform.position; } }
	/// <summary>
	/// Looked up with inactive children included, so the popups are found while hidden; the tests
	/// then read isActive.
	/// </summary>
	static PopupGameResult Result { get { return GM.POPUP.GetComponentInChildren<PopupGameResult>(true); } }
	static PopupPause Pause { get { return GM.POPUP.GetComponentInChildren<PopupPause>(true); } }
	static List<string> Played { get { return AudioController.played; } }
	/// <summary>
	/// Null while the notice panel is hidden, so one property serves both for the text shown and
	/// for its absence.
	/// </summary>
	static string Notice { get { return NoticePopup.Instance.panel.activeSelf ? NoticePopup.Instance.lb_text.text : null; } }

	// Starts with a save that edit changed, as a player coming from the lobby would.
	internal static void SetupWithSave(int seed, Action<UserData> edit)
	{
		// A fresh folder per call keeps this save apart from every other test's.
		string dir = Path.Combine(Path.GetTempPath(), "RunTests_" + Guid.NewGuid().ToString("N"));
		// This first Setup only provides a UserData to edit; Save then writes the edited data into
		// the folder.
		GameHost.Setup(seed, dir);
		edit(UserData.Instance);
		UserData.Instance.Save();
		// The second Setup starts over from the same folder, so the game begins with the edited
		// save.
		GameHost.Setup(seed, dir);
		// With no prefs folder, later PlayerPrefs.Save calls return without writing, so nothing is
		// written back into the folder deleted next.
		EngineHost.PrefsFolder = null;
		Directory.Delete(dir, true);
	}

	static UserData Reload()
	{
		// Clearing the private static instance makes UserData.Instance build a new object rather
		// than return the one in memory; the tests use this to read back what was stored.
		typeof(UserData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return UserData.Instance;
	}

	static void Tap() { GameHost.Execute("tap"); }

	static bool Until(Func<bool> done, float seconds)
	{
		// Runs at most seconds × 60 frames, e.g. 180 for 3 seconds, stopping as soon as done
		// holds; done is asked once more at the end, so a condition met on the last frame still
		// passes.
		for (int i = 0; i < seconds * 60 && !done(); i++) EngineHost.Frame();
		return done();
	}

	// The next bottom wall the character has not yet passed.
	static GameObject NextWall()
	{
		// A wall stays the next one until the character is more than 90 past its x: with the
		// character at 1000, a wall at 950 still counts (950 + 90 > 1000), one at 900 does not.
		return GM.field_manater.pool_wall_bot.GetActiveList().Where(w => w.transform.position.x + 90 > Pos.x)
			.OrderBy(w => w.transform.position.x).FirstOrDefault();
	}

	/// <summary>
	/// Upper edge of a bottom wall: its y plus the height of its widget.
	/// </summary>
	static float BotTop(GameObject bot) { return bot.transform.position.y + bot.GetComponent<wall_bot_item>().widget.height; }

	/// <summary>
	/// Middle of the gap at the next wall, halfway between the bottom wall's upper edge and the top
	/// wall's y; e.g. 200 and 500 give 350. With no wall ahead it aims at 100.
	/// </summary>
	static float GapY()
	{
		GameObject bot = NextWall();
		if (bot == null) return 100;
		// The top wall is paired by x within 1 unit; First throws if the pool holds no partner for
		// the bottom wall.
		GameObject top = GM.field_manater.pool_wall_top.GetActiveList().First(w => Mathf.Abs(w.transform.position.x - bot.transform.position.x) < 1);
		return (BotTop(bot) + top.transform.position.y) / 2;
	}

	// Plays on: taps whenever the character sinks 60 below target(), until done or the run ends.
	static bool Fly(Func<float> target, Func<bool> done, float seconds = 40)
	{
		// Besides done and the time limit, the loop ends when GameConfig.is_play turns false, so
		// after a crash the caller gets done() as it stands, usually false.
		for (int i = 0; i < seconds * 60 && !done() && GameConfig.is_play; i++)
		{
			// Tapping only below target − 60 lets gravity bring the character back down between
			// taps, so it hovers around target: with target 350, y 289 taps and y 291 just runs a
			// frame.
			if (Pos.y < target() - 60) Tap(); else EngineHost.Frame();
		}
		return done();
	}

	// One tap, then a fall to the ground with no coin, up to the result.
	static void Crash()
	{
		Tap();
		// After a single tap the character falls, so the result has to show within 3 seconds.
		Assert.True(Until(() => Result.isActive, 3));
		EngineHost.Seconds(0.1f);
	}

	[Fact]
	public void RunStartsInDemoWithChosenCharacterAndFirstTapStartsIt()
	{
		// Character 3 comes from the saved selection, so the body kind, the fly sprite and the
		// guide sprite all use char_3.
		SetupWithSave(1, u => u.character_select = 3);
		Assert.Equal(CharBody.KIND.char_3, Char.char_body.kind);
		Assert.Equal("char_3_fly_0", Char.char_body.spr_fly.spriteName);
		Assert.True(Char.char_body.spr_fly.gameObject.activeSelf);
		Assert.True(GM.guide_ui.gameObject.activeInHierarchy);
		Assert.Equal("char_3_fly_2", GM.guide_ui.spr_char.spriteName);
		Assert.False(GM.btn_pause.activeSelf);
		Vector3 p = Pos;
		// Before the first tap the run is a demo: the character moves 90 to 110 to the right in a
		// second, its height stays the same and no wall is placed.
		EngineHost.Seconds(1);
		Assert.InRange(Pos.x - p.x, 90, 110);
		Assert.Equal(p.y, Pos.y);
		Assert.Empty(GM.field_manater.pool_wall_bot.GetActiveList());

		// The first tap starts the run: the pause button shows, the guide hides, walls are placed
		// more than 360 ahead, coins appear and the character rises with the Jump sound.
		Tap();
		EngineHost.Frame();
		Assert.True(GM.btn_pause.activeSelf);
		Assert.False(GM.guide_ui.gameObject.activeSelf);
		Assert.True(NextWall().transform.position.x > Pos.x + 360);
		Assert.NotEmpty(GM.field_manater.pool_coin.GetActiveList());
		Assert.True(Pos.y > p.y);
		Assert.Contains("Jump", Played);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TapJumpsGravityPullsDownAndCeilingStopsTheRise()
	{
		GameHost.Setup(1, null);
		Tap();
		float y0 = Pos.y;
		// 0.3 s after a tap the character is more than 100 higher and shows the fly sprite; 0.3 s
		// later it is falling and shows the idle sprite.
		EngineHost.Seconds(0.3f);
		float y1 = Pos.y;
		Assert.True(y1 > y0 + 100);
		Assert.True(Char.char_body.spr_fly.gameObject.activeSelf);
		EngineHost.Seconds(0.3f);
		Assert.True(Pos.y < y1);
		Assert.True(Char.char_body.spr_idle.gameObject.activeSelf);

		float top = float.MinValue, drop = 0;
		// Tapping every sixth frame for 90 frames gives 15 taps in 1.5 s; top keeps the highest y
		// and drop the largest fall within a single frame.
		for (int i = 0; i < 90; i++)
		{
			float y = Pos.y;
			if (i % 6 == 0) Tap(); else EngineHost.Frame();
			top = Math.Max(top, Pos.y);
			drop = Math.Max(drop, y - Pos.y);
		}
		// The highest point has to end between 600 and 650.
		Assert.InRange(top, 600, 650);
		// The ceiling turns the rise into a small fall, not a plunge.
		Assert.InRange(drop, 0.1f, 20);
		Assert.True(Pos.y < top);
		Assert.True(GameConfig.is_play);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void CoinAddsScoreAndCoinsLabelsUpdateOnceItHasGoneAndBadgeShowsPastBest()
	{
		GameHost.Setup(1, null);
		// A best of 1 means the best badge must stay hidden at score 1 and appear once the score
		// reaches 2.
		UserData.Instance.best_score = 1;
		Tap();
		// Flying through the first gap gives one point and one coin.
		Assert.True(Fly(GapY, () => GameConfig.score == 1));
		Assert.Equal(1, (int)GameConfig.coin);
		// Counts coins that are active but no longer live; while one exists, the score and coin
		// labels still read 0.
		Func<bool> flying = () => GM.field_manater.pool_coin.GetActiveList().Exists(c => !c.GetComponent<CoinItem>().is_live);
		Assert.True(flying());
		Assert.Equal("0", GM.lb_score.text);
		Assert.Equal("0", GM.n_coin._label.text);
		// The score label turns to 1 within a second, by which time no such coin is left; the coin
		// label needs about 0.35 s more.
		Assert.True(Until(() => GM.lb_score.text == "1", 1));
		Assert.False(flying());
		Fly(GapY, () => false, 0.35f);
		Assert.Equal("1", GM.n_coin._label.text);
		Assert.Contains("Coin", Played);
		Assert.False(GM.go_best_score.activeSelf);

		Assert.True(Fly(GapY, () => GM.lb_score.text == "2"));
		Assert.True(GM.go_best_score.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WallStopsRunGroundEndsItAfterAWaitWithResultSavedUploadedAndClipRecorded()
	{
		// The third argument names the app package that counts as installed; here Facebook, so a
		// share there goes ahead.
		GameHost.Setup(1, null, "com.facebook.katana");
		Tap();
		Assert.True(Fly(GapY, () => GameConfig.score == 3));
		GameObject third = NextWall();
		// After three points, aim at the gap while the third wall is still next and, past it, 100
		// below the next bottom wall's upper edge, so the character hits that wall.
		Assert.True(Fly(() => NextWall() == third ? GapY() : BotTop(NextWall()) - 100, () => !Char.is_play));
		Assert.Contains("Wall", Played);
		// Hitting the wall stops the forward motion at once while the character keeps falling.
		float x = Pos.x, y = Pos.y;
		EngineHost.Seconds(0.1f);
		Assert.Equal(x, Pos.x);
		Assert.True(Pos.y < y);

		// Reaching the ground shows the die sprite and plays Ground; the result must then appear
		// after more than 0.25 s and within 0.45 s.
		Assert.True(Until(() => Char.char_body.spr_die.gameObject.activeSelf, 2));
		Assert.Contains("Ground", Played);
		EngineHost.Seconds(0.25f);
		Assert.False(Result.isActive);
		Assert.True(Until(() => Result.isActive, 0.2f));

		// On a fresh save a score of 3 is a new best: score, best and rank all read as such, and
		// the best panel shows instead of the normal one.
		Assert.Equal("3", Result.lb_score.text);
		Assert.Equal("3", Result.lb_best_score.text);
		Assert.Equal("1", Result.lb_rank.text);
		Assert.True(Result.go_best_score.activeSelf);
		Assert.False(Result.go_normal_score.activeSelf);
		Assert.Contains("BestScore", Played);
		// A new best of 3 or more records a clip: a 640-high texture shown at 180 by 320, with the
		// progress bar at 330.
		Assert.True(Result.image.gameObject.activeSelf);
		Assert.Equal(640, Result.image.texture.height);
		Assert.Equal(new Vector2(180, 320), Result.image.rectTransform.sizeDelta);
		Assert.Equal(330, Result.img_progress.height);
		// No share while the clip is still saving; once saved, the clip is what is shared.
		EngineHost.Frame();
		GameHost.Execute("click facebook");
		Assert.Empty(AndroidSocialGate.shares);
		// Saving counts as done when the slider is full and the progress label is empty.
		Assert.True(Until(() => Result.slider_progress.value == 1f && Result.lb_progress.text == "", 5));
		GameHost.Execute("click facebook");
		Assert.NotNull(AndroidSocialGate.shares.Single().imagePath);

		// One coin per point: 3 in memory, and the same coins and best after Reload, which shows
		// they were stored.
		Assert.Equal(3, UserData.Instance.coin);
		UserData saved = Reload();
		Assert.Equal(3, saved.coin);
		Assert.Equal(3, saved.best_score);
		// The score and coins are also sent as the TopScore and Coin statistics of the current
		// player.
		string id = PlayFab.PlayFabServer.CurrentPlayFabId;
		Assert.Equal(3, PlayFab.PlayFabServer.GetStatistic(id, "TopScore"));
		Assert.Equal(3, PlayFab.PlayFabServer.GetStatistic(id, "Coin"));
		// A score of 3 unlocks the first achievement but not the 10-point one.
		Assert.Contains("achievement_meet_the_universe", GooglePlayManager.unlockedAchievements);
		Assert.DoesNotContain("achievement_10_points_achieved", GooglePlayManager.unlockedAchievements);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ResultForAShortOrNotBestRunShowsNoClipAndUnlocksAchievementsByBest()
	{
		GameHost.Setup(1, null);
		UserData.Instance.best_score = 35;
		// With interstitial_time at 200 this result shows one interstitial; the fresh Setup below
		// leaves it at its default, and none is shown.
		UserData.Instance.interstitial_time = 200;
		Crash();
		// A run with no points under the best shows the normal score panel and no clip.
		Assert.True(Result.go_normal_score.activeSelf);
		Assert.False(Result.image.gameObject.activeSelf);
		Assert.Equal("35", Result.lb_best_score.text);
		Assert.Equal(1, AndroidAdMobController.interstitialsShown);
		// The points achievements up to 30 unlock from the saved best of 35, though this run
		// scored nothing.
		Assert.Equal(new[] { "achievement_meet_the_universe", "achievement_10_points_achieved", "achievement_20_points_achieved", "achievement_30_points_achieved" },
			GooglePlayManager.unlockedAchievements);

		// A new best under 3 points counts as best but records no clip.
		GameHost.Setup(1, null);
		Tap();
		Assert.True(Fly(GapY, () => GameConfig.score == 2));
		Assert.True(Until(() => Result.isActive, 3));
		Assert.False(Kiwi_GIF.Instance.is_recording);
		Assert.True(Result.go_normal_score.activeSelf);
		Assert.Equal("2", Result.lb_best_score.text);
		Assert.Equal(0, AndroidAdMobController.interstitialsShown);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PauseByButtonBackOrBackgroundStopsTimeContinueResumesAndOutGoesToLobby()
	{
		GameHost.Setup(1, null);
		Tap();
		// Each way to pause must stop time and hold the character still for 0.5 s; continue brings
		// back time scale 1, and a tap moves the character again.
		foreach (string way in new[] { "click pause", "back", "background" })
		{
			GameHost.Execute(way);
			Assert.True(Pause.isActive, way);
			Assert.Equal(0f, Time.timeScale);
			Vector3 p = Pos;
			EngineHost.Seconds(0.5f);
			Assert.Equal(p, Pos);
			GameHost.Execute("click continue");
			Assert.False(Pause.isActive);
			Assert.Equal(1f, Time.timeScale);
			Tap();
			Assert.NotEqual(p, Pos);
		}
		// Out from the pause loads the lobby, drops the GameManager, leaves time running and ends
		// the run.
		GameHost.Execute("click pause");
		GameHost.Execute("click out");
		Assert.Equal("SceneLobby", SceneManager.GetActiveScene().name);
		Assert.True(Kiwi_Scene.Instance.isLoaded);
		Assert.Null(GameManager.Instance);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameConfig.is_play);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BackKeyAndBackgroundActOnWhatIsOnTop()
	{
		GameHost.Setup(1, null);
		Tap();
		// Back toggles: the second press closes the pause the first one opened.
		GameHost.Execute("back");
		GameHost.Execute("back");
		Assert.False(Pause.isActive);
		Assert.Equal(1f, Time.timeScale);
		GameHost.Execute("background");
		GameHost.Execute("background");
		GameHost.Execute("click continue");
		Assert.False(Pause.isActive);

		// Once the run is over, neither the pause button, back nor background pauses.
		Assert.True(Until(() => !GameConfig.is_play, 3));
		GameHost.Execute("back");
		GameHost.Execute("background");
		Assert.False(Pause.isActive);
		Assert.True(Until(() => Result.isActive, 1));
		GameHost.Execute("click pause");
		Assert.False(Pause.isActive);

		// Back answers the notice first, then leaves the result for the lobby.
		GameHost.Execute("click facebook");
		EngineHost.Frame();
		Assert.Equal("Facebook is not installed", Notice);
		GameHost.Execute("back");
		EngineHost.Frame();
		Assert.Null(Notice);
		Assert.Equal("SceneGame", SceneManager.GetActiveScene().name);
		GameHost.Execute("back");
		Assert.Equal("SceneLobby", SceneManager.GetActiveScene().name);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RetryReloadsTheGameAndMainGoesToLobbyAndSaves()
	{
		GameHost.Setup(1, null);
		Crash();
		GameManager old = GM;
		// Retry builds a new GameManager back in the demo: result hidden, guide shown, score 0 and
		// is_play already true.
		GameHost.Execute("click retry");
		Assert.NotSame(old, GM);
		Assert.False(Result.isActive);
		Assert.True(GM.guide_ui.gameObject.activeSelf);
		Assert.Equal("0", GM.lb_score.text);
		Assert.True(GameConfig.is_play);

		// The next Crash is sent only once KiwiDefines.IsTouch holds, at most a second after the
		// retry.
		Assert.True(Until(() => KiwiDefines.IsTouch, 1));
		Crash();
		int version = UserData.Instance.save_version;
		// Going to the lobby stores the save: save_version read back is one higher.
		GameHost.Execute("click main");
		Assert.Equal("SceneLobby", SceneManager.GetActiveScene().name);
		Assert.Equal(version + 1, Reload().save_version);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ShareGrantsFiftyCoinsOnceWithNoticeAndConfetti()
	{
		GameHost.Setup(1, null, "com.facebook.katana");
		Crash();
		int coin = UserData.Instance.coin;
		Assert.True(Result.icon_free.activeSelf);
		// Sharing unlocks its achievement at once, but the 50 coins only arrive once the app is
		// back in the foreground; going to the background and back while the result is up opens no
		// pause.
		GameHost.Execute("click facebook");
		Assert.True(AndroidSocialGate.shares.Single().success);
		Assert.Contains("achievement_share_your_best_score", GooglePlayManager.unlockedAchievements);
		GameHost.Execute("background");
		GameHost.Execute("foreground");
		Assert.False(Pause.isActive);
		Assert.Equal(coin + 50, UserData.Instance.coin);
		EngineHost.Frame();
		Assert.Equal("You got 50 coins!", Notice);
		Assert.Contains("Reward", Played);
		// A single confetti effect plays, placed 100 above the notice's ok button and drawn one
		// render queue step in front of that button's draw call.
		EffectObject fx = EffectManager.Instance.GetComponentsInChildren<EffectObject>().Single();
		Assert.StartsWith("Confetti3DBlast2", fx.name);
		RenderQueueModifier rq = fx.GetComponent<RenderQueueModifier>();
		Assert.Same(NoticePopup.Instance.buttonOk, rq.target);
		Assert.Equal(RenderQueueModifier.renderType.front, rq.type);
		Assert.Equal(NoticePopup.Instance.buttonOk.transform.position.y + 100, fx.transform.position.y, 1);
		EngineHost.Seconds(0.5f);
		Assert.True(fx.gameObject.activeSelf);
		Assert.Equal(NoticePopup.Instance.buttonOk.GetComponent<UIWidget>().drawCall.renderQueue + 1, fx.GetComponentsInChildren<Renderer>().Single().material.renderQueue);

		GameHost.Execute("click ok");
		// 10.5 s after ok the notice is gone and the 50 coins are stored.
		EngineHost.Seconds(10.5f);
		Assert.Null(Notice);
		Assert.Equal(coin + 50, Reload().coin);

		// Once a session: a share after a retry pays nothing.
		GameHost.Execute("click retry");
		Assert.True(Until(() => KiwiDefines.IsTouch, 1));
		Crash();
		// The second run's result shows no free icon, and its share is recorded as the second one
		// but pays nothing.
		Assert.False(Result.icon_free.activeSelf);
		GameHost.Execute("click facebook");
		GameHost.Execute("foreground");
		EngineHost.Seconds(10.5f);
		Assert.Equal(2, AndroidSocialGate.shares.Count);
		Assert.Equal(coin + 50, UserData.Instance.coin);
		Assert.Null(Notice);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ShareWithoutTheAppTellsSoAndLowQualityRewardHasNoConfetti()
	{
		// Only Twitter's package counts as installed, so the Facebook button shows the notice and
		// shares nothing.
		GameHost.Setup(1, null, "com.twitter.android");
		UserData.Instance.is_high_quaility = false;
		Crash();
		int coin = UserData.Instance.coin;
		GameHost.Execute("click facebook");
		EngineHost.Frame();
		Assert.Equal("Facebook is not installed", Notice);
		Assert.Empty(AndroidSocialGate.shares);
		GameHost.Execute("click ok");
		EngineHost.Frame();
		// Twitter shares through its package; 10.5 s later the 50 coins and the notice come, but
		// with is_high_quaility false no confetti plays.
		GameHost.Execute("click twitter");
		Assert.Equal("com.twitter.android", AndroidSocialGate.shares.Single().packageNamePattern);
		EngineHost.Seconds(10.5f);
		Assert.Equal(coin + 50, UserData.Instance.coin);
		Assert.Equal("You got 50 coins!", Notice);
		Assert.Empty(EffectManager.Instance.GetComponentsInChildren<EffectObject>());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void CageHoldsALockedRescueCharacterAndTouchingItUnlocksIt()
	{
		// Seed 16 gives a run with a cage, whose character kind must be a Rescue unlock not yet
		// owned.
		GameHost.Setup(16, null);
		Tap();
		PrisonItem cage = GM.field_manater.prison_item;
		Assert.True(Fly(GapY, () => cage.gameObject.activeSelf));
		int kind = (int)cage.char_body.kind;
		Assert.Equal(CharacterTable.UNLOCK_KIND.Rescue, CSVData.CharacterList.Single(t => t.Kind == kind).Unlock);
		Assert.DoesNotContain(kind, UserData.Instance.unlock_list);
		Assert.True(cage.go_help.activeSelf);

		// Down low between the walls to the cage, which sits just above the ground.
		float cx = cage.transform.position.x;
		// Far from the cage (more than 700 before it or 60 past it) fly through the gaps; while
		// the next wall is still before the cage, hold 110 above its upper edge; otherwise drop to
		// −240, down by the cage. E.g. with the cage at 3000, at x 2500 and the next wall at 2800
		// the target is that wall's edge + 110.
		Func<float> target = () => Pos.x > cx + 60 || Pos.x < cx - 700 ? GapY() : NextWall().transform.position.x < cx ? BotTop(NextWall()) + 110 : -240;
		// Touching the cage hides its help sign, keeps the run going, unlocks the kind and plays
		// the rescue animation and sound.
		Assert.True(Fly(target, () => !cage.go_help.activeSelf));
		Assert.True(GameConfig.is_play);
		Assert.Contains(kind, UserData.Instance.unlock_list);
		Assert.True(cage.rescue_anim.isPlaying);
		Assert.Contains("Rescue", Played);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void NoCageOnceEveryRescueCharacterIsUnlocked()
	{
		// Adding kinds 9 to 14 unlocks every rescue character, so the flight to x 8000 must pass
		// no cage.
		SetupWithSave(16, u => u.unlock_list.AddRange(new[] { 9, 10, 11, 12, 13, 14 }));
		Tap();
		PrisonItem cage = GM.field_manater.prison_item;
		Fly(GapY, () => cage.gameObject.activeSelf || Pos.x > 8000);
		Assert.False(cage.gameObject.activeSelf);
		Assert.True(Pos.x > 8000);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BackgroundTilesWrapAndPlanetsAndStarsSpawnAheadAndReturnBehind()
	{
		GameHost.Setup(1, null);
		GameBG bg = EngineHost.Find("GameBG").GetComponent<GameBG>();
		// Twenty seconds of demo move the camera past 1500.
		EngineHost.Seconds(20);
		float cam = bg.camera.transform.position.x;
		Assert.True(cam > 1500);
		float[] tiles = new[] { bg.field_0, bg.field_1, bg.field_2 }.Select(t => t.transform.position.x).OrderBy(t => t).ToArray();
		// With 720 between tile centres, one centre is never more than 360, half a tile, from the
		// camera's x.
		Assert.Equal(720, tiles[1] - tiles[0], 1);
		Assert.Equal(720, tiles[2] - tiles[1], 1);
		Assert.Contains(tiles, t => Mathf.Abs(t - cam) <= 360);
		foreach (PoolManager pool in new[] { bg.pool_planet, bg.pool_star })
		{
			List<GameObject> live = pool.GetActiveList();
			Assert.All(live, go => Assert.True(go.transform.position.x >= cam - 600));
			Assert.Contains(live, go => go.transform.position.x > cam + 360);
			Assert.True(pool.GetList().Count > live.Count);
		}
		Assert.Equal(10, bg.pool_planet.GetList().Count);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EffectsPlayFromThePoolAndGoBackWhenParticlesDieOrOnStop()
	{
		GameHost.Setup(1, null);
		EffectManager em = EffectManager.Instance;
		// After one frame the manager holds one preloaded effect, still inactive.
		EngineHost.Frame();
		EffectObject pre = em.GetComponentsInChildren<EffectObject>(true).Single();
		Assert.False(pre.gameObject.activeSelf);

		Vector3 at = new Vector3(5, 6, 0);
		// Play reuses that idle effect at the given point; once its particles die it goes back
		// under the manager at local position zero.
		EffectObject fx = em.Play(EffectManager.NAME.Confetti3DBlast2, at, GM.lb_score.gameObject);
		Assert.Same(pre, fx);
		Assert.True(fx.gameObject.activeSelf);
		Assert.Equal(at, fx.transform.position);
		EngineHost.Seconds(0.5f);
		Assert.True(fx.isPlay);
		Assert.True(Until(() => !fx.gameObject.activeSelf, 1));
		Assert.Same(em.transform, fx.transform.parent);
		Assert.Equal(Vector3.zero, fx.transform.localPosition);

		// With one idle effect in the pool, a takes it and b is newly made; Stop ends b at once
		// and leaves a playing.
		EffectObject a = em.Play(EffectManager.NAME.Confetti3DBlast2, at);
		EffectObject b = em.Play(EffectManager.NAME.Confetti3DBlast2, at);
		Assert.NotSame(a, b);
		EngineHost.Frame();
		em.Stop(b.gameObject);
		Assert.False(b.gameObject.activeSelf);
		Assert.Equal(0, b.GetComponent<ParticleSystem>().particleCount);
		Assert.True(a.gameObject.activeSelf);
		// With is_high_quaility false, Play gives null and creates nothing, so two effects remain.
		UserData.Instance.is_high_quaility = false;
		Assert.Null(em.Play(EffectManager.NAME.Confetti3DBlast2, at));
		Assert.Equal(2, em.GetComponentsInChildren<EffectObject>(true).Length);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RenderQueueFollowsItsWidgetOrElseItsPanel()
	{
		GameHost.Setup(1, null);
		GameObject panel = new GameObject("Panel");
		// The panel starts its queue at 3000; the depth-5 widget under it is expected to draw at
		// 3001.
		panel.AddComponent<UIPanel>().startingRenderQueue = 3000;
		GameObject low = new GameObject("Low"), high = new GameObject("High"), bare = new GameObject("Bare");
		foreach (GameObject go in new[] { low, high, bare }) go.transform.parent = panel.transform;
		low.AddComponent<UIWidget>().depth = 0;
		high.AddComponent<UIWidget>().depth = 5;
		GameObject fx = new GameObject("Fx");
		fx.SetActive(false);
		Renderer r = fx.AddComponent<Renderer>();
		r.sharedMaterial = new Material();
		RenderQueueModifier m = fx.AddComponent<RenderQueueModifier>();
		m.target = high;
		m.type = RenderQueueModifier.renderType.back;
		fx.SetActive(true);
		EngineHost.Frame();
		// Back puts the renderer one below its target's queue and front one above: 3000 and 3002
		// for the widget at 3001.
		Assert.Equal(3001 - 1, r.material.renderQueue);
		m.type = RenderQueueModifier.renderType.front;
		EngineHost.Frame();
		Assert.Equal(3001 + 1, r.material.renderQueue);
		fx.SetActive(false);
		m.target = bare;
		m.type = RenderQueueModifier.renderType.back;
		fx.SetActive(true);
		EngineHost.Frame();
		// A target with no widget falls back to the panel's starting 3000, so back gives 2999.
		Assert.Equal(3000 - 1, r.material.renderQueue);

		// An effect given no object to follow gets a modifier that follows nothing.
		EffectObject e = new GameObject("E").AddComponent<EffectObject>();
		e.SetRenderQueue();
		Assert.Null(e.GetComponent<RenderQueueModifier>().target);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PoolReusesAnInactiveObjectBeforeCreatingAndDeActiveReturnsIt()
	{
		GameHost.Setup(1, null);
		GameObject prefab = new GameObject("Item");
		prefab.transform.localScale = new Vector3(2, 2, 1);
		GameObject holder = new GameObject("Pool");
		holder.SetActive(false);
		PoolManager pool = holder.AddComponent<PoolManager>();
		pool.prefabs = prefab;
		// firstCount 2 makes two inactive copies when the holder turns on: GetCount() counts all
		// copies, GetCount(true) only active ones.
		pool.firstCount = 2;
		holder.SetActive(true);
		Assert.Equal(2, pool.GetCount());
		Assert.Equal(0, pool.GetCount(true));
		// The two idle copies are used up, so c is newly made, named like the prefab with no
		// suffix.
		GameObject a = pool.GetObject(), b = pool.GetObject(), c = pool.GetObject();
		Assert.Equal(3, pool.GetCount(true));
		Assert.Equal("Item", c.name);
		// DeActive hides b and puts it back under the holder; the next GetObject reuses it with
		// the prefab's scale restored.
		pool.DeActive(b);
		Assert.False(b.activeSelf);
		Assert.Same(holder.transform, b.transform.parent);
		Assert.Equal(2, pool.GetCount(true));
		b.transform.localScale = Vector3.one;
		Assert.Same(b, pool.GetObject());
		Assert.Equal(new Vector3(2, 2, 1), b.transform.localScale);
		Assert.Equal(3, pool.GetCount());
		// The prefab itself is not a pool copy, so DeActive leaves it active.
		pool.DeActive(prefab);
		Assert.True(prefab.activeSelf);

		// With several prefabs only an idle copy of the chosen one is reused.
		GameObject other = new GameObject("Other");
		pool.isOnePrefab = false;
		pool.prefabList.AddRange(new[] { prefab, other });
		pool.DeActive(a);
		// With Other chosen, the idle Item copy a is passed over and a new Other is made; choosing
		// Item again gives a back.
		pool.SetPrefab("Other");
		GameObject d = pool.GetObject();
		Assert.Equal("Other", d.name);
		Assert.False(a.activeSelf);
		pool.SetPrefab("Item");
		Assert.Same(a, pool.GetObject());
		// Fetched hidden: taken, but not shown.
		GameObject hidden = pool.GetObject(false);
		Assert.False(hidden.activeSelf);
		// A copy fetched hidden still counts as taken, so the next GetObject gives another one.
		Assert.NotSame(hidden, pool.GetObject());
	}

	[Fact]
	public void NumberLabelsFormatTweenOverTheirTimeAndAlign()
	{
		GameHost.Setup(1, null);
		// The invariant culture fixes ',' and '.' as the separators the expected strings use.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		NumberUI n = new GameObject("N").AddComponent<NumberUI>();
		n.frontText = "x";
		n.value = 1234.9f;
		// Format None drops the fraction, 1234.9 showing as 1234, while Comma rounds 1234567.8 to
		// 1,234,568.
		Assert.Equal("x1234", n._label.text);
		n.format = NumberUI.Format.Comma;
		n.align = NumberUI.Align.RIGHT;
		n.value = 1234567.8f;
		Assert.Equal("x1,234,568", n._label.text);
		Assert.Equal(UIWidget.Pivot.Right, n._label.pivot);
		n.format = NumberUI.Format.Fixed;
		n.value = 2.5f;
		// Fixed shows two decimals and Pecentage multiplies by 100: 0.25 gives 25%.
		Assert.Equal("x2.50", n._label.text);
		n.format = NumberUI.Format.Pecentage;
		n.align = NumberUI.Align.LEFT;
		n.value = 0.25f;
		Assert.Equal("x25%", n._label.text);
		Assert.Equal(UIWidget.Pivot.Left, n._label.pivot);

		n.frontText = "";
		n.format = NumberUI.Format.None;
		n.animate.isChange = true;
		n.animate.time = 0.5f;
		int finished = 0;
		n.Finished = () => finished++;
		// Tweening from holdvalue 100 to 300 over 0.5 s reads about 200 at 0.25 s, then 300, with
		// Finished called once.
		n.holdvalue = 100;
		n.value = 300;
		EngineHost.Seconds(0.25f);
		Assert.InRange(int.Parse(n._label.text), 195, 205);
		EngineHost.Seconds(0.5f);
		Assert.Equal("300", n._label.text);
		Assert.Equal(1, finished);
		n.isStartZero = true;
		// isStartZero starts the tween from 0: one frame of 1/60 s out of 0.5 s gives about 400 ×
		// 0.033 ≈ 13, inside 1 to 50.
		n.value = 400;
		EngineHost.Frame();
		Assert.InRange(int.Parse(n._label.text), 1, 50);

		NumberLongUI l = new GameObject("L").AddComponent<NumberLongUI>();
		l.format = NumberLongUI.Format.Fixed;
		// NumberLongUI with a whole value: Fixed gives 5.00 and Pecentage 500%.
		l.value = 5;
		Assert.Equal("5.00", l._label.text);
		l.format = NumberLongUI.Format.Pecentage;
		l.align = NumberLongUI.Align.CENTER;
		l.value = 5;
		Assert.Equal("500%", l._label.text);
		Assert.Equal(UIWidget.Pivot.Center, l._label.pivot);
		l.format = NumberLongUI.Format.Comma;
		l.animate.isChange = true;
		// A tween time of 0 becomes 1 second once a value is set, so 1000 to 3000 reads about 2000
		// at 0.5 s and 3,000 after 1.1 s.
		l.animate.time = 0;
		l.holdvalue = 1000;
		l.value = 3000;
		Assert.Equal(1f, l.animate.time);
		EngineHost.Seconds(0.5f);
		Assert.InRange(long.Parse(l._label.text, NumberStyles.AllowThousands), 1950, 2050);
		EngineHost.Seconds(0.6f);
		Assert.Equal("3,000", l._label.text);
		// A value past the int range still tweens and formats with thousands separators.
		l.value = 9876543210;
		EngineHost.Seconds(1.1f);
		Assert.Equal("9,876,543,210", l._label.text);
	}
}
