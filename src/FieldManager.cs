/*
 * Spawns an endless run of top and bottom walls with coins between them, ahead of the camera, and
 * returns them to their pools once they scroll off to the left. While unpaused, each LateUpdate
 * calls MakeWall. MakeWall places the next wall pair at wall_x once the camera comes within one
 * screen width of it, picks a coin pattern, advances wall_x and culls old objects. Awake may
 * choose a not-yet-unlocked rescue character to show later as a prison item. Start must set width
 * before spawning begins.
 */
using JsonFx;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FieldManager : MonoBehaviour
{
	/// <summary>
	/// Horizontal spacing between wall pairs, added to wall_x after each spawn.
	/// </summary>
	float wall_distance = 450;
	/// <summary>
	/// Starts true, so nothing spawns until SetPause(false) is called.
	/// </summary>
	bool is_pause = true;
	/// <summary>
	/// X of the next wall pair. Zero means not yet seeded.
	/// </summary>
	float wall_x;
	public PoolManager pool_wall_top;
	public PoolManager pool_wall_bot;
	public PoolManager pool_coin;
	public Camera camera;
	public GameObject pos_left;
	public GameObject pos_right;
	float width;

	/// <summary>
	/// Wall pairs spawned so far. It drives the gap offset, the coin patterns and when the prison
	/// item appears.
	/// </summary>
	int wave_count;

	public PrisonItem prison_item;
	bool is_prison;
	CharBody.KIND prison_kind = CharBody.KIND.char_9;
	public enum COIN_KIND
	{
		ONE,
		TWO,
		THREE,
		FOUR,
		FIVE
	}

	public void SetPause(bool pause)
	{
		is_pause = pause;
	}


	void	Awake()
	{
		prison_item.gameObject.SetActive (false);


		SetPrison ();
	}

	void SetPrison()
	{
		is_prison = false;

		List<CharacterTable> find_list = CSVData.CharacterList.FindAll (delegate(CharacterTable CharacterTable) {
			return CharacterTable.GetUnLock() == global::CharacterTable.UNLOCK_KIND.Rescue;
		});

		if (find_list == null)
			return;
		if (find_list.Count == 0)
			return;

		// Range with int bounds excludes 5, so one run in five gets no prison.
		if (UnityEngine.Random.Range (0, 5) == 0)
			return;



		List<int> select_list = new List<int> ();

		// Keep only rescue characters the player has not unlocked yet.
		for (int i = 0; i < find_list.Count; i++)
		{
			if (UserData.Instance.unlock_list.Contains(find_list[i].Kind) == false)
			{
				select_list.Add (find_list [i].Kind);
			}
		}

		if (select_list.Count == 0)
			return;

		int select_prison = select_list [UnityEngine.Random.Range (0, select_list.Count)];

		CharacterTable table = CSVData.CharacterList.Find (delegate(CharacterTable CharacterTable) {
			return CharacterTable.Kind == select_prison;
		});

		if (table == null)
			return;


		is_prison = true;

		prison_kind = (CharBody.KIND)table.Kind;
		prison_item.SetKind (prison_kind);





	}
	// Use this for initialization
	void Start ()
	{

		wave_count = 0;
		width = pos_right.transform.localPosition.x - pos_left.transform.localPosition.x;
	}

	void LateUpdate()
	{
		if (is_pause) {

			return;
		}
		MakeWall ();
	}

	void MakeWall()
	{
		// On the first spawn, the first wall is placed one width ahead of the camera.
		if (wall_x == 0) {
			wall_x = camera.transform.localPosition.x + width;
		}
		// Spawn only once the camera is within one width of wall_x. For example, with the camera
		// at 0 and width 800, wall_x is 800 and the pair spawns; wall_x then becomes 1250, so the
		// next pair waits until the camera reaches 450.
		float check_x = wall_x - width;
		if (camera.transform.localPosition.x < check_x)
		{
			return;
		}

		GameObject wall_pos;

		// Random int from 150 to 549, which sets the height of this pair's gap.
		int wave = UnityEngine.Random.Range (150, 550);

		int wave_value = 50;


		// The offset is 50 minus the wave count, floored at 0 after 50 waves. With wave 300 at
		// count 0, the top wall sits at 350 and the bottom height is 250.
		wave_value -= wave_count;

		if (wave_value <= 0) {
			wave_value = 0;
		}

		wall_pos = pool_wall_top.GetObject (true);
		VectorUtil.localZero (wall_pos.transform);
		VectorUtil.localPosition2D (wall_pos.transform, wall_x,
			wave + wave_value);	
		wall_pos.GetComponent<wall_top_item> ().UpdateAnchor ();





		wall_pos = pool_wall_bot.GetObject (true);
		VectorUtil.localZero (wall_pos.transform);



		// The bottom wall's y is fixed; only its height varies.
		VectorUtil.localPosition2D (wall_pos.transform, wall_x,
			-370);	
		wall_pos.GetComponent<wall_bot_item> ().SetHeight (wave - wave_value);



		// Incremented before GetCoinKind, so the first pair is judged with a count of 1.
		wave_count++;

		FieldManager.COIN_KIND coin_kind = GetCoinKind ();

		switch (coin_kind)
		{
		case COIN_KIND.ONE:
			MakeCoin (new Vector3 (wall_x, wave - 180, 0));
			break;
		case COIN_KIND.TWO:
			MakeCoin (new Vector3 (wall_x + 20, wave - 130, 0));
			MakeCoin (new Vector3 (wall_x - 20, wave - 230, 0));
			break;
		case COIN_KIND.THREE:
			MakeCoin (new Vector3 (wall_x + 0, wave - 130, 0));
			MakeCoin (new Vector3 (wall_x - 60, wave - 230, 0));
			MakeCoin (new Vector3 (wall_x + 60, wave - 230, 0));
			break;
		case COIN_KIND.FOUR:
			MakeCoin (new Vector3 (wall_x - 60, wave - 130, 0));
			MakeCoin (new Vector3 (wall_x + 60, wave - 130, 0));
			MakeCoin (new Vector3 (wall_x - 60, wave - 230, 0));
			MakeCoin (new Vector3 (wall_x + 60, wave - 230, 0));
			break;
		case COIN_KIND.FIVE:
			MakeCoin (new Vector3 (wall_x, wave - 130, 0));
			MakeCoin (new Vector3 (wall_x - 60, wave - 180, 0));
			MakeCoin (new Vector3 (wall_x + 60, wave - 180, 0));
			MakeCoin (new Vector3 (wall_x - 40, wave - 240, 0));
			MakeCoin (new Vector3 (wall_x + 40, wave - 240, 0));
			break;
		}

		// Advance by wall_distance.
		wall_x += wall_distance;


		RemoveCoin ();
		RemoveWall ();

		if (is_prison)
		{
			// The target is redrawn on every spawn, so each wave from 10 to 49 has a 1 in 40
			// chance to match.
			if (wave_count == UnityEngine.Random.Range (10, 50))
			{
				prison_item.gameObject.SetActive (true);
				// An offset of 225 is half of wall_distance, which places the item midway between
				// the next two wall pairs.
				VectorUtil.localPosition2D (prison_item.transform, wall_x + 225, -320);

			}
		}
	}

	FieldManager.COIN_KIND GetCoinKind()
	{
		// Milestone waves force a pattern. Otherwise each higher tier is tried in order with a 1
		// in 3 chance, so lower tiers win most often.
		if (wave_count < 10)
			return FieldManager.COIN_KIND.ONE;
		if (wave_count == 10)
			return FieldManager.COIN_KIND.TWO;
		if (wave_count == 20)
			return FieldManager.COIN_KIND.THREE;
		if (wave_count == 30)
			return FieldManager.COIN_KIND.FOUR;
		if (wave_count == 40)
			return FieldManager.COIN_KIND.FIVE;
		if (wave_count > 10
			&& UnityEngine.Random.Range(0,3) == 0)
			return FieldManager.COIN_KIND.TWO;
		if (wave_count > 20
			&& UnityEngine.Random.Range(0,3) == 0)
			return FieldManager.COIN_KIND.THREE;
		if (wave_count > 30
			&& UnityEngine.Random.Range(0,3) == 0)
			return FieldManager.COIN_KIND.FOUR;
		if (wave_count > 40
			&& UnityEngine.Random.Range(0,3) == 0)
			return FieldManager.COIN_KIND.FIVE;

		return FieldManager.COIN_KIND.ONE;
	}
	void	MakeCoin(Vector3 pos)
	{
		GameObject coin_pos;
		CoinItem	coin_item;
		coin_pos = pool_coin.GetObject (true);
		coin_item = coin_pos.GetComponent<CoinItem> ();
		coin_item.is_live = true;
		coin_item.SetKind (global::CoinItem.KIND.NORMAL);
		VectorUtil.localZero (coin_pos.transform);
		VectorUtil.localPosition2D (coin_pos.transform, pos.x, pos.y);
	}

	/// <summary>
	/// 200 units left of the left marker, converted to world units. It is compared against world
	/// positions.
	/// </summary>
	float remove_pos_x{ get {
			return pos_left.transform.position.x
			+ KiwiDefines.GetWorldPoint(-200);
		}}

	void	RemoveCoin()
	{
		// Only active pooled objects left of the threshold are returned to the pool.
		List<GameObject> find_list = pool_coin.GetList().FindAll(delegate(GameObject GameObject) {
			return GameObject.transform.position.x < remove_pos_x
			&& GameObject.GetComponent<PoolObject>().isActive == true;
		});

		if (find_list == null)
			return;


		for (int i = 0; i < find_list.Count; i++)
		{
			pool_coin.DeActive (find_list [i]);
		}
	}


	/// <summary>
	/// Returns one specific coin to the pool. Null is ignored.
	/// </summary>
	public void RemoveCoin(GameObject go)
	{
		if (go == null)
			return;

		pool_coin.DeActive (go);
	}

	void	RemoveWall()
	{
		List<GameObject> find_list;

		find_list = pool_wall_bot.GetList().FindAll(delegate(GameObject GameObject) {
			return GameObject.transform.position.x < remove_pos_x
			&& GameObject.GetComponent<PoolObject>().isActive == true;
		});

		if (find_list != null)
		{


			for (int i = 0; i < find_list.Count; i++)
			{
				pool_wall_bot.DeActive (find_list [i]);
			}
		}

		find_list = pool_wall_top.GetList().FindAll(delegate(GameObject GameObject) {
			return GameObject.transform.position.x < remove_pos_x
			&& GameObject.GetComponent<PoolObject>().isActive == true;
		});


		if (find_list != null)
		{


			for (int i = 0; i < find_list.Count; i++)
			{
				pool_wall_top.DeActive (find_list [i]);
			}
		}
	}


}
