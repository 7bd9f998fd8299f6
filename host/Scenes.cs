/*
 * Builds in code the object trees of the manager scene and the game scene, for the builders
 * GameHost registers under each scene's name. The manager tree survives scene loads and holds the
 * singletons, the notice and loading overlays, the effect template and sound. The game tree holds
 * cameras, the field's pools, the character, the HUD and the popups, and GameManager gets
 * references to the parts the host later reads. Small helpers create children at local positions,
 * sized widgets, trigger boxes and pools, so each tree is built as a sequence of those calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The two scenes' object trees. Art is blank: sprites carry names only. Each tree is built inactive,
// its fields filled, then activated, so every Awake finds its fields set, as in a loaded scene.
public static class Scenes
{
	/// <summary>
	/// Screen size in UI units: the edge markers sit at plus and minus 360, and full-screen widgets
	/// use both values.
	/// </summary>
	public const int width = 720;
	public const int height = 1280;

	// The persistent scene: managers, notice, loading overlay, effects, sound and the UI camera.
	public static void BuildSceneManager()
	{
		GameObject root = new GameObject("SceneManager");
		root.SetActive(false);
		// Kept across scene loads, so the managers outlive the switch to the game scene.
		Object.DontDestroyOnLoad(root);
		root.AddComponent<UIRoot>();

		GameObject cam = Child(root, "Camera_UI");
		// The tag lets Camera.main find this camera.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();

		// Listens for the login before Kiwi_Scene starts it.
		Child(root, "PlayFabRanking").AddComponent<PlayFabRanking>();
		Kiwi_Scene scene = Child(root, "Kiwi_Scene").AddComponent<Kiwi_Scene>();
		// Names the scene Kiwi_Scene loads next, which GameHost registers to BuildSceneGame.
		scene.start_scene = Kiwi_Scene.SceneName.SceneGame;
		Child(root, "Kiwi_Common").AddComponent<Kiwi_Common>();
		Child(root, "Kiwi_Camera").AddComponent<Kiwi_Camera>();
		GameObject fader = Child(root, "Kiwi_ScreenFader");
		fader.AddComponent<Fader>();
		fader.AddComponent<Kiwi_ScreenFader>();
		Child(root, "Kiwi_GIF").AddComponent<Kiwi_GIF>();
		Child(root, "Kiwi_Platform").AddComponent<Kiwi_Platform>();
		Child(root, "Kiwi_Admob").AddComponent<Kiwi_Admob>().anchor = TextAnchor.LowerCenter;
		Child(root, "GlobalOption").AddComponent<GlobalOption>();

		PlayFabManager playfab = Child(root, "PlayFabManager").AddComponent<PlayFabManager>();
		// The single link uses the same server value as the manager.
		playfab.server = PlayFabBase.SERVER.ALPHA;
		PlayFabLink link = new PlayFabLink();
		link.server = PlayFabBase.SERVER.ALPHA;
		link.titleId = "LOCAL";
		playfab.linkList = new List<PlayFabLink>() { link };

		GameObject notice = Child(root, "NoticePopup");
		GameObject panel = Child(notice, "Panel");
		panel.AddComponent<UIPanel>();
		// Starts hidden; GameHost treats an active panel as the notice being shown, with the
		// game's buttons covered.
		panel.SetActive(false);
		Widget<UIWidget>(panel, "Wall", width, height).gameObject.AddComponent<Wall>();
		NoticePopup popup = notice.AddComponent<NoticePopup>();
		popup.panel = panel;
		popup.lb_text = Widget<UILabel>(panel, "Label", 500, 200, 0, 60);
		// Yes and No sit 120 units either side of the centre and OK in the middle, all 120 units
		// below it.
		popup.buttonYes = Button(panel, "Btn_Yes", -120, -120);
		popup.buttonNo = Button(panel, "Btn_No", 120, -120);
		popup.buttonOk = Button(panel, "Btn_OK", 0, -120);

		GameObject loading = Child(root, "LoadingUI");
		LoadingUI load = loading.AddComponent<LoadingUI>();
		load.panel = Child(loading, "Panel");
		load.panel.AddComponent<UIPanel>();
		load.wall = Widget<UIWidget>(load.panel, "Wall", width, height).gameObject;
		load.wall.AddComponent<Wall>();
		load.show = Widget<UISprite>(load.panel, "Show", 100, 100).gameObject;

		// The effect prefab leaves the scene; EffectManager clones it through Resources.
		GameObject confetti = new GameObject(EffectManager.NAME.Confetti3DBlast2.ToString());
		// Inactive and outside the root, this object serves only as the template registered under
		// "Effect/" plus its name.
		confetti.SetActive(false);
		confetti.AddComponent<ParticleSystem>();
		confetti.AddComponent<Renderer>().sharedMaterial = new Material();
		EngineHost.RegisterPrefab("Effect/" + confetti.name, confetti);
		EffectManager effect = Child(root, "EffectManager").AddComponent<EffectManager>();
		effect.background = Widget<UIWidget>(effect.gameObject, "Background", width, height).gameObject;

		Child(root, "AudioController").AddComponent<AudioController>();
		Child(root, "KiwiAOS_Purchase").AddComponent<KiwiAOS_Purchase>();
		Child(root, "KiwiAOS_Mediation").AddComponent<KiwiAOS_Mediation>();
		Child(root, "KiwiAOS_Permissions").AddComponent<KiwiAOS_Permissions>();
		Child(root, "KiwiAOS_Utility").AddComponent<KiwiAOS_Utility>();

		root.SetActive(true);
	}

	// The game: cameras, field with walls, coins and the cage, background, character, HUD, popups.
	public static void BuildSceneGame()
	{
		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		root.AddComponent<UIRoot>();
		GameObject prefabs = Child(root, "Prefabs");
		// The holder is inactive, so every template under it stays inactive in the hierarchy while
		// the pools clone it.
		prefabs.SetActive(false);

		GameObject cam_game = Child(root, "Camera_Game");
		Camera camera_game = cam_game.AddComponent<Camera>();
		GameObject cam_ui = Child(root, "Camera_UI");
		Camera camera_ui = cam_ui.AddComponent<Camera>();
		cam_ui.AddComponent<UICamera>();
		// Edge markers and the ground and ceiling ride on the game camera.
		GameObject pos_left = Child(cam_game, "pos_left", -width / 2, 0);
		GameObject pos_right = Child(cam_game, "pos_right", width / 2, 0);
		Collider(Child(cam_game, "Ground", 0, -400), "Ground", width * 2, 60);
		Collider(Child(cam_game, "Ceiling", 0, 660), "Ceiling", width * 2, 40);

		// Background tiles with planet and star pools.
		GameObject bg_go = Child(root, "GameBG");
		GameBG bg = bg_go.AddComponent<GameBG>();
		bg.camera = camera_game;
		bg.pos_left = pos_left;
		bg.pos_right = pos_right;
		bg.field_0 = Widget<UIWidget>(bg_go, "BG_0", width, height);
		bg.field_1 = Widget<UIWidget>(bg_go, "BG_1", width, height);
		bg.field_2 = Widget<UIWidget>(bg_go, "BG_2", width, height);
		GameObject planet = Child(prefabs, "Planet");
		planet.AddComponent<PlanetItem>().img = Widget<UISprite>(planet, "Img", 100, 100);
		GameObject star = Child(prefabs, "Star");
		star.AddComponent<StarItem>().img = Widget<UISprite>(star, "Img", 10, 10);
		bg.pool_planet = Pool(bg_go, "Pool_Planet", planet, 10);
		bg.pool_star = Pool(bg_go, "Pool_Star", star, 40);

		// The field: wall and coin pools and the rescue cage.
		GameObject field_go = Child(root, "Field");
		FieldManager field = field_go.AddComponent<FieldManager>();
		field.camera = camera_game;
		field.pos_left = pos_left;
		field.pos_right = pos_right;
		GameObject top = Child(prefabs, "WallTop");
		UIWidget top_widget = Widget<UIWidget>(top, null, 120, 2000);
		// A bottom pivot makes the wall's position its lower edge; ResizeCollider runs after the
		// pivot is set so the box matches the widget.
		top_widget.pivot = UIWidget.Pivot.Bottom;
		Collider(top, "Wall", 0, 0);
		top_widget.ResizeCollider();
		top.AddComponent<wall_top_item>().widget = top_widget;
		GameObject bot = Child(prefabs, "WallBot");
		UIWidget bot_widget = Widget<UIWidget>(bot, null, 120, 300);
		bot_widget.pivot = UIWidget.Pivot.Bottom;
		// Only the bottom wall's collider follows later changes to its height.
		bot_widget.autoResizeBoxCollider = true;
		Collider(bot, "Wall", 0, 0);
		bot_widget.ResizeCollider();
		bot.AddComponent<wall_bot_item>().widget = bot_widget;
		GameObject coin = Child(prefabs, "Coin");
		Collider(coin, "Coin", 50, 50);
		coin.AddComponent<CoinItem>().icon = Widget<UISprite>(coin, "Icon", 50, 50);
		field.pool_wall_top = Pool(field_go, "Pool_WallTop", top, 4);
		field.pool_wall_bot = Pool(field_go, "Pool_WallBot", bot, 4);
		field.pool_coin = Pool(field_go, "Pool_Coin", coin, 10);
		GameObject cage = Child(field_go, "Prison");
		// A null tag leaves the cage's tag unchanged.
		Collider(cage, null, 80, 80);
		PrisonItem prison = cage.AddComponent<PrisonItem>();
		prison.hit_checker = cage.AddComponent<HitChecker>();
		prison.char_body = Body(cage);
		prison.go_help = Widget<UISprite>(cage, "Help", 60, 30, 0, 60).gameObject;
		prison.rescue_anim = cage.AddComponent<Animation>();
		// The clip is added under "rescue" and also set as the default, and it does not play on
		// its own.
		prison.rescue_anim.playAutomatically = false;
		AnimationClip clip = new AnimationClip();
		clip.name = "rescue";
		prison.rescue_anim.AddClip(clip, clip.name);
		prison.rescue_anim.clip = clip;
		field.prison_item = prison;

		// The character and its hit box.
		GameObject char_go = Child(root, "Character", -100, 0);
		Character character = char_go.AddComponent<Character>();
		character.char_body = Body(char_go);
		GameObject hit = Child(char_go, "Hit");
		// The hit box is a 60 by 60 child tagged Character, and HitChecker sits on it rather than
		// on the character root.
		Collider(hit, "Character", 60, 60);
		character.hit_checker = hit.AddComponent<HitChecker>();
		// These are the body's own sprite objects, so GameHost.Motion and the character read the
		// same state.
		character.go_idle = character.char_body.spr_idle.gameObject;
		character.go_fly = character.char_body.spr_fly.gameObject;
		character.go_die = character.char_body.spr_die.gameObject;
		character.go_wall = Child(char_go, "Wall");
		character.go_trail = Child(char_go, "Trail");
		character.go_trail_afrochihuahua = Child(char_go, "Trail_AfroChihuahua");

		// HUD.
		GameObject ui = Child(root, "UI");
		GameManager gm = ui.AddComponent<GameManager>();
		gm.ui_root = root.GetComponent<UIRoot>();
		gm.camera_game = camera_game;
		gm.camera_ui = camera_ui;
		gm.character = character;
		gm.field_manater = field;
		gm.lb_score = Widget<UILabel>(ui, "Score", 200, 80, 0, 520);
		UILabel coin_label = Widget<UILabel>(ui, "Coin", 200, 50, 250, 580);
		NumberUI n_coin = coin_label.gameObject.AddComponent<NumberUI>();
		// Changes to the coin count animate over 0.3 seconds.
		n_coin.animate = new NumberChange();
		n_coin.animate.isChange = true;
		n_coin.animate.time = 0.3f;
		gm.n_coin = n_coin;
		gm.go_best_score = Widget<UISprite>(ui, "BestScore", 150, 50, 0, 450).gameObject;
		gm.go_best_score.SetActive(false);
		GameObject guide = Child(ui, "Guide");
		gm.guide_ui = guide.AddComponent<GuideUI>();
		gm.guide_ui.spr_char = Widget<UISprite>(guide, "Char", 100, 100);
		// Jump is a bare full-screen widget, the one GameHost's tap presses.
		gm.btn_jump = Widget<UIWidget>(ui, "Btn_Jump", width, height).gameObject;
		gm.btn_pause = Button(ui, "Btn_Pause", -300, 580);

		gm.POPUP = Child(ui, "POPUP");
		gm.POPUP.AddComponent<UIPanel>();
		BuildResult(gm.POPUP);
		BuildPause(gm.POPUP);
		gm.MENU = Child(ui, "MENU");
		// The menu child is named after MENU_LIST.NONE.
		Child(gm.MENU, GameManager.MENU_LIST.NONE.ToString()).AddComponent<GameMenu_Main>();

		root.SetActive(true);
	}

	static void BuildResult(GameObject parent)
	{
		// Popup objects are named from POPUP_LIST values and start inactive.
		GameObject go = Child(parent, GameManager.POPUP_LIST.Popup_GameResult.ToString());
		go.SetActive(false);
		PopupGameResult p = go.AddComponent<PopupGameResult>();
		p.go_best_score = Child(go, "Best");
		p.go_normal_score = Child(go, "Normal");
		// Both layouts carry buttons with the same names and positions; GameHost.Shown picks the
		// one in the active layout.
		p.btn_retry = Button(p.go_normal_score, "Btn_Retry", -120, -300);
		p.btn_main = Button(p.go_normal_score, "Btn_Main", 120, -300);
		p.btn_retry_best = Button(p.go_best_score, "Btn_Retry", -120, -300);
		p.btn_main_best = Button(p.go_best_score, "Btn_Main", 120, -300);
		p.image = Child(p.go_best_score, "Image", 0, 100).AddComponent<Image>();
		p.img_progress = Widget<UISprite>(p.go_best_score, "Progress", 190, 330, 0, 100);
		p.slider_progress = p.img_progress.gameObject.AddComponent<UISlider>();
		p.lb_progress = Widget<UILabel>(p.go_best_score, "Lb_Progress", 100, 30, 0, -80);
		p.btn_fb = Button(go, "Btn_Facebook", -120, -420);
		p.btn_twit = Button(go, "Btn_Twitter", 120, -420);
		p.icon_free = Widget<UISprite>(go, "Icon_Free", 60, 30, 0, -380).gameObject;
		p.lb_score = Widget<UILabel>(go, "Lb_Score", 200, 80, 0, 300);
		p.lb_best_score = Widget<UILabel>(go, "Lb_BestScore", 200, 50, 0, 220);
		p.lb_rank = Widget<UILabel>(go, "Lb_Rank", 200, 50, 0, 160);
	}

	static void BuildPause(GameObject parent)
	{
		GameObject go = Child(parent, GameManager.POPUP_LIST.Popup_Pause.ToString());
		go.SetActive(false);
		GameObject window = Child(go, "Window");
		PopupPause p = go.AddComponent<PopupPause>();
		p.tween = window.AddComponent<TweenScale>();
		// The window scales from half size to full size over 0.2 seconds.
		p.tween.from = new Vector3(0.5f, 0.5f, 1f);
		p.tween.to = Vector3.one;
		p.tween.duration = 0.2f;
		p.btn_out = Button(window, "Btn_Out", -120, -100);
		p.btn_continue = Button(window, "Btn_Continue", 120, -100);
	}

	// A body with idle, fly and die sprites and the fly animation.
	static CharBody Body(GameObject parent)
	{
		GameObject go = Child(parent, "Body");
		CharBody body = go.AddComponent<CharBody>();
		body.spr_idle = Widget<UISprite>(go, "Idle", 80, 70);
		body.spr_fly = Widget<UISprite>(go, "Fly", 80, 70);
		// All three sprites are 80 by 70 and take their sprite names from their object names.
		body.spr_die = Widget<UISprite>(go, "Die", 80, 70);
		body.spr_fly_animation = body.spr_fly.gameObject.AddComponent<UISpriteAnimation>();
		return body;
	}

	static PoolManager Pool(GameObject parent, string name, GameObject prefab, int count)
	{
		PoolManager pool = Child(parent, name).AddComponent<PoolManager>();
		pool.prefabs = prefab;
		// Clones go under the object that holds the pool, not under the pool's own child.
		pool.parent = parent.transform;
		pool.firstCount = count;
		return pool;
	}

	static GameObject Button(GameObject parent, string name, float x, float y)
	{
		return Widget<UISprite>(parent, name, 160, 80, x, y).gameObject;
	}

	// A trigger box; a zero size leaves the size to the widget.
	static BoxCollider2D Collider(GameObject go, string tag, float w, float h)
	{
		if (tag != null) go.tag = tag;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		// Every box is a trigger.
		box.isTrigger = true;
		if (w > 0) box.size = new Vector2(w, h);
		return box;
	}

	// A widget on a new child, or on parent itself when name is null.
	static T Widget<T>(GameObject parent, string name, int w, int h, float x = 0, float y = 0) where T : UIWidget
	{
		// With a null name, x and y are ignored.
		GameObject go = name == null ? parent : Child(parent, name, x, y);
		T widget = go.AddComponent<T>();
		widget.width = w;
		widget.height = h;
		UISprite sprite = widget as UISprite;
		// Only sprites get a sprite name, which matches their object's name.
		if (sprite != null) sprite.spriteName = go.name;
		return widget;
	}

	static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		// Position and scale are set after parenting, so x and y are relative to the parent.
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = Vector3.one;
		return go;
	}
}
