/*
 * Turns string callbacks into static C# events and forwards Unity application lifecycle changes to
 * the TaltetixFacade singleton. One persistent GameObject carries the component: Instance finds or
 * creates it, and Awake fetches the facade and calls its OnStart. Each private handler takes one
 * string payload and decodes it by a fixed rule: a colon-separated code and text, a pipe-separated
 * pair, an integer, or a raw string with a null default. It then raises the matching event only
 * when that event has subscribers. TaltetixFacade attaches its own handlers to some of these
 * events, including one-shot handlers for sign-in, sign-out and cloud loads.
 */
using UnityEngine;
using System;

/// <summary>
/// Facade listener.
/// </summary>
public class FacadeListener : MonoBehaviour
{

        /// <summary>
        /// Raised with the raw auth result string. TaltetixFacade.SignIn and SignOut attach
        /// one-shot handlers that choose a callback by the string's prefix.
        /// </summary>
        public static event Action<string> GoogleAuthResultEvent;

	/// <summary>
	/// The current instance.
	/// </summary>
	private static FacadeListener _instance;
	
	/// <summary>
	/// The taltetixFacade.
	/// </summary>
	private static TaltetixFacade taltetixFacade;

        /// <summary>
        /// Returns the single listener, first searching the loaded scenes and otherwise building a
        /// new GameObject. Unity's overloaded truth test treats a destroyed component as missing,
        /// so a fresh one is then found or made.
        /// </summary>
        public static FacadeListener Instance
        {
                get
                {
                        if (!_instance)
                        {
                                _instance = FindObjectOfType(typeof(FacadeListener)) as FacadeListener;
                                if(!_instance)
                                {
                                        GameObject listener = new GameObject("FacadeListener");
                                        taltetixFacade = TaltetixFacade.Instance;
                                        // AddComponent runs Awake immediately on the new active
                                        // object, so the facade is fetched and OnStart is called
                                        // before this getter returns.
                                        _instance = listener.AddComponent<FacadeListener>();
                                        // Keeps the listener alive across scene loads, so
                                        // subscribers stay attached to the same event source.
                                        DontDestroyOnLoad(listener);
                                }
                        }

                        return _instance;
                }
        }

