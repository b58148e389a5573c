/*
 * Static fields shared between scripts: a target position, a note count, a pause flag, a spawn
 * request and the grain distance that the pursuer script writes.
 */
using UnityEngine;

public static class SaveManager {
	public static int health;
	public static int score;
	
	public static int notecount;
	public static int missionstatus;
	
	public static int slendermanmode;
	
	public static float posx;
	public static float posy;
	public static float posx_spawnslender;
	public static float posy_spawnslender;
	
	
	public static float selisihgrain;
	

	
	
	public static bool pausegame;
	public static bool slenderfornthit;
}
