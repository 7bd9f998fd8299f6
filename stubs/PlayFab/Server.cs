// Stand-in for the PlayFab client SDK: the in-memory stand-in game server's state, and its seeding/inspection API for tests and the host.
using System;
using System.Collections.Generic;
using System.Reflection;
using PlayFab.ClientModels;

namespace PlayFab
{
	// Seeding and inspection only; every client call still needs a login through PlayFabClientAPI.
	public static class PlayFabServer
	{
		internal class Player
		{
			public string Id, CustomId, DisplayName;
			public Dictionary<string, UserDataRecord> Data = new Dictionary<string, UserDataRecord>();
			public Dictionary<string, long[]> Stats = new Dictionary<string, long[]>();	// name -> {value, update order}
			public List<string> Friends = new List<string>();
			public Dictionary<string, List<string>> Tags = new Dictionary<string, List<string>>();
			public HashSet<string> Redeemed = new HashSet<string>();
		}

		internal static List<Player> players = new List<Player>();
		internal static Dictionary<string, string> logins = new Dictionary<string, string>();	// "kind:id" -> PlayFabId
		internal static Player current;
		internal static List<TitleNewsItem> news = new List<TitleNewsItem>();
		internal static Dictionary<string, string> coupons = new Dictionary<string, string>();
		internal static Dictionary<string, string> titleData = new Dictionary<string, string>();
		internal static HashSet<string> contents = new HashSet<string>();
		internal static Dictionary<string, Func<string, object, object>> scripts = new Dictionary<string, Func<string, object, object>>();
		static long idCounter, statCounter;

		// Number of PlayFabClientAPI calls made since Reset.
		public static int CallCount;

		static PlayFabServer() { scripts["UpdateUserDataForFriends"] = UpdateUserDataForFriends; }

		// Start clean: no players, news, coupons, data or events; logged out; title id cleared.
		public static void Reset()
		{
			players.Clear(); logins.Clear(); current = null; news.Clear(); coupons.Clear(); titleData.Clear();
			contents.Clear(); scripts.Clear();
			idCounter = 0; statCounter = 0; CallCount = 0;
			PlayFabSettings.TitleId = null;
			PlayFabSettings.LogLevel = PlayFabLogLevel.None;
			scripts["UpdateUserDataForFriends"] = UpdateUserDataForFriends;
		}

		public static string CurrentPlayFabId { get { return current == null ? null : current.Id; } }

		// Ends the session, as a fresh app start would.
		public static void LogOut() { current = null; }

		// A player that logs in by customId (null: no login id), with an optional unique display name.
		public static string AddPlayer(string customId, string displayName = null)
		{
			if (customId != null && logins.ContainsKey("custom:" + customId)) throw new InvalidOperationException("custom id taken: " + customId);
			if (displayName != null && ByName(displayName) != null) throw new InvalidOperationException("display name taken: " + displayName);
			Player p = NewPlayer();
			p.DisplayName = displayName;
			if (customId != null) { logins["custom:" + customId] = p.Id; p.CustomId = customId; }
			return p.Id;
		}

		public static void SetStatistic(string playFabId, string name, int value) { SetStat(Get(playFabId), name, value); }

		public static int? GetStatistic(string playFabId, string name)
		{
			long[] s;
			return Get(playFabId).Stats.TryGetValue(name, out s) ? (int?)s[0] : null;
		}

		public static string GetDisplayName(string playFabId) { return Get(playFabId).DisplayName; }

		// Public data; an empty or null value removes the key.
		public static void SetUserData(string playFabId, string key, string value)
		{
			SetData(Get(playFabId), key, value, UserDataPermission.Public);
		}

		public static string GetUserDataValue(string playFabId, string key)
		{
			UserDataRecord r;
			return Get(playFabId).Data.TryGetValue(key, out r) ? r.Value : null;
		}

		public static void AddNews(string newsId, string title, string body, DateTime timestamp)
		{
			news.Add(new TitleNewsItem { NewsId = newsId, Title = title, Body = body, Timestamp = timestamp });
		}

		public static void AddCoupon(string code, string itemId) { coupons[code] = itemId; }

		public static void SetTitleData(string key, string value) { titleData[key] = value; }

		public static void SetContent(string key) { contents.Add(key); }

		// func(callerPlayFabId, FunctionParameter) returns FunctionResult.
		public static void RegisterCloudScript(string name, Func<string, object, object> func) { scripts[name] = func; }

		// --- shared server logic ---

		internal static Player NewPlayer()
		{
			Player p = new Player { Id = (++idCounter + 0x5EED000000000000L).ToString("X16") };
			players.Add(p);
			return p;
		}

		internal static Player Find(string id) { return players.Find(p => p.Id == id); }

		static Player Get(string id)
		{
			Player p = Find(id);
			if (p == null) throw new ArgumentException("no player " + id);
			return p;
		}

		internal static Player ByName(string name)
		{
			return players.Find(p => p.DisplayName != null && string.Equals(p.DisplayName, name, StringComparison.OrdinalIgnoreCase));
		}

		internal static void SetStat(Player p, string name, int value)
		{
			p.Stats[name] = new long[] { value, ++statCounter };
		}

		internal static void SetData(Player p, string key, string value, UserDataPermission permission)
		{
			if (string.IsNullOrEmpty(value)) p.Data.Remove(key);
			else p.Data[key] = new UserDataRecord { Value = value, Permission = permission, };
		}

		// Players holding the statistic, best first; ties by earlier update.
		internal static List<PlayerLeaderboardEntry> Ranked(IEnumerable<Player> among, string name)
		{
			List<Player> list = new List<Player>();
			foreach (Player p in among) if (name != null && p.Stats.ContainsKey(name)) list.Add(p);
			list.Sort((a, b) =>
			{
				long[] x = a.Stats[name], y = b.Stats[name];
				return x[0] != y[0] ? y[0].CompareTo(x[0]) : x[1].CompareTo(y[1]);
			});
			List<PlayerLeaderboardEntry> board = new List<PlayerLeaderboardEntry>();
			for (int i = 0; i < list.Count; ++i)
			{
				board.Add(new PlayerLeaderboardEntry { PlayFabId = list[i].Id, DisplayName = list[i].DisplayName, Position = i });
			}
			return board;
		}

		// Reads a property of the (anonymous) parameter object.
		static object Param(object bag, string name)
		{
			PropertyInfo pi = bag == null ? null : bag.GetType().GetProperty(name);
			return pi == null ? null : pi.GetValue(bag);
		}

		// Built-in cloud script: writes Key=Value (Public) into the user data of PlayFabId; returns the key, or null when nothing was written.
		static object UpdateUserDataForFriends(string caller, object parameter)
		{
			Player p = Find(Convert.ToString(Param(parameter, "PlayFabId")));
			string key = Convert.ToString(Param(parameter, "Key"));
			if (p == null || string.IsNullOrEmpty(key)) return null;
			SetData(p, key, Convert.ToString(Param(parameter, "Value")), UserDataPermission.Public);
			return key;
		}
	}
}