        /// <summary>
        /// Only the pausing edge is forwarded. Resuming is signalled through OnApplicationFocus
        /// instead, so a pause followed by regained focus yields OnPause and then OnResume.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
		if (pauseStatus) {
			taltetixFacade.OnPause();
		}
        }

        void OnApplicationFocus(bool focusStatus)
        {
		if (focusStatus) {
			taltetixFacade.OnResume();
		}
        }

	void OnApplicationQuit() {
		// On quit the facade receives OnStop and then OnDestroy, in that order.
		taltetixFacade.OnStop();
		taltetixFacade.OnDestroy();
	}

	void Awake()
	{
		// Sets the static facade reference here as well, so the lifecycle handlers have it even
		// when the listener was placed in a scene rather than built by Instance.
		taltetixFacade = TaltetixFacade.Instance;
		taltetixFacade.OnStart();
	}
	
	/// <summary>
	/// Google the auth result.
	/// @param data:
	/// 0, signedout: signed out.
	/// 1, error: signin error.
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	void GoogleAuthResult(string data) {
		if(GoogleAuthResultEvent != null)
			GoogleAuthResultEvent(data);
	}

	public static event Action<bool, string> OnGoogleCloudLoadResultEvent;
	/// <summary>
	/// Failure and success arrive through separate handlers but share one event, told apart by the
	/// bool. LoadFromCloud's one-shot handler relies on that flag.
	/// </summary>
	void OnGoogleCloudLoadResultFail(string data) {
		if(OnGoogleCloudLoadResultEvent != null)
			OnGoogleCloudLoadResultEvent(false, data);
	}
	void OnGoogleCloudLoadResultSuccess(string data) {
		if(OnGoogleCloudLoadResultEvent != null)
			OnGoogleCloudLoadResultEvent(true, data);
	}

	public static event Action<int> GetFreeGoldSuccessEvent;

	/// <summary>
	/// Gets the free gold success.
	/// </summary>
	/// <param name="data">Data.</param>
	void GetFreeGoldSuccess(string data)
	{
		Debug.Log("GetFreeGoldSuccess + " + data);
		int gold = 0;
		try{
			// A non-numeric, overflowing or null payload makes int.Parse throw. The catch logs the
			// message and the event still fires, so a payload of "abc" reaches subscribers as 0
			// gold.
			gold = int.Parse(data);
		} catch (Exception e)
		{
			gold = 0;
			Debug.Log(e.Message);
		}

		// With no subscriber the amount is only logged and then discarded.
		if(GetFreeGoldSuccessEvent != null && GetFreeGoldSuccessEvent.GetInvocationList().Length > 0)
		{
			GetFreeGoldSuccessEvent(gold);
		} else
		{
			Debug.Log("GetFreeGoldSuccessEvent Length = 0");
		}

		Debug.Log("GetFreeGoldSuccess complete");
	}

	public static event Action<int, string> OnPaymentTimesOutEvent;
	void PaymentOnTimesOut(string data)
	{
		// The payload is code:text, so "2:abc" gives (2, "abc"), and only the first two pieces are
		// used. The split runs even without subscribers, so a null payload throws here. Parsing
		// happens only when a handler is attached, and then a missing colon or a non-integer code
		// throws.
		string[] tokens = data.Split(':');
		if(OnPaymentTimesOutEvent != null)
			OnPaymentTimesOutEvent(int.Parse(tokens[0]), tokens[1]);
	}

	public static event Action<int, string> OnPaymentSuccessEvent;
	void PaymentOnSuccess(string data)
	{
		// Decodes the payload the same code:text way as PaymentOnTimesOut.
		string[] tokens = data.Split(':');
		if(OnPaymentSuccessEvent != null)
			OnPaymentSuccessEvent(int.Parse(tokens[0]), tokens[1]);
	}

	public static event Action<int, string> OnPaymentFailureEvent;
	void PaymentOnFailure(string data)
	{
		string[] tokens = data.Split(':');
		if(OnPaymentFailureEvent != null)
			OnPaymentFailureEvent(int.Parse(tokens[0]), tokens[1]);
	}

	public static event Action<int, string> OnPaymentCancelEvent;
	void PaymentOnCancel(string data)
	{
		string[] tokens = data.Split(':');
		if(OnPaymentCancelEvent != null)
			OnPaymentCancelEvent(int.Parse(tokens[0]), tokens[1]);
	}

	// alert dialog
	public static event Action<string> OnAlertDlgBtnClickEvent;
	void OnAlertDlgBtnClick(string msg) {
		// Null becomes an empty string, so subscribers never receive null.
		msg = msg == null ? string.Empty : msg;
		if(OnAlertDlgBtnClickEvent != null)
			OnAlertDlgBtnClickEvent(msg);
	}

	// send achievement to unity
	public static event Action<string> OnLoadAchievementsCompleteEvent;
	void OnLoadAchievementsComplete(string json) {
		// A null result becomes an empty JSON object, which keeps the payload parseable for
		// subscribers.
		json = json == null ? "{}" : json;
		if(OnLoadAchievementsCompleteEvent != null)
			OnLoadAchievementsCompleteEvent(json);
	}

	// Sdk Init
	public static event Action<string> OnSdkInitSuccessEvent;
	void SdkInitSuccess(string data) {
		// Null is replaced by an empty string. TaltetixFacade.Init subscribes here to load the
		// configuration.
		data = data == null ? string.Empty : data;
		if(OnSdkInitSuccessEvent != null)
			OnSdkInitSuccessEvent(data);
	}

	// AD
	public static event Action<int, string> OnAdOnShowEvent;
	void AdOnShow(string data) {
		// Ad callbacks use the same code:text form as payments, so "1:abc" gives (1, "abc"). A
		// null payload throws at the split.
		string[] tokens = data.Split(':');
		if(OnAdOnShowEvent != null)
			OnAdOnShowEvent(int.Parse(tokens[0]), tokens[1]);
	}

	public static event Action<int, string> OnAdOnHideEvent;
	void AdOnHide(string data) {
		string[] tokens = data.Split(':');
		if(OnAdOnHideEvent != null)
			OnAdOnHideEvent(int.Parse(tokens[0]), tokens[1]);
	}

	public static event Action<int, string> OnAdOnFailedEvent;
	void AdOnFailed(string data) {
		string[] tokens = data.Split(':');
		if(OnAdOnFailedEvent != null)
			OnAdOnFailedEvent(int.Parse(tokens[0]), tokens[1]);
	}

	public static event Action<int, string> OnAdOnClickEvent;
	void AdOnClick(string data) {
		string[] tokens = data.Split(':');
		if(OnAdOnClickEvent != null)
			OnAdOnClickEvent(int.Parse(tokens[0]), tokens[1]);
	}

	// rank
	public static event Action<string, string> OnGetRankEvent;
	private void OnGetRank(string data) {
		if(data != null) {
			// Splits at the first pipe, so "abc|xyz" gives ranks "abc" and tag "xyz", and any
			// later pipe stays in the tag. A payload that starts with the pipe, or has none, is
			// dropped silently because the index must be above 0.
			int splitIndex = data.IndexOf("|");
			if(splitIndex > 0) {
				string ranks = data.Substring(0, splitIndex);
				string tag = data.Substring(splitIndex + 1);
				if(OnGetRankEvent != null)
					OnGetRankEvent(ranks, tag);
			}
		}
	}

	public static event Action<string, string> OnGetLevelRankEvent;
	private void OnGetLevelRank(string data) {
		if(data != null) {
			// Uses the same first-pipe split as OnGetRank and drops the payload under the same
			// conditions.
			int splitIndex = data.IndexOf("|");
			if(splitIndex > 0) {
				string ranks = data.Substring(0, splitIndex);
				string tag = data.Substring(splitIndex + 1);
				if(OnGetLevelRankEvent != null)
					OnGetLevelRankEvent(ranks, tag);
			}
		}
	}

	public static event Action<string, string> OnGetMyselfRankEvent;
	private void OnGetMyselfRank(string data) {
		if(data != null) {
			// Uses the same first-pipe split as OnGetRank, so an empty first part or a missing
			// separator raises nothing.
			int splitIndex = data.IndexOf("|");
			if(splitIndex > 0) {
				string ranks = data.Substring(0, splitIndex);
				string tag = data.Substring(splitIndex + 1);
				if(OnGetMyselfRankEvent != null)
					OnGetMyselfRankEvent(ranks, tag);
			}
		}
	}
}
