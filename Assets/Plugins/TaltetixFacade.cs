/*
 * Wraps a native Android Java class behind a lazily created singleton and turns each C# call into
 * a static Java call. Init loads the class, hands it the current Unity activity and wires
 * configuration loading to the SDK-init event. Until that succeeds _class is null, and the other
 * methods do nothing or return a fallback such as false, 0, null, an empty string or a fixed
 * value. Results that arrive later come back through FacadeListener events. The sign-in, sign-out
 * and cloud-load methods attach one-shot handlers there before starting the Java call.
 */
using System;
using UnityEngine;

/// <summary>
/// Facade for unity.
/// </summary>
public sealed class TaltetixFacade {
	/// <summary>
	/// Null until Init succeeds. Each bridge call checks it first, so when the class could not be
	/// loaded, calls fall through to their fallbacks.
	/// </summary>
	private AndroidJavaClass _class; 

	private TaltetixFacade() {

	}
	
	private static TaltetixFacade _instance = null;
	
	/// <summary>
	/// Created on first access. The private constructor leaves this getter as the only way to
	/// obtain an instance.
	/// </summary>
	public static TaltetixFacade Instance {
		get {
			if(_instance == null) {
				_instance = new TaltetixFacade();
			}
			
			return _instance;
		}
	}

	public void Init() {
		// Once the class is loaded, repeated calls return here without doing anything.
		if(_class != null) {
			return;
		}
		
		try {
			// When the SDK reports a successful init, the configuration string is fetched back
			// from Java and handed to TaltetixConf, which keeps only its first decoded table.
			FacadeListener.OnSdkInitSuccessEvent += data => 
			{
				TaltetixConf.Init(GetConfData());
			};
			
			// Touching Instance creates the listener GameObject if needed, so callbacks have a
			// receiver before OnCreate reaches the Java side.
			FacadeListener.Instance.enabled = true;
			_class = new AndroidJavaClass("com.h.a.z.u.Facade4Unity");
			if(_class != null){
				AndroidJNIHelper.debug = true;
				// OnCreate receives the running activity, read from UnityPlayer.currentActivity.
				// The using blocks release both JNI references afterwards.
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
				{   
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) 
					{
						_class.CallStatic("OnCreate", jo);
					}
				}
			}
		} catch(Exception e){
			// Any failure, for example when not running on Android, resets _class. The facade then
			// stays in fallback mode, and Init may be called again.
			Debug.LogWarning(e.StackTrace);
			_class = null;
		}
	}

	public string GetProperty(string key) {
		if(_class != null){
			return _class.CallStatic<string>("GetProperty" , key);
        }
        return null;
	}

	public void CloseBanner(){
		if(_class != null){
			_class.CallStatic("CloseBanner");
		}
	}

	public void HideAd(AD_MODE mode) {
		if(_class != null){
			_class.CallStatic("HideAd", (int)mode);
		}
	}

	public void ShowAd(AD_MODE mode, AD_POS pos) {
		if(_class != null){
			_class.CallStatic("ShowAd", (int)mode, (int)pos);
		}
	}

	public bool IsMusicOn() {
        if(_class != null){
			return _class.CallStatic<bool>("IsMusicOn");
        }
        return false;
	}

	public void ShowMoreGame(bool useWebview = true) {
		if(_class != null){
			_class.CallStatic("ShowMoreGame", useWebview);
		}
	}

	/// <summary>
	/// Shows the in web view.
	/// </summary>
	/// <param name="url">URL.</param>
	public void ShowInWebView(string url) {
		if(_class != null){
			_class.CallStatic("ShowInWebView", url);
		}
	}

	public bool IsHasMoreGame() {
        if(_class != null){
			return _class.CallStatic<bool>("IsHasMoreGame");
        }
        return false;
	}

	public string GetMoreUrl() {
        if(_class != null){
			return _class.CallStatic<string>("GetMoreUrl");
        }
        return "http://more-games.example/mobile/more";
	}

	public string GetLangCode() {
        if(_class != null){
			return _class.CallStatic<string>("GetLangCode");
        }
        return "en";
	}

	public string GetCountryCode() {
        if(_class == null){
          // Without the Java class the country code defaults to CN.
          return "CN";
        }
        if(_class != null){
			return _class.CallStatic<string>("GetCountryCode");
        }
        return "US";
	}

	public string GetUniqueIdentifier() {
        if(_class == null){
          // Without the Java class the identifier is MCryptUtil.Md5 applied to Unity's device
          // identifier.
          return MCryptUtil.Md5(SystemInfo.deviceUniqueIdentifier);
        }
        if(_class != null){
			return _class.CallStatic<string>("GetUniqueIdentifier");
        }
        return MCryptUtil.Md5(SystemInfo.deviceUniqueIdentifier);
	}

	/** free coin */
	public bool HasFreeCoin() {
        if(_class != null){
			return _class.CallStatic<bool>("HasFreeCoin");
        }
        return false;
	}
	
	/** free coin */
	public void ShowFreeCoin() {
		if(_class != null){
			_class.CallStatic("ShowFreeCoin");
		}
	}

	public void OnResume() {
		if(_class != null){
			_class.CallStatic("OnResume");
		}
	}

	public void OnPause() {
		if(_class != null){
			_class.CallStatic("OnPause");
		}
	}

	public void OnStart() {
		if(_class != null){
			_class.CallStatic("OnStart");
		}
	}

	public void OnStop() {
		if(_class != null){
			_class.CallStatic("OnStop");
		}
	}

	public void OnDestroy() {
		if(_class != null){
			_class.CallStatic("OnDestroy");
		}
	}

	public void OnQuit() {
		if(_class != null){
			// The bool type argument selects the Java method signature. The returned value is then
			// dropped.
			_class.CallStatic<bool>("OnQuit");
		}
	}

	public void SetRank(string tag, string name, int value) {
		if(_class != null){
			_class.CallStatic("SetRank", tag, name, value);
		}
	}

