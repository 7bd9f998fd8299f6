/*
 * Checks the game's server-facing features against a PlayFabServer whose players, data and
 * statistics each test seeds directly: news notices, coupon reminders, login, display names, cloud
 * saves, leaderboards, friends, title data, ranking loads, purchases, rewarded video, permissions
 * and package checks. Every test calls GameHost.Setup first. It then registers Hear listeners that
 * gather EventManager broadcasts into lists, drives requests through PF or PM, and asserts on
 * those lists and on server state. After LogOut, comparing PlayFabServer.CallCount before and
 * after a call proves that no request went out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using JsonFx.Json;
using EV = PlayFabBase.RESPONSE_EVENT;
using CEV = PlayFabManager.RESPONSE_EVENT_CUSTOM;

public class ServerTests
{
	/// <summary>
	/// PM casts the same singleton as PF, so it throws InvalidCastException unless that instance is
	/// a PlayFabManager.
	/// </summary>
	static PlayFabBase PF { get { return PlayFabBase.Instance; } }
	static PlayFabManager PM { get { return (PlayFabManager)PlayFabBase.Instance; } }
	/// <summary>
	/// The id the server side treats as logged in; tests compare it with PF.PlayFabId to see which
	/// account a login reached.
	/// </summary>
	static string Me { get { return PlayFabServer.CurrentPlayFabId; } }

	/// <summary>
	/// Each argument-free broadcast appends the current count, so only Count matters. Nothing here
	/// removes the listener, so it keeps counting for the rest of the test.
	/// </summary>
	static List<int> Hear(Enum e)
	{
		List<int> l = new List<int>();
		EventManager.AddListener(e, () => l.Add(l.Count));
		return l;
	}

	/// <summary>
	/// Collects the single argument of each broadcast in arrival order.
	/// </summary>
	static List<T> Hear<T>(Enum e)
	{
		List<T> l = new List<T>();
		EventManager.AddListener<T>(e, a => l.Add(a));
		return l;
	}

	/// <summary>
	/// Pairs both arguments of each broadcast in a Tuple so whole calls can be compared with
	/// Assert.Equal.
	/// </summary>
	static List<Tuple<A, B>> Hear<A, B>(Enum e)
	{
		List<Tuple<A, B>> l = new List<Tuple<A, B>>();
		EventManager.AddListener<A, B>(e, (a, b) => l.Add(Tuple.Create(a, b)));
		return l;
	}

	// Ends the session on both sides so the next login call really logs in.
	static void LogOut()
	{
		PlayFabServer.LogOut();
		PF.IsLogin = false;
	}

	static void ShowNews()
	{
		// Fetches up to 10 news items, then passes every cached item to ShowTitleNews; which of
		// them become notices is what the news tests check.
		PF.RequestGetTitleNews(10);
		foreach (TitleNewsItem item in PlayFabCenter.titleNewsList) KiwiDefines.ShowTitleNews(item);
	}

	// The texts of the notices shown one after another, each closed with OK or No.
	static List<string> Notices()
	{
		List<string> shown = new List<string>();
		// The cap of 20 ends the loop even if notices keep coming.
		for (int i = 0; i < 20; i++)
		{
			// Two frames give a queued notice time to open before IsActive is read.
			EngineHost.Frames(2);
			if (!NoticePopup.IsActive) break;
			shown.Add(NoticePopup.Instance.lb_text.text);
			// Confirm notices are closed with OK and every other type with No, so a notice
			// offering a link is declined here.
			GameHost.Execute(NoticePopup.Instance.type == NoticePopup.TYPE.Confirm ? "click ok" : "click no");
		}
		return shown;
	}

	static List<string> Ids(LeaderBoardEntryData.KIND kind)
	{
		// Single throws unless exactly one cached board has this kind and the TopScore statistic,
		// so the call also checks that boards are not cached twice.
		return PlayFabCenter.leaderboards.Single(b => b.kind == kind && b.StatisticName == "TopScore").list.Select(e => e.PlayFabId).ToList();
	}

	static RSA StoreKey()
	{
		// A fresh key pair per test. Its public half becomes the store key that purchases are
		// verified against, so signatures made by Purchase pass.
		RSA rsa = RSA.Create(1024);
		AndroidNativeSettings.Instance.base64EncodedPublicKey = Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo());
		return rsa;
	}

	/// <summary>
	/// Builds a purchase whose JSON names the SKU and signs it with SHA1 and PKCS#1 v1.5 padding.
	/// Passing signed signs that text instead, which gives a signature that does not match
	/// OriginalJson.
	/// </summary>
	static GooglePurchaseTemplate Purchase(RSA rsa, string sku, string signed = null)
	{
		GooglePurchaseTemplate p = new GooglePurchaseTemplate { SKU = sku, OriginalJson = "{\"productId\":\"" + sku + "\",\"orderId\":\"GPA.1\"}" };
		p.Signature = Convert.ToBase64String(rsa.SignData(Encoding.ASCII.GetBytes(signed ?? p.OriginalJson), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
		return p;
	}

	// ---- Title news ----

	[Fact]
	public void TitleNewsWithUrlAsksAndOpensItOnYes()
	{
		GameHost.Setup(1, null);
		// The news body holds JSON options, here Show and URL; the news title becomes the notice
		// text.
		PlayFabServer.AddNews("n1", "{\"Show\":1,\"URL\":\"https://news.example/1\"}", "Version 2 is out", DateTime.UtcNow);
		ShowNews();
		EngineHost.Frames(2);
		Assert.Equal("Version 2 is out", NoticePopup.Instance.lb_text.text);
		// A URL makes the notice a question with a yes button, and answering yes opens that URL.
		Assert.True(GameHost.Button("yes").activeInHierarchy);
		GameHost.Execute("click yes");
		Assert.Equal(new[] { "https://news.example/1" }, Application.openedURLs);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TitleNewsIsFilteredByUserPlatformAndLocaleAndShownOnceOrDaily()
	{
		GameHost.Setup(1, null);
		DateTime t = DateTime.UtcNow;
		PlayFabServer.AddNews("ios", "{\"Show\":1,\"Platform\":\"IPhonePlayer\"}", "ios", t);
		PlayFabServer.AddNews("ko", "{\"Show\":1,\"Locale\":\"Korean\"}", "ko", t.AddMinutes(1));
		PlayFabServer.AddNews("bad", "plain title", "bad", t.AddMinutes(2));
		PlayFabServer.AddNews("daily", "{\"Platform\":\"Android\",\"Locale\":\"English\"}", "daily", t.AddMinutes(-1));
		PlayFabServer.AddNews("mine", "{\"Show\":1,\"Platform\":\"IPhonePlayer\",\"Locale\":\"Korean\",\"UserId\":\"" + Me + "\"}", "mine", t.AddMinutes(-2));
		ShowNews();
		// The cached list is in ascending time order, from mine at t−2 minutes up to bad at t+2,
		// whatever order the items were added in.
		Assert.Equal(new[] { "mine", "daily", "ios", "ko", "bad" }, PlayFabCenter.titleNewsList.Select(n => n.NewsId));
		// Only two items are shown. mine passes because its UserId matches, despite its iOS
		// platform and Korean locale; daily matches this Android and English setup. ios and ko
		// fail the platform or locale filter, and bad's body is not JSON.
		Assert.Equal(new[] { "mine", "daily" }, Notices());
		ShowNews();
		// A second pass shows nothing, because each shown item was recorded in PlayerPrefs.
		Assert.Empty(Notices());
		Assert.True(PlayerPrefs.HasKey("mine"));
		Assert.False(PlayerPrefs.HasKey("daily"));
		// Items with Show set to 1 are recorded under their bare id for good. The others are
		// recorded under today's MM/dd/yyyy date, an underscore and the id, so they come back the
		// next day.
		Assert.True(PlayerPrefs.HasKey(DateTime.Now.ToString("MM/dd/yyyy") + "_daily"));
		// Another day's key: the daily notice comes back, the one-time notice does not.
		PlayerPrefs.DeleteKey(DateTime.Now.ToString("MM/dd/yyyy") + "_daily");
		ShowNews();
		Assert.Equal(new[] { "daily" }, Notices());
	}

	// ---- Reminders ----

	[Fact]
	public void LeavingTheAppSchedulesTheFirstUnusedCouponReminderAndComingBackCancelsIt()
	{
		GameHost.Setup(1, null);
		KiwiDefines.isActiveCoupon = true;
		UserData.Instance.use_coupon.Add("FUN");
		// These GameHost commands stand for the app going to and coming back from the background.
		GameHost.Execute("background");
		// With FUN already used, the single scheduled reminder names LOVE and fires 86400 seconds,
		// one day, after leaving.
		AN_LocalNotification n = Assert.Single(AndroidNotificationManager.scheduled);
		Assert.Equal("Space Flight", n.title);
		Assert.Equal("Enter the coupon code LOVE for a gift!", n.message);
		Assert.Equal(86400, n.seconds);
		// Coming back cancels the pending reminder.
		GameHost.Execute("foreground");
		Assert.Empty(AndroidNotificationManager.scheduled);
	}

	[Fact]
	public void NoReminderWithNotificationsOrCouponsOffOrEveryCouponUsed()
	{
		GameHost.Setup(1, null);
		KiwiDefines.isActiveCoupon = true;
		// Each pause below has exactly one blocking condition: notifications off, then coupons
		// off, then all three codes used.
		UserData.Instance.is_notification = false;
		EngineHost.ApplicationPause(true);
		Assert.Empty(AndroidNotificationManager.scheduled);
		UserData.Instance.is_notification = true;
		KiwiDefines.isActiveCoupon = false;
		EngineHost.ApplicationPause(true);
		Assert.Empty(AndroidNotificationManager.scheduled);
		KiwiDefines.isActiveCoupon = true;
		UserData.Instance.use_coupon.AddRange(new[] { "NICE", "FUN", "LOVE" });
		EngineHost.ApplicationPause(true);
		Assert.Empty(AndroidNotificationManager.scheduled);
	}

	// ---- Login and account ----

	[Fact]
	public void LoginByCustomIdSendsLoginAndFetchesAccountInfo()
	{
		GameHost.Setup(1, null);
		// Setup already leaves a logged-in device account, the one Me reports.
		Assert.True(PF.IsLogin);
		Assert.Equal(Me, PF.PlayFabId);
		// AddPlayer returns the PlayFab id of the account it creates for that custom id.
		string id = PlayFabServer.AddPlayer("player-1", "Alice");
		PF.CustomId = "player-1";
		// A cached Google Play id is present, yet on this server Login still goes by CustomId.
		PlayerPrefs.SetString("GooglePlayId", "g-1");
		List<int> login = Hear(EV.Login), info = Hear(EV.GetAccountInfo);
		LogOut();
		PF.Login();
		Assert.True(PF.IsLogin);
		Assert.Equal(id, PF.PlayFabId);
		Assert.Equal("Alice", PF.display_name);
		Assert.Single(login);
		// One Login and one GetAccountInfo broadcast; the account fetch that follows the login is
		// what fills display_name.
		Assert.Single(info);
		// Already logged in: the event again, no new login (another id would make another account).
		PF.CustomId = "player-2";
		PF.Login();
		Assert.Equal(2, login.Count);
		Assert.Equal(id, Me);
		// Offline login takes the id it is given.
		LogOut();
		PF.LoginOffline("player-1");
		Assert.Equal(id, Me);
	}

	[Fact]
	public void LoginPathsFollowServerPlatformAndCachedPlatformIds()
	{
		GameHost.Setup(1, null);
		string device = PF.PlayFabId;
		List<int> login = Hear(EV.Login);
		// On BETA with no cached platform id, Login falls back to the device account.
		PF.server = PlayFabBase.SERVER.BETA;
		LogOut();
		PF.Login();
		Assert.Equal(device, PF.PlayFabId);
		// Once a Google Play id is cached, BETA logs in with it and reaches a different account.
		PlayerPrefs.SetString("GooglePlayId", "g-1");
		LogOut();
		PF.Login();
		string google = PF.PlayFabId;
		Assert.NotEqual(device, google);
		LogOut();
		// The second argument false forbids making an account; this one exists from the login
		// above.
		PF.RequestLoginWithAndroidDeviceID("g-1", false);
		Assert.Equal(google, PF.PlayFabId);

		PF.server = PlayFabBase.SERVER.REAL;
		// On REAL with the iOS platform, the cached Game Center id picks the account.
		Application.platform = RuntimePlatform.IPhonePlayer;
		PlayerPrefs.SetString("GameCenterId", "gc-1");
		LogOut();
		PF.Login();
		string gc = PF.PlayFabId;
		Assert.DoesNotContain(gc, new[] { device, google });
		LogOut();
		PF.RequestLoginWithGameCenter("gc-1", false);
		Assert.Equal(gc, PF.PlayFabId);
		// Five logins: BETA device, BETA Google, Google by id, REAL Game Center and Game Center by
		// id.
		Assert.Equal(5, login.Count);

		// Game Center only on iOS, Google only on Android; empty ids send nothing.
		LogOut();
		// Dropped, because the platform is still iOS.
		PF.RequestLoginWithGoogleAccount("token", true);
		Application.platform = RuntimePlatform.Android;
		PF.RequestLoginWithGameCenter("gc-1", true);
		PF.RequestLoginWithCustom("", true);
		Assert.Equal(5, login.Count);
		// On Android with account creation allowed, the Google login succeeds and makes a new
		// account.
		PF.RequestLoginWithGoogleAccount("token", true);
		Assert.True(PF.IsLogin);
		Assert.DoesNotContain(PF.PlayFabId, new[] { device, google, gc });

		// No account and none to be made: the Login event reports failure.
		LogOut();
		PF.RequestLoginWithCustom("nobody", false);
		// Seventh Login broadcast: six from the logins above plus this failed one.
		Assert.Equal(7, login.Count);
		Assert.False(PF.IsLogin);
	}

	[Fact]
	public void DisplayNameIsCheckedCutAndRefusedWhenTaken()
	{
		GameHost.Setup(1, null);
		PlayFabServer.AddPlayer(null, "Taken");
		List<int> ok = Hear(EV.UpdateDisplayNameSuccess), fail = Hear(EV.UpdateDisplayNameFail);
		// Two characters are too short, so no name is stored.
		PF.RequestUpdateUserTitleDisplayName("ab");
		Assert.Null(PlayFabServer.GetDisplayName(Me));
		// Thirty characters are cut to 25 before sending.
		PF.RequestUpdateUserTitleDisplayName(new string('x', 30));
		Assert.Equal(new string('x', 25), PF.display_name);
		Assert.Equal(PF.display_name, PlayFabServer.GetDisplayName(Me));
		int calls = PlayFabServer.CallCount;
		// This is the name already held, so no server call is made at all.
		PF.RequestUpdateUserTitleDisplayName(new string('x', 25));
		Assert.Equal(calls, PlayFabServer.CallCount);
		// Differs from an existing name only in case, so it is refused and the name stays
		// unchanged.
		PF.RequestUpdateUserTitleDisplayName("taken");
		Assert.Single(ok);
		Assert.Single(fail);
		Assert.Equal(new string('x', 25), PlayFabServer.GetDisplayName(Me));
	}

	// ---- Cloud save ----

	[Fact]
	public void SavingUploadsTheNewerLocalSave()
	{
		GameHost.Setup(1, null);
		UserData.Instance.coin = 7;
		// While logged in, Save uploads the local UserData as JSON under SaveKey together with its
		// save_version.
		UserData.Instance.Save();
		UserData cloud = JsonReader.Deserialize<UserData>(PlayFabServer.GetUserDataValue(Me, KiwiDefines.SaveKey));
		Assert.Equal(7, cloud.coin);
		Assert.Equal(UserData.Instance.save_version, cloud.save_version);
	}

	[Fact]
	public void CloudSaveHandsOnTheServerCopyUnlessNewerBacksUpEvery100thAndLoads()
	{
		GameHost.Setup(1, null);
		string key = KiwiDefines.SaveKey, backup = PF.GetKey("BACKUP");
		List<string> saved = Hear<string>(CEV.SaveGame), loaded = Hear<string>(CEV.LoadGame);
		// With no server save yet, loading hands an empty string to LoadGame listeners.
		PF.RequestGetUserData(new PlayFabUserData("user_load", key, ""));
		Assert.Equal(new[] { "" }, loaded);
		string server = "{\"save_version\":5,\"coin\":99}";
		PlayFabServer.SetUserData(Me, key, server);
		UserData.Instance.save_version = 4;
		// Local version 4 against 5 on the server: this Save passes the server copy to SaveGame
		// listeners and leaves the server untouched.
		UserData.Instance.Save();
		Assert.Equal(new[] { server }, saved);
		Assert.Equal(server, PlayFabServer.GetUserDataValue(Me, key));
		// The next Save writes version 6 to the server, so from here on the local copy is the
		// newer one.
		UserData.Instance.Save();
		Assert.Equal(6, JsonReader.Deserialize<UserData>(PlayFabServer.GetUserDataValue(Me, key)).save_version);
		Assert.Single(saved);
		Assert.Null(PlayFabServer.GetUserDataValue(Me, backup));
		UserData.Instance.save_version = 99;
		// From 99, this Save writes version 100, which is also copied to BACKUP. The next Save
		// writes 101 and leaves the backup at 100.
		UserData.Instance.Save();
		Assert.Equal(PlayFabServer.GetUserDataValue(Me, key), PlayFabServer.GetUserDataValue(Me, backup));
		UserData.Instance.Save();
		Assert.Equal(100, JsonReader.Deserialize<UserData>(PlayFabServer.GetUserDataValue(Me, backup)).save_version);
		PF.RequestGetUserData(new PlayFabUserData("user_load", key, ""));
		// Loading now hands the current main copy to the second LoadGame call.
		Assert.Equal(PlayFabServer.GetUserDataValue(Me, key), loaded[1]);
		// Logged out: saved locally only.
		LogOut();
		int calls = PlayFabServer.CallCount;
		UserData.Instance.Save();
		Assert.Equal(calls, PlayFabServer.CallCount);
	}

	// ---- Leaderboards and rank ----

	[Fact]
	public void UploadedScoreRanksOnTheGlobalBoard()
	{
		GameHost.Setup(1, null);
		string a = PlayFabServer.AddPlayer("a", "Ann"), b = PlayFabServer.AddPlayer("b", "Ben");
		PlayFabServer.SetStatistic(a, "TopScore", 50);
		PlayFabServer.SetStatistic(b, "TopScore", 10);
		// With 50 and 10 already on the board, the uploaded 30 ranks second between them.
		UserData.Instance.UploadScore("TopScore", 30);
		Assert.Equal(30, PlayFabServer.GetStatistic(Me, "TopScore"));
		PF.RequestGetLeaderboard("TopScore", 0, 10);
		Assert.Equal(new[] { a, Me, b }, Ids(LeaderBoardEntryData.KIND.GLOBAL));
		// GetMyRank reads the position from the cached global board.
		Assert.Equal("2nd", KiwiDefines.GetMyRankToString(PlayFabCenter.GetMyRank("TopScore")));
	}

	[Fact]
	public void BoardsAreCachedPerStatisticAndKindAndMyRankComesFromGlobalThenAround()
	{
		GameHost.Setup(1, null);
		string a = PlayFabServer.AddPlayer("a"), b = PlayFabServer.AddPlayer("b"), c = PlayFabServer.AddPlayer("c");
		PlayFabServer.SetStatistic(a, "Coin", 5);
		PlayFabServer.SetStatistic(a, "TopScore", 50);
		PlayFabServer.SetStatistic(b, "TopScore", 40);
		PlayFabServer.SetStatistic(c, "TopScore", 10);
		List<PlayFabPlayerStatistics> up = Hear<PlayFabPlayerStatistics>(EV.UpdatePlayerStatistics);
		UserData.Instance.UploadScore("TopScore", 20);
		// The UpdatePlayerStatistics broadcast carries the uploaded score.
		Assert.Equal(20, up.Single().score);
		PF.RequestAddFriend(c);
		List<int> events = Hear(EV.GetFriendLeaderBoard);
		PF.RequestGetFriendLeaderboard("TopScore", 0, 10);
		// The friend board holds only this player and the added friend, and it gives no rank, so
		// GetMyRank stays −1.
		Assert.Equal(new[] { Me, c }, Ids(LeaderBoardEntryData.KIND.FRIENDS));
		Assert.Equal(-1, PlayFabCenter.GetMyRank("TopScore"));
		List<int> global = Hear(EV.GetLeaderBoard);
		// A global board of one entry from the top holds only the leader, so the rank is still
		// unknown.
		PF.RequestGetLeaderboard("TopScore", 0, 1);
		Assert.Equal(-1, PlayFabCenter.GetMyRank("TopScore"));
		// Coin gets a board of its own, holding the one player who has a Coin score.
		PF.RequestGetLeaderboard("Coin", 0, 10);
		Assert.Equal(a, PlayFabCenter.leaderboards.Single(x => x.StatisticName == "Coin").list.Single().PlayFabId);
		// Around-player with one entry returns this player alone, and from it the rank becomes 3:
		// 50, 40, then 20.
		PF.RequestGetLeaderboardAroundPlayer("TopScore", 1);
		Assert.Equal(new[] { Me }, Ids(LeaderBoardEntryData.KIND.GLOBAL_AROUND));
		Assert.Equal(3, PlayFabCenter.GetMyRank("TopScore"));
		PF.RequestGetLeaderboard("TopScore", 0, 10);
		Assert.Equal(new[] { a, b, Me, c }, Ids(LeaderBoardEntryData.KIND.GLOBAL));
		// Four boards: TopScore friends, global and around, plus Coin global. The second TopScore
		// global request replaced the first.
		Assert.Equal(4, PlayFabCenter.leaderboards.Count);
		// Three global broadcasts, two for TopScore and one for Coin, against a single friend
		// broadcast.
		Assert.Equal(3, global.Count);
		Assert.Single(events);
		// −1 and 0 both read as a dash, and 11 reads 11th, not 11st.
		Assert.Equal(new[] { "-", "-", "1st", "2nd", "3rd", "4th", "11th" },
			new[] { -1, 0, 1, 2, 3, 4, 11 }.Select(KiwiDefines.GetMyRankToString));
		Assert.Empty(EngineHost.Exceptions);
	}

	// ---- Friends ----

	[Fact]
	public void FriendsAddedByIdAndNameAreTaggedListedSortedAndRemoved()
	{
		GameHost.Setup(1, null);
		string z = PlayFabServer.AddPlayer("z", "Zed"), b = PlayFabServer.AddPlayer("b", "Bea");
		List<int> added = Hear(EV.AddFriendSuccess), removed = Hear(EV.RemoveFriend), tagged = Hear(EV.SetFriendTags);
		// Listeners are told apart by argument count: an add by id broadcasts without an argument,
		// an add by display name broadcasts true.
		List<bool> by_name = Hear<bool>(EV.AddFriendSuccess);
		PF.RequestAddFriend(z);
		PF.RequestAddFriendForDisplayName("Bea");
		PF.RequestSetFriendTags(z, "best");
		PF.RequestGetFriendsList();
		// The list is sorted by display name, so the tagged friend is second.
		Assert.Equal(new[] { "Bea", "Zed" }, PlayFabCenter.friendsList.Select(f => f.TitleDisplayName));
		Assert.Equal(new[] { "best" }, PlayFabCenter.friendsList[1].Tags);
		// Removing one friend and fetching again leaves only the other.
		PF.RequestRemoveFriend(b);
		PF.RequestGetFriendsList();
		Assert.Equal(z, PlayFabCenter.friendsList.Single().FriendPlayFabId);
		Assert.Single(added);
		Assert.Equal(new[] { true }, by_name);
		Assert.Single(removed);
		Assert.Single(tagged);
	}

	[Fact]
	public void AddingAnUnknownPlayerOrAFriendAgainFails()
	{
		GameHost.Setup(1, null);
		string z = PlayFabServer.AddPlayer("z", "Zed");
		List<int> added = Hear(EV.AddFriendSuccess), failed = Hear(EV.AddFriendFail), removed = Hear(EV.RemoveFriend);
		// Three adds fail: an unknown id, an unknown name, and the existing friend added again by
		// a name differing only in case. Only the first add by id succeeds.
		PF.RequestAddFriend("NOBODY");
		PF.RequestAddFriendForDisplayName("Nobody");
		PF.RequestAddFriend(z);
		PF.RequestAddFriendForDisplayName("zed");
		// Removing an unknown id broadcasts no RemoveFriend.
		PF.RequestRemoveFriend("NOBODY");
		Assert.Single(added);
		Assert.Equal(3, failed.Count);
		Assert.Empty(removed);
	}

	[Fact]
	public void FriendRequestIsWrittenToTheOtherPlayerOnceAndRemovedFromMine()
	{
		GameHost.Setup(1, null);
		// Naming this player and reloading account info gives the request a display name to carry.
		PF.RequestUpdateUserTitleDisplayName("Mia");
		PF.RequestGetAccountInfo();
		string other = PlayFabServer.AddPlayer("o", "Olga"), key = PM.request_friend_key;
		List<int> sent = Hear(CEV.ResponseUpdateUserDataForFriends), removed = Hear(CEV.ResponseSendAddFriendRemove);
		PM.RequestSendAddFriend(other);
		// Sending twice still stores one request on the other player and reports once.
		PM.RequestSendAddFriend(other);
		PlayfabRequestAddFriendInfo req = JsonReader.Deserialize<PlayfabRequestAddFriendList>(PlayFabServer.GetUserDataValue(other, key)).FriendList.Single();
		Assert.Equal(Me, req.PlayFabId);
		Assert.Equal("Mia", req.DisplayName);
		Assert.Single(sent);

		// This player's own incoming list; the third entry has no name.
		PlayFabServer.SetUserData(Me, key, "{\"FriendList\":[{\"PlayFabId\":\"x1\",\"DisplayName\":\"Zoe\"},{\"PlayFabId\":\"x2\",\"DisplayName\":\"Al\"},{\"PlayFabId\":\"x3\"}]}");
		// Removing x1 rewrites the stored list without it, and the cached list shows the nameless
		// entry as No name.
		PM.RequestSendAddFriendRemove("x1");
		List<PlayfabRequestAddFriendInfo> mine = JsonReader.Deserialize<PlayfabRequestAddFriendList>(PlayFabServer.GetUserDataValue(Me, key)).FriendList;
		Assert.Equal(new[] { "x2", "x3" }, mine.Select(f => f.PlayFabId));
		Assert.Equal(new[] { "Al", "No name" }, PlayFabCenter.requestFriendsList.FriendList.Select(f => f.DisplayName));
		// An id that is not in the list still reports the removal; by now the friend-data update
		// has been reported twice.
		PM.RequestSendAddFriendRemove("x9");
		Assert.Equal(2, removed.Count);
		Assert.Equal(2, sent.Count);
	}

	// ---- Coupons, title data, news, cloud script, content, time ----

	[Fact]
	public void ServerCallsBroadcastTheirResults()
	{
		GameHost.Setup(1, null);
		PlayFabServer.AddCoupon("FUN", "coin_100");
		PlayFabServer.SetTitleData("ver", "2");
		PlayFabServer.SetTitleData("motd", "hi");
		PlayFabServer.SetContent("bg.png");
		// The script receives the caller's id, which its result echoes back.
		PlayFabServer.RegisterCloudScript("Echo", (caller, p) => "hello " + caller);
		PlayFabServer.AddNews("old", "{}", "old", DateTime.UtcNow.AddDays(-1));
		// Two news items a day apart.
		PlayFabServer.AddNews("new", "{}", "new", DateTime.UtcNow);
		List<string> coupon = Hear<string>(EV.RedeemCouponSuccess), couponFail = Hear<string>(EV.RedeemCouponFail);
		List<int> data = Hear(EV.GetTitleData), news = Hear(EV.GetTitleNews);
		List<Tuple<string, object>> cloud = Hear<string, object>(EV.CloudScript);
		List<Tuple<string, string>> url = Hear<string, string>(EV.GetContentDownloadUrl);
		List<DateTime> time = Hear<DateTime>(EV.GetTime);

		PF.RequestRedeemCoupon("FUN");
		PF.RequestRedeemCoupon("NOPE");
		// Only the requested key is cached.
		PF.RequestGetTitleData(new List<string> { "ver" });
		Assert.Equal(new Dictionary<string, string> { { "ver", "2" } }, PlayFabCenter.titleDataList);
		// A count of 1 keeps only the newest item.
		PF.RequestGetTitleNews(1);
		Assert.Equal("new", PlayFabCenter.titleNewsList.Single().NewsId);
		PF.RequestCloudScript("Echo");
		PF.RequestGetContentDownloadUrl("bg.png");
		PF.RequestGetTime();

		Assert.Equal(new[] { "coin_100" }, coupon);
		// Failures report the server's error name as a string.
		Assert.Equal(new[] { "CouponCodeNotFound" }, couponFail);
		Assert.Single(data);
		Assert.Single(news);
		Assert.Equal(Tuple.Create("Echo", (object)("hello " + Me)), cloud.Single());
		Assert.Equal("bg.png", url.Single().Item1);
		Assert.EndsWith("/bg.png", url.Single().Item2);
		Assert.InRange(time.Single(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
	}

	[Fact]
	public void ServerCallErrorsAndLoggedOutCallsSendNothingElse()
	{
		GameHost.Setup(1, null);
		PlayFabServer.AddCoupon("FUN", "coin_100");
		PlayFabServer.SetTitleData("ver", "2");
		PlayFabServer.SetTitleData("motd", "hi");
		List<string> couponFail = Hear<string>(EV.RedeemCouponFail);
		List<Tuple<string, object>> cloud = Hear<string, object>(EV.CloudScript);
		List<Tuple<string, string>> url = Hear<string, string>(EV.GetContentDownloadUrl);
		PF.RequestRedeemCoupon("FUN");
		// A second redeem of the same code fails with CouponAlreadyRedeemed.
		PF.RequestRedeemCoupon("FUN");
		Assert.Equal(new[] { "CouponAlreadyRedeemed" }, couponFail);
		// With no key list, every title value is fetched.
		PF.RequestGetTitleData();
		Assert.Equal(2, PlayFabCenter.titleDataList.Count);
		PF.RequestCloudScript("Missing");
		PF.RequestGetContentDownloadUrl("missing.png");
		// Unknown scripts and files broadcast nothing.
		Assert.Empty(cloud);
		Assert.Empty(url);

		LogOut();
		// Logged out, none of the calls below reaches the server, and no failure event is sent
		// either.
		int calls = PlayFabServer.CallCount;
		PF.RequestRedeemCoupon("FUN");
		PF.RequestGetTitleData();
		PF.RequestGetTitleNews(5);
		PF.RequestCloudScript("Echo");
		PF.RequestGetTime();
		PF.RequestGetLeaderboard("TopScore", 0, 10);
		PF.RequestAddFriend("x");
		PF.RequestUpdateUserData(new PlayFabUserData("save", "k", "v"));
		PF.RequestUpdateUserTitleDisplayName("Someone");
		Assert.Equal(calls, PlayFabServer.CallCount);
		Assert.Single(couponFail);
	}

	// ---- Ranking loader ----

	[Fact]
	public void RankingLoadsTopPlayersThenEachSaveAfterLogin()
	{
		GameHost.Setup(1, null);
		string key = KiwiDefines.SaveKey;
		string a = PlayFabServer.AddPlayer("a", "Ann"), b = PlayFabServer.AddPlayer("b", "Ben"), c = PlayFabServer.AddPlayer("c");
		PlayFabServer.SetStatistic(a, "TopScore", 30);
		PlayFabServer.SetStatistic(b, "TopScore", 20);
		PlayFabServer.SetStatistic(c, "TopScore", 10);
		PlayFabServer.SetUserData(a, key, "{\"display_name\":\"Ann\"}");
		// b has data but no save under SaveKey, so only a and c end up in rank_dic.
		PlayFabServer.SetUserData(b, "other", "x");
		PlayFabServer.SetUserData(c, key, "{\"locale\":\"Korean\"}");
		PlayFabRanking r = PlayFabRanking.Instance;
		bool done = false;
		r.ActionFinishLoad = () => done = true;
		LogOut();
		// Logging in starts the load, and one second of engine time lets it finish.
		PF.Login();
		EngineHost.Seconds(1);
		Assert.True(done);
		// The rank list follows the scores 30, 20 and 10.
		Assert.Equal(new[] { a, b, c }, r.rank_list.Select(e => e.PlayFabId));
		Assert.Equal(2, r.rank_dic.Count);
		Assert.Equal("{\"display_name\":\"Ann\"}", r.rank_dic[a]);
		Assert.Equal("{\"locale\":\"Korean\"}", r.rank_dic[c]);
		// A board with nobody on it finishes the load at once.
		done = false;
		r.ActionFinishLoad = () => done = true;
		r.RequestLoad("Nobody", 10);
		Assert.True(done);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RankingWaitsForEachAnswerIgnoresCallsWhileLoadingAndFailsAfterItsTimeout()
	{
		GameHost.Setup(1, null);
		string a = PlayFabServer.AddPlayer("a"), b = PlayFabServer.AddPlayer("b"), c = PlayFabServer.AddPlayer("c");
		PlayFabServer.SetStatistic(a, "TopScore", 30);
		PlayFabServer.SetStatistic(b, "TopScore", 20);
		PlayFabServer.SetStatistic(c, "TopScore", 10);
		PlayFabRanking r = PlayFabRanking.Instance;
		bool done = false, failed = false;
		r.ActionFinishLoad = () => done = true;
		r.ActionFailLoad = () => failed = true;
		// The session ends on the server after the first answer: the second request gets none.
		List<string> answered = new List<string>();
		EventManager.AddListener<string, GetUserDataResult>(EV.GetUserDataForID, (id, res) => { answered.Add(id); PlayFabServer.LogOut(); });
		r.RequestLoad("TopScore", 10);
		int calls = PlayFabServer.CallCount;
		// A call made while loading is ignored, so the call count does not move.
		r.RequestLoad("TopScore", 10);
		// 290 seconds without an answer is not yet a failure.
		EngineHost.Seconds(290);
		Assert.Equal(calls, PlayFabServer.CallCount);
		Assert.Equal(new[] { a }, answered);
		Assert.False(failed);
		// The load fails within 200 further seconds, and the finish action never runs.
		for (int i = 0; i < 200 && !failed; i++) EngineHost.Seconds(1);
		Assert.True(failed);
		Assert.False(done);
		// After the failure a new load is accepted and sends exactly one request.
		r.RequestLoad("TopScore", 10);
		Assert.Equal(calls + 1, PlayFabServer.CallCount);
	}

	// ---- In-app purchase ----

	[Fact]
	public void SignedPurchaseIsRewardedOnceAndConsumed()
	{
		GameHost.Setup(1, null);
		RSA rsa = StoreKey();
		List<string> rewards = Hear<string>(Kiwi_Common.EVENT.PurchaseItemResult);
		GooglePurchaseTemplate p = Purchase(rsa, "coin_pack");
		AndroidInAppPurchaseManager.AddTestPurchase(p);
		// The owned, correctly signed purchase is rewarded, consumed and removed from the
		// inventory.
		EventManager.Broadcast(Kiwi_Common.EVENT.PurchaseItem, "coin_pack");
		Assert.Equal(new[] { "coin_pack" }, rewards);
		Assert.Equal(new[] { "coin_pack" }, AndroidInAppPurchaseManager.consumed);
		Assert.Empty(AndroidInAppPurchaseManager.Client.Inventory.Purchases);
		// The same purchase again is consumed but not rewarded a second time, and a restored
		// notice is shown.
		AndroidInAppPurchaseManager.AddTestPurchase(p);
		EventManager.Broadcast(Kiwi_Common.EVENT.PurchaseItem, "coin_pack");
		Assert.Single(rewards);
		Assert.Equal(2, AndroidInAppPurchaseManager.consumed.Count);
		Assert.Equal(new[] { "Your purchases have been restored." }, Notices());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void StoreConnectsAndOnlyVerifiedPurchasesAreRewardedOrRestored()
	{
		GameHost.Setup(1, null);
		RSA rsa = StoreKey();
		List<bool> inventory = Hear<bool>(Kiwi_Common.EVENT.InAppInventoryLoaded);
		List<string> rewards = Hear<string>(Kiwi_Common.EVENT.PurchaseItemResult);
		// Connecting loads the inventory, which is reported as true.
		EventManager.Broadcast(Kiwi_Common.EVENT.InAppConnect);
		Assert.Equal(new[] { true }, inventory);
		Assert.True(KiwiAOS_Purchase.IsConnected && KiwiAOS_Purchase.IsInventoryLoaded);
		// Unpaid: the store is asked, nothing comes back.
		EventManager.Broadcast(Kiwi_Common.EVENT.PurchaseItem, "gem_pack");
		Assert.Equal(new[] { "gem_pack" }, AndroidInAppPurchaseManager.purchaseRequests);
		// The loading overlay is not left up.
		Assert.False(LoadingUI.isActive);
		// Signed over other data: neither rewarded nor consumed.
		GooglePurchaseTemplate forged = Purchase(rsa, "gem_pack", "{\"productId\":\"other\"}");
		AndroidInAppPurchaseManager.AddTestPurchase(forged);
		EventManager.Broadcast(Kiwi_Common.EVENT.PurchaseItem, "gem_pack");
		Assert.Empty(rewards);
		Assert.Empty(AndroidInAppPurchaseManager.consumed);
		// The forged purchase stays in the inventory.
		Assert.Contains(forged, AndroidInAppPurchaseManager.Client.Inventory.Purchases);
		// Restore hands the owned purchase to the same check.
		AndroidInAppPurchaseManager.Client.Inventory.Purchases.Clear();
		AndroidInAppPurchaseManager.AddTestPurchase(Purchase(rsa, "gem_pack"));
		EventManager.Broadcast(Kiwi_Common.EVENT.RestoreItem);
		// Restoring rewards and consumes the purchase just as buying would.
		Assert.Equal(new[] { "gem_pack" }, rewards);
		Assert.Equal(new[] { "gem_pack" }, AndroidInAppPurchaseManager.consumed);
		Assert.False(LoadingUI.isActive);
	}

	// ---- Rewarded video ----

	[Fact]
	public void RewardedVideoLoadsAtStartFollowsFailureShowsOnEventAndReloadsOnClose()
	{
		GameHost.Setup(1, null);
		// Setup leaves a rewarded video loaded.
		Assert.True(KiwiAOS_Mediation.is_ready);
		AndroidAdMobController ads = AndroidAdMobController.Instance;
		// Calls the controller's private failure delegate through reflection to simulate a failed
		// load.
		Action<int> failed = (Action<int>)typeof(AndroidAdMobController).GetField("OnRewardedVideoAdFailedToLoad", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ads);
		failed(3);
		Assert.False(KiwiAOS_Mediation.is_ready);
		EventManager.Broadcast(KiwiAOS_Mediation.EVENT.LoadVideo);
		// LoadVideo loads again after the failure.
		Assert.True(KiwiAOS_Mediation.is_ready);
		EventManager.Broadcast(KiwiAOS_Mediation.EVENT.ShowVideo);
		EventManager.Broadcast(KiwiAOS_Mediation.EVENT.ShowVideo);
		// Both shows count, so the ad was ready again after the first one.
		Assert.Equal(2, AndroidAdMobController.rewardedShown);
	}

	// ---- Permissions ----

	[Fact]
	public void PermissionRequestGrantsAndReportsCompletion()
	{
		GameHost.Setup(1, null);
		KiwiAOS_Permissions k = KiwiAOS_Permissions.Instance;
		int completed = 0;
		k.ActionRequestCompleted = () => completed++;
		Assert.False(k.IsPermissionGranted(AN_Permission.GET_ACCOUNTS));
		// The request grants only the permission asked for and runs the completion action once.
		k.RequestPermission(AN_Permission.GET_ACCOUNTS);
		Assert.Equal(1, completed);
		Assert.True(k.IsPermissionGranted(AN_Permission.GET_ACCOUNTS));
		Assert.False(k.IsPermissionGranted(AN_Permission.WRITE_EXTERNAL_STORAGE));
	}

	// ---- Package check and app start ----

	[Fact]
	public void PackageCheckReportsInstalledAppsAndStartsOne()
	{
		// The third Setup argument lists the packages reported as installed.
		GameHost.Setup(1, null, "com.facebook.katana");
		List<Tuple<string, bool>> results = Hear<string, bool>(KiwiAOS_Utility.EVENT.CHECK_PACKAGE_RESULT);
		EventManager.Broadcast(KiwiAOS_Utility.EVENT.CHECK_PACKAGE, "com.facebook.katana");
		EventManager.Broadcast(KiwiAOS_Utility.EVENT.CHECK_PACKAGE, "com.none");
		// Each check answers with the package name and whether it is installed.
		Assert.Equal(new[] { Tuple.Create("com.facebook.katana", true), Tuple.Create("com.none", false) }, results);
		// Starting a package is recorded in startedApplications.
		EventManager.Broadcast(KiwiAOS_Utility.EVENT.START_APPLICATION, "com.facebook.katana");
		Assert.Equal(new[] { "com.facebook.katana" }, AndroidNativeUtility.startedApplications);
	}
}
