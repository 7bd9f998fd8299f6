// Stand-in for the PlayFab client SDK: PlayFabClientAPI answering each call at once from the in-memory stand-in game server.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using Player = PlayFab.PlayFabServer.Player;
using S = PlayFab.PlayFabServer;

namespace PlayFab
{
	public enum PlayFabLogLevel { None }

	public static class PlayFabSettings
	{
		public static string TitleId;
		public static PlayFabLogLevel LogLevel;
	}

	/// <summary>
	/// This stub defines only a few codes, numbered from 0 up. PlayFab's codes carry fixed numbers
	/// of their own, so casting a code to int gives different values here.
	/// </summary>
	public enum PlayFabErrorCode
	{
		InvalidParams,
		NotAuthenticated,
		AccountNotFound,
		AccountAlreadyLinked,
		LinkedIdAlreadyClaimed,
		NameNotAvailable,
		UsersAlreadyFriends,
		UsersNotFriends,
		CouponCodeNotFound,
		CouponAlreadyRedeemed,
		InvalidReceipt,
		CloudScriptNotFound,
		ContentNotFound,
	}

	public class PlayFabError
	{
		public PlayFabErrorCode Error;
	}

	public static class PlayFabClientAPI
	{
		class Fail : Exception
		{
			public PlayFabErrorCode Code;
		}

		// Answers synchronously: the callback runs before the call returns.
		static void Run<TRes>(object request, Action<TRes> ok, Action<PlayFabError> fail, object customData, Func<Player, TRes> body, bool isLogin = false)
			where TRes : PlayFabResultCommon
		{
			S.CallCount++;
			TRes result;
			try
			{
				if (request == null) throw new Fail { Code = PlayFabErrorCode.InvalidParams };
				if (S.current == null && !isLogin) throw new Fail { Code = PlayFabErrorCode.NotAuthenticated };
				result = body(S.current);
			}
			catch (Fail f)
			{
				if (fail != null) fail(new PlayFabError { Error = f.Code });
				return;
			}
			result.Request = request;
			result.CustomData = customData;
			if (ok != null) ok(result);
		}

		static void Check(bool condition, PlayFabErrorCode code)
		{
			if (!condition) throw new Fail { Code = code };
		}

		static Player Other(string id)
		{
			Player p = S.Find(id);
			Check(p != null, PlayFabErrorCode.AccountNotFound);
			return p;
		}

		static LoginResult Login(string kind, string id, bool create)
		{
			Check(!string.IsNullOrEmpty(id), PlayFabErrorCode.InvalidParams);
			string pid;
			if (!S.logins.TryGetValue(kind + ":" + id, out pid))
			{
				Check(create, PlayFabErrorCode.AccountNotFound);
				Player n = S.NewPlayer();
				if (kind == "custom") n.CustomId = id;
				S.logins[kind + ":" + id] = pid = n.Id;
			}
			S.current = S.Find(pid);
			return new LoginResult { PlayFabId = pid };
		}

		static List<T> Page<T>(List<T> list, int start, int count)
		{
			start = Math.Max(0, start);
			return list.GetRange(Math.Min(start, list.Count), Math.Max(0, Math.Min(count, list.Count - start)));
		}

