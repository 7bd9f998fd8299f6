/*
 * Static cache of PlayFab results shared across the game: leaderboard pages, title news, title
 * data, friends and the incoming friend-request list, filled by PlayFabManager's response
 * handlers. GetMyRankEntry searches the cached global page first and then the around-player page
 * for the logged-in player's entry, and GetMyRank turns that entry into a one-based rank.
 * SortRequestFriendsList does nothing until requestFriendsList and its list are set.
 */
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

public class PlayFabCenter
{
	/// <summary>
	/// Holds one entry per statistic name and kind; handlers look an entry up and create it if
	/// absent.
	/// </summary>
	public static List<LeaderBoardEntryData> leaderboards = new List<LeaderBoardEntryData>();
	public static List<TitleNewsItem> titleNewsList;
	public static Dictionary<string, string> titleDataList;
	public static List<FriendInfo> friendsList;
	public static PlayfabRequestAddFriendList requestFriendsList;

	public static void SortRequestFriendsList()
	{
		if (requestFriendsList == null) return;
		if (requestFriendsList.FriendList == null) return;

		// Empty or null names become "No name" first, so the comparison below never calls
		// CompareTo on null and unnamed requests sort together.
		List<PlayfabRequestAddFriendInfo> result = requestFriendsList.FriendList.FindAll(PlayfabRequestAddFriendInfo => string.IsNullOrEmpty(PlayfabRequestAddFriendInfo.DisplayName));
		if (result != null)
		{
			for (int i = 0; i < result.Count; ++i)
			{
				result[i].DisplayName = "No name";
			}
		}

		requestFriendsList.FriendList.Sort(delegate (PlayfabRequestAddFriendInfo a, PlayfabRequestAddFriendInfo b)
		{
			return a.DisplayName.CompareTo(b.DisplayName);
		});	
	}

	public static int GetMyRank(string leaderboard_name)
	{
		PlayerLeaderboardEntry rank = GetMyRankEntry(leaderboard_name);
		if (rank == null)
		{
			return -1;
		}

		// Position is zero-based, so the top entry returns 1; -1 means the player appears in
		// neither cached page.
		return rank.Position + 1;
	}

	public static PlayerLeaderboardEntry GetMyRankEntry(string leaderboard_name)
	{
		LeaderBoardEntryData board_data_global = leaderboards.Find(LeaderBoardEntryData => LeaderBoardEntryData.kind == LeaderBoardEntryData.KIND.GLOBAL && LeaderBoardEntryData.StatisticName == leaderboard_name);
		if (board_data_global != null)
		{   // 현재 유저가 글로벌 리스트에 있는지?
			if (board_data_global.list != null)
			{
				PlayerLeaderboardEntry rank = board_data_global.list.Find(PlayerLeaderboardEntry => PlayerLeaderboardEntry.PlayFabId == PlayFabBase.Instance.PlayFabId);
				if (rank != null)
				{
					return rank;
				}
			}
		}

		LeaderBoardEntryData board_data_global_around = leaderboards.Find(LeaderBoardEntryData => LeaderBoardEntryData.kind == LeaderBoardEntryData.KIND.GLOBAL_AROUND && LeaderBoardEntryData.StatisticName == leaderboard_name);
		if (board_data_global_around != null)
		{	// 현재 유저가 글로벌 어라운드(Me) 리스트에 있는지?
			if (board_data_global_around.list != null)
			{
				PlayerLeaderboardEntry rank = board_data_global_around.list.Find(PlayerLeaderboardEntry => PlayerLeaderboardEntry.PlayFabId == PlayFabBase.Instance.PlayFabId);
				if (rank != null)
				{
					return rank;
				}
			}
		}

		return null;
	}
}
