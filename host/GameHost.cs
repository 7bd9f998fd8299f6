/*
 * Drives the game without a display. Setup clears static state from any earlier run, seeds Unity's
 * random generator, registers both scene builders, loads the manager scene and steps frames until
 * the game is playable. Execute turns one text command into an input, a key, elapsed time or an
 * application event, then answers with Describe's line. Describe and Errors each keep a cursor
 * into a growing list, so each call reports only the sounds or exceptions added since the previous
 * call. Setup must run first, since the other methods read the objects it creates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does the engine's part: resets the world, registers the scenes, starts the game, then takes a
// player's commands and tells what the player would see.
public static class GameHost
{
	/// <summary>
	/// Index into AudioController.played of the first sound Describe has not yet reported.
	/// </summary>
	static int sounds_seen;
	/// <summary>
	/// Index into EngineHost.Exceptions of the first exception Errors has not yet reported.
	/// </summary>
	static int errors_seen;

	/// <summary>
	/// ResetAll clears earlier state and the seed fixes UnityEngine.Random before any scene code
	/// draws from it, so the same arguments and commands give the same run.
	/// </summary>
	public static void Setup(int seed, string save_folder, params string[] packages)
	{
		ResetAll();
		EngineHost.PrefsFolder = save_folder;
		UnityEngine.Random.InitState(seed);
		// Makes any code that checks Application.platform take its Android branch.
		Application.platform = RuntimePlatform.Android;
		AndroidNativeUtility.installedPackages.AddRange(packages);

		EngineHost.RegisterScene("SceneManager", Scenes.BuildSceneManager);
		// The name comes from the same enum value that Scenes sets as Kiwi_Scene.start_scene, so
		// the scene it loads resolves to BuildSceneGame.
		EngineHost.RegisterScene(Kiwi_Scene.SceneName.SceneGame.ToString(), Scenes.BuildSceneGame);
		SceneManager.LoadScene("SceneManager");
		// Runs until the game scene has loaded and taken touch back from its fade, 10 s at most.
		for (int i = 0; i < 600 && !Ready(); i++)
		{
			// If Ready never holds, Setup returns without error after the last frame, and the
			// first Describe line shows where loading stopped.
			EngineHost.Frame();
		}
	}

	static bool Ready()
	{
		return GameManager.Instance != null && Kiwi_Scene.Instance != null && Kiwi_Scene.Instance.isLoaded && KiwiDefines.IsTouch;
	}

	// Every stand-in and the game's own statics that outlive a run in one process.
	static void ResetAll()
	{
		EngineHost.Reset();
		PlayFab.PlayFabServer.Reset();
		AudioController.Reset();
		Fader.Reset();
		Localization.Reset();
		StansAssetsReset.Reset();
		UICamera.current = null;
		sounds_seen = 0;
		errors_seen = 0;

		GameConfig.Init();
		GameConfig.is_share_reward = false;
		Defines.timeScale = 1.0f;
		GameManager.lastMenu = GameManager.MENU_LIST.NONE;
		KiwiDefines.root_scale = 1.0f;
		KiwiDefines.IsTouch = true;
		KiwiDefines.backspacePopup = false;
		KiwiDefines.backspaceMenu = false;
		KiwiDefines.isEffect = false;
		KiwiDefines.isNeedUpdate = false;
		KiwiDefines.isActiveCoupon = false;
		KiwiDefines.isPopup = false;
		KiwiDefines.is_hacking = false;
		KiwiDefines.banner_height = 0;
		KiwiDefines.music_data = new SoundPlayData();
		SetStatic(typeof(KiwiDefines), "fadeFinish", null);
		LoadingUI.isActive = false;
		SoundPlay.isPlay = false;
		KiwiAOS_Mediation.is_ready = false;
		KiwiAOS_Igaworks.isLogin = false;
		PlayFabCenter.leaderboards = new List<LeaderBoardEntryData>();
		PlayFabCenter.titleNewsList = null;
		PlayFabCenter.titleDataList = null;
		PlayFabCenter.friendsList = null;
		PlayFabCenter.requestFriendsList = null;
		SetStatic(typeof(UserData), "instance", null);
		// The listener table becomes a new empty object of the field's own declared type, so
		// handlers registered during an earlier run are not called.
		SetStatic(typeof(EventManager), "listeners", Activator.CreateInstance(typeof(EventManager).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Static).FieldType));
	}

	static void SetStatic(Type type, string name, object value)
	{
		// GetField returns null for an unknown name, so a renamed field ends Setup with a
		// NullReferenceException.
		type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
	}

	// Runs one command and answers with one line.
	public static string Execute(string command)
	{
		// Only the first two words count, both lowercased: for "  Click   RETRY now" the verb is
		// "click", the argument is "retry" and "now" is ignored.
		string[] words = command.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0].ToLowerInvariant() : "";
		string arg = words.Length > 1 ? words[1].ToLowerInvariant() : null;
		switch (verb)
		{
		case "tap":
			GameObject jump = Button("jump");
			if (Covered(jump))
			{
				return string.Format("jump button covered by the notice | {0}", Describe());
			}
			// Press and release go out in the same frame, then one frame runs; unlike click, tap
			// does not check that the jump widget is active.
			UICamera.Notify(jump, "OnPress", true);
			UICamera.Notify(jump, "OnPress", false);
			EngineHost.Frame();
			break;
		case "click":
			// A missing name, or one Button does not know, gets the same reply as a hidden button.
			GameObject button = arg == null ? null : Button(arg);
			if (button == null || !button.activeInHierarchy)
			{
				return string.Format("no {0} button on screen | {1}", arg, Describe());
			}
			if (Covered(button))
			{
				return string.Format("{0} button covered by the notice | {1}", arg, Describe());
			}
			UICamera.Notify(button, "OnClick", null);
			EngineHost.Frame();
			break;
		case "back":
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.Frame();
			break;
		case "wait":
			float seconds;
			// The invariant culture reads "1.5" as one and a half on any system; a missing,
			// unparsable or negative value lets no time pass.
			if (arg == null || !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
			{
				return "wait needs a number of seconds";
			}
			EngineHost.Seconds(seconds);
			break;
		case "background":
			EngineHost.ApplicationPause(true);
			break;
		case "foreground":
			EngineHost.ApplicationPause(false);
			break;
		case "quit":
			EngineHost.ApplicationQuit();
			break;
		default:
			// An empty command also lands here, because verb is then "".
			return string.Format("unknown command: {0} (tap, click NAME, back, wait SECONDS, background, foreground, quit)", command.Trim());
		}
		// Every command that ran ends with Describe, which also consumes the pending sound names.
		return Describe();
	}

	// A button by the name a player would call it, or null when its screen is not there.
	public static GameObject Button(string name)
	{
		GameManager gm = GameManager.Instance;
		// Passing true finds the popups even while inactive, so a returned button may be hidden;
		// click checks activeInHierarchy itself.
		PopupGameResult result = gm == null ? null : gm.POPUP.GetComponentInChildren<PopupGameResult>(true);
		PopupPause pause = gm == null ? null : gm.POPUP.GetComponentInChildren<PopupPause>(true);
		NoticePopup notice = NoticePopup.Instance;
		switch (name)
		{
		case "jump": return gm == null ? null : gm.btn_jump;
		case "pause": return gm == null ? null : gm.btn_pause;
		case "continue": return pause == null ? null : pause.btn_continue;
		case "out": return pause == null ? null : pause.btn_out;
		// The result popup has a normal and a best layout, each with its own button; Shown returns
		// the normal one when it is active, otherwise the best one, which click rejects if that is
		// hidden too.
		case "retry": return result == null ? null : Shown(result.btn_retry, result.btn_retry_best);
		case "main": return result == null ? null : Shown(result.btn_main, result.btn_main_best);
		case "facebook": return result == null ? null : result.btn_fb;
		case "twitter": return result == null ? null : result.btn_twit;
		case "yes": return notice == null ? null : notice.buttonYes;
		case "no": return notice == null ? null : notice.buttonNo;
		case "ok": return notice == null ? null : notice.buttonOk;
		}
		return null;
	}

	// While the notice's panel is up it covers the game's UI; only the notice's own buttons are reached.
	static bool Covered(GameObject button)
	{
		NoticePopup notice = NoticePopup.Instance;
		// Example: with the notice panel active, "pause" is covered but "ok", a child of
		// NoticePopup, is not; with the panel inactive, no button is covered.
		return button != null && notice != null && notice.panel.activeInHierarchy && button.GetComponentInParent<NoticePopup>(true) == null;
	}

	// The exceptions that messages threw since the last call, one line each (the engine logs them and goes on).
	public static string Errors()
	{
		StringBuilder sb = new StringBuilder();
		List<Exception> errors = EngineHost.Exceptions;
		// A list shorter than the cursor has been emptied or replaced, so reading starts again
		// from its first entry.
		if (errors_seen > errors.Count) errors_seen = 0;
		for (; errors_seen < errors.Count; errors_seen++)
		{
			sb.AppendFormat("error {0}: {1}", errors[errors_seen].GetType().Name, errors[errors_seen].Message).AppendLine();
		}
		return sb.ToString();
	}

	static GameObject Shown(GameObject normal, GameObject best)
	{
		return normal.activeInHierarchy ? normal : best;
	}

	// One line of what is on screen and heard since the last line.
	public static string Describe()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(SceneManager.GetActiveScene().name ?? "-");
		GameManager gm = GameManager.Instance;
		if (gm != null)
		{
			sb.AppendFormat(" | score {0} | coin {1}", gm.lb_score.text, gm.n_coin._label.text);
			if (gm.go_best_score.activeInHierarchy) sb.Append(" | BEST");
			Vector3 pos = gm.character.transform.position;
			// Positions are rounded to whole units with the invariant culture, so an x of -100.4
			// prints as -100.
			sb.AppendFormat(CultureInfo.InvariantCulture, " | char ({0:0},{1:0}) {2}", pos.x, pos.y, Motion(gm.character.char_body));
			if (gm.guide_ui.gameObject.activeInHierarchy) sb.Append(" | guide");
			Ahead(sb, gm.field_manater, pos.x);
			foreach (PopupBase popup in gm.POPUP.GetComponentsInChildren<PopupBase>(true))
			{
				// Popups are listed by their own isActive flag, not by whether their object is
				// active.
				if (!popup.isActive) continue;
				sb.Append(" | popup ").Append(popup.name);
				PopupGameResult result = popup as PopupGameResult;
				if (result != null)
				{
					sb.AppendFormat(" score {0} best {1} rank {2}{3}", result.lb_score.text, result.lb_best_score.text, result.lb_rank.text,
						result.go_best_score.activeInHierarchy ? " NEW RECORD" : "");
				}
			}
		}
		NoticePopup notice = NoticePopup.Instance;
		if (notice != null && notice.panel.activeInHierarchy)
		{
			sb.AppendFormat(" | notice \"{0}\"", notice.lb_text.text);
		}
		if (LoadingUI.isActive) sb.Append(" | loading");
		List<string> played = AudioController.played;
		if (sounds_seen > played.Count) sounds_seen = 0;
		if (played.Count > sounds_seen)
		{
			// Example: with five sounds played and sounds_seen at 3, GetRange(3, 2) reports the
			// last two and sounds_seen becomes 5.
			sb.Append(" | sounds ").Append(string.Join(",", played.GetRange(sounds_seen, played.Count - sounds_seen)));
			sounds_seen = played.Count;
		}
		return sb.ToString();
	}

	// The next wall pair not yet passed: its gap and the coins at it.
	static void Ahead(StringBuilder sb, FieldManager field, float x)
	{
		GameObject bot = null;
		foreach (GameObject go in field.pool_wall_bot.GetActiveList())
		{
			float wx = go.transform.position.x;
			// A wall stays ahead until its x lies 90 or more behind the character: at x -100, a
			// wall at -200 gives -110 and is passed, so a wall at 150 is chosen, the nearest such
			// wall.
			if (wx + 90 > x && (bot == null || wx < bot.transform.position.x)) bot = go;
		}
		PrisonItem cage = field.prison_item;
		// The cage is reported whenever it is active, with or without a wall ahead; "open" means
		// its help sprite is hidden.
		if (cage.gameObject.activeInHierarchy)
		{
			sb.AppendFormat(CultureInfo.InvariantCulture, " | cage ({0:0},{1:0}){2}", cage.transform.position.x, cage.transform.position.y, cage.go_help.activeSelf ? "" : " open");
		}
		if (bot == null) return;
		Vector3 b = bot.transform.position;
		float top = float.NaN;
		foreach (GameObject go in field.pool_wall_top.GetActiveList())
		{
			// The top wall within one unit of the bottom wall's x pairs with it; with several
			// matches the last one wins, and with none the gap's upper end prints as NaN.
			if (Mathf.Abs(go.transform.position.x - b.x) < 1) top = go.transform.position.y;
		}
		// Both wall widgets pivot at their bottom edge, so the gap runs from the bottom wall's y
		// plus its height up to the top wall's y; a bottom wall at y -400 with height 300 opens
		// the gap at -100.
		sb.AppendFormat(CultureInfo.InvariantCulture, " | wall x {0:0} gap {1:0}..{2:0}", b.x, b.y + bot.GetComponent<wall_bot_item>().widget.height, top);
		List<string> coins = new List<string>();
		foreach (GameObject go in field.pool_coin.GetActiveList())
		{
			Vector3 c = go.transform.position;
			if (go.GetComponent<CoinItem>().is_live && Mathf.Abs(c.x - b.x) <= 60) coins.Add(string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0})", c.x, c.y));
		}
		if (coins.Count > 0) sb.Append(" coins ").Append(string.Join(" ", coins));
	}

	static string Motion(CharBody body)
	{
		// Checked in the order die, fly, idle, by each sprite's own active flag; "-" when none is
		// set.
		if (body.spr_die.gameObject.activeSelf) return "DIE";
		if (body.spr_fly.gameObject.activeSelf) return "FLY";
		if (body.spr_idle.gameObject.activeSelf) return "IDLE";
		return "-";
	}
}
