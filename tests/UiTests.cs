/*
 * Checks the game's UI and engine helpers: the notice queue and back key, blurred notice
 * backgrounds, the loading overlay, language choice, sound flags and the audio controller, banner
 * and ratio anchors, animation resume, small extension helpers, SecretString, purchase signature
 * checks, scene start-up, the screen fader's touch lock and touch settings. Tests advance frames
 * and time with EngineHost and send input with GameHost.Execute. They read results back from
 * singletons and from recorders such as AudioController.played.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UiTests
{
	/// <summary>
	/// An empty SceneBase, so the scene tests have a concrete subclass to add; its root is set by
	/// the test that builds the scene.
	/// </summary>
	public class LobbyScene : SceneBase
	{
	}

	static NoticePopup Notice { get { return NoticePopup.Instance; } }

	[Fact]
	public void NoticesQueueShowOnlyTheHeadAndAnswerWithTheirObjects()
	{
		GameHost.Setup(1, null);
		List<string> calls = new List<string>();
		// Popup queues a notice and returns its NoticeInfo; callbacks and objects set before the
		// next frame still apply.
		NoticeInfo a = KiwiDefines.Popup(NoticePopup.TYPE.Confirm, KiwiDefines.CSV.Title_GameName);
		a.yesObj = "A";
		a.YesFunction = o => calls.Add("yes " + o);
		NoticeInfo b = KiwiDefines.Popup(NoticePopup.TYPE.YesOrNo, "second");
		b.yesObj = "BY";
		b.noObj = "BN";
		b.YesFunction = o => calls.Add("yes " + o);
		b.NoFunction = o => calls.Add("no " + o);
		// One frame shows only the queue head. A Confirm notice gets OK and no Yes button, and
		// opening it plays PopupOpen.
		EngineHost.Frame();
		Assert.True(Notice.panel.activeSelf);
		Assert.Equal("Space Flight", Notice.lb_text.text);
		Assert.True(Notice.buttonOk.activeSelf);
		Assert.False(Notice.buttonYes.activeSelf);
		Assert.Contains("PopupOpen", AudioController.played);

		// OK calls YesFunction with yesObj, and then the next queued notice opens at once with Yes
		// and No.
		GameHost.Execute("click ok");
		Assert.Equal(new[] { "yes A" }, calls);
		Assert.Equal("second", Notice.lb_text.text);
		Assert.True(Notice.buttonYes.activeSelf && Notice.buttonNo.activeSelf);
		Assert.False(Notice.buttonOk.activeSelf);
		Assert.True(NoticePopup.IsActive);

		// No calls NoFunction with noObj, and with the queue empty the panel closes.
		GameHost.Execute("click no");
		Assert.Equal(new[] { "yes A", "no BN" }, calls);
		Assert.False(Notice.panel.activeSelf);
		Assert.False(NoticePopup.IsActive);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BackKeyAnswersConfirmWithYesAndYesOrNoWithNoButNotWhileLoading()
	{
		GameHost.Setup(1, null);
		List<string> calls = new List<string>();
		NoticeInfo c = KiwiDefines.Popup(NoticePopup.TYPE.Confirm, "confirm");
		c.YesFunction = o => calls.Add("confirm yes");
		EngineHost.Frame();
		// While the loading overlay is up, back is ignored and the notice stays open.
		EventManager.Broadcast(LoadingUI.EVENT.SHOW);
		GameHost.Execute("back");
		Assert.Empty(calls);
		Assert.True(NoticePopup.IsActive);

		EventManager.Broadcast(LoadingUI.EVENT.HIDE);
		// Back answers a Confirm notice with yes.
		GameHost.Execute("back");
		EngineHost.Frame();
		Assert.Equal(new[] { "confirm yes" }, calls);
		Assert.False(NoticePopup.IsActive);

		NoticeInfo q = KiwiDefines.Popup(NoticePopup.TYPE.YesOrNo, "question");
		q.YesFunction = o => calls.Add("question yes");
		q.NoFunction = o => calls.Add("question no");
		EngineHost.Frame();
		// Back answers a YesOrNo notice with no.
		GameHost.Execute("back");
		EngineHost.Frame();
		Assert.Equal(new[] { "confirm yes", "question no" }, calls);
		Assert.False(Notice.panel.activeSelf);
		// The game's own back handling stayed out while a notice was up.
		Assert.DoesNotContain("popup", GameHost.Describe());
	}

	[Fact]
	public void BlurNoticeUsesAScreenshotOnHighQualityAndTheWallOnLowQuality()
	{
		GameHost.Setup(1, null);
		Notice.is_blur = true;
		Wall wall = Notice.panel.GetComponentInChildren<Wall>(true);
		// With blur on and high quality, the first frame keeps the panel hidden and touch off
		// while a screen-width screenshot becomes the blur texture; the wall stays off.
		KiwiDefines.Popup(NoticePopup.TYPE.Confirm, "high");
		EngineHost.Frame();
		Assert.False(KiwiDefines.IsTouch);
		Assert.False(Notice.panel.activeSelf);
		UITexture blur = Notice.panel.GetComponentInChildren<UITexture>(true);
		Texture2D shot = Assert.IsType<Texture2D>(blur.mainTexture);
		Assert.Equal(Screen.width, shot.width);
		Assert.False(wall.gameObject.activeSelf);
		// Two more frames show the panel and give touch back.
		EngineHost.Frames(2);
		Assert.True(Notice.panel.activeSelf);
		Assert.True(KiwiDefines.IsTouch);
		GameHost.Execute("click ok");

		// Low quality uses the wall instead: no screenshot texture and no extra UITexture.
		UserData.Instance.is_high_quaility = false;
		KiwiDefines.Popup(NoticePopup.TYPE.Confirm, "low");
		EngineHost.Frames(3);
		Assert.Equal("low", Notice.lb_text.text);
		Assert.True(Notice.panel.activeSelf);
		Assert.True(wall.gameObject.activeSelf);
		Assert.Null(blur.mainTexture);
		Assert.Single(Notice.panel.GetComponentsInChildren<UITexture>(true));
		Assert.True(KiwiDefines.IsTouch);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LoadingOverlayShowsActivatesHidesAndHidesItselfAfterTheTimeout()
	{
		GameHost.Setup(1, null);
		LoadingUI loading = EngineHost.Find("LoadingUI").GetComponent<LoadingUI>();
		Assert.False(loading.panel.activeSelf);
		// SHOW turns on the panel, its show element and the wall. ACTIVE hides just the show
		// element, and HIDE turns everything off.
		EventManager.Broadcast(LoadingUI.EVENT.SHOW);
		Assert.True(LoadingUI.isActive && loading.panel.activeSelf && loading.show.activeSelf && loading.wall.activeSelf);
		EventManager.Broadcast(LoadingUI.EVENT.ACTIVE);
		Assert.True(LoadingUI.isActive && loading.panel.activeSelf && loading.wall.activeSelf);
		Assert.False(loading.show.activeSelf);
		EventManager.Broadcast(LoadingUI.EVENT.HIDE);
		Assert.False(LoadingUI.isActive || loading.panel.activeSelf || loading.wall.activeSelf);

		int delayed = 0;
		EventManager.AddListener(LoadingUI.EVENT.DELAY_HIDE, () => delayed++);
		EventManager.Broadcast(LoadingUI.EVENT.SHOW);
		// Shown at 0 s and activated at 6 s, the overlay is still up at 12 s and hidden by 16.5 s,
		// with one DELAY_HIDE broadcast.
		EngineHost.Seconds(6);
		EventManager.Broadcast(LoadingUI.EVENT.ACTIVE);
		EngineHost.Seconds(6);
		Assert.Equal(0, delayed);
		Assert.Contains("loading", GameHost.Describe());
		EngineHost.Seconds(4.5f);
		Assert.Equal(1, delayed);
		Assert.False(LoadingUI.isActive || loading.panel.activeSelf);
		// The delayed hide does not fire again later.
		EngineHost.Seconds(11);
		Assert.Equal(1, delayed);
	}

	[Fact]
	public void ChangingLanguageRelabelsLocalizedLabelsNextFrameAndBroadcastsLocalize()
	{
		GameHost.Setup(1, null);
		Assert.Equal("English", Localization.language);
		UILabel label = new GameObject("Title").AddComponent<UILabel>();
		KiwiDefines.LocalizeLabel(label, KiwiDefines.CSV.Title_GameName);
		Assert.Equal("Space Flight", label.text);
		int localized = 0;
		EventManager.AddListener(GlobalOption.Event.Localize, () => localized++);

		// The change takes effect on the next frame, when labels are relabelled and Localize is
		// broadcast once.
		GlobalOption.Instance.selectLanguage = GlobalOption.Language.Korean;
		Assert.Equal("Space Flight", label.text);
		EngineHost.Frame();
		Assert.Equal("스페이스 플라이트", label.text);
		Assert.Equal(1, localized);
		// The new language is saved under Locale.
		Assert.Equal("Korean", ObscuredPrefs.GetString("Locale"));
		EngineHost.Frame();
		Assert.Equal(1, localized);
	}

	[Fact]
	public void SavedLanguageWinsOverDeviceLanguageWhichWinsOverEnglish()
	{
		GameHost.Setup(1, null);
		Application.systemLanguage = SystemLanguage.Korean;
		// A saved language wins over the device's language.
		ObscuredPrefs.SetString("Locale", "Spanish");
		Assert.Equal(GlobalOption.Language.Spanish, FreshGlobalOption().selectLanguage);
		Assert.Equal("Vuelo Espacial", Localization.Get("Title_GameName"));

		// The test expects removing the PlayerPrefs key to clear the saved language, so the device
		// language is taken and saved.
		PlayerPrefs.DeleteKey("Locale");
		Assert.Equal(GlobalOption.Language.Korean, FreshGlobalOption().selectLanguage);
		Assert.Equal("Korean", ObscuredPrefs.GetString("Locale"));

		PlayerPrefs.DeleteKey("Locale");
		// An unsupported device language falls back to English, which is saved too.
		Application.systemLanguage = SystemLanguage.French;
		FreshGlobalOption();
		Assert.Equal("English", Localization.language);
		Assert.Equal("English", ObscuredPrefs.GetString("Locale"));

		UILabel label = new GameObject("Label").AddComponent<UILabel>();
		label.text = "old";
		KiwiDefines.LocalizeLabel(label, KiwiDefines.CSV.Base_OK);
		Assert.Equal("old", label.text);
		// An unknown key puts the key itself on the label, and no UILocalize is added.
		KiwiDefines.LocalizeLabel(label, "No_Such_Key");
		Assert.Equal("No_Such_Key", label.text);
		Assert.Null(label.GetComponent<UILocalize>());
		Assert.Empty(EngineHost.Exceptions);
	}

	// A new GlobalOption in place of the scene's, as on the next launch.
	static GlobalOption FreshGlobalOption()
	{
		// Destroy takes effect at the end of the frame, so the frame runs before the new object
		// registers.
		UnityEngine.Object.Destroy(GlobalOption.Instance.gameObject);
		EngineHost.Frame();
		GlobalOption option = new GameObject("GlobalOption").AddComponent<GlobalOption>();
		// The new object's own start-up makes it the instance.
		Assert.Same(option, GlobalOption.Instance);
		return option;
	}

	[Fact]
	public void GameMusicPlaysAndPausesOnExitAndTheBgmFlagScalesItsVolume()
	{
		GameHost.Setup(1, null);
		// Setup starts the GamePlay music unpaused.
		Assert.Equal("GamePlay", AudioController.music);
		Assert.False(AudioController.musicPaused);
		Assert.Equal("GamePlay", KiwiDefines.music_data.sound_name);
		GameHost.Execute("tap");
		// With the BGM flag at 0, resuming from pause sets the BGM category volume to 0.
		KiwiDefines.isBGM = 0;
		GameHost.Execute("click pause");
		GameHost.Execute("click continue");
		Assert.Equal(0f, AudioController.categoryVolumes["BGM"]);

		KiwiDefines.isBGM = 1;
		GameHost.Execute("click pause");
		// Leaving from pause pauses the music and, with the flag at 1, restores volume 1.
		GameHost.Execute("click out");
		Assert.Equal(1f, AudioController.categoryVolumes["BGM"]);
		Assert.True(AudioController.musicPaused);
		Assert.False(KiwiDefines.IsPlayMusic("GamePlay"));
		Assert.Empty(EngineHost.Exceptions);

		// Flags saved as 0 mute both categories from the start, before any popup.
		RunTests.SetupWithSave(1, data => { KiwiDefines.isBGM = 0; KiwiDefines.isSFX = 0; });
		Assert.Equal("GamePlay", AudioController.music);
		Assert.Equal(0f, AudioController.categoryVolumes["BGM"]);
		Assert.Equal(0f, AudioController.categoryVolumes["SFX"]);
	}

	[Fact]
	public void SoundFlagsDefaultOnAndPitchesAndMusicCallsFollowTheController()
	{
		GameHost.Setup(1, null);
		// With the keys gone, the flags read 1 and are written back.
		PlayerPrefs.DeleteKey("SFX");
		PlayerPrefs.DeleteKey("BGM");
		Assert.Equal(1, KiwiDefines.isSFX);
		Assert.True(ObscuredPrefs.HasKey("SFX"));
		Assert.Equal(1, KiwiDefines.isBGM);
		Assert.True(ObscuredPrefs.HasKey("BGM"));
		// With SFX off its volume stays 0 even when set to 0.5; once SFX is switched on, the set
		// value applies.
		KiwiDefines.isSFX = 0;
		Assert.Equal(0f, AudioController.categoryVolumes["SFX"]);
		KiwiDefines.SetVolumeSFX(0.5f);
		Assert.Equal(0f, AudioController.categoryVolumes["SFX"]);
		KiwiDefines.isSFX = 1;
		KiwiDefines.SetVolumeSFX(0.5f);
		Assert.Equal(0.5f, AudioController.categoryVolumes["SFX"]);

		// A pitch given to PlaySFX is written into the item's PitchShift, and a later call without
		// a pitch keeps it.
		KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Jump, 1.5f);
		KiwiDefines.PlaySFX("Jump");
		Assert.Equal(1.5f, AudioController.GetAudioItem("Jump").subItems[0].PitchShift);
		// PlaySFX_Pitch passes the pitch with that single play and leaves the item's PitchShift at
		// 0.
		KiwiDefines.PlaySFX_Pitch(KiwiDefines.SFX_NAME.Coin, 0.7f);
		Assert.Equal("Coin", AudioController.lastPlayed.audioID);
		Assert.Equal(0.7f, AudioController.lastPlayed.pitch);
		Assert.Equal(0f, AudioController.GetAudioItem("Coin").subItems[0].PitchShift);

		// PlayMusic with a pitch sets the music item's PitchShift. Pause, unpause and stop all go
		// through the controller, and stop also clears the stored name.
		KiwiDefines.PlayMusic("Boss", 0.8f);
		Assert.True(KiwiDefines.IsPlayMusic("Boss"));
		Assert.Equal(0.8f, AudioController.GetAudioItem("Boss").subItems[0].PitchShift);
		KiwiDefines.PauseMusic();
		Assert.False(KiwiDefines.IsPlayMusic("Boss"));
		KiwiDefines.UnpauseMusic();
		Assert.True(KiwiDefines.IsPlayMusic("Boss"));
		KiwiDefines.StopMusic();
		Assert.Null(AudioController.music);
		Assert.Equal("", KiwiDefines.music_data.sound_name);

		// Without a controller the music wish is kept and nothing plays.
		UnityEngine.Object.Destroy(EngineHost.Find("AudioController"));
		EngineHost.Frame();
		int played = AudioController.played.Count;
		KiwiDefines.PlayMusic("Menu", 1f);
		KiwiDefines.PlaySFX("Coin");
		// Setting the music volume does nothing either, so BGM stays at 1.
		KiwiDefines.SetVolumeMusic(0.5f);
		Assert.Equal("Menu", KiwiDefines.music_data.sound_name);
		Assert.Null(AudioController.music);
		Assert.Equal(played, AudioController.played.Count);
		Assert.Equal(1f, AudioController.categoryVolumes["BGM"]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AnimationEventAndSoundPlaySoundsKeepToTheirGuards()
	{
		GameHost.Setup(1, null);
		GameObject anim = new GameObject("Anim");
		anim.AddComponent<AnimationEventListener>();
		int before = AudioController.played.Count;
		// An empty sound name plays nothing.
		anim.SendMessage("SetSound", "Coin");
		anim.SendMessage("SetSound", "");
		Assert.Equal(new[] { "Coin" }, AudioController.played.GetRange(before, AudioController.played.Count - before));

		GameObject fx = new GameObject("Fx");
		fx.SetActive(false);
		fx.AddComponent<SoundPlay>().audioName = "Reward";
		before = AudioController.played.Count;
		// Before isPlay is set, activation plays nothing.
		fx.SetActive(true);
		Assert.Equal(before, AudioController.played.Count);
		SoundPlay.isPlay = true;
		fx.SetActive(false);
		// With isPlay on, reactivating plays audioName.
		fx.SetActive(true);
		Assert.Equal("Reward", AudioController.played[AudioController.played.Count - 1]);
		// Moved to x = 1000, the same reactivation plays nothing.
		fx.transform.position = new Vector3(1000, 0, 0);
		fx.SetActive(false);
		fx.SetActive(true);
		Assert.Equal(before + 1, AudioController.played.Count);
	}

	[Fact]
	public void BannerAnchorMovesAwayFromTheBannerByItsSideAndRatio()
	{
		GameHost.Setup(1, null);
		// Setup copies the ad controller's BANNER_HEIGHT into banner_height.
		Assert.Equal(AndroidAdMobController.BANNER_HEIGHT, KiwiDefines.banner_height);
		UIAnchor anchor = BannerAnchored(false);
		EngineHost.Frame();
		// A bottom banner moves the anchored object up by 100.
		Assert.Equal(100f, anchor.transform.localPosition.y);

		// A top banner flips the offset to −100.
		Kiwi_Admob.Instance.anchor = TextAnchor.UpperCenter;
		EngineHost.Frames(2);
		Assert.Equal(-100f, anchor.pixelOffset.y);
		Assert.Equal(-100f, anchor.transform.localPosition.y);
		// With isScreenRatio the offset is scaled by width over height; on a 1080 by 1920 screen,
		// −100 becomes −56.25.
		Assert.Equal(-100f * Screen.width / Screen.height, BannerAnchored(true).pixelOffset.y, 3);
	}

	/// <summary>
	/// Built inactive, so both components exist and isScreenRatio is set before activation runs
	/// their start-up.
	/// </summary>
	static UIAnchor BannerAnchored(bool screen_ratio)
	{
		GameObject go = new GameObject("Menu");
		go.SetActive(false);
		UIAnchor anchor = go.AddComponent<UIAnchor>();
		go.AddComponent<BannerAnchor>().isScreenRatio = screen_ratio;
		go.SetActive(true);
		return anchor;
	}

	[Fact]
	public void RatioToPositionMovesTheMainObjectOnlyForAnchorsAboveFiveHundred()
	{
		GameHost.Setup(1, null);
		GameObject anchor = new GameObject("Anchor");
		anchor.transform.localPosition = new Vector3(0, 600, 0);
		GameObject main = new GameObject("Main");
		main.transform.localPosition = new Vector3(5, 0, 2);
		GameObject go = new GameObject("Ratio");
		go.SetActive(false);
		RatioToPosition ratio = go.AddComponent<RatioToPosition>();
		ratio.go_anchor = anchor;
		ratio.go_Main = main;
		go.SetActive(true);
		EngineHost.Frame();
		// Anchor heights of 600, 400 and 700 give main heights of 60, 0 and 110, always keeping x
		// and z.
		Assert.Equal(new Vector3(5, 60, 2), main.transform.localPosition);
		anchor.transform.localPosition = new Vector3(0, 400, 0);
		EngineHost.Frame();
		Assert.Equal(0f, main.transform.localPosition.y);
		anchor.transform.localPosition = new Vector3(0, 700, 0);
		EngineHost.Frame();
		Assert.Equal(110f, main.transform.localPosition.y);
	}

	[Fact]
	public void AnimationResumeContinuesTheClipFromWhereItWasOnReEnable()
	{
		GameHost.Setup(1, null);
		GameObject go = new GameObject("Anim");
		go.SetActive(false);
		Animation anim = go.AddComponent<Animation>();
		// Turned off, so enabling alone does not start the clip.
		anim.playAutomatically = false;
		AnimationClip clip = new AnimationClip();
		clip.length = 2f;
		anim.AddClip(clip, "idle");
		anim.clip = clip;
		go.AddComponent<AnimationResume>();
		go.SetActive(true);
		Assert.False(anim.isPlaying);
		anim.Play();
		EngineHost.Seconds(0.5f);
		float time = anim["idle"].time;
		go.SetActive(false);
		// Deactivating rewinds the clip to 0; on re-enable the component brings back the time and
		// the playing state.
		Assert.Equal(0f, anim["idle"].time);
		go.SetActive(true);
		Assert.True(anim.isPlaying);
		// The restored time may be up to 0.05 s behind the one read before.
		Assert.InRange(anim["idle"].time, time - 0.05f, time);
	}

	[Fact]
	public void HelpersMoveTransformsCheckTypesAndStripLogCalls()
	{
		GameHost.Setup(1, null);
		Transform t = new GameObject("T").transform;
		t.localPosition = new Vector3(1, 2, 3);
		// scale2D gives (s, s, 1), localPosition2D keeps z, addlocalx adds to x, and rotatey sets
		// only the y angle.
		Assert.Equal(new Vector3(2, 2, 1), VectorUtil.scale2D(2));
		VectorUtil.localPosition2D(t, 4, 5);
		Assert.Equal(new Vector3(4, 5, 3), t.localPosition);
		VectorUtil.addlocalx(t, 1.5f);
		Assert.Equal(new Vector3(5.5f, 5, 3), t.localPosition);
		t.localEulerAngles = new Vector3(10, 0, 20);
		VectorUtil.rotatey(t, 45);
		Assert.True(t.eulerAngles == new Vector3(10, 45, 20), t.eulerAngles.ToString());

		UISprite sprite = t.gameObject.AddComponent<UISprite>();
		UIWidget widget = new GameObject("W").AddComponent<UIWidget>();
		Assert.True(sprite.IsSameOrSubclassOf<UIWidget>());
		Assert.True(sprite.IsSameOrSubclassOf<UISprite>());
		Assert.False(widget.IsSameOrSubclassOf<UISprite>());
		// A null component never counts as the type.
		Assert.False(((Component)null).IsSameOrSubclassOf<UIWidget>());

		int evaluated = 0;
		// The log calls are stripped together with their arguments, so none of the increments
		// runs.
		Debug.Log(evaluated++);
		Debug.LogError(evaluated++);
		Debug.LogWarning(evaluated++, t);
		Assert.Equal(0, evaluated);
	}

	[Fact]
	public void SecretStringDecryptsWhatItEncrypted()
	{
		GameHost.Setup(1, null);
		string text = "{\"coin\":120,\"name\":\"우주\"}";
		// The round trip keeps non-ASCII text, and the cipher does not show the plain text.
		string cipher = SecretString.Encrypt(text);
		Assert.NotEqual(text, cipher);
		Assert.DoesNotContain("coin", cipher);
		Assert.Equal(text, SecretString.Decrypt(cipher));
	}

	[Fact]
	public void GoogleSignatureVerifyAcceptsTheKeysSignatureOnly()
	{
		GameHost.Setup(1, null);
		string json = "{\"productId\":\"coin_100\",\"purchaseToken\":\"abc\"}";
		using (RSA rsa = RSA.Create(2048))
		using (RSA other = RSA.Create(2048))
		{
			GoogleSignatureVerify verify = new GoogleSignatureVerify(Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo()));
			string signature = Sign(rsa, json);
			Assert.True(verify.Verify(json, signature));
			// A changed payload or a signature made with another key is rejected.
			Assert.False(verify.Verify(json.Replace("100", "999"), signature));
			Assert.False(verify.Verify(json, Sign(other, json)));
		}
	}

	/// <summary>
	/// SHA1 with PKCS#1 v1.5 over the ASCII bytes, the same scheme the purchase tests sign with.
	/// </summary>
	static string Sign(RSA rsa, string text)
	{
		return Convert.ToBase64String(rsa.SignData(Encoding.ASCII.GetBytes(text), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
	}

	[Fact]
	public void SceneBaseHitsItsScreenAndShowsItsRootOnceTheSceneHasLoaded()
	{
		GameHost.Setup(1, null);
		GameObject root = null;
		bool shown_at_build = true;
		// EngineHost runs this builder when SceneLobby is loaded. The root starts hidden so the
		// test can see when SceneBase shows it.
		EngineHost.RegisterScene(Kiwi_Scene.SceneName.SceneLobby.ToString(), () =>
		{
			GameObject go = new GameObject("SceneLobby");
			go.SetActive(false);
			root = new GameObject("Root");
			root.transform.parent = go.transform;
			root.SetActive(false);
			go.AddComponent<LobbyScene>().root = root;
			go.SetActive(true);
			shown_at_build = root.activeSelf;
		});
		// After the load, the screen hit is logged, the root is shown and the scene manager
		// reports loaded.
		KiwiDefines.Go(Kiwi_Scene.SceneName.SceneLobby);
		Assert.Contains("Screen : SceneLobby", SA.Analytics.Google.Manager.screenHits);
		Assert.False(shown_at_build);
		Assert.True(root.activeSelf);
		Assert.True(Kiwi_Scene.Instance.isLoaded);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SceneBaseWithoutTheManagerLoadsTheManagerScene()
	{
		GameHost.Setup(1, null);
		// Destroying the manager object clears Kiwi_Scene.Instance after one frame.
		UnityEngine.Object.Destroy(EngineHost.Find("SceneManager"));
		EngineHost.Frame();
		Assert.True(Kiwi_Scene.Instance == null);
		// Adding a scene without the manager brings the manager up at once and switches to the
		// manager scene.
		new GameObject("SceneLobby").AddComponent<LobbyScene>();
		Assert.False(Kiwi_Scene.Instance == null);
		Assert.Equal("SceneManager", SceneManager.GetActiveScene().name);
		// Allows up to 600 frames for the manager scene to go on to the game scene.
		for (int i = 0; i < 600 && !(GameManager.Instance != null && Kiwi_Scene.Instance.isLoaded); i++)
		{
			EngineHost.Frame();
		}
		Assert.StartsWith("SceneGame", GameHost.Describe());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void FadeFinishLocksTouchUntilTheFadeEndsThenRunsTheActionOnce()
	{
		GameHost.Setup(1, null);
		GameHost.Execute("wait 0.5");
		int runs = 0;
		// FadeFinish turns touch off until a fade ends, and a tap in the meantime is answered with
		// a guide.
		KiwiDefines.FadeFinish(() => runs++);
		Assert.False(UICamera.current.useTouch);
		Assert.False(KiwiDefines.IsTouch);
		Kiwi_ScreenFader.Instance.Play(Kiwi_ScreenFader.KIND.FADE_IN, 0.5f);
		Assert.Contains("guide", GameHost.Execute("tap"));
		EngineHost.Seconds(0.3f);
		Assert.Equal(0, runs);
		// The 0.5 s fade ends between 0.3 s and 0.6 s; then the action runs once and touch
		// returns.
		EngineHost.Seconds(0.3f);
		Assert.Equal(1, runs);
		Assert.True(UICamera.current.useTouch && KiwiDefines.IsTouch);
		Assert.DoesNotContain("guide", GameHost.Execute("tap"));
		// A later fade does not run the action again.
		Kiwi_ScreenFader.Instance.Play(Kiwi_ScreenFader.KIND.FADE_OUT, 0.2f);
		EngineHost.Seconds(0.3f);
		Assert.Equal(1, runs);
	}

	[Fact]
	public void FadeFinishWaitsForTheAwaitedStateAndKeepsOnlyTheLastAction()
	{
		GameHost.Setup(1, null);
		GameHost.Execute("wait 0.5");
		List<string> runs = new List<string>();
		// A null action locks nothing.
		KiwiDefines.FadeFinish(null);
		Assert.True(KiwiDefines.IsTouch);
		KiwiDefines.FadeFinish(() => runs.Add("a"));
		// The second action replaces the first.
		KiwiDefines.FadeFinish(() => runs.Add("b"));
		// A fade on Fader does not end the wait; the screen fader's fade-out does.
		Fader.Instance.FadeIn(0.2f);
		EngineHost.Seconds(0.3f);
		Assert.Empty(runs);
		Assert.False(KiwiDefines.IsTouch);
		Kiwi_ScreenFader.Instance.Play(Kiwi_ScreenFader.KIND.FADE_OUT, 0.2f);
		EngineHost.Seconds(0.3f);
		Assert.Equal(new[] { "b" }, runs);
		Assert.True(KiwiDefines.IsTouch);
	}

	[Fact]
	public void TouchHelpersSetThresholdsAndFallBackToTheMainCamerasUICamera()
	{
		GameHost.Setup(1, null);
		// Setup sets both thresholds to 100.
		Assert.Equal(100f, UICamera.current.touchClickThreshold);
		Assert.Equal(100f, UICamera.current.touchDragThreshold);
		UICamera main_ui = Camera.main.GetComponent<UICamera>();
		UICamera.current = null;
		// With no current camera, touchThreshold changes nothing, while SetTouch falls back to the
		// main camera's UICamera and makes it current.
		KiwiDefines.touchThreshold(5);
		KiwiDefines.SetTouch(false);
		Assert.Same(main_ui, UICamera.current);
		Assert.False(main_ui.useTouch || main_ui.useMouse);
		Assert.Equal(100f, main_ui.touchClickThreshold);
		KiwiDefines.SetTouch(true);

		// A main camera without a UICamera leaves touch as it was.
		UICamera.current = null;
		// Moves the MainCamera tag to a camera without a UICamera; SetTouch then finds none and
		// leaves touch and the current camera as they were.
		main_ui.gameObject.tag = "Untagged";
		GameManager.Instance.camera_game.gameObject.tag = "MainCamera";
		KiwiDefines.SetTouch(false);
		Assert.True(KiwiDefines.IsTouch);
		Assert.True(UICamera.current == null);
		Assert.True(main_ui.useTouch);
	}
}
