/// <summary>
/// Ad position, handed to the Android side as an int.
/// </summary>
public enum AD_POS {
	GAME_START,
	GAME_PAUSE,
	PASS_LEVEL,
	GAME_COMPLETE,
	GAME_FLING,
	GAME_EXIT,
	BOTTOM,
	POPUP
}
