/*
 * Moves a NavMeshAgent toward SaveManager.posx/posy and updates that destination and the per-axis
 * distances every nine frames. The larger of the two distances is written to
 * SaveManager.selisihgrain. In state 0, a timer started in Start runs once per second and uses
 * notecount to choose between two moves: warp the agent to an earlier sampled target point, or
 * queue three placements near param_spawn_onplayer, which Update then applies. Update also slows
 * the time scale while paused and sets the agent's speed and animation.
 */
using UnityEngine;

public class slendermanmove : MonoBehaviour {
	public NavMeshAgent navcomponent;
	bool checkpause;
	float selisihx;
	float selisihy;
	int timertoupdate;
	public int state;
	float spawnx;
	float spawny;
	
	public GameObject param_spawn_onplayer;
	float spawnx2;
	float spawny2;
	int appear_in_front_count;
	int timertohunt;
	int timertoappearnear;
	
	
	
	void appear_in_front()
	{
		gameObject.transform.position = new Vector3(spawnx2,transform.position.y,spawny2);
		// Holds 1000 until the next nine-frame refresh overwrites it with the real distance.
		SaveManager.selisihgrain = 1000;
	}
	void set_timertohunt()
	{
		
		
		if(timertoappearnear <= 0)
		{
			// The hunt countdown restarts with more notes shortening it, e.g. notecount 3 gives
			// 20-6 = 14 ticks; Range(10, 15) yields 10 to 14.
			timertohunt = 20-SaveManager.notecount*2;
			timertoappearnear = Random.Range(10, 15);
		}
		if(timertohunt <=0)
		{
			// The target point is sampled only when the countdown is exactly zero, so later
			// negative ticks keep the older point to warp to.
			if(timertohunt == 0)
			{
			spawnx = SaveManager.posx;
			spawny = SaveManager.posy;
			}
			timertoappearnear -=1;
			
			if(timertoappearnear <= 0)
					{
			// Acts only if the last measured distance exceeds 16 on either axis.
			if(selisihx >16|| selisihy>16)
			{
				
			
			if(SaveManager.notecount <2)
			{
			// Warps only if the target has since moved more than 7 units from the sampled point.
			if(Mathf.Abs(spawnx-SaveManager.posx)>7 || Mathf.Abs(spawny-SaveManager.posy)>7)
			{
			
			navcomponent.Warp(new Vector3(spawnx,transform.position.y,spawny));
			}
			}
			
			if(SaveManager.notecount == 2)
			{
				
				
				// One chance in three, since Range(0, 3) yields 0, 1 or 2.
				if(Random.Range(0, 3) == 0)
				{
					appear_in_front_count = 3;
					// The offset runs from -1.0 to 0.9, because Range(-10, 10) yields -10 to 9,
					// times 0.1.
					spawnx2 = Random.Range(-10, 10) * .1f + param_spawn_onplayer.transform.position.x;
					spawny2 = Random.Range(-10, 10) * .1f + param_spawn_onplayer.transform.position.z;
				}
				else if(Mathf.Abs(spawnx-SaveManager.posx)>7 || Mathf.Abs(spawny-SaveManager.posy)>7)
					{
					
					navcomponent.Warp(new Vector3(spawnx,transform.position.y,spawny));
					}
				
				
			}
				if(SaveManager.notecount >2)
			{
					
					
					if(Random.Range(0, 3) == 0)
					{
						appear_in_front_count = 3;
						spawnx2 = Random.Range(-10, 10) * .1f + param_spawn_onplayer.transform.position.x;
						spawny2 = Random.Range(-10, 10) * .1f + param_spawn_onplayer.transform.position.z;
					}
					else if(Mathf.Abs(spawnx-SaveManager.posx)>7 || Mathf.Abs(spawny-SaveManager.posy)>7)
						{
						
						navcomponent.Warp(new Vector3(spawnx,transform.position.y,spawny));
					}
					else
					{
						
						// With more than two notes, the appearance near param_spawn_onplayer is
						// used whenever no warp happens.
						appear_in_front_count = 3;
						spawnx2 = Random.Range(-10, 10) * .1f + param_spawn_onplayer.transform.position.x;
						spawny2 = Random.Range(-10, 10) * .1f + param_spawn_onplayer.transform.position.z;
					}
			
					}
			
			
			}
			}
		}
		timertohunt -=1;
	}
	void Start () {
		Time.timeScale = 1;
		SaveManager.posx_spawnslender = 0;
		SaveManager.posy_spawnslender = 0;
		
		SaveManager.slenderfornthit = false;
		SaveManager.selisihgrain = 1000;
		
		if(state == 0)
		{
			// Only state 0 runs the hunt timer, once per second after a one-second delay.
			InvokeRepeating("set_timertohunt", 1.0f, 1f);
		}
		
		navcomponent.SetDestination(new Vector3(SaveManager.posx,transform.position.y,SaveManager.posy));
		
		


	
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(SaveManager.pausegame)
		{
		checkpause = true;
		// Time runs at 5% while paused, and checkpause makes the reset to 1 happen once on
		// unpause.
		Time.timeScale = .05f;
		}
		else if(checkpause)
		{
		checkpause = false;
		Time.timeScale = 1;
		
		}
		
		timertoupdate -=1;
		if(timertoupdate <=0)
		{
			// States 0 and 1 keep chasing, while higher states keep their last destination.
			if(state<2)
			navcomponent.SetDestination(new Vector3(SaveManager.posx,transform.position.y,SaveManager.posy));
			
			
			timertoupdate = 9;
			selisihx = Mathf.Abs(transform.position.x-SaveManager.posx);
			selisihy = Mathf.Abs(transform.position.z-SaveManager.posy);
			
			SaveManager.selisihgrain = selisihx;
			// Keeps the larger axis distance, e.g. 3 and 8 gives 8.
			if(selisihy>selisihx)
			SaveManager.selisihgrain = selisihy;
			
		
		
			if(state == 0)
			{
			if(appear_in_front_count>0)
			{
			appear_in_front_count -=1;
			appear_in_front();
			}
			// A value above 1 requests a one-time warp, and zeroing it afterwards consumes the
			// request.
			if(SaveManager.posx_spawnslender>1)
			{
			
			navcomponent.Warp(new Vector3(SaveManager.posx_spawnslender,transform.position.y,SaveManager.posy_spawnslender));
			SaveManager.posx_spawnslender = 0;
			SaveManager.selisihgrain = 1000;
			}
			
			if(selisihx<6 && selisihy<6)
			{
			navcomponent.speed = 2.4f;
			}
			else
			{
			// Speed grows by 0.2 per note beyond one, e.g. notecount 3 gives 1.4; within 6 units
			// on both axes it is 2.4.
			navcomponent.speed = 1 + (SaveManager.notecount-1)*.2f;
			}
			
			if(navcomponent.speed >= 2.4f)
			animation.Play("run");
			else
			animation.Play("walk");
			}
		}
	}
}
