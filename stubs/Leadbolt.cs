/*
 * Stand-in for the ad network's plugin: no ads are shown. Loading an ad raises OnAdLoaded while ads
 * are enabled and OnAdFailed while they are disabled; destroying one raises OnAdClosed.
 */
using System;
using UnityEngine;

public enum LeadboltAdType {
	Banner,
	Interstitial,
	Overlay,
	AppWall,
	InAppAlert,
	RichMedia,
	Floating
}

public class LeadboltAd {
	static LeadboltAd _instance;
	bool enabled = true;

	public static LeadboltAd Instance() {
		if(_instance == null) {
			_instance = new LeadboltAd();
		}
		return _instance;
	}

	public void LoadAd(LeadboltAdType type) {
		LeadboltAdAgent.Loaded(type, enabled);
	}

	public void DestroyAd(LeadboltAdType type) {
		LeadboltAdAgent.Closed(type);
	}

	public void DisableAd() {
		enabled = false;
	}

	public void EnableAd() {
		enabled = true;
	}

	public bool IsAdEnabled() {
		return enabled;
	}
}

public class LeadboltAdAgent {
	public static event Action<LeadboltAdType> OnAdLoaded, OnAdClicked, OnAdClosed, OnAdCompleted, OnAdFailed,
		OnAdProgress, OnAdAlreadyCompleted, OnAdPaused, OnAdResumed, OnAdCached;

	internal static void Loaded(LeadboltAdType type, bool enabled) {
		Action<LeadboltAdType> handlers = enabled ? OnAdLoaded : OnAdFailed;
		if(handlers != null) {
			handlers(type);
		}
	}

	internal static void Closed(LeadboltAdType type) {
		if(OnAdClosed != null) {
			OnAdClosed(type);
		}
	}

	/// <summary>
	/// Keeps the first caller's object across scenes and destroys any later one.
	/// </summary>
	public static void RetainGameObject(ref bool found, GameObject go) {
		if(found) {
			UnityEngine.Object.Destroy(go);
		} else {
			found = true;
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
	}
}
