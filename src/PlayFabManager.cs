/*
 * PlayFab client layer for this game: overrides the base response handlers to store leaderboards,
 * news, title data and friends in PlayFabCenter and broadcast a matching event, and runs
 * friend-request and save-game flows. A friend request is added by reading the target player's
 * data, appending this player to the JSON list under request_friend_key and writing it back
 * through a cloud script; removal reads this player's own list instead. Save handling listens for
 * user-data events and compares save_version between local and server copies to decide which one
 * wins. On the alpha server it also draws a frame-rate overlay.
 */
using System.Collections.Generic;
using UnityEngine;

using PlayFab;
using PlayFab.ClientModels;
using JsonFx.Json;

public class PlayFabManager : PlayFabBase
{
	private float fps = 0.0f;
	private float fps_min = 100.0f;

	private void Update()
	{
		// Frame rate is only tracked on the alpha server, where OnGUI shows it.
		if (server == SERVER.ALPHA)
		{
			// Reciprocal of the frame time. For example, 0.02 s gives 50 fps. fps_min starts at
			// 100 and keeps the lowest frame rate below 30.
			fps = 1.0f / Time.deltaTime;

			if (fps < 30 && fps < fps_min)
			{
				fps_min = fps;
			}
		}
	}

	private void OnGUI()
	{
		if (server == SERVER.ALPHA)
		{
			GUIStyle style = new GUIStyle();
			style.fontSize = 10;
			style.normal.textColor = Color.white;

			// The label sits 15 pixels above the bottom edge and shows the client version, the
			// current fps and the lowest recorded fps, truncated to integers.
			GUI.Label(new Rect(0, Screen.height - 15, 200, 10), string.Format("ALPHA {0} fps:{1}, min:{2}", Kiwi_Common.Instance.client_version, (int)(fps), (int)(fps_min)), style);
		}
		else if (server == SERVER.BETA)
		{
			GUIStyle style = new GUIStyle();
			style.fontSize = 10;
			style.normal.textColor = Color.white;

			GUI.Label(new Rect(0, Screen.height - 15, 200, 10), "BETA", style);
		}
	}

	//================================================================================
	// INIT
	//================================================================================
	private void Start()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	protected override void ResponseCloudScript(ExecuteCloudScriptResult result)
	{
		base.ResponseCloudScript(result);
	}

	/// <summary>
	/// A global page response replaces the whole cached list for its statistic, creating the cache
	/// entry on first response; a null leaderboard leaves the cache untouched and broadcasts
	/// nothing.
	/// </summary>
	protected override void ResponseGetLeaderboard(GetLeaderboardResult result)
	{
		if (result.Leaderboard == null) return;

		GetLeaderboardRequest request = (GetLeaderboardRequest)result.Request;
		// 해당 Key 찾기 
		LeaderBoardEntryData leader_board = PlayFabCenter.leaderboards.Find(LeaderBoardEntryData => 
			LeaderBoardEntryData.StatisticName == request.StatisticName &&
			LeaderBoardEntryData.kind == LeaderBoardEntryData.KIND.GLOBAL);


		if(leader_board == null)
		{
			leader_board = new LeaderBoardEntryData(request.StatisticName, LeaderBoardEntryData.KIND.GLOBAL, true);
			PlayFabCenter.leaderboards.Add(leader_board);
		}

		leader_board.list = result.Leaderboard;
		leader_board.isUpdate = true;

		EventManager.Broadcast(RESPONSE_EVENT.GetLeaderBoard);
	}

