/// <summary>
/// Ad mode, handed to the Android side as an int.
/// </summary>
public enum AD_MODE {
	ALWAYS_SYSTEM,
	PREFER_LOCAL,
	BANNER,
	INTERSTITIAL
}
