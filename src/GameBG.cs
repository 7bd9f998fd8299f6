/*
 * Scrolls an endless space background behind the game camera. Awake lays out three equal-width
 * fields side by side. As the camera moves, UpdateField moves any field that has passed out of
 * view to the far side of another field. Planets and stars are spawned from pools at cursor
 * positions that advance as the camera travels right. Each frame, at most one of each type that
 * has gone far enough past the left edge is returned to its pool. All three fields share one
 * colour, either picked at random from three presets or a fixed value.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBG : MonoBehaviour {
	public Camera camera;
	public bool is_pause = false;
	public bool is_random_color = true;
	public UIWidget field_0;
	public UIWidget field_1;
	public UIWidget field_2;

	public GameObject pos_left;
	public GameObject pos_right;

	public PoolManager pool_planet;
	public PoolManager pool_star;

	private float planet_x = 0.0f;
	private float star_x = 0.0f;

	public int move_distance {
		get {
			// The camera's local x, cut to an int, is used as the distance the view has travelled.
			return (int)camera.transform.localPosition.x;
		}
	}
	private float width;

	void Awake() {
		VectorUtil.localx(field_0.transform,-field_0.localSize.x);
		VectorUtil.localx(field_1.transform,0);
		VectorUtil.localx(field_2.transform,field_2.localSize.x);

		if(is_random_color) {
			RandomColor();
		} else {
			SetColor(0x1E2A3BFF);
		}
	}
	void Start() {
		// The visible width between the two edge markers, measured in Start. Together with
		// move_distance it sets how far ahead items may spawn.
		width = pos_right.transform.localPosition.x - pos_left.transform.localPosition.x;
	}

	public void RandomColor() {
		// Random.Range with int bounds excludes the upper bound, so random is 0, 1 or 2 and one of
		// the three colours is always chosen.
		int random = Random.Range(0,3);
		uint color = 0;
		if(random == 0) {
			color = 0x1E2A3BFF;
		} else if(random == 1) {
			color = 0x362923FF;
		} else if(random == 2) {
			color = 0x172D37FF;
		}
		SetColor(color);
	}

	public void SetColor(uint color) {
		field_0.color = NGUIMath.HexToColor(color);
		field_1.color = NGUIMath.HexToColor(color);
		field_2.color = NGUIMath.HexToColor(color);
	}

	private void Update() {
		if(is_pause) {
			return;
		}

		UpdateField();

		MakePlanet();
		MakeStar();

		RemovePlanet();
		RemoveStar();
	}

	private float remove_pos_x{
		get {
			// Items are recycled only once they are 200 units, converted to world units, beyond
			// the left edge.
			return pos_left.transform.position.x + KiwiDefines.GetWorldPoint(-200);
		}
	}

	void MakePlanet() {
		// R is the next spawn x. Each frame at most one planet spawns, when R is no greater than
		// move_distance + width. For example, with width 720, move_distance 1000 and R 1500, 1720
		// >= 1500, so a planet spawns at 1500 and the cursor moves on 200 to 299.
		float R = planet_x - pos_right.transform.localPosition.x; 
		if(move_distance + width < R) {
			return;
		}
		GameObject go = pool_planet.GetObject(true);
		VectorUtil.localZero(go.transform);
		PlanetItem planet = go.GetComponent<PlanetItem>();
		// Half the planets are FAR, placed anywhere in y from -320 to 639. NEAR planets sit
		// higher, from 300 to 639.
		if(Random.Range(0, 2) == 0) {
			planet.SetItem(PlanetItem.KIND.FAR,GetPlanetIndex(PlanetItem.KIND.FAR));
			VectorUtil.localPosition2D(go.transform, R, Random.Range(-320, 640));
		} else {
			planet.SetItem(PlanetItem.KIND.NEAR,GetPlanetIndex(PlanetItem.KIND.NEAR));
			VectorUtil.localPosition2D(go.transform, R, Random.Range(300, 640));
		}
		planet_x += Random.Range(200, 300);
	}
	private List<int> planet_far = new List<int>();
	private List<int> planet_near = new List<int>();
	/// <summary>
	/// Deals indices 1 to 5 from a shuffled bag kept for each kind. Each index comes out once
	/// before the bag refills and is shuffled again.
	/// </summary>
	int GetPlanetIndex(PlanetItem.KIND kind) {
		int index = 0;
		if(kind == PlanetItem.KIND.FAR) {
			if(planet_far.Count == 0) {
				planet_far.AddRange(new int[]{1,2,3,4,5});
				planet_far = Defines.ShuffleList(planet_far);
			}
			index = planet_far[0];
			planet_far.RemoveAt(0);
		} else {
			if(planet_near.Count == 0) {
				planet_near.AddRange(new int[]{1,2,3,4,5});
				planet_near = Defines.ShuffleList(planet_near);
			}
			index = planet_near[0];
			planet_near.RemoveAt(0);
		}
		return index;
	}
	void RemovePlanet() {
		// Find returns only the first match, so at most one planet goes back to the pool each
		// frame.
		GameObject go = pool_planet.GetList().Find (delegate(GameObject GameObject) {
			return GameObject.transform.position.x < remove_pos_x && GameObject.GetComponent<PoolObject>().isActive;
		});
		if(go == null) {
			return;
		}
		pool_planet.DeActive(go);
	}
	void MakeStar() {
		float R = star_x - pos_right.transform.localPosition.x; 
		if(move_distance + width < R) {
			return;
		}
		GameObject go = pool_star.GetObject(true);
		VectorUtil.localZero(go.transform);
		VectorUtil.localPosition2D(go.transform, R, Random.Range(-320, 640));
		StarItem planet = go.GetComponent<StarItem>();
		planet.RandomItem();
		// Stars are much denser than planets, because this cursor moves only 10 to 49 units per
		// star.
		star_x += Random.Range(10, 50);
	}
	void RemoveStar() {
		GameObject go = pool_star.GetList().Find (delegate(GameObject GameObject) {
			return GameObject.transform.position.x < remove_pos_x && GameObject.GetComponent<PoolObject>().isActive;
		});
		if(go == null) {
			return;
		}
		pool_star.DeActive(go);
	}

	private bool isForward = true;
	private float camera_old_x;
	void UpdateField() {
		// The direction comes from the camera's move since the last frame, and equal positions
		// count as forward.
		if(camera_old_x <= camera.transform.position.x) {
			isForward = true;
		} else {
			isForward = false;
		}
		RePosition(field_0);
		RePosition(field_1);
		RePosition(field_2);
		camera_old_x = camera.transform.position.x;
	}

	void RePosition(UIWidget bg) {
		float limit_left = pos_left.transform.position.x;
		float limit_right = pos_right.transform.position.x;
		UIWidget target = null;
		// Going forward, each field is placed after its target: field_0 after field_2, field_1
		// after field_0, field_2 after field_1. Going backward the cycle reverses and each field
		// is placed before its target.
		if(isForward) {
			if(bg == field_0) {
				target = field_2;
			} else if(bg == field_1) {
				target = field_0;
			} else if(bg == field_2) {
				target = field_1;
			}
		} else {
			if(bg == field_0) {
				target = field_1;
			} else if(bg == field_1) {
				target = field_2;
			} else if(bg == field_2) {
				target = field_0;
			}
		}
		if(isForward) {
			// Going forward, once a field's x plus its world width falls left of limit_left, the
			// field jumps to its target's local x plus one width. With fields at -W, 0 and W,
			// field_0 moves to W + W = 2W.
			if(limit_left > bg.transform.position.x + KiwiDefines.GetWorldPoint(bg.width)) {
				VectorUtil.localx(bg.transform, target.transform.localPosition.x + bg.width);
			}
		} else {
			if(limit_right < bg.transform.position.x - KiwiDefines.GetWorldPoint(bg.width)) {
				VectorUtil.localx(bg.transform, target.transform.localPosition.x - bg.width);
			}
		}
	}
}