	/// <summary>
	/// Works like the global handler, but stores the page under GLOBAL_AROUND and announces it with
	/// its own event.
	/// </summary>
	protected override void ResponseGetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerResult result)
	{
		if (result.Leaderboard == null) return;

		GetLeaderboardAroundPlayerRequest request = (GetLeaderboardAroundPlayerRequest)result.Request;
		// 해당 Key 찾기 
		LeaderBoardEntryData leader_board = PlayFabCenter.leaderboards.Find(LeaderBoardEntryData =>
			LeaderBoardEntryData.StatisticName == request.StatisticName &&
			LeaderBoardEntryData.kind == LeaderBoardEntryData.KIND.GLOBAL_AROUND);


		if (leader_board == null)
		{
			leader_board = new LeaderBoardEntryData(request.StatisticName, LeaderBoardEntryData.KIND.GLOBAL_AROUND, true);
			PlayFabCenter.leaderboards.Add(leader_board);
		}

		leader_board.list = result.Leaderboard;
		leader_board.isUpdate = true;

		EventManager.Broadcast(RESPONSE_EVENT.GetLeaderBoardAround);
	}

	/// <summary>
	/// Friend leaderboard results are cached under the FRIENDS kind, keyed by statistic name.
	/// </summary>
	protected override void ResponseGetFriendLeaderboard(GetLeaderboardResult result)
	{
		if (result.Leaderboard == null) return;

		GetFriendLeaderboardRequest request = (GetFriendLeaderboardRequest)result.Request;
		// 해당 Key 찾기 
		LeaderBoardEntryData leader_board = PlayFabCenter.leaderboards.Find(LeaderBoardEntryData =>
			LeaderBoardEntryData.StatisticName == request.StatisticName &&
			LeaderBoardEntryData.kind == LeaderBoardEntryData.KIND.FRIENDS);


		if (leader_board == null)
		{
			leader_board = new LeaderBoardEntryData(request.StatisticName, LeaderBoardEntryData.KIND.FRIENDS, true);
			PlayFabCenter.leaderboards.Add(leader_board);
		}

		leader_board.list = result.Leaderboard;

		EventManager.Broadcast(RESPONSE_EVENT.GetFriendLeaderBoard);
	}

	protected override void ResponseGetTitleNews(GetTitleNewsResult result)
	{
		if (result.News == null) return;

		PlayFabCenter.titleNewsList = result.News;
		// News is sorted by Timestamp ascending, so the oldest item comes first.
		PlayFabCenter.titleNewsList.Sort(delegate (TitleNewsItem a, TitleNewsItem b)
		{
			return a.Timestamp.CompareTo(b.Timestamp);
		});

		EventManager.Broadcast(RESPONSE_EVENT.GetTitleNews);
	}

	protected override void ResponseGetTitleData(GetTitleDataResult result)
	{
		// Title data is stored as returned, even when null, and the event always fires.
		PlayFabCenter.titleDataList = result.Data;

		EventManager.Broadcast(RESPONSE_EVENT.GetTitleData);
	}

	protected override void ResponseGetFriendsList(GetFriendsListResult result)
	{
		PlayFabCenter.friendsList = result.Friends;

		if(PlayFabCenter.friendsList != null)
		{
			// string.Compare orders null display names before any other name, so friends without
			// one come first.
			PlayFabCenter.friendsList.Sort(delegate (FriendInfo a, FriendInfo b)
			{
				return string.Compare(a.TitleDisplayName, b.TitleDisplayName);
			});
		}

		EventManager.Broadcast(RESPONSE_EVENT.GetFriendsList);
	}

	//================================================================================
	// APT : RequestSendAddFriends
	//================================================================================
	public void RequestSendAddFriend(string id)
	{
		// First step of sending a request: fetch the target player's user data, which
		// ResponseSendAddFriend then continues with.
		GetUserDataRequest request = new GetUserDataRequest
		{
			PlayFabId = id,
		};

		PlayFabClientAPI.GetUserData(request, ResponseSendAddFriend, OnError);
	}

	private void ResponseSendAddFriend(GetUserDataResult result)
	{
		GetUserDataRequest request = (GetUserDataRequest)result.Request;

		PlayfabRequestAddFriendList lists;
		// A player with no stored list starts from an empty one.
		if (result.Data.ContainsKey(request_friend_key))
		{
			lists = JsonReader.Deserialize<PlayfabRequestAddFriendList>(result.Data[request_friend_key].Value);
		}
		else
		{
			lists = new PlayfabRequestAddFriendList();
		}

		// Looks for this player's own id in the target's list; if it is already present, nothing
		// is written and no event fires.
		PlayfabRequestAddFriendInfo full_data = lists.FriendList.Find(PlayfabRequestAddFriendInfo => PlayfabRequestAddFriendInfo.PlayFabId == PlayFabId);
		if (full_data == null)
		{
			full_data = new PlayfabRequestAddFriendInfo();
			// An unset title display name is stored as an empty string, which
			// SortRequestFriendsList later shows as "No name".
			if (string.IsNullOrEmpty(accountInfo.TitleInfo.DisplayName))
			{
				full_data.DisplayName = string.Empty;
			}
			else
			{
				full_data.DisplayName = accountInfo.TitleInfo.DisplayName;
			}

			full_data.PlayFabId = PlayFabId;

			lists.FriendList.Add(full_data);

			// Writes the updated list back as JSON under the target player's id.
			RequestUpdateAddFriends(request.PlayFabId, request_friend_key, JsonWriter.Serialize(lists));
		}
	}

	public void RequestUpdateAddFriends(string id, string key, string data)
	{
		// Runs the UpdateUserDataForFriends cloud script with the target id, key and JSON value;
		// success broadcasts ResponseUpdateUserDataForFriends.
		PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest { FunctionName = "UpdateUserDataForFriends", FunctionParameter = new { PlayFabId = id, Key = key, Value = data } }, ResponseUpdateAddFriends, OnError);
	}

	private void ResponseUpdateAddFriends(ExecuteCloudScriptResult result)
	{
		EventManager.Broadcast(RESPONSE_EVENT_CUSTOM.ResponseUpdateUserDataForFriends);
	}

	//================================================================================
	// APT : RequestSendAddFriendRemove
	//================================================================================
	public void RequestSendAddFriendRemove(string friend_id)
	{
		// Removal reads this player's own data, not the friend's; friend_id travels as custom data
		// and comes back in result.CustomData.
		GetUserDataRequest request = new GetUserDataRequest
		{
			PlayFabId = PlayFabId,
		};

		PlayFabClientAPI.GetUserData(request, ResponseSendAddFriendRemove, OnError, friend_id);
	}

	private void ResponseSendAddFriendRemove(GetUserDataResult result)
	{
		PlayfabRequestAddFriendList lists;
		if (result.Data.ContainsKey(request_friend_key))
		{
			lists = JsonReader.Deserialize<PlayfabRequestAddFriendList>(result.Data[request_friend_key].Value);
		}
		else
		{
			lists = new PlayfabRequestAddFriendList();
		}

		// The loaded list is cached and sorted before removal, and because it is the same object,
		// the removal below also updates the cache.
		PlayFabCenter.requestFriendsList = lists;
		PlayFabCenter.SortRequestFriendsList();

		string friend_id = (string)result.CustomData;
		PlayfabRequestAddFriendInfo full_data = lists.FriendList.Find(PlayfabRequestAddFriendInfo => PlayfabRequestAddFriendInfo.PlayFabId == friend_id);
		if(full_data != null)
		{
			lists.FriendList.Remove(full_data);
			RequestUpdateAddFriends(PlayFabId, request_friend_key, JsonWriter.Serialize(lists));
		}

		// Broadcast whether or not the friend was found, so listeners can refresh from the cached
		// list.
		EventManager.Broadcast(RESPONSE_EVENT_CUSTOM.ResponseSendAddFriendRemove);
	}

	public enum RESPONSE_EVENT_CUSTOM
	{
		ResponseUpdateUserDataForFriends,
		ResponseSendAddFriendRemove,
		SaveGame,
		LoadGame,
	}

	public string request_friend_key
	{
		get
		{
			// The key depends on the server, so each server keeps its own list; SERVER.ALPHA gives
			// "ALPHA_request_friend".
			return string.Format("{0}_{1}", server.ToString(), "request_friend");
		}
	}

	//================================================================================
	// AWAKE
	//================================================================================

	protected override void Awake()
	{
		base.Awake();

		EventManager.AddListener<GetUserDataResult>(RESPONSE_EVENT.GetUserData, GetUserData);
		EventManager.AddListener<PlayFabUserData>(RESPONSE_EVENT.UpdateUserData, UpdateUserData);
	}

	//================================================================================
	// USERDATA
	//================================================================================

	private void GetUserData(GetUserDataResult result)
	{
		// Only requests that carried a PlayFabUserData as custom data are handled; other user-data
		// results are ignored.
		if (result.CustomData == null) return;
		if ((result.CustomData is PlayFabUserData) == false) return;

		PlayFabUserData user_data = (PlayFabUserData)result.CustomData;

		switch (user_data.cmd)
		{
			case "user_save":
				{
					if (result.Data.ContainsKey(user_data.key))
					{
						SaveData local_save = JsonReader.Deserialize<SaveData>(user_data.data);

						// An empty server value counts as version 0, so any local save above 0 is
						// uploaded.
						int server_save_version = 0;
						if (string.IsNullOrEmpty(result.Data[user_data.key].Value) == false)
						{
							SaveData server_save = JsonReader.Deserialize<SaveData>(result.Data[user_data.key].Value);
							server_save_version = server_save.save_version;
						}

						// The higher local version wins and is uploaded; on a tie or an older
						// local save, the server copy is broadcast as SaveGame. Local 8 against
						// server 7 uploads, while local 7 against 7 keeps the server copy.
						if (local_save.save_version > server_save_version)
						{
							SaveDataLocalToServer(user_data);
						}
						else
						{
							EventManager.Broadcast<string>(RESPONSE_EVENT_CUSTOM.SaveGame, result.Data[user_data.key].Value);
						}
					}
					else
					{
						// With no server key yet there is nothing to compare, so the local save is
						// uploaded.
						SaveDataLocalToServer(user_data);
					}
				}
				break;

			case "user_load":
				{
					if (result.Data.ContainsKey(user_data.key))
					{
						EventManager.Broadcast<string>(RESPONSE_EVENT_CUSTOM.LoadGame, result.Data[user_data.key].Value);
					}
					else
					{
						// A missing key is reported as an empty string, so listeners still get a
						// LoadGame event.
						EventManager.Broadcast<string>(RESPONSE_EVENT_CUSTOM.LoadGame, string.Empty);
					}
				}
				break;
		}
	}

	private void SaveDataLocalToServer(PlayFabUserData data)
	{
		SaveData local_save = JsonReader.Deserialize<SaveData>(data.data);

		PlayFabBase.Instance.RequestUpdateUserData(new PlayFabUserData("save", data.key, data.data));

		// Every hundredth version is also backed up: 200 backs up and 150 does not, and the lower
		// bound excludes 0.
		if (local_save.save_version % 100 == 0 && local_save.save_version >= 100)
		{
			BackupSavePlayFab(data.data);
		}
	}

	private void BackupSavePlayFab(string data)
	{
		if (PlayFabBase.Instance.IsLogin == false)
		{
			return;
		}

		// The backup goes to a separate key from GetKey("BACKUP") and is skipped when not logged
		// in.
		PlayFabBase.Instance.RequestUpdateUserData(new PlayFabUserData("backup", PlayFabBase.Instance.GetKey("BACKUP"), data));
	}

	private void UpdateUserData(PlayFabUserData data)
	{
		// Only user_save commands announce completion, passing the saved data string on as
		// SaveGame.
		if (data.cmd == "user_save")
		{
			EventManager.Broadcast<string>(RESPONSE_EVENT_CUSTOM.SaveGame, data.data);
		}
	}
}
