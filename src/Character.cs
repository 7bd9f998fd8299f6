/*
 * Simulates the player's flying character. While is_play is set, FixedUpdate moves it right at a
 * steady speed. While is_move is set, it adds a vertical step called fly, which Jump sets upward
 * and gravity lowers every step, and then the game camera follows. Start wires the HitChecker
 * trigger callbacks, which end play on walls or the ground and collect coins. Demo only animates
 * the body, and Play turns on movement and control.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	public enum MOTION {
		IDLE,FLY,DIE
	}
	private bool _is_control = false;
	public bool is_control {
		get {
			return _is_control;
		}
		set {
			_is_control = value;
		}
	}
	private bool _is_play = false;
	public bool is_play {
		get {
			return _is_play;
		}
		set {
			_is_play = value;
		}
	}

	public bool is_move { get; set; }

	public float speed { get; set; }
	/// <summary>
	/// Values are per physics step, scaled by fixedDeltaTime. With a 0.02 s step, gravity lowers
	/// fly by 1 each step and a jump sets it to 16, so the character rises for about 16 steps
	/// before it falls.
	/// </summary>
	private float gravity = 50;
	private float gravity_max = -2000;
	private float jump_power = 800;
	private float default_speed = 300;
	private float fly = 0;

	public CharBody char_body;
	public HitChecker hit_checker;

	public GameObject go_idle;
	public GameObject go_fly;
	public GameObject go_die;
	public GameObject go_wall;
	public GameObject go_trail;
	public GameObject go_trail_afrochihuahua;

	// Use this for initialization
	void Start () {
		hit_checker.ActionTriggerEnter = ActionTriggerEnter;
		hit_checker.ActionTriggerStay = ActionTriggerStay;
	}

	public void Demo() {
		speed = 100;
		char_body.UpdateMotion(CharBody.MOTION.FLY);
		is_play = true;
	}

	public void SetKind(CharBody.KIND kind) {
		char_body.SetKind(kind);
		go_trail_afrochihuahua.SetActive(kind == CharBody.KIND.char_9);
		go_trail.SetActive(kind != CharBody.KIND.char_9);
	}

	public void Play() {
		speed = default_speed;
		is_play = true;
		is_move = true;
		is_control = true;
	}

	private void ActionTriggerStay(Collider2D col2D) {
		if(is_play == false) {
			return;
		}
		// Touching the ceiling while rising turns fly into a small downward step, so the character
		// starts falling at once.
		if(col2D.tag == "Ceiling") {
			if(fly > 0) {
				fly = -gravity * Time.fixedDeltaTime;
			}
		}
	}

	private void ActionTriggerEnter(Collider2D col2D) {
		if(col2D.tag == "Wall") {
			if(is_play ) {
				KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Wall);
				if(UserData.Instance.is_vibration) {
					Handheld.Vibrate();
				}
			}
			// A wall stops forward motion and control but leaves is_move on, so the character
			// keeps falling until it reaches the ground.
			is_play = false;
			is_control = false;
			if(fly > 0) {
				fly = 0;
			}
		} else if(col2D.tag == "Ground") {
			if(is_play &&UserData.Instance.is_vibration) {
				Handheld.Vibrate();
			}
			is_play = false;
			is_control = false;
			is_move = false;
			// GameManager.GameOver clears GameConfig.is_play, so later ground hits skip this
			// block.
			if(GameConfig.is_play) {
				char_body.UpdateMotion(CharBody.MOTION.DIE);
				KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Ground);
				GameManager.Instance.GameOver();
			}
		} else if(col2D.tag == "Coin") {
			CoinItem item = col2D.GetComponentInParent<CoinItem>();
			if(!item.is_live) {				
				return;
			}
			// Every live coin adds 1 to score. The coin count gains 1 for NORMAL, 3 for BIG and
			// nothing for SPECIAL.
			GameConfig.score++;
			switch(item.kind) {
			case CoinItem.KIND.NORMAL:
				GameConfig.coin ++;
				break;
			case CoinItem.KIND.BIG:
				GameConfig.coin += 3;
				break;
			case CoinItem.KIND.SPECIAL:
				break;
			}
			item.OnHit();
		}
	}

	public void Jump() {
		if(!is_control) {
			return;
		}
		// Jump replaces fly instead of adding to it, so every press gives the same upward step,
		// however fast the character is falling.
		fly = jump_power * Time.fixedDeltaTime;
		KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Jump);
	}

	void FixedUpdate() {
		if(GameConfig.is_play == false) {
			return;
		}
		if(GameConfig.is_pause) {
			return;
		}
		UpdateMove();
		UpdateCameraFocus();

		// Resets go_wall to local x 0 every step.
		VectorUtil.localx(go_wall.transform,0);
	}

	void UpdateMove() {
		if(is_play) {
			VectorUtil.addlocalx(this.gameObject.transform,Time.fixedDeltaTime*speed);
		}

		if(is_move) {
			if(fly > 0) {
				char_body.UpdateMotion(CharBody.MOTION.FLY);
			} else {
				char_body.UpdateMotion(CharBody.MOTION.IDLE);
			}
			fly -= gravity * Time.fixedDeltaTime;
			VectorUtil.addlocaly(this.gameObject.transform,fly);
		}
	}

	public void UpdateCameraFocus() {
		GameObject go = GameManager.Instance.camera_game.gameObject;
		Vector3 pos = this.gameObject.transform.position;
		// The camera sits 50 units ahead of the character, converted to world units, and only its
		// x changes.
		pos.x += KiwiDefines.GetWorldPoint(50);
		VectorUtil.x(go.transform, pos.x);
	}
}
