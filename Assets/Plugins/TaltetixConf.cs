/*
 * Holds a static configuration table decoded once from a JSON string and exposes typed getters
 * with defaults over it. Until Init succeeds, every getter returns its fallback of 0, false or
 * null. Flag properties read an integer key and are on only when it equals 1. The two localizing
 * URL getters substitute a language token for %s.
 */
using UnityEngine;

/// <summary>
/// Configuration for unity.
/// </summary>
public class TaltetixConf {
	private static System.Collections.Hashtable conf = null;

	/// <summary>
	/// Later calls are ignored once a table is held. If the decoded value is not a Hashtable, conf
	/// stays null, and a later call can try again.
	/// </summary>
	public static void Init(string confdata) {
		if(conf != null) {
			return;
		}

		conf = MiniJSON.jsonDecode(confdata) as System.Collections.Hashtable;
	}

	public static bool hasInit {
		get {
			return conf != null;
		}
	}

	private static T GetKey<T>(string key, T orElse) {
		if(conf != null && conf.ContainsKey(key)) {
			// Uses a direct cast, so a stored value of another type throws InvalidCastException
			// rather than returning orElse.
			return (T) conf[key];
		}

		return orElse;
	}

	private static int GetKeyAsInt(string key, int orElse) {
		if(conf != null && conf.ContainsKey(key)) {
			// Convert.ToInt32 accepts numeric values and numeric strings and rounds fractional
			// values, so 1.0 becomes 1 and counts as an enabled flag.
			return System.Convert.ToInt32(conf[key]);
		}
		
		return orElse;
	}

	public static int appId {
		get {
			return GetKeyAsInt("appid", 0);
		}
	}

	public static bool isPaymentOn {
		get {
			return GetKeyAsInt("payment", 0) == 1;
		}
	}

	public static bool isShowSplash {
		get {
			return GetKeyAsInt("splash", 0) == 1;
		}
	}

	public static bool voteOn {
		get {
			return GetKeyAsInt("vote", 0) == 1;
		}
	}

	public static string voteUrl {
		get {

			return GetKey<string>("voteurl", null);
		}
	}

	public static string voteUrlLocalize {
		get {
			string url = GetKey<string>("voteurl", null);
			if(url != null) {
				// System languages whose name starts with Chinese put cn in place of %s, and all
				// others put us. moreUrl uses zh and en instead.
				return url.Replace("%s", Application.systemLanguage.ToString().StartsWith("Chinese") ? "cn" : "us");
			}
			return url;
		}
	}

	public static bool moreOn {
		get {
			return GetKeyAsInt("more", 0) == 1;
		}
	}

	public static string moreUrl {
		get {
			string url = GetKey<string>("moreurl", null);
			if(url != null) {
				return url.Replace("%s", Application.systemLanguage.ToString().StartsWith("Chinese") ? "zh" : "en");
			}
			return url;
		}
	}

	public static string rank_api_url {
		get {
			return GetKey<string>("rank_api_url", null);
		}
	}

	public static string rank_url {
		get {
			return GetKey<string>("rank_url", null);
		}
	}

	public static bool googleService {
		get {
			return GetKeyAsInt("has_gs", 0) == 1;
		}
	}
}
