/*
 * Drives a character's look through three sprites, one each for idle, fly and die. UpdateMotion
 * shows only the sprite that matches the motion and hides the others. SetKind rebuilds every
 * sprite name and the fly animation's frame prefix from the kind's enum name. SetColor, SetScale
 * and SetFlySpeed change the tint, size and animation rate.
 */
using UnityEngine;

public class CharBody : MonoBehaviour {
	public enum KIND {
		char_0,char_1,char_2,char_3,char_4,char_5,char_6,char_7,char_8,
		char_9,char_10,char_11,char_12,char_13,char_14
	}
	public enum MOTION {
		IDLE,FLY,DIE
	}
	public UISprite spr_idle;
	public UISprite spr_fly;
	public UISprite spr_die;

	public UISpriteAnimation spr_fly_animation;

	[HideInInspector]
	public KIND kind;

	public void SetColor(Color color) {
		if(spr_idle != null) {
			spr_idle.color = color;
		}
		if(spr_fly != null) {
			spr_fly.color = color;
		}
		if(spr_die != null) {
			spr_die.color = color;
		}
	}

	public void UpdateMotion(MOTION motion) {
		if(spr_idle != null) {
			spr_idle.gameObject.SetActive(motion == MOTION.IDLE);
		}
		if(spr_fly != null) {
			spr_fly.gameObject.SetActive(motion == MOTION.FLY);
		}
		if(spr_die != null) {
			spr_die.gameObject.SetActive(motion == MOTION.DIE);
		}
	}

	public void SetKind(KIND kind) {
		this.kind = kind;
		// The idle sprite reuses the first fly frame, so for char_3 the names are char_3_fly_0,
		// char_3_die and the prefix char_3_fly_. Unlike SetColor and UpdateMotion, this method has
		// no null checks, so every sprite and the animation must be assigned.
		spr_idle.spriteName = string.Format("{0}_fly_0",kind.ToString());
		spr_idle.MakePixelPerfect();
		spr_die.spriteName = string.Format("{0}_die",kind.ToString());
		spr_die.MakePixelPerfect();
		spr_fly.spriteName = string.Format("{0}_fly_0",kind.ToString());
		spr_fly_animation.namePrefix = string.Format("{0}_fly_",kind.ToString());
	}

	public void SetScale(float scale) {
		this.gameObject.transform.localScale = VectorUtil.scale2D(scale);
	}

	public void SetFlySpeed(int fps) {
		spr_fly_animation.framesPerSecond = fps;
	}
}
