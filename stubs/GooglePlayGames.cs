/*
 * Stand-in for Google's games plugin: the scripts only import its namespace.
 */
namespace GooglePlayGames {
	public static class PlayGamesPlatform {
	}
}