		// --- accounts ---

		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me => Login("custom", request.CustomId, request.CreateAccount), true);
		}

		public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me => Login("android", request.AndroidDeviceId, request.CreateAccount), true);
		}

		public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			// In this stub the access token itself is the account key, so a different token for
			// the same Google user finds or makes another account; PlayFab resolves the token to
			// the Google account behind it.
			Run(request, resultCallback, errorCallback, customData, me => Login("google", request.AccessToken, request.CreateAccount), true);
		}

		public static void LoginWithGameCenter(LoginWithGameCenterRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me => Login("gamecenter", request.PlayerId, request.CreateAccount), true);
		}

		public static void LinkCustomID(LinkCustomIDRequest request, Action<LinkCustomIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				string id = request.CustomId, owner;
				Check(!string.IsNullOrEmpty(id), PlayFabErrorCode.InvalidParams);
				Check(!S.logins.TryGetValue("custom:" + id, out owner) || owner == me.Id, PlayFabErrorCode.LinkedIdAlreadyClaimed);
				Check(me.CustomId == null || me.CustomId == id, PlayFabErrorCode.AccountAlreadyLinked);
				me.CustomId = id;
				S.logins["custom:" + id] = me.Id;
				return new LinkCustomIDResult();
			});
		}

		public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me => new GetAccountInfoResult
			{
				AccountInfo = new UserAccountInfo { TitleInfo = new UserTitleInfo { DisplayName = me.DisplayName } }
			});
		}

		public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				string name = request.DisplayName;
				Check(name != null && name.Length >= 3 && name.Length <= 25, PlayFabErrorCode.InvalidParams);
				Player holder = S.ByName(name);
				Check(holder == null || holder == me, PlayFabErrorCode.NameNotAvailable);
				me.DisplayName = name;
				return new UpdateUserTitleDisplayNameResult { DisplayName = name };
			});
		}

		// --- user data ---

		public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				if (request.Data != null)
				{
					foreach (KeyValuePair<string, string> kv in request.Data) S.SetData(me, kv.Key, kv.Value, request.Permission ?? UserDataPermission.Private);
				}
				return new UpdateUserDataResult();
			});
		}

		// Own data in full; another player's Public entries only.
		public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				Player p = string.IsNullOrEmpty(request.PlayFabId) || request.PlayFabId == me.Id ? me : Other(request.PlayFabId);
				Dictionary<string, UserDataRecord> data = new Dictionary<string, UserDataRecord>();
				foreach (KeyValuePair<string, UserDataRecord> kv in p.Data)
				{
					if (p != me && kv.Value.Permission != UserDataPermission.Public) continue;
					if (request.Keys != null && request.Keys.Count > 0 && !request.Keys.Contains(kv.Key)) continue;
					data[kv.Key] = new UserDataRecord { Value = kv.Value.Value, Permission = kv.Value.Permission };
				}
				return new GetUserDataResult { Data = data };
			});
		}

		// --- statistics and leaderboards ---

		public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				List<StatisticUpdate> list = request.Statistics ?? new List<StatisticUpdate>();
				Check(list.TrueForAll(s => s != null && !string.IsNullOrEmpty(s.StatisticName)), PlayFabErrorCode.InvalidParams);
				foreach (StatisticUpdate s in list) S.SetStat(me, s.StatisticName, s.Value);
				return new UpdatePlayerStatisticsResult();
			});
		}

		public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me => new GetLeaderboardResult
			{
				Leaderboard = Page(S.Ranked(S.players, request.StatisticName), request.StartPosition, request.MaxResultsCount)
			});
		}

		// A window of MaxResultsCount entries centred on the player (empty when the player has no such statistic).
		public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				List<PlayerLeaderboardEntry> board = S.Ranked(S.players, request.StatisticName);
				int at = board.FindIndex(e => e.PlayFabId == me.Id), count = request.MaxResultsCount;
				int start = Math.Max(0, Math.Min(at - (count - 1) / 2, board.Count - count));
				return new GetLeaderboardAroundPlayerResult { Leaderboard = at < 0 ? new List<PlayerLeaderboardEntry>() : Page(board, start, count) };
			});
		}

		// The player and their friends, ranked among themselves.
		public static void GetFriendLeaderboard(GetFriendLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				List<Player> among = new List<Player> { me };
				foreach (string id in me.Friends) among.Add(S.Find(id));
				return new GetLeaderboardResult { Leaderboard = Page(S.Ranked(among, request.StatisticName), request.StartPosition, request.MaxResultsCount) };
			});
		}

		// --- friends ---

		public static void AddFriend(AddFriendRequest request, Action<AddFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				Player f = !string.IsNullOrEmpty(request.FriendPlayFabId) ? S.Find(request.FriendPlayFabId)
					: !string.IsNullOrEmpty(request.FriendTitleDisplayName) ? S.ByName(request.FriendTitleDisplayName) : null;
				Check(f != null, PlayFabErrorCode.AccountNotFound);
				Check(f != me, PlayFabErrorCode.InvalidParams);
				Check(!me.Friends.Contains(f.Id), PlayFabErrorCode.UsersAlreadyFriends);
				me.Friends.Add(f.Id);
				me.Tags[f.Id] = new List<string>();
				return new AddFriendResult();
			});
		}

		public static void RemoveFriend(RemoveFriendRequest request, Action<RemoveFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				Check(me.Friends.Remove(request.FriendPlayFabId ?? ""), PlayFabErrorCode.UsersNotFriends);
				me.Tags.Remove(request.FriendPlayFabId);
				return new RemoveFriendResult();
			});
		}

		public static void SetFriendTags(SetFriendTagsRequest request, Action<SetFriendTagsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				Check(me.Friends.Contains(request.FriendPlayFabId ?? ""), PlayFabErrorCode.UsersNotFriends);
				me.Tags[request.FriendPlayFabId] = request.Tags == null ? new List<string>() : new List<string>(request.Tags);
				return new SetFriendTagsResult();
			});
		}

		public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				List<FriendInfo> list = new List<FriendInfo>();
				foreach (string id in me.Friends)
				{
					list.Add(new FriendInfo { FriendPlayFabId = id, TitleDisplayName = S.Find(id).DisplayName, Tags = new List<string>(me.Tags[id]) });
				}
				return new GetFriendsListResult { Friends = list };
			});
		}

		// --- coupons and purchases ---

		public static void RedeemCoupon(RedeemCouponRequest request, Action<RedeemCouponResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				Check(request.CouponCode != null && S.coupons.ContainsKey(request.CouponCode), PlayFabErrorCode.CouponCodeNotFound);
				Check(me.Redeemed.Add(request.CouponCode), PlayFabErrorCode.CouponAlreadyRedeemed);
				return new RedeemCouponResult { GrantedItems = new List<ItemInstance> { new ItemInstance { ItemId = S.coupons[request.CouponCode] } } };
			});
		}

		// No receipt is genuine here: nothing was paid.
		public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me => { throw new Fail { Code = PlayFabErrorCode.InvalidReceipt }; });
		}

		public static void ValidateIOSReceipt(ValidateIOSReceiptRequest request, Action<ValidateIOSReceiptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me => { throw new Fail { Code = PlayFabErrorCode.InvalidReceipt }; });
		}

		// --- cloud script, content, title ---

		public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				Check(request.FunctionName != null && S.scripts.ContainsKey(request.FunctionName), PlayFabErrorCode.CloudScriptNotFound);
				// This stub runs a C# delegate from PlayFabServer.scripts, passing the caller's id
				// and FunctionParameter as given, where PlayFab runs the title's CloudScript on
				// its servers.
				return new ExecuteCloudScriptResult { FunctionName = request.FunctionName, FunctionResult = S.scripts[request.FunctionName](me.Id, request.FunctionParameter) };
			});
		}

		public static void GetContentDownloadUrl(GetContentDownloadUrlRequest request, Action<GetContentDownloadUrlResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				Check(request.Key != null && S.contents.Contains(request.Key), PlayFabErrorCode.ContentNotFound);
				return new GetContentDownloadUrlResult { URL = "https://content.local/" + PlayFabSettings.TitleId + "/" + request.Key };
			});
		}

		// Newest first, up to Count.
		public static void GetTitleNews(GetTitleNewsRequest request, Action<GetTitleNewsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				List<TitleNewsItem> list = S.news.OrderByDescending(n => n.Timestamp)
					.Select(n => new TitleNewsItem { NewsId = n.NewsId, Title = n.Title, Body = n.Body, Timestamp = n.Timestamp }).ToList();
				return new GetTitleNewsResult { News = Page(list, 0, request.Count) };
			});
		}

		public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				Dictionary<string, string> data = new Dictionary<string, string>();
				foreach (KeyValuePair<string, string> kv in S.titleData)
				{
					if (request.Keys == null || request.Keys.Count == 0 || request.Keys.Contains(kv.Key)) data[kv.Key] = kv.Value;
				}
				return new GetTitleDataResult { Data = data };
			});
		}

		public static void WriteTitleEvent(WriteTitleEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			Run(request, resultCallback, errorCallback, customData, me =>
			{
				Check(!string.IsNullOrEmpty(request.EventName), PlayFabErrorCode.InvalidParams);
				// The event is only checked for a name and then dropped here; PlayFab stores it
				// with the title's events.
				return new WriteEventResponse();
			});
		}

		public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
		{
			// The time comes from this machine's clock, not from a PlayFab server clock.
			Run(request, resultCallback, errorCallback, customData, me => new GetTimeResult { Time = DateTime.UtcNow });
		}
	}
}
