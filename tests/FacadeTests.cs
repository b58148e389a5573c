/*
 * Drives the shared TaltetixFacade through each of its areas and checks traffic in two directions.
 * Calls going out are read from the console as "java:" lines and collected by Host.Java. Messages
 * coming back go through Host.Send to the FacadeListener object, which turns them into static
 * events. Each test subscribes a lambda that appends to a local string, sends its messages, then
 * unsubscribes, because the events are static and would otherwise fire in later tests. Culture and
 * conf.json changes are undone in finally blocks for the same reason.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FacadeTests {
	/// <summary>
	/// Every test gets the same object, which is why the tests undo their subscriptions and restore
	/// anything they change.
	/// </summary>
	static TaltetixFacade F { get { return TaltetixFacade.Instance; } }

	/// <summary>
	/// xUnit builds a new FacadeTests for every test method, so Init runs again before each test.
	/// </summary>
	public FacadeTests() {
		F.Init();
	}

	[Fact]
	public void InitKeepsOneSdkObjectAndFillsTheConfig() {
		// Two TaltetixInit components go on two new objects, yet the assertion below demands
		// exactly one object named TaltetixSdk, so a second component must not create a second SDK
		// object.
		new GameObject("sdk").AddComponent<TaltetixInit>();
		new GameObject("sdk").AddComponent<TaltetixInit>();
		Assert.Single(Engine.objects, g => g.name == "TaltetixSdk");
		Assert.Equal(1001, TaltetixConf.appId);
		Assert.Equal("https://rank.example.com/", TaltetixConf.rank_url);
		// Sending MoreGame with null data to the SDK object must produce ShowMoreGame(False), so a
		// null argument reads as false.
		Assert.Equal("ShowMoreGame(False)", Host.Java(() => com.unity3d.player.UnityPlayer.UnitySendMessage("TaltetixSdk", "MoreGame", null)));
	}

	[Fact]
	public void LifecycleReachesTheAndroidSide() {
		// A listener placed in a scene before anything asked for the instance.
		typeof(FacadeListener).GetField("taltetixFacade", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// Destroying the listener and adding a fresh one by hand must report OnStart, and one
		// pause must report OnPause, with nothing else in between.
		Assert.Equal("OnStart();OnPause()", Host.Java(() => {
			UnityEngine.Object.Destroy(FacadeListener.Instance.gameObject);
			new GameObject("FacadeListener").AddComponent<FacadeListener>();
			Engine.Broadcast("OnApplicationPause", true);
		}));
		// Reading Instance after the destroy makes a new listener. The pause, resume, focus
		// changes and Quit that follow must yield exactly these five calls in this order.
		Assert.Equal("OnStart();OnPause();OnResume();OnStop();OnDestroy()", Host.Java(() => {
			UnityEngine.Object.Destroy(FacadeListener.Instance.gameObject);
			FacadeListener.Instance.enabled = true;
			Engine.Broadcast("OnApplicationPause", true);
			Engine.Broadcast("OnApplicationPause", false);
			Engine.Broadcast("OnApplicationFocus", false);
			Engine.Broadcast("OnApplicationFocus", true);
			Application.Quit();
		}));
	}

	[Fact]
	public void AdsGoOutAsIntsAndTheirCallbacksComeBack() {
		// Enums go out as their int values: BANNER and BOTTOM become 2 and 6, and PREFER_LOCAL
		// becomes 1.
		Assert.Equal("ShowAd(2, 6);HideAd(1);CloseBanner()", Host.Java(() => {
			F.ShowAd(AD_MODE.BANNER, AD_POS.BOTTOM);
			F.HideAd(AD_MODE.PREFER_LOCAL);
			F.CloseBanner();
		}));
		string seen = "";
		// Appending the id and the text lets one string show both the order of the events and how
		// each message was split.
		Action<int, string> ad = (id, s) => seen += id + s + ";";
		FacadeListener.OnAdOnShowEvent += ad;
		FacadeListener.OnAdOnHideEvent += ad;
		FacadeListener.OnAdOnFailedEvent += ad;
		FacadeListener.OnAdOnClickEvent += ad;
		// Each message is "id:text". The listener must split it at the colon and pass the int and
		// the rest to the matching event, so "1:show" becomes 1 and "show".
		Host.Send("AdOnShow", "1:show");
		Host.Send("AdOnHide", "2:hide");
		Host.Send("AdOnFailed", "3:failed");
		Host.Send("AdOnClick", "4:click");
		FacadeListener.OnAdOnShowEvent -= ad;
		FacadeListener.OnAdOnHideEvent -= ad;
		FacadeListener.OnAdOnFailedEvent -= ad;
		FacadeListener.OnAdOnClickEvent -= ad;
		Assert.Equal("1show;2hide;3failed;4click;", seen);
	}

	[Fact]
	public void DeviceAndAppInfoComeFromTheAndroidSide() {
		CultureInfo culture = CultureInfo.CurrentCulture;
		// fr-CA is set so both codes come from the culture. The finally puts the old culture back
		// for later tests.
		CultureInfo.CurrentCulture = new CultureInfo("fr-CA");
		try {
			Assert.Equal("fr", F.GetLangCode());
			Assert.Equal("CA", F.GetCountryCode());
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal(Environment.MachineName, F.GetUniqueIdentifier());
		Assert.Equal("1001", F.GetProperty("appid"));
		// An unknown key gives null rather than throwing.
		Assert.Null(F.GetProperty("missing"));
		Assert.True(F.IsMusicOn());
		Assert.Contains("\"appid\"", F.GetConfData());
		// The ?? runs the second overload only when the first returns null. The expected text
		// lists both calls, and the assertion requires that the second also returns null.
		Assert.Equal("GetXData();GetXData(7)", Host.Java(() => Assert.Null(F.GetXData() ?? F.GetXData("7"))));
	}

	[Fact]
	public void BillingAnswersUnpaidThroughItsCallbacks() {
		Assert.True(F.IsBillingSupported());
		// Item ids are keys of type string in PaymentInfo, so "0" rather than 0.
		Assert.False(F.IsBillingPurchased(0));
		Assert.Equal("1000 coins", ((Hashtable) F.PaymentInfo()["0"])["name"]);
		// Billing an item must not print any exception text.
		Assert.DoesNotContain("Exception", Host.Output(() => F.DoBilling(1)));
		string seen = "";
		Action<int, string> pay = (id, s) => seen += id + s + ";";
		FacadeListener.OnPaymentFailureEvent += pay;
		FacadeListener.OnPaymentSuccessEvent += pay;
		FacadeListener.OnPaymentTimesOutEvent += pay;
		FacadeListener.OnPaymentCancelEvent += pay;
		// With no store, DoBilling(0) answers through the failure event with id 0 and the reason
		// "no store, not paid". This is the first entry of the expected string. The three Sends
		// then check the other payment events.
		F.DoBilling(0);
		Host.Send("PaymentOnSuccess", "1:ok");
		Host.Send("PaymentOnTimesOut", "2:late");
		Host.Send("PaymentOnCancel", "3:no");
		FacadeListener.OnPaymentFailureEvent -= pay;
		FacadeListener.OnPaymentSuccessEvent -= pay;
		FacadeListener.OnPaymentTimesOutEvent -= pay;
		FacadeListener.OnPaymentCancelEvent -= pay;
		Assert.Equal("0no store, not paid;1ok;2late;3no;", seen);
	}

	[Fact]
	public void SignInAndOutAnswerThroughTheirCallbacks() {
		string seen = "";
		// The success callback runs before SignIn returns, so HasAuthorised is already true on the
		// next line.
		F.SignIn(() => seen += "in;", e => seen += e + ";");
		Assert.True(F.HasAuthorised());
		Assert.Equal(Environment.UserName, F.GetNickName());
		F.SignOut(() => seen += "out;", e => seen += e + ";");
		Assert.False(F.HasAuthorised());
		// After sign-out the nick name is null again.
		Assert.Null(F.GetNickName());
		Assert.Equal("in;out;", seen);
	}

	[Fact]
	public void SignInFailsWithoutGoogleServices() {
		// conf.json next to the test binaries is edited to turn has_gs off. The finally writes the
		// old text back so other tests still see Google services on.
		string path = Path.Combine(AppContext.BaseDirectory, "conf.json");
		string conf = File.ReadAllText(path);
		string seen = "";
		File.WriteAllText(path, conf.Replace("\"has_gs\": 1", "\"has_gs\": 0"));
		try {
			F.SignIn(() => seen += "in;", e => seen += e + ";");
			// The overload without callbacks must fail quietly too, printing no exception.
			Assert.DoesNotContain("Exception", Host.Output(() => F.SignIn()));
		} finally {
			File.WriteAllText(path, conf);
		}
		Assert.Equal("error:no Google services;", seen);
		Assert.False(F.HasAuthorised());
	}

	[Fact]
	public void BoardsAndAchievementsAreKept() {
		string printed = Host.Output(() => {
			// The second, lower score must not replace 30, as the check for "board best: 30"
			// shows.
			F.SubmitScore("best", 30);
			F.SubmitScore("best", 20);
			F.ShowLeaderBoards("best");
			F.ShowAllLeaderBoards();
			F.ShowAchievements();
		});
		Assert.Contains("board best: 30", printed);
		Assert.Contains("java: Facade4Unity.ShowAchievements()", printed);
		// After these calls, the loaded JSON must give a state 0 even though it was also revealed,
		// b state 1, and c type 1 with its steps summed, 2 + 3 = 5, and state 2.
		F.UnlockAchievement("a");
		F.RevealAchievement("a");
		F.RevealAchievement("b");
		F.IncrementAchievement("c", 2);
		F.IncrementAchievement("c", 3);
		string json = null;
		F.LoadAchievements(j => json = j);
		// JSON numbers come back as doubles, hence 0.0 and 1.0. Achievements are indexed by their
		// "id" field.
		Dictionary<object, Hashtable> byId = json.arrayListFromJson().Cast<Hashtable>().ToDictionary(a => a["id"]);
		Assert.Equal(0.0, byId["a"]["state"]);
		Assert.Equal(1.0, byId["b"]["state"]);
		Assert.Equal(new object[] { 1.0, 5.0, 2.0 }, new[] { byId["c"]["type"], byId["c"]["curSteps"], byId["c"]["state"] });
	}

	[Fact]
	public void CloudLoadGivesWhatWasSavedOrAReason() {
		string seen = "";
		// Key 1 returns "saved" to the success callback. Key 2 was never saved, so the failure
		// callback gets a reason. A null callback must not throw.
		F.SaveToCloud(1, "saved");
		F.LoadFromCloud(1, d => seen += "ok " + d + ";", d => seen += "fail;");
		F.LoadFromCloud(2, d => seen += "ok;", d => seen += d + ";");
		F.LoadFromCloud(1, null);
		Assert.Equal("ok saved;nothing saved under key 2;", seen);
	}

	[Fact]
	public void RanksComeBackHighestFirstWithTheirTag() {
		List<string> seen = new List<string>();
		Action<string, string> rank = (r, tag) => seen.Add(tag + " " + r);
		FacadeListener.OnGetRankEvent += rank;
		FacadeListener.OnGetLevelRankEvent += rank;
		FacadeListener.OnGetMyselfRankEvent += rank;
		// Sorted highest first, the order is Ann 300 at rank 1, Bob 120 at rank 2 and Cy 50 at
		// rank 3. GetRank from position 1 therefore returns Bob and Cy, and Cy's own rank is 3.
		F.SetRank("weekly", "Bob", 120);
		F.SetRank("weekly", "Ann", 300);
		F.SetRank("weekly", "Cy", 50);
		F.SetLevelRank("level", "Bob", 7, 2);
		F.GetRank("weekly", 1, 3, true);
		F.GetLevelRank("level", 0, 10, 2, false);
		F.GetMyselfRank("weekly", "Cy", true);
		// Neither of these two messages may raise an event, because the handler must have run
		// exactly three times.
		Host.Send("OnGetRank", "[]");
		Host.Send("OnGetRank", "|weekly");
		FacadeListener.OnGetRankEvent -= rank;
		FacadeListener.OnGetLevelRankEvent -= rank;
		FacadeListener.OnGetMyselfRankEvent -= rank;
		Assert.Equal(new[] {
			"weekly [{\"rank\":2,\"name\":\"Bob\",\"value\":120},{\"rank\":3,\"name\":\"Cy\",\"value\":50}]",
			"level [{\"rank\":1,\"name\":\"Bob\",\"value\":7}]",
			"weekly [{\"rank\":3,\"name\":\"Cy\",\"value\":50}]" }, seen);
		Assert.Equal("weekly,level", F.GetRankTags());
		Assert.Equal("Best of the week", F.GetRankTagTitle("weekly"));
		// The time left must be positive and at most one week in milliseconds, 7 × 24 × 3600 ×
		// 1000 = 604,800,000.
		Assert.InRange(F.GetWeeklyRankLeftTime("weekly"), 1, 7 * 24 * 3600 * 1000L);
		Assert.Equal("ShowRanklist()", Host.Java(() => F.ShowRanklist()));
	}

	[Fact]
	public void MoreGamesWebViewAndFreeCoin() {
		Assert.True(F.IsHasMoreGame());
		Assert.Equal("https://more.example.com/games?lang=" + F.GetLangCode(), F.GetMoreUrl());
		Assert.False(F.HasFreeCoin());
		// Through the facade, ShowMoreGame passes True. The SDK object's MoreGame message with
		// null passed False.
		Assert.Equal("ShowMoreGame(True);ShowInWebView(https://example.com/);ShowFreeCoin()", Host.Java(() => {
			F.ShowMoreGame();
			F.ShowInWebView("https://example.com/");
			F.ShowFreeCoin();
		}));
		List<int> gold = new List<int>();
		Action<int> earned = gold.Add;
		FacadeListener.GetFreeGoldSuccessEvent += earned;
		Host.Send("GetFreeGoldSuccess", "120");
		// "lots" does not parse, so the event still fires, with 0.
		Host.Send("GetFreeGoldSuccess", "lots");
		FacadeListener.GetFreeGoldSuccessEvent -= earned;
		Assert.Equal(new[] { 120, 0 }, gold);
	}

	[Fact]
	public void DialogButtonsAndToasts() {
		List<string> clicked = new List<string>();
		Action<string> click = clicked.Add;
		// The three-argument dialog sends empty strings for the two missing buttons and True last.
		// Toast with false goes to the Android side, while the one-argument Toast prints a
		// "toast:" line.
		Assert.Equal("ShowAlertDialog(Quit?, Sure?, OK, , , True);Toast(hi, False)", Host.Java(() => {
			F.ShowAlertDialog("Quit?", "Sure?", "OK");
			F.Toast("hi", false);
		}));
		Assert.Contains("toast: hi", Host.Output(() => F.Toast("hi")));
		FacadeListener.OnAlertDlgBtnClickEvent += click;
		Host.Send("OnAlertDlgBtnClick", "OK");
		// A null click arrives as an empty string.
		Host.Send("OnAlertDlgBtnClick", null);
		FacadeListener.OnAlertDlgBtnClickEvent -= click;
		Assert.Equal(new[] { "OK", "" }, clicked);
	}

	[Fact]
	public void ShareReachesTheAndroidSide() {
		Assert.Equal("Share(Title, Text, True);Share(False)", Host.Java(() => {
			F.Share("Title", "Text", true);
			F.Share(false);
		}));
	}

	[Fact]
	public void SocialCallsKeepTheBestScore() {
		// Each of the eight calls reaches the Android side once, so the joined text splits into 8
		// parts.
		Assert.Equal(8, Host.Java(() => {
			F.MYW_SubmitScore(10, "d");
			F.MYW_SubmitScore(5, "d");
			F.MYW_SubmitDynamic("d");
			F.MYW_SubmitAchievement(1, "a", "d");
			F.MYW_ShowFloatView(true);
			F.MYW_ShowRank();
			F.MYW_ShowTheyAlsePlay();
			F.MYW_ShowSns();
		}).Split(';').Length);
		// Of 10 and 5, the best score 10 is kept and returned as a string.
		Assert.Equal("10", F.MYW_GetHistoryBestScore());
		Assert.Equal("<font color=\"#ff0000\">hi</font>", F.MYW_GetColorString("hi", "#ff0000"));
	}

	[Fact]
	public void AnalyticsReachTheAndroidSide() {
		Assert.Equal("TrackView(s);TrackEvent(a, l, 1);TrackEvent(c, a, l, 2);TrackException(d, f);TrackSocial(n, a, t);"
			+ "TrackTiming(c, 3, n, l);TrackTransaction(t, 1, 2, 3);TrackTransactionItem(t, 1, 2, 3, s, n, 4, 5, c);SendTJEvent(e)",
			Host.Java(() => {
				F.TrackView("s");
				F.TrackEvent("a", "l", 1);
				F.TrackEvent("c", "a", "l", 2);
				F.TrackException("d", "f");
				F.TrackSocial("n", "a", "t");
				F.TrackTiming("c", 3, "n", "l");
				F.TrackTransaction("t", 1, 2, 3);
				F.TrackTransactionItem("t", 1, 2, 3, "s", "n", 4, 5, "c");
				F.SendTJEvent("e");
			}));
	}

	[Fact]
	public void BoostAndQuit() {
		// OnQuit is followed by OnStop and OnDestroy, and the engine is left quitting.
		Assert.Equal("Boost();OnQuit();OnStop();OnDestroy()", Host.Java(() => {
			F.Boost();
			F.OnQuit();
		}));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GamepadHelperSetsAndReadsTheDevice() {
		NibiruHelper pad = NibiruHelper.Instance;
		// The 22 calls in this block each reach the Android side once. Only the count is checked.
		Assert.Equal(22, Host.Java(() => {
			pad.RegisterContinuesKey(NibiruHelper.KEYCODE_A);
			pad.SetContinuesKeyIntervalTime(100);
			pad.SetCombKeyIntervalTime(200);
			pad.SetAutoKeyUpKeys(new[] { NibiruHelper.KEYCODE_B });
			pad.RegisterCombKey("two", NibiruHelper.KEYCODE_L1, NibiruHelper.KEYCODE_R1);
			pad.RegisterCombKey("three", NibiruHelper.KEYCODE_X, NibiruHelper.KEYCODE_Y, NibiruHelper.KEYCODE_A);
			pad.SetSupportStickHatMode(true);
			pad.SetAutoCursorDelayTime(3000);
			pad.SetCursorSize(16, 16);
			pad.SetAutoCursorMode(true);
			pad.SetHideCursorKey(NibiruHelper.KEYCODE_SELECT);
			pad.SetEnableCursorDisplayAtPrePos(true);
			pad.SetSensitivity(5, 10);
			pad.SetMouseStick(NibiruHelper.MOUSE_STICK_MODE_LEFT);
			pad.SetHostController(true);
			pad.SetStickSimService(true);
			pad.SetContinuesKeyService(true);
			pad.SetAutoKeyUpMode(true);
			pad.SetCursorOriginPosition(10, 20);
			pad.SetCursorPosOffset(1, 2);
			pad.ShowCursor(true);
			pad.ResetCursorOriginPosition();
		}).Split(';').Length);
		Assert.True(pad.IsCursorShow());
		// ResetCursorOriginPosition ran last in the block, so the mouse is at 0, 0 despite the
		// origin and offset set before it.
		Assert.Equal(new[] { 0, 0 }, new[] { pad.GetMouseX(), pad.GetMouseY() });
		pad.SetCursorOriginPosition(10, 20);
		pad.SetCursorPosOffset(1, 2);
		// Origin plus offset: 10 + 1 = 11 and 20 + 2 = 22.
		Assert.Equal(new[] { 11, 22 }, new[] { pad.GetMouseX(), pad.GetMouseY() });
		com.h.a.z.u.nibiru.NibiruHelper4Unity.MoveStick(false, 1, 0.5f, -1);
		// The assertion places 0.5 and -1 on pad 1's Z and RZ axes, and X stays 0.
		Assert.Equal(new[] { 0.5f, -1, 0 }, new[] { pad.GetStickAxis(1, NibiruHelper.AXIS_Z), pad.GetStickAxis(1, NibiruHelper.AXIS_RZ), pad.GetStickAxis(1, NibiruHelper.AXIS_X) });
		// Nothing set the accelerometer or gyro, so both read 0.
		Assert.Equal(0, pad.GetAccAxis(0, NibiruHelper.AXIS_X) + pad.GetGyroAxis(0, NibiruHelper.AXIS_X));
	}
}
