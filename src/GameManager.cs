/*
 * Runs the game scene as a singleton. Awake stores the instance, adds quit listeners, sets the
 * frame rate and gathers the menus and popups. Start resets the round, shows the character in demo
 * flight with the guide, and wires the jump and pause buttons. The first jump press calls Play,
 * and later presses make the character jump. The character calls GameOver on hitting the ground,
 * which shakes the field and then opens the result popup. The list of open popups drives Escape
 * handling, and Update also adds to play timers in UserData.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class GameManager : MonoBehaviour {
	public enum EVENT {
		POPUP_OPEN,
		POPUP_CLOSE,
		POPUP_LAST_CLOSE,
		MENU_OPEN,
		MENU_BACK,
		POPUP_PAUSE
	}
	public enum MENU_LIST {
		NONE
	}
	public enum POPUP_LIST {
		Popup_GameResult,
		Popup_Pause
	}
		
	private static GameManager instance = null;
	public static GameManager Instance {
		get {
			return instance;
		}
	}
	public UIRoot ui_root;
	public Camera camera_game;
	public Camera camera_ui;
	public GameObject btn_jump;
	public GameObject btn_pause;
	public GuideUI guide_ui;

	public GameObject go_best_score;
	public Character character;
	public FieldManager field_manater;

	public UILabel lb_score;
	public NumberUI n_coin;

	private bool is_play = false;
	public static MENU_LIST lastMenu;
	public GameObject POPUP;
	public GameObject MENU;
	/// <summary>
	/// OpenPopupList holds the open popups, newest last. popupList and menuList hold every child
	/// component under POPUP and MENU, and each is looked up by GameObject name equal to the enum
	/// name.
	/// </summary>
	private List<PopupBase> OpenPopupList = new List<PopupBase>();
	private List<PopupBase> popupList = new List<PopupBase>();
	private List<MenuBase> menuList = new List<MenuBase>();
	private MENU_LIST currentMenu = MENU_LIST.NONE;
	#region INIT
	void OnDestroy () {
		instance = null;
	}

	void Awake () {
		instance = this;
		KiwiDefines.root_scale = gameObject.transform.root.localScale.x;
		EventManager.AddListener(Kiwi_Scene.EVENT.AskQuit, AskQuit);
		EventManager.AddListener(Kiwi_Scene.EVENT.CancelQuit, CancelQuit);
		Time.timeScale = 1.0f;
		Defines.timeScale = 1.0f;
		KiwiDefines.touchThreshold(100.0f);

		Kiwi_Camera.Instance.blurTarget1 = camera_game;
		Kiwi_Camera.Instance.blurTarget2 = camera_ui;
		if(UserData.Instance.is_high_quaility) {
			Application.targetFrameRate = 60;
		} else {
			Application.targetFrameRate = 40;
		}
		InitMenu();
		InitPopup();

		// currentMenu starts as NONE, so this call returns at once and opens no menu.
		OpenMenu(MENU_LIST.NONE);
		PauseButton(false);
	}

	private void PauseButton(bool active) {
		btn_pause.SetActive(active);
	}
	#endregion
	#region QUIT
	void AskQuit() {
		KiwiDefines.AddNotification();
	}
	void CancelQuit() {
		Kiwi_Common.Instance.CancelAllLocalNotifications();
	}
	void OnApplicationPause(bool pause) {
		if(pause) {
			// Sending the app to the background in the middle of a round opens the pause popup,
			// unless the game is already paused.
			if(GameConfig.is_play && !GameConfig.is_pause) {
				OpenPopup(POPUP_LIST.Popup_Pause);
			}
		}
	}
	private void CheckQuit() {
		if(Kiwi_Scene.Instance != null && Kiwi_Scene.Instance.isLoaded == false) {
			return;
		}
		// Escape is ignored while loading, during an effect or while a notice is shown. On the
		// result screen it leaves for the lobby. Otherwise it closes the newest popup, or opens
		// pause when no popup is open.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(LoadingUI.isActive) {
				return;
			}
			if(KiwiDefines.isEffect) {
				return;
			}
			if(NoticePopup.IsActive) {
				return;
			}
			if(GetPopup(POPUP_LIST.Popup_GameResult).isActive) {
				OnForceExit();
				return;
			}
			if(OpenPopupList.Count > 0) {
				CloseLastPopup();
			} else {
				ClickPause(null);
			}
		}
	}
	#endregion
	void Update() {
		CheckQuit();
		PlayTime();
	}


	private void PlayTime()
	{
		// Unscaled time keeps these timers running while timeScale is 0 during pause. video_time
		// counts down and the others count up.
		UserData.Instance.video_time -= Time.unscaledDeltaTime;
		UserData.Instance.interstitial_time += Time.unscaledDeltaTime;
		UserData.Instance.play_time += Time.unscaledDeltaTime;
		UserData.Instance.total_time += Time.unscaledDeltaTime;
	}

	#region UI
	// Use this for initialization
	void Start () {
		Kiwi_ScreenFader.Instance.Play(Kiwi_ScreenFader.KIND.FADE_OUT,0.2f);
		Init();
		if(!KiwiDefines.IsPlayMusic("GamePlay")) {
			KiwiDefines.PlayMusic("GamePlay");
		}
		// The field stays paused and the character only demos until the first jump press.
		field_manater.SetPause(true);
		btn_jump.SetActive(true);
		GameConfig.is_play = true;
		int char_index = UserData.Instance.character_select;
		character.SetKind((CharBody.KIND)char_index);
		character.Demo();
		guide_ui.SetKind((CharBody.KIND)char_index);
		guide_ui.gameObject.SetActive(true);
		Kiwi_GIF.Instance.Init(camera_game);
		UIEventListener.Get(btn_pause).onClick = ClickPause;
		UIEventListener.Get(btn_jump).onPress = PressJump;

		// The pause popup is marked as overlap, so opening it closes no other popup. ActionPause
		// freezes or restores time, and ActionOut leaves for the lobby.
		PopupPause popup = GetPopup(POPUP_LIST.Popup_Pause) as PopupPause;
		popup.ActionPause = ActionPause;
		popup.isOverlap = true;
		popup.ActionOut = OnForceExit;
	}

	private void PressJump(GameObject go,bool is_press) {
		if(is_press) {
			// This private is_play is separate from GameConfig.is_play and only records that the
			// first press has started the run.
			if(!is_play) {
				is_play = true;
				Play();
			} else {
				character.Jump();
			}
		}
	}


	


	private void ClickPause(GameObject go) {
		if(GameConfig.is_play == false) {
			return;
		}
		if(GameConfig.is_pause) {
			return;
		}
		OpenPopup(POPUP_LIST.Popup_Pause);
	}

	void OnForceExit() {
		KiwiDefines.PauseMusic();
		GameConfig.is_play = false;
		if(Kiwi_GIF.Instance.is_recording) {
			Kiwi_GIF.Instance.Stop();
			Kiwi_GIF.Instance.Clear();
		}
		KiwiDefines.Go(Kiwi_Scene.SceneName.SceneLobby);
	}

	private void ActionPause(bool is_pause) {
		if(is_pause) {
			// At timeScale 0 Unity stops calling FixedUpdate. Character and GameBG's caller also
			// check GameConfig.is_pause.
			Time.timeScale = 0.0f;
		} else {
			Time.timeScale = 1.0f;
		}
		GameConfig.is_pause = is_pause;
	}

	void Init() {
		GameConfig.Init();
		// Both values are the stored coin plus this round's coin, which GameConfig.Init has just
		// reset to 0.
		n_coin.holdvalue = (long)UserData.Instance.coin + (int)GameConfig.coin;
		UpdateCoin();
	}

	public void UpdateCoin() {
		lb_score.text = string.Format("{0}",GameConfig.score);
		n_coin.value = (long)UserData.Instance.coin + (int)GameConfig.coin;
		// GIF recording starts once the score counts as a record, meaning at least 3 points and
		// above the best score.
		if(GameConfig.IsRecordScore()) {
			Kiwi_GIF.Instance.Record(camera_game);
		}
		if(GameConfig.IsBestScore()) {
			go_best_score.SetActive(true);
		}
	}

	void Play() {
		PauseButton(true);
		guide_ui.gameObject.SetActive(false);
		character.Play();
		field_manater.SetPause(false);
		character.is_move = true;
		// Play ends with a jump, so the first press also lifts the character.
		character.Jump();
	}

	public void GameOver() {
		// Only the first ground hit in a round runs the shake and shows the result popup, because
		// is_play is cleared straight after.
		if(GameConfig.is_play == false) {
			return;
		}
		GameConfig.is_play = false;
		field_manater.transform.DOShakePosition(0.2f,new Vector3(20,0,0),50,90,false,true);
		StartCoroutine(IE_GameOver());
	}

	IEnumerator IE_GameOver() {
		// Waits one frame and then 0.3 s of scaled time, longer than the 0.2 s shake. It then
		// saves any active GIF recording before showing the result.
		yield return null;
		yield return new WaitForSeconds(0.3f);
		if(Kiwi_GIF.Instance.is_recording) {
			Kiwi_GIF.Instance.Stop();
			Kiwi_GIF.Instance.Save();
			yield return null;
		}
		OpenPopup(POPUP_LIST.Popup_GameResult);
	}
	#endregion
	#region MENU
	private void InitMenu() {
		menuList.AddRange(MENU.GetComponentsInChildren<MenuBase>(true));
		EventManager.AddListener<MENU_LIST>(EVENT.MENU_OPEN, OpenMenu);
		EventManager.AddListener(EVENT.MENU_BACK, BackMenu);
	}

	private MenuBase GetMenu(MENU_LIST menu) {
		return menuList.Find(delegate(MenuBase MenuBase) {
			return MenuBase.name == menu.ToString();
		});
	}

	private void OpenMenu(MENU_LIST menu) {
		// Reopening the current menu does nothing, and a menu with no matching child is ignored.
		if(currentMenu == menu) {
			return;
		}
		MenuBase target = GetMenu(menu);
		if(target == null) {
			return;
		}
		target.Open();
		switch(menu) {
		case MENU_LIST.NONE:
			// Only NONE is stored as lastMenu, and it turns off the backspace menu flag.
			lastMenu = menu;
			KiwiDefines.backspaceMenu = false;
			break;
		default:
			KiwiDefines.backspaceMenu = true;
			break;
		}
		currentMenu = menu;

	}

	private void CloseLastMenu() {
		if(currentMenu == MENU_LIST.NONE) {
			return;
		}
		if(currentMenu == lastMenu) {
			OpenMenu(MENU_LIST.NONE);
		} else {
			OpenMenu(lastMenu);
		}
	}

	private void BackMenu() {
		OpenMenu(lastMenu);
	}
	#endregion

	#region POPUP
	private void InitPopup() {
		OpenPopupList.Clear();
		popupList.AddRange(POPUP.GetComponentsInChildren<PopupBase>(true));
		EventManager.AddListener<POPUP_LIST>(EVENT.POPUP_OPEN, OpenPopup);
		EventManager.AddListener<PopupBase>(EVENT.POPUP_CLOSE, ClosePopup);
	}

	private PopupBase GetPopup(POPUP_LIST popup) {
		return popupList.Find(delegate(PopupBase PopupBase) {
			return PopupBase.name == popup.ToString();
		});
	}

	public void OpenPopup(POPUP_LIST popup) {
		PopupBase target = GetPopup(popup);
		if(target == null) {
			return;
		}
		KiwiDefines.backspacePopup = true;
		target.Open();
		// A non-overlap popup closes every open popup that is neither overlap nor locked. Overlap
		// popups stack on top of the others.
		if(!target.isOverlap) {
			List<PopupBase> list = OpenPopupList.FindAll(delegate(PopupBase PopupBase) {
				return !PopupBase.isOverlap && !PopupBase.isLock;
			});
			if(list != null) {
				for(int i=0;i<list.Count;i++) {
					list[i].Close();
				}
			}
		}
		// The Contains check keeps each popup in the list only once, even if it is opened again.
		if(!OpenPopupList.Contains(target)) {
			OpenPopupList.Add(target);
		}
	}

	private void CloseLastPopup() {
		if(OpenPopupList.Count == 0) {
			return;
		}
		int last = OpenPopupList.Count-1;
		ClosePopup(OpenPopupList[last]);
	}

	public void ClosePopup(POPUP_LIST popup) {
		PopupBase target = GetPopup(popup);
		if(target == null) {
			return;
		}
		ClosePopup(target);
	}

	public void ClosePopup(PopupBase popup) {
		if(OpenPopupList.Count == 0) {
			return;
		}
		PopupBase target = OpenPopupList.Find(delegate(PopupBase PopupBase) {
			return PopupBase == popup;
		});
		if(target == null) {
			return;
		}
		// Locked popups stay open and stay in the list. The backspace flag and music volume reset
		// only when the list becomes empty.
		if(target.isLock == false) {
			target.Close();
			OpenPopupList.Remove(target);
		}
		if(OpenPopupList.Count == 0) {
			KiwiDefines.backspacePopup = false;
			KiwiDefines.SetVolumeMusic(1);
		}
	}
	#endregion
}
