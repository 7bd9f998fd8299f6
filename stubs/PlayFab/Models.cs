// Stand-in for the PlayFab client SDK: request, result and model types of the in-memory stand-in game server.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
	// Every result carries the request that produced it and the caller's customData.
	public class PlayFabResultCommon
	{
		public object Request;
		public object CustomData;
	}

	public enum UserDataPermission { Private, Public }

	public class LoginWithCustomIDRequest { public string CustomId; public bool CreateAccount; }
	public class LoginWithAndroidDeviceIDRequest { public string AndroidDeviceId; public bool CreateAccount; }
	public class LoginWithGoogleAccountRequest { public string AccessToken; public bool CreateAccount; }
	public class LoginWithGameCenterRequest { public string PlayerId; public bool CreateAccount; }
	public class LoginResult : PlayFabResultCommon { public string PlayFabId; }
	public class LinkCustomIDRequest { public string CustomId; }
	public class LinkCustomIDResult : PlayFabResultCommon { }

	public class GetAccountInfoRequest { }
	public class GetAccountInfoResult : PlayFabResultCommon { public UserAccountInfo AccountInfo; }
	public class UserAccountInfo { public UserTitleInfo TitleInfo; }
	public class UserTitleInfo { public string DisplayName; }
	public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
	public class UpdateUserTitleDisplayNameResult : PlayFabResultCommon { public string DisplayName; }

	public class UpdateUserDataRequest
	{
		public Dictionary<string, string> Data;
		public UserDataPermission? Permission;	// null = Private
	}
	public class UpdateUserDataResult : PlayFabResultCommon { }
	public class GetUserDataRequest { public string PlayFabId; public List<string> Keys; }
	public class GetUserDataResult : PlayFabResultCommon { public Dictionary<string, UserDataRecord> Data; }
	/// <summary>
	/// Holds no LastUpdated time, unlike the PlayFab SDK's record, which stamps each value with
	/// when it was last written.
	/// </summary>
	public class UserDataRecord
	{
		public string Value;
		public UserDataPermission? Permission;
	}

	public class StatisticUpdate { public string StatisticName; public int Value; }
	public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
	public class UpdatePlayerStatisticsResult : PlayFabResultCommon { }
	public class GetLeaderboardRequest { public string StatisticName; public int StartPosition; public int MaxResultsCount; }
	public class GetLeaderboardResult : PlayFabResultCommon { public List<PlayerLeaderboardEntry> Leaderboard; }
	public class GetLeaderboardAroundPlayerRequest { public string StatisticName; public int MaxResultsCount; }
	public class GetLeaderboardAroundPlayerResult : PlayFabResultCommon { public List<PlayerLeaderboardEntry> Leaderboard; }
	public class GetFriendLeaderboardRequest { public string StatisticName; public int StartPosition; public int MaxResultsCount; }
	/// <summary>
	/// Lacks the StatValue and Profile fields of the PlayFab SDK's entry, so a board read here
	/// gives ranks and names but not the scores behind them.
	/// </summary>
	public class PlayerLeaderboardEntry
	{
		public string PlayFabId;
		public string DisplayName;
		public int Position;	// zero-based
	}

	public class AddFriendRequest { public string FriendPlayFabId; public string FriendTitleDisplayName; }
	public class AddFriendResult : PlayFabResultCommon { }
	public class RemoveFriendRequest { public string FriendPlayFabId; }
	public class RemoveFriendResult : PlayFabResultCommon { }
	public class SetFriendTagsRequest { public string FriendPlayFabId; public List<string> Tags; }
	public class SetFriendTagsResult : PlayFabResultCommon { }
	public class GetFriendsListRequest { }
	public class GetFriendsListResult : PlayFabResultCommon { public List<FriendInfo> Friends; }
	public class FriendInfo { public string FriendPlayFabId; public string TitleDisplayName; public List<string> Tags; }

	public class RedeemCouponRequest { public string CouponCode; }
	public class RedeemCouponResult : PlayFabResultCommon { public List<ItemInstance> GrantedItems; }
	/// <summary>
	/// Only the item id is kept; the PlayFab SDK's ItemInstance also carries an instance id,
	/// catalog version, remaining uses and more.
	/// </summary>
	public class ItemInstance { public string ItemId; }

	public class ValidateGooglePlayPurchaseRequest { public string ReceiptJson; public string Signature; }
	public class ValidateGooglePlayPurchaseResult : PlayFabResultCommon { }
	public class ValidateIOSReceiptRequest { public string ReceiptData; }
	public class ValidateIOSReceiptResult : PlayFabResultCommon { }

	public class ExecuteCloudScriptRequest { public string FunctionName; public object FunctionParameter; }
	public class ExecuteCloudScriptResult : PlayFabResultCommon { public string FunctionName; public object FunctionResult; }

	public class GetContentDownloadUrlRequest { public string Key; }
	public class GetContentDownloadUrlResult : PlayFabResultCommon { public string URL; }
	public class GetTitleNewsRequest { public int Count; }
	public class GetTitleNewsResult : PlayFabResultCommon { public List<TitleNewsItem> News; }
	public class TitleNewsItem { public string NewsId; public string Title; public string Body; public DateTime Timestamp; }
	public class GetTitleDataRequest { public List<string> Keys; }
	public class GetTitleDataResult : PlayFabResultCommon { public Dictionary<string, string> Data; }
	public class WriteTitleEventRequest { public string EventName; }
	public class WriteEventResponse : PlayFabResultCommon { }
	public class GetTimeRequest { }
	public class GetTimeResult : PlayFabResultCommon { public DateTime Time; }
}
