/*
 * Loads a ranking together with each ranked player's saved data: after login it requests the
 * global top page for statistics_name, and when that page arrives a coroutine fetches every listed
 * player's save entry, one at a time, into rank_dic. ActionFinishLoad or ActionFailLoad fires once
 * at the end and is then cleared, so callers must set it again before each load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab.ClientModels;
using JsonFx.Json;

public class PlayFabRanking : MonoBehaviour
{
	public System.Action ActionFinishLoad;
	public System.Action ActionFailLoad;

	private void Awake()
	{
		Instance = this;
	}

	public static PlayFabRanking Instance { get; private set; }

	private void Start()
	{
		EventManager.AddListener(PlayFabBase.RESPONSE_EVENT.Login, Login);
		EventManager.AddListener(PlayFabBase.RESPONSE_EVENT.GetLeaderBoard, GetLeaderBoard);
		EventManager.AddListener<string, GetUserDataResult>(PlayFabBase.RESPONSE_EVENT.GetUserDataForID, GetUserDataForID);
	}

	private void Login()
	{
		RequestLoad(statistics_name, rank_max);
	}

	public void RequestLoad(string name, int max)
	{
		if(PlayFabBase.Instance.IsLogin == false)
		{
			return;
		}

		// A load already in progress drops the new request rather than queueing it.
		if (is_data_loading)
		{
			return;
		}

		statistics_name = name;
		rank_max = max;
		PlayFabBase.Instance.RequestGetLeaderboard(statistics_name, 0, rank_max);
	}

	[HideInInspector] public List<PlayerLeaderboardEntry> rank_list = new List<PlayerLeaderboardEntry>();
	[HideInInspector] public Dictionary<string, string> rank_dic = new Dictionary<string, string>();

	private int rank_max = 100;
	private float timeout = 5*60;
	private string user_save_key { get { return KiwiDefines.SaveKey; } }
	private string statistics_name = "TopScore";

	private void GetLeaderBoard()
	{
		LeaderBoardEntryData leader_board = PlayFabCenter.leaderboards.Find(LeaderBoardEntryData => 
			LeaderBoardEntryData.StatisticName == statistics_name &&
			LeaderBoardEntryData.kind == LeaderBoardEntryData.KIND.GLOBAL);

		// The list comes from the cache that PlayFabManager filled before broadcasting
		// GetLeaderBoard.
		rank_list = leader_board.list;
		rank_dic.Clear();
		StartCoroutine(IE_RequestGetUserDataForID());

	}

	private int count = 0;
	private bool is_data_request = false;
	private bool is_data_loading = false;

	private IEnumerator IE_RequestGetUserDataForID()
	{
		// time is shared by all requests, so the 300-second timeout covers the whole batch, not
		// each player.
		float time = 0.0f;
		count = 0;

		if (rank_list == null || rank_list.Count == 0)
		{
			FinishLoad();
			yield break;
		}

		int max = rank_list.Count;

		is_data_loading = true;
		while (count < max)
		{
			is_data_request = true;
			PlayFabBase.Instance.RequestGetUserDataForID(rank_list[count].PlayFabId, user_save_key);
			++count;

			// Polls every 0.05 seconds until GetUserDataForID clears the flag, keeping one request
			// in flight at a time.
			while (is_data_request)
			{
				yield return new WaitForSeconds(0.05f);

				time += 0.05f;
				if(time > timeout)
				{
					FailLoad();
					yield break;
				}
			}
		}
		
		FinishLoad();
	}

	private void FailLoad()
	{
		is_data_loading = false;

		if (ActionFailLoad != null)
		{
			ActionFailLoad();
		}
		ActionFailLoad = null;
	}

	private void FinishLoad()
	{
		is_data_loading = false;

		if (ActionFinishLoad != null)
		{
			ActionFinishLoad();
		}
		ActionFinishLoad = null;

		TestDebug();
	}

	private void GetUserDataForID(string playfab_id, GetUserDataResult data)
	{
		// Players without a save under the key are left out of rank_dic but still end the wait.
		if(data.Data.ContainsKey(user_save_key))
		{
			rank_dic[playfab_id] = data.Data[user_save_key].Value;
		}

		// Any response to this event ends the current wait; the id is not checked against the one
		// requested.
		is_data_request = false;
	}

	private void TestDebug()
	{
		for(int i = 0; i < rank_list.Count; ++i)
		{
			if (rank_dic.ContainsKey(rank_list[i].PlayFabId) == false) continue;

			SavaData save_data = JsonReader.Deserialize<SavaData>(rank_dic[rank_list[i].PlayFabId]);
		}
	}
}

public class SavaData
{
	public string locale;
	public string display_name;
}
