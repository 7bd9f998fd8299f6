/*
 * Static helpers for a Unity game: shared UI and touch flags, localization keys, sound
 * preferences, notices and local notifications. PlayFab title news arrives as JSON in the item
 * title. It is filtered by player, platform and locale, and a PlayerPrefs seen-flag decides
 * whether a notice popup opens. Sound volumes multiply an on/off flag kept in ObscuredPrefs by the
 * caller's volume. Music requests are recorded in music_data even when no AudioController exists.
 * FadeFinish disables touch and subscribes to the fader, and FadeFinishComplete re-enables touch,
 * unsubscribes and runs the single stored action.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using PlayFab.ClientModels;
using JsonFx.Json;

public class KiwiDefines
{
	/// <summary>
	/// Member names double as localization keys through ToString, so renaming a member changes the
	/// key that is looked up.
	/// </summary>
	public enum CSV
	{
		Base_MoreGames,
		Base_OK,
		Base_Yes,
		Base_Cancel,
		Base_No,
		Base_Quit,
		Base_SaveQuit,
		Base_Notice,
		Base_Music,
		Base_SFX,
		Base_Vibration,
		Base_Quality,
		Base_Notification,
		Base_Statistics,
		Base_Help,
		Base_Review,
		Base_Contact,
		Base_Language,
		Base_Option,
		Base_Close,
		Base_Share,
		Base_Official,
		Base_Coupon,
		Base_FreeShop,
		Base_CloudStoage,
		Base_Save,
		Base_Load,
		Base_Save_Confirm,
		Base_Load_Confirm,
		Base_Save_Complete,
		Base_Detail,
		Base_Restore,
		Base_Purchase_Already,
		Base_Internet_Check,
		Base_GameCenter_LoginGuide,
		
		Permission_GET_ACCOUNTS,
		Permission_READ_EXTERNAL_STORAGE,
		Permission_WRITE_EXTERNAL_STORAGE,
		
		Title_GameName,
		
		Lobby_Notification_Coupon,
		Lobby_TitleNews_Update,
		Lobby_Player_Ban,
		Lobby_ShareText,
		Lobby_Clipboard_Copy,
		Lobby_Review,
		Lobby_ChangeName_Fail,
		Lobby_ChangeName_Detail,
		Lobby_Coupon_NotFind1,
		Lobby_Coupon_NotFind2,
		Lobby_Translate_Donate,
		Lobby_Translate_Mail1,
		Lobby_Translate_Mail2,
		Lobby_Translate_Mail3,
		Lobby_Translate_Mail4,
		Lobby_Reward,
		Lobby_Quality_High,
		Lobby_Quality_Low,
		Lobby_Option_ON,
		Lobby_Option_OFF,
	}

	/// <summary>
	/// The integer values serve as local notification ids: ClearAll is 0, Lobby_Notification_Daily
	/// 1 and Lobby_Notification_Coupon 2.
	/// </summary>
	public enum NotificationKind
	{
		ClearAll = 0,
		Lobby_Notification_Daily,
		Lobby_Notification_Coupon,
	};
	
	/// <summary>
	/// Member names are used as storage keys in ObscuredPrefs and for AudioController categories.
	/// </summary>
	public enum PREFS_NAME
	{
		BGM,
		SFX,
		
		SAVE,
	}
	
	/// <summary>
	/// Member names are passed to AudioController as audio item names, so each must match an item
	/// there.
	/// </summary>
	public enum SFX_NAME
	{
		Button,
		PopupOpen,
		PopupClose,
		Error,
		
		Reward,
		Coin,
		Coin2,
		Jump,
		Wall,
		Ground,
		BestScore,
		NewCharacter,
		SelectCharacter,
		Rescue,
	}
	
	public enum LEADER_BOARD
	{
		TopScore,
		Coin,
	};
	
	/// <summary>
	/// Holds the last requested music name and pitch; StopMusic resets it to an empty name and
	/// pitch 0.
	/// </summary>
	public static SoundPlayData music_data = new SoundPlayData();
	
	/// <summary>
	/// Factor between local and world units; it must stay nonzero because GetWorldToLocalPoint
	/// divides by it.
	/// </summary>
	public static float root_scale = 1.0f;
	
	public const string moreGameURL = "https://play.google.com/store/apps/dev?id=0000000000000000000";
	public const string facebookURL = "https://www.facebook.com/examplestudio.games";
	public const string navercafeURL = "http://cafe.naver.com/examplestudiogame.cafe";
	public const string privacyURL_en = "http://privacy.example/6";
	public const string privacyURL_kr = "http://privacy.example/7";
	
	public static bool backspacePopup { get; set; }
	public static bool backspaceMenu { get; set; }
	public static bool isEffect { get; set; }
	public static bool isNeedUpdate { get; set; }
	public static bool isActiveCoupon { get; set; }
	public static bool isPopup { get; set; }
	public static bool is_hacking { get; set; }
	/// <summary>
	/// Returns true only the first time a key is seen, and marks it as seen before returning. Daily
	/// keys look like "MM/dd/yyyy_newsId" in local time, so they change each day and the notice can
	/// reappear daily. The "/" in the custom format is the culture's date separator.
	/// </summary>
	public static bool ShowGameNotice(string newsId, bool isDaily)
	{ 
		string key;
		if(isDaily)
		{
			key = string.Format("{0}_{1}", System.DateTime.Now.ToString("MM/dd/yyyy"), newsId);
		}
		else
		{
			key = string.Format("{0}", newsId);
		}
		int notice_check = PlayerPrefs.GetInt(key, 0);
		PlayerPrefs.SetInt(key, 1);
		return (notice_check == 0);
	}
	public static void ShowTitleNews(TitleNewsItem item)
	{
		PlayfabTitleNews news = null;
		try
		{
			// The news metadata is JSON stored in the item's Title; unparsable items are dropped
			// silently.
			news = JsonReader.Deserialize<PlayfabTitleNews>(item.Title);
		}
		catch
		{
			return;
		}

		// News aimed at this player skips the platform and locale filters.
		if(news.UserId == PlayFabBase.Instance.PlayFabId)
		{
			ShowTitleNews(item, news);
			return;
		}

		// "Global" matches every platform; otherwise the value must equal the Application.platform
		// name, for example "Android".
		if(news.Platform != "Global" && news.Platform != Application.platform.ToString()) return;
		if(news.Locale != "Global" && news.Locale != GlobalOption.Instance.selectLanguage.ToString()) return;

		ShowTitleNews(item, news);
	}
	public static void ShowTitleNews(TitleNewsItem item, PlayfabTitleNews news)
	{
		// Show == 0 selects the per-day key; any other value shows the notice once ever.
		if(ShowGameNotice(item.NewsId, news.Show == 0))
		{
			if(string.IsNullOrEmpty(news.URL))
			{
				Popup(NoticePopup.TYPE.Confirm, item.Body);
			}
			else
			{
				// The URL is stored as yesObj next to GoNoticeURL, which opens whatever object it
				// receives as a URL string.
				NoticeInfo notice_info = Popup(NoticePopup.TYPE.YesOrNo, item.Body);
				notice_info.yesObj = news.URL;
				notice_info.YesFunction = GoNoticeURL;
			}
		}
	}
	/// <summary>
	/// Worked cases: 1 gives "1st", 22 "22nd", 103 "103rd", 111 "111th", 0 "-".
	/// </summary>
	public static string GetMyRankToString(int rank)
	{
		string rankString = "-";
		// Zero or negative ranks mean no rank and show "-"; 11, 12 and 13 (and 111, ...) fall
		// through to "th".
		if (rank <= 0)
		{
			rankString = "-";
		}
		else if(rank % 10 == 1 && rank % 100 != 11)
		{
			rankString = string.Format("{0}st",  rank);
		}
		else if(rank % 10 == 2 && rank % 100 != 12)
		{
			rankString = string.Format("{0}nd", rank);
		}
		else if(rank % 10 == 3 && rank % 100 != 13)
		{
			rankString = string.Format("{0}rd", rank);
		}
		else
		{
			rankString = string.Format("{0}th", rank);
		}

		return rankString;
	}

	public static float GetWorldPoint(float p)
	{
		return root_scale * p;
	}
	public static Vector3 GetWorldPoint(Vector3 v)
	{
		return new Vector3(v.x * root_scale, v.y * root_scale, v.z * root_scale);
	}
	public static Vector3 GetWorldToLocalPoint(Vector3 v)
	{
		return new Vector3(v.x / root_scale, v.y / root_scale, v.z / root_scale);
	}
	
	public static bool HaveManager()
	{
		if(Kiwi_Scene.Instance != null)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Does nothing when no scene manager instance exists.
	/// </summary>
	public static void Go(Kiwi_Scene.SceneName scene_name)
	{
		if(Kiwi_Scene.Instance == null)
		{
			return;
		}
		
		Kiwi_Scene.Instance.Go(scene_name);
	}
	
	private static Action fadeFinish = null;

	/// <summary>
	/// A null action is ignored and leaves touch enabled. Otherwise touch stays disabled until the
	/// fader reports the matching state.
	/// </summary>
	public static void FadeFinish(Action action)
	{
		if(action == null)
		{
			return;
		}
		fadeFinish = action;
		SetTouch(false);
		Fader.Instance.FadeFinish += FadeFinishComplete;
	}
	public static void FadeFinishComplete(object sender, ScreenFaderComponents.Events.FadeEventArgs e)
	{
		// Events fired before the fader reaches Fader.current_state are ignored, so touch stays
		// off and the handler stays attached.
		if(Fader.current_state == Fader.Instance.State)
		{
			SetTouch(true);

			Fader.Instance.FadeFinish -= FadeFinishComplete;
			
			if(fadeFinish != null)
			{
				fadeFinish();
			}
			// Cleared after the call so the action runs only once for this completion.
			fadeFinish = null;
		}
	}
	
	public static bool IsTouch = true;
	/// <summary>
	/// Falls back to the UICamera on the main camera. If there is none, IsTouch is left unchanged.
	/// </summary>
	public static void SetTouch(bool active)
	{
		if(UICamera.current == null)
		{
			UICamera.current = Camera.main == null ? null : Camera.main.GetComponent<UICamera>();
		}
		if(UICamera.current == null)
		{
			return;
		}
		IsTouch = active;
		UICamera.current.useTouch = active;
		UICamera.current.useMouse = active;
	}

	/// <summary>
	/// The same value is used for the click and drag thresholds. Unlike SetTouch, there is no
	/// main-camera fallback.
	/// </summary>
	public static void touchThreshold(float value)
	{
		if(UICamera.current == null)
		{
			return;
		}
		UICamera.current.touchClickThreshold = value;
		UICamera.current.touchDragThreshold = value;
	}
	
	/// <summary>
	/// The enum name is the localization key. Returns null when no NoticePopup instance exists.
	/// </summary>
	public static NoticeInfo Popup(NoticePopup.TYPE type, CSV csv)
	{
		return Popup(type, Localization.Get(CSVFormat(csv)));
	}
	
	public static NoticeInfo Popup(NoticePopup.TYPE type, string msg)
	{
		if(NoticePopup.Instance == null)
		{
			return null;
		}
		return NoticePopup.Instance.Open(type, msg);
	}
	
	public static void SetAnchorBanner(UIAnchor anchor)
	{
		// Shifts the anchor down by the banner height in pixels; for example, a height of 100
		// gives an offset of (0, -100).
		anchor.pixelOffset = new Vector2(0, -banner_height);
		anchor.enabled = true;
	}
	public static int banner_height { get; set; }
	
	
	
	/*************
	 * BGM / SFX
	 */
	public static int isBGM
	{
		// On first read a missing key is written as 1, so music defaults to on.
		get
		{
			if(!ObscuredPrefs.HasKey(PREFS_NAME.BGM.ToString()))
			{
				ObscuredPrefs.SetInt(PREFS_NAME.BGM.ToString(), 1);
			}
			return ObscuredPrefs.GetInt(PREFS_NAME.BGM.ToString());
		}
		// Unlike isSFX, setting this does not reapply the volume; SetVolumeMusic must be called
		// afterwards.
		set
		{
			ObscuredPrefs.SetInt(PREFS_NAME.BGM.ToString(), value);
		}
	}
	public static void SetVolumeMusic(float vol)
	{
		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		// The flag acts as a multiplier: with isBGM 1 and vol 0.5 the category volume is 0.5, and
		// with isBGM 0 it is 0.
		float volume = isBGM * vol;		
		AudioController.SetCategoryVolume(PREFS_NAME.BGM.ToString(), volume);
	}
	
	public static int isSFX
	{
		get
		{
			if(!ObscuredPrefs.HasKey(PREFS_NAME.SFX.ToString()))
			{
				ObscuredPrefs.SetInt(PREFS_NAME.SFX.ToString(), 1);
			}
			return ObscuredPrefs.GetInt(PREFS_NAME.SFX.ToString());
		}
		set
		{
			ObscuredPrefs.SetInt(PREFS_NAME.SFX.ToString(), value);
			
			// isSFX now equals value, so the category volume becomes value * value: 1 for on, 0
			// for off.
			SetVolumeSFX(value);
		}
	}
	
	public static void SetVolumeSFX(float vol)
	{
		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		AudioController.SetCategoryVolume(PREFS_NAME.SFX.ToString(), isSFX * vol);
	}

	public static void PlaySFX(string soundname)
	{
		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		AudioController.Play(soundname);
	}
	
	public static void PlaySFX(string soundname, float pitch)
	{
		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		// The pitch is written to the first sub-item of the audio item and stays there after this
		// call.
		AudioController.GetAudioItem(soundname).subItems[0].PitchShift = pitch;
		
		AudioController.Play(soundname);
	}
	
	public static void PlaySFX(SFX_NAME name, float pitch)
	{
		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		AudioController.GetAudioItem(name.ToString()).subItems[0].PitchShift = pitch;
		
		AudioController.Play(name.ToString());
	}
	
	public static void PlaySFX(SFX_NAME name)
	{
		PlaySFX(name.ToString());
	}
	
	/// <summary>
	/// Sets the pitch on the returned AudioObject only, leaving the audio item's settings
	/// untouched.
	/// </summary>
	public static void PlaySFX_Pitch(string soundname, float pitch)
	{
		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		// 하나의 오디오에서만 동작할수 있음. 여러개 쓸려면 다른 방법이 필요
		AudioObject audioObject = AudioController.Play(soundname);
		
		if(audioObject == null)
		{
			return;
		}
		
		audioObject.pitch = pitch;
	}
	
	public static void PlaySFX_Pitch(SFX_NAME name, float pitch)
	{
		PlaySFX_Pitch(name.ToString(), pitch);
	}
	// 단일 볼륨 값으로 사운드 제어
	public static void PlayMusic(string soundname)
	{
		PlayMusic(soundname, 0);
	}
	
	public static bool IsPlayMusic(string soundname)
	{
		if(!AudioController.DoesInstanceExist())
		{
			return false;
		}
		return AudioController.IsPlaying(soundname);
	}

	// 속도 조절 가능한 함수
	public static void PlayMusic(string soundname, float pitch)
	{
		// Recorded before the instance check, so the requested track is remembered even without an
		// AudioController.
		music_data.sound_name = soundname;
		music_data.pitch = pitch;

		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		AudioController.GetAudioItem(soundname).subItems[0].PitchShift = pitch;
		
		AudioController.PlayMusic(soundname, 1.0f, 0.0f, 0.0f);
	}
	
	public static void StopMusic()
	{
		StopMusic(0.0f);
	}	
	public static void StopMusic(float fadeout)
	{
		// Cleared before the instance check, so music_data shows no music even when no
		// AudioController exists.
		music_data.sound_name = string.Empty;
		music_data.pitch = 0;

		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		AudioController.StopMusic(fadeout);
	}
	
	public static void PauseMusic()
	{
		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		AudioController.PauseMusic(0.0f);
	}
	
	public static void UnpauseMusic()
	{
		if(!AudioController.DoesInstanceExist())
		{
			return;
		}
		
		AudioController.UnpauseMusic(0.0f);
	}
	
	public static string ShareText()
	{
		return Localization.Get(CSVFormat(CSV.Lobby_ShareText));
	}
	
	/// <summary>
	/// A null argument is ignored; the object is cast to string before opening.
	/// </summary>
	public static void GoNoticeURL(object obj = null)
	{
		if(obj != null)
		{
			Application.OpenURL((string)obj);
		}
	}
	
	/// <summary>
	/// Uses the same key as CSVFormat, namely the enum member name.
	/// </summary>
	public static string GetLocalization(CSV csv)
	{
		return Localization.Get(csv.ToString());
	}
	
	public static string GetLocalization(string keyName)
	{
		return Localization.Get(keyName);
	}
	
	/// <summary>
	/// UILocalize keeps the label in step with language changes. When the key is missing, the key
	/// text itself is shown.
	/// </summary>
	public static void LocalizeLabel(UILabel label, string key)
	{
		if(label == null)
		{
			return;
		}
		
		if(Localization.Exists(key))
		{
			// 언어 변경이 일어나는 경우 라벨의 텍스트가 변경되어야 한다.
			UILocalize loc = NGUITools.AddMissingComponent<UILocalize>(label.gameObject);
			loc.ChangeKey(key);
		}
		else
		{
			// key가 없는 경우엔 라벨의 텍스트가 key이다.
			label.text = key;
		}
	}
	
	/// <summary>
	/// Unlike the string overload, a missing key leaves the label text unchanged.
	/// </summary>
	public static void LocalizeLabel(UILabel label, CSV key)
	{
		if(label == null)
		{
			return;
		}
		
		if(Localization.Exists(key.ToString()))
		{
			// 언어 변경이 일어나는 경우 라벨의 텍스트가 변경되어야 한다.
			UILocalize loc = NGUITools.AddMissingComponent<UILocalize>(label.gameObject);
			loc.ChangeKey(key.ToString());
		}
	}
	
	public static string CSVFormat(CSV csv)
	{
		return csv.ToString();
	}
	
	// 5. 푸쉬
	public static void AddNotification()
	{
		// Stops early unless notifications are enabled and the coupon feature is active.
		if(!UserData.Instance.is_notification) return;

		string title = GetLocalization(CSV.Title_GameName);

		// 쿠폰 활성화때만
		if(!isActiveCoupon) return;
		// Only the first code not yet in use_coupon is announced. For example, if only "FUN" is
		// used, the message names "LOVE". If all three are used, nothing is scheduled.
		string[] couponCheck = new string[]{"FUN", "LOVE", "NICE"};
		for(int i=0; i<couponCheck.Length; i++)
		{
			if(!UserData.Instance.use_coupon.Contains(couponCheck[i]))
			{
				string message = string.Format(GetLocalization(CSV.Lobby_Notification_Coupon), couponCheck[i]);
				// Every coupon reminder reuses id 2, so the same id is used whichever code is
				// named.
				Kiwi_Common.Instance.ScheduleLocalNotification((int)NotificationKind.Lobby_Notification_Coupon, title, message, 86400);
				break;
			}
		}
	}

	/// <summary>
	/// Derived from PlayFabBase.GetKey with the "SAVE" name, so it needs PlayFabBase.Instance to
	/// exist.
	/// </summary>
	public static string SaveKey
	{
		get
		{
			return PlayFabBase.Instance.GetKey(PREFS_NAME.SAVE.ToString());
		}
	}
}

/// <summary>
/// An empty sound_name means no music is currently recorded.
/// </summary>
public class SoundPlayData
{
	public string sound_name = string.Empty;
	public float pitch;
}
