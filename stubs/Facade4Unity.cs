/*
 * Stand-in for the SDK's Android side (Java class com.h.a.z.u.Facade4Unity): no device, ad network,
 * store, Google services or game server. Settings come from the app's conf.json; sign-in, boards,
 * achievements, cloud saves and ranks are kept in memory; billing always answers unpaid. Answers
 * reach FacadeListener through UnityPlayer.UnitySendMessage. Calls with nothing to answer only
 * leave the bridge's "java:" line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using com.unity3d.player;
using UnityEngine;

namespace com.h.a.z.u {
	public static class Facade4Unity {
		static bool signedIn;
		static long bestScore;
		static readonly Dictionary<string, long> boards = new Dictionary<string, long>();
		static readonly Dictionary<string, Dictionary<string, object>> achievements = new Dictionary<string, Dictionary<string, object>>();
		static readonly Dictionary<int, string> cloud = new Dictionary<int, string>();
		static readonly Dictionary<Tuple<string, int>, Dictionary<string, int>> ranks = new Dictionary<Tuple<string, int>, Dictionary<string, int>>();

		static void Send(string method, string data) {
			UnityPlayer.UnitySendMessage("FacadeListener", method, data);
		}

		public static void OnCreate(object activity) {
			Send("SdkInitSuccess", "");
		}

		public static string GetConfData() {
			return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "conf.json"));
		}

		public static string GetProperty(string key) {
			JsonNode value = JsonNode.Parse(GetConfData())[key];
			return value == null ? null : value.ToString();
		}

		public static bool IsHasMoreGame() {
			return GetProperty("more") == "1";
		}

		public static string GetMoreUrl() {
			return GetProperty("moreurl").Replace("%s", GetLangCode());
		}

		public static string PaymentJson() {
			return GetProperty("billing");
		}

		public static string GetLangCode() {
			CultureInfo culture = CultureInfo.CurrentCulture;
			return culture.Name == "" ? "en" : culture.TwoLetterISOLanguageName;
		}

		public static string GetCountryCode() {
			string culture = CultureInfo.CurrentCulture.Name;
			return culture.Contains("-") ? new RegionInfo(culture).TwoLetterISORegionName : "US";
		}

		public static string GetUniqueIdentifier() {
			return SystemInfo.deviceUniqueIdentifier;
		}

		public static void Toast(string msg, bool isLong) {
			Console.WriteLine("toast: " + msg);
		}

		public static bool OnQuit() {
			Application.Quit();
			return true;
		}

		// Billing: the store is not here, so nothing is ever paid.
		public static bool IsBillingSupported() {
			return true;
		}

		public static bool IsBillingPurchased(int billingId) {
			return false;
		}

		public static void DoBilling(int billingId) {
			Send("PaymentOnFailure", billingId + ":no store, not paid");
		}

		// Google sign-in: a local player, where the settings say the app has Google services.
		public static void SignIn() {
			signedIn = GetProperty("has_gs") == "1";
			Send("GoogleAuthResult", signedIn ? "success" : "error:no Google services");
		}

		public static void SignOut() {
			signedIn = false;
			Send("GoogleAuthResult", "signedout");
		}

		public static bool HasAuthorised() {
			return signedIn;
		}

		public static string GetNickName() {
			return signedIn ? Environment.UserName : null;
		}

		// Boards keep the best score each.
		public static void SubmitScore(string leaderboardId, long score) {
			long best;
			if(!boards.TryGetValue(leaderboardId, out best) || score > best) {
				boards[leaderboardId] = score;
			}
		}

		public static void ShowLeaderBoards(string leaderBoardId) {
			Console.WriteLine("board " + leaderBoardId + ": " + (boards.ContainsKey(leaderBoardId) ? boards[leaderBoardId] : 0));
		}

		public static void ShowAllLeaderBoards() {
			foreach(string id in boards.Keys) {
				ShowLeaderBoards(id);
			}
		}

		// Achievements, named by TaltetixAchievement's fields; state 0 unlocked, 1 revealed, 2 hidden;
		// type 0 standard, 1 incremental.
		static Dictionary<string, object> Achievement(string id) {
			Dictionary<string, object> a;
			if(!achievements.TryGetValue(id, out a)) {
				achievements[id] = a = new Dictionary<string, object> {
					{ "id", id }, { "desc", "" }, { "name", id }, { "type", 0 }, { "state", 2 },
					{ "curSteps", 0 }, { "totalSteps", 0 }, { "revealedIcon", "" }, { "unlockIcon", "" }
				};
			}
			return a;
		}

		public static void UnlockAchievement(string achievementId) {
			Achievement(achievementId)["state"] = 0;
		}

		public static void RevealAchievement(string achievementId) {
			Dictionary<string, object> a = Achievement(achievementId);
			if((int) a["state"] == 2) {
				a["state"] = 1;
			}
		}

		public static void IncrementAchievement(string achievementId, int numSteps) {
			Dictionary<string, object> a = Achievement(achievementId);
			a["type"] = 1;
			a["curSteps"] = (int) a["curSteps"] + numSteps;
		}

		public static void LoadAchievements() {
			Send("OnLoadAchievementsComplete", JsonSerializer.Serialize(achievements.Values));
		}

		public static void SaveToCloud(int keyNum, string bytes) {
			cloud[keyNum] = bytes;
		}

		public static void LoadFromCloud(int keyNum) {
			string data;
			if(cloud.TryGetValue(keyNum, out data)) {
				Send("OnGoogleCloudLoadResultSuccess", data);
			} else {
				Send("OnGoogleCloudLoadResultFail", "nothing saved under key " + keyNum);
			}
		}

		// Own ranks: name -> value per tag, and per level for level ranks (level -1 for none).
		static Dictionary<string, int> Table(string tag, int level) {
			Dictionary<string, int> table;
			Tuple<string, int> key = Tuple.Create(tag, level);
			if(!ranks.TryGetValue(key, out table)) {
				ranks[key] = table = new Dictionary<string, int>();
			}
			return table;
		}

		/// <summary>
		/// "ranks as JSON|tag", highest first; keep picks by position (from 0) and name.
		/// </summary>
		static string Ranks(string tag, int level, Func<int, string, bool> keep) {
			var rows = Table(tag, level).OrderByDescending(p => p.Value).Select((p, i) => new { rank = i + 1, name = p.Key, value = p.Value });
			return JsonSerializer.Serialize(rows.Where(r => keep(r.rank - 1, r.name))) + "|" + tag;
		}

		public static void SetRank(string tag, string name, int value) {
			Table(tag, -1)[name] = value;
		}

		public static void SetLevelRank(string tag, string name, int value, int level) {
			Table(tag, level)[name] = value;
		}

		/// <summary>
		/// Positions from start to end, end excluded, counted from 0.
		/// </summary>
		public static void GetRank(string tag, int start, int end, bool weekly) {
			Send("OnGetRank", Ranks(tag, -1, (i, name) => i >= start && i < end));
		}

		public static void GetLevelRank(string tag, int start, int end, int level, bool weekly) {
			Send("OnGetLevelRank", Ranks(tag, level, (i, name) => i >= start && i < end));
		}

		public static void GetMyselfRank(string tag, string name, bool weekly) {
			Send("OnGetMyselfRank", Ranks(tag, -1, (i, n) => n == name));
		}

		/// <summary>
		/// Milliseconds until the week ends, Monday 00:00 local time.
		/// </summary>
		public static long GetWeeklyRankLeftTime(string tag) {
			DateTime now = DateTime.Now;
			DateTime end = now.Date.AddDays(7 - ((int) now.DayOfWeek + 6) % 7);
			return (long) (end - now).TotalMilliseconds;
		}

		public static string GetRankTags() {
			return string.Join(",", ranks.Where(p => p.Value.Count > 0).Select(p => p.Key.Item1).Distinct());
		}

		public static string GetRankTagTitle(string tag) {
			JsonNode title = JsonNode.Parse(GetConfData())["rank_titles"][tag];
			return title == null ? tag : title.ToString();
		}

		public static void MYW_SubmitScore(int score, string dynamic) {
			bestScore = Math.Max(bestScore, score);
		}

		public static string MYW_GetHistoryBestScore() {
			return bestScore.ToString();
		}

		public static string MYW_GetColorString(string str, string color) {
			return "<font color=\"" + color + "\">" + str + "</font>";
		}

		public static bool IsMusicOn() { return true; }
		public static bool HasFreeCoin() { return false; }
		public static string GetXData() { return null; }
		public static string GetXData(string appid) { return null; }
		public static void CloseBanner() { }
		public static void HideAd(int mode) { }
		public static void ShowAd(int mode, int pos) { }
		public static void ShowMoreGame(bool useWebview) { }
		public static void ShowInWebView(string url) { }
		public static void ShowFreeCoin() { }
		public static void OnResume() { }
		public static void OnPause() { }
		public static void OnStart() { }
		public static void OnStop() { }
		public static void OnDestroy() { }
		public static void ShowRanklist() { }
		public static void ShowAlertDialog(string title, string msg, string centerBtn, string leftBtn, string rightBtn, bool cancelable) { }
		public static void ShowAchievements() { }
		public static void Share(string title, string text, bool capture) { }
		public static void Share(bool capture) { }
		public static void MYW_SubmitDynamic(string dynamic) { }
		public static void MYW_SubmitAchievement(int achievementId, string achievementName, string dynamic) { }
		public static void MYW_ShowFloatView(bool isShowRank) { }
		public static void MYW_ShowRank() { }
		public static void MYW_ShowTheyAlsePlay() { }
		public static void MYW_ShowSns() { }
		public static void TrackView(string appScreen) { }
		public static void TrackEvent(string action, string label, long value) { }
		public static void TrackEvent(string category, string action, string label, long value) { }
		public static void TrackException(string description, string fatal) { }
		public static void TrackSocial(string network, string action, string target) { }
		public static void TrackTiming(string category, long intervalInMilliseconds, string name, string label) { }
		public static void TrackTransaction(string transactionId, long orderTotal, long tax, long cost) { }
		public static void TrackTransactionItem(string transactionId, long orderTotal, long tax, long cost, string productSKU,
			string productName, long price, long num, string category) { }
		public static void SendTJEvent(string eventName) { }
		public static void Boost() { }
	}
}