public void SetLevelRank(string tag, string name, int value, int level) {
		if(_class != null){
			_class.CallStatic("SetLevelRank", tag, name, value, level);
		}
	}

	public void GetRank(string tag, int start, int end, bool weekly) {
		if(_class != null){
			_class.CallStatic("GetRank", tag, start, end, weekly);
		}
	}

public void GetLevelRank(string tag, int start, int end, int level, bool weekly) {
	if(_class != null){
		_class.CallStatic("GetLevelRank", tag, start, end, level, weekly);
	}
}

	public void GetMyselfRank(string tag, string name, bool weekly) {
		if(_class != null){
			_class.CallStatic("GetMyselfRank", tag, name, weekly);
		}
	}

	public long GetWeeklyRankLeftTime(string tag) {
		if(_class != null){
			return _class.CallStatic<long>("GetWeeklyRankLeftTime", tag);
		}
		return 0;
	}

	public string GetRankTags() {
		if(_class != null){
			return _class.CallStatic<string>("GetRankTags");
		}
		return string.Empty;
	}

	public string GetRankTagTitle(string tag) {
		if(_class != null){
			return _class.CallStatic<string>("GetRankTagTitle", tag);
		}
		return string.Empty;
	}

	public void ShowRanklist() {
		if(_class != null){
			_class.CallStatic("ShowRanklist");
		}
	}

	public bool IsBillingPurchased(int billingId) {
		if(_class != null){
			return _class.CallStatic<bool>("IsBillingPurchased", billingId);
		}
		return false;
	}
	
	public bool IsBillingSupported() {
		if(_class != null){
			return _class.CallStatic<bool>("IsBillingSupported");
		}
		return false;
	}
	
	public void DoBilling(int billingId) {
		if(_class != null){
			_class.CallStatic("DoBilling", billingId);
		}
	}

	public string PaymentJson() {
		if(_class != null){
			return _class.CallStatic<string>("PaymentJson");
		}
		
		return null;
	}
	
	public System.Collections.Hashtable PaymentInfo() {
		// Returns null when PaymentJson gives nothing or the JSON does not decode to an object.
		string payments = PaymentJson();
		if(payments != null) {
			return MiniJSON.jsonDecode(payments) as System.Collections.Hashtable;
		}
		return null;
	}
	/**
	 * 弹出对话框，对话框有最多可以有三个按钮，中间按钮是必须存在的，
	 * 其它两个按钮如果为空，则对话框上没有对应按钮。
	 **/
	public void ShowAlertDialog(string title, string msg, string centerBtn, string leftBtn = "", string rightBtn = "", bool cancelable = true) {
		if(_class != null){
			_class.CallStatic("ShowAlertDialog", title, msg, centerBtn, leftBtn, rightBtn, cancelable);
		}
	}

	public void Toast(string msg, bool isLong = true) {
		if(_class != null){
			_class.CallStatic("Toast", msg, isLong);
		}
	}

	public bool HasAuthorised() {
        if(_class != null){
			return _class.CallStatic<bool>("HasAuthorised");
        }
        return false;
	}
	/**
	 * 显示排行榜
	 **/
	public void ShowLeaderBoards(string leaderBoardId) {
		if(_class != null){
			_class.CallStatic("ShowLeaderBoards", leaderBoardId);
		}
	}
	/**
	 * 显示所有的排行榜，Google Game本身特性
	 **/
	public void ShowAllLeaderBoards() {
		if(_class != null){
			_class.CallStatic("ShowAllLeaderBoards");
		}
	}
	/**
	 * 提交分数到指定排行榜
	 **/
	public void SubmitScore(string leaderboardId, long score) {
		if(_class != null){
			_class.CallStatic("SubmitScore", leaderboardId, score);
		}
	}

	/** Google Game本身特性 */
	public void ShowAchievements() {
		if(_class != null){
			_class.CallStatic("ShowAchievements");
		}
	}

	/** Google Game本身特性 */
	public void UnlockAchievement(string achievementId) {
		if(_class != null){
			_class.CallStatic("UnlockAchievement", achievementId);
		}
	}

	/** Google Game本身特性 */
	public void RevealAchievement(string achievementId) {
		if(_class != null){
			_class.CallStatic("RevealAchievement", achievementId);
		}
	}

	/** Google Game本身特性 */
	public void IncrementAchievement(string achievementId, int numSteps) {
		if(_class != null){
			_class.CallStatic("IncrementAchievement", achievementId, numSteps);
		}
	}

	/** Google Game本身特性 */
	public void LoadAchievements(Action<string> onComplete = null) {
		if(_class != null){
			if(onComplete != null) {
				// Removing before adding keeps a single subscription when the same delegate is
				// passed on repeated calls. The handler then stays attached and fires on every
				// later load.
				FacadeListener.OnLoadAchievementsCompleteEvent -= onComplete;
				FacadeListener.OnLoadAchievementsCompleteEvent += onComplete;
			}
			_class.CallStatic("LoadAchievements");
		}
	}

	/** Google Game本身特性 */
	public void SaveToCloud(int keyNum, string bytes) {
		if(_class != null){
			_class.CallStatic("SaveToCloud", keyNum, bytes);
		}
	}

	/** Google Game云存储加载 */
	public void LoadFromCloud(int keyNum, Action<string> onSuccess, Action<string> onFail = null) {
		if(_class == null) {
			return;
		}

		// With neither callback given, no handler is attached and the result is not observed here.
		if(onSuccess != null || onFail != null) {
			// Declared null first so the lambda can refer to itself and unsubscribe.
			Action<bool, string> onResult = null;
			onResult = (success, data) => {
				if(data != null) {
					if(success) {
						if(onSuccess != null) {
							onSuccess(data);
						}
					} else {
						if(onFail != null) {
                            onFail(data);
                        }
					}
				}
				// Unsubscribes after the first result of either kind, even when data is null, so
				// each handler serves one load. Two overlapping loads both consume whichever
				// result arrives first.
				FacadeListener.OnGoogleCloudLoadResultEvent -= onResult;
			};
			FacadeListener.OnGoogleCloudLoadResultEvent += onResult;
		}
			
		_class.CallStatic("LoadFromCloud", keyNum);
	}

	/** google signout */
	public void SignOut(Action onSuccess, Action<string> onFail = null) {
		if(_class == null) {
			return;
		}

		if(onSuccess != null || onFail != null) {
			Action<string> onResult = null;
			onResult = data => {
				if(data != null) {
					// Matches by prefix: results starting with signedout call onSuccess, and those
					// starting with error call onFail. Anything else is consumed without a
					// callback. A pending SignIn handler on the same event also consumes a
					// sign-out result this way.
					if(data.StartsWith("signedout")) {
						if(onSuccess != null) {
							onSuccess();
						}
					} else if(data.StartsWith("error")){
						if(onFail != null) {
							onFail(data);
						}
					}
				}
				FacadeListener.GoogleAuthResultEvent -= onResult;
			};
			FacadeListener.GoogleAuthResultEvent += onResult;
		}

		_class.CallStatic("SignOut");
	}

	/** google signin */
	public void SignIn(Action onSuccess = null, Action<string> onFail = null) {
		if(_class == null) {
			return;
		}

		if(onSuccess != null || onFail != null) {
			Action<string> onResult = null;
			onResult = data => {
				if(data != null) {
					// Here success, not signedout, marks a good result. A string such as "error:x"
					// is passed whole to onFail.
					if(data.StartsWith("success")) {
						if(onSuccess != null) {
							onSuccess();
						}
					} else if(data.StartsWith("error")){
						if(onFail != null) {
							onFail(data);
						}
					}
				}
				FacadeListener.GoogleAuthResultEvent -= onResult;
			};
			FacadeListener.GoogleAuthResultEvent += onResult;
		}

		_class.CallStatic("SignIn");
	}

	public void Share(string title, string text, bool capture) {
		if(_class == null) {
			return;
		}
		_class.CallStatic("Share", title, text, capture);
	}

	public void Share(bool capture) {
		if(_class == null) {
			return;
		}
		_class.CallStatic("Share", capture);
	}

	public string GetXData(string appid = null) {
		if(_class == null) {
			return null;
		}

		// A null appid selects the Java overload that takes no arguments.
		if(appid == null) {
			return _class.CallStatic<string>("GetXData");
		}

		return _class.CallStatic<string>("GetXData", appid);
	}
	
	public void MYW_SubmitScore(int score, string dynamic) {
		if(_class == null) {
			return;
		}
		_class.CallStatic("MYW_SubmitScore", score, dynamic);
	}
	
	public string MYW_GetColorString(string str, string color) {
		if(_class == null) {
			return null;
		}
		return _class.CallStatic<string>("MYW_GetColorString", str, color);
	}
	
	public void MYW_SubmitDynamic(string dynamic) {
		if(_class == null) {
			return;
		}
		_class.CallStatic("MYW_SubmitDynamic", dynamic);
	}
	
	public void MYW_SubmitAchievement(int achievementId, string achievementName, string dynamic) {
		if(_class == null) {
			return;
		}
		_class.CallStatic("MYW_SubmitAchievement", achievementId, achievementName, dynamic);
	}
	
	/**
	 *@param isShowRank
	 **/
	public void MYW_ShowFloatView(bool isShowRank) {
		if(_class == null) {
			return;
		}
		_class.CallStatic("MYW_ShowFloatView", isShowRank);
	}
	
	public void MYW_ShowRank() {
		if(_class == null) {
			return;
		}
		_class.CallStatic("MYW_ShowRank");
	}
	
	public void MYW_ShowTheyAlsePlay() {
		if(_class == null) {
			return;
		}
		_class.CallStatic("MYW_ShowTheyAlsePlay");
	}
	
	public void MYW_ShowSns() {
		if(_class == null) {
			return;
		}
		_class.CallStatic("MYW_ShowSns");
	}
	
	public string MYW_GetHistoryBestScore() {
		if(_class == null) {
			return null;
		}
		return _class.CallStatic<string>("MYW_GetHistoryBestScore");
	}

	/** @return user nick name*/
	public string GetNickName() {
		if(_class == null) {
			return null;
		}

		return _class.CallStatic<string>("GetNickName");
	}

	public void TrackView(string appScreen) {
		if(_class == null) {
			return;
		}

		_class.CallStatic("TrackView", appScreen);
	}

	/// <summary>
	/// This is the form without a category. The Java side tells it apart from the four-argument
	/// overload by its parameter list.
	/// </summary>
	public void TrackEvent(string action, string label, long value) {
		if(_class == null) {
			return;
		}

		_class.CallStatic("TrackEvent", action, label, value);
	}

	public void TrackEvent(string category, string action, string label, long value) {
		if(_class == null) {
			return;
		}
		
		_class.CallStatic("TrackEvent", category, action, label, value);
	}

	public void TrackException(string description, string fatal) {
		if(_class == null) {
			return;
		}

		_class.CallStatic("TrackException", description, fatal);
	}

	public void TrackSocial(string network, string action, string target) {
		if(_class == null) {
			return;
		}

		_class.CallStatic("TrackSocial", network, action, target);
	}

	public void TrackTiming(string category, long intervalInMilliseconds, string name, string label) {
		if(_class == null) {
			return;
		}

		_class.CallStatic("TrackTiming", category, intervalInMilliseconds, name, label);
	}

	public void TrackTransaction(string TransactionId, long orderTotal, long tax, long cost) {
		if(_class == null) {
			return;
		}

		_class.CallStatic("TrackTransaction", TransactionId, orderTotal, tax, cost);
	}

	public void TrackTransactionItem(string TransactionId, long orderTotal, long tax, long cost, string ProductSKU,
	                                 string ProductName, long price, long num, string category) {
		if(_class == null) {
			return;
		}
		
		_class.CallStatic("TrackTransactionItem", 
		                  TransactionId, orderTotal, tax, cost, 
		                  ProductSKU, ProductName, price, num, category);
	}

	public void SendTJEvent(string eventName) {
		if(_class == null) {
			return;
		}

		_class.CallStatic("SendTJEvent", eventName);
	}

	public string GetConfData() {
		// Init's SDK-init handler calls this to feed TaltetixConf. It returns null before the
		// class is loaded.
		if(_class == null) {
			return null;
		}

		return _class.CallStatic<string>("GetConfData");
	}

	public void Boost() {
		if(_class == null) {
			return;
		}

		_class.CallStatic("Boost");
	}
}
