/*
 * One cached leaderboard page, identified by statistic name plus kind (global top, around the
 * player, or friends); list holds the fetched entries.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;

public class LeaderBoardEntryData
{
	public enum KIND
	{
		GLOBAL,
		GLOBAL_AROUND,
		FRIENDS,
	}

	public string StatisticName = string.Empty;
	public bool isUpdate = false;
	public KIND kind = KIND.GLOBAL;
	public List<PlayerLeaderboardEntry> list;

	public LeaderBoardEntryData() { }
	public LeaderBoardEntryData(string StatisticName, KIND kind, bool isUpdate)
	{
		this.StatisticName = StatisticName;
		this.kind = kind;
		this.isUpdate = isUpdate;
	}
}
