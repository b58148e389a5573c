/*
 * Loads the sample scenes through Program's scripted engine and drives them with text commands
 * such as tap, click, key, frames, player, save, stick and send. Together they check the game and
 * demo scenes end to end. The static constructor registers the scenes once for the class. Load
 * runs one frame after loading, so scene start-up has run before any assertion, and returns the
 * enemy object Slenderman, which is null in scenes without it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneTests {
	static SceneTests() {
		Program.AddScenes();
	}

	static GameObject Load(string scene) {
		Engine.Load(scene);
		// Without this frame, objects in the new scene would not have started yet.
		Engine.Frame();
		return GameObject.Find("Slenderman");
	}

	[Fact]
	public void MenuStartsTheSdkAndATapLoadsTheLevel() {
		// Opening the menu shows two ads: 2, 6 and then 3, 7.
		Assert.Contains("ShowAd(2, 6);ShowAd(3, 7)", Host.Java(() => Load("Menu")));
		TextMesh status = GameObject.Find("Status").GetComponent<TextMesh>();
		Program.Run("tap Start");
		Assert.Equal("LOADING, PLEASE WAIT", status.text);
		Assert.Equal("Level", Application.loadedLevelName);
		Load("Menu");
		// Escape on the menu quits through OnQuit, then OnStop and OnDestroy.
		Assert.Equal("OnQuit();OnStop();OnDestroy()", Host.Java(() => Program.Run("key Escape")));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MoreGamesButtonOpensTheList() {
		Load("Menu");
		Assert.Equal("ShowMoreGame(False)", Host.Java(() => Program.Run("tap MoreGames")));
	}

	[Fact]
	public void EnemyWalksThenRunsNearThePlayerAndSlowsUnderPause() {
		// notecount is saved before loading so the level reads it at start. With 3 the enemy walks
		// at 1.4.
		Program.Run("save notecount 3");
		GameObject enemy = Load("Level");
		NavMeshAgent agent = enemy.GetComponent<NavMeshAgent>();
		Program.Run("frames 9");
		Assert.Equal(1.4f, agent.speed, 4);
		Assert.Equal("walk", enemy.GetComponent<Animation>().clip);
		Vector3 at = enemy.transform.position;
		Program.Run("frames 60");
		// Over 60 frames the walking enemy covers about 1.4 units, its speed, checked to one
		// decimal.
		Assert.Equal(1.4f, (at - enemy.transform.position).magnitude, 1);
		// The player is placed 4 units from the enemy along x. After that the enemy runs at 2.4.
		Program.Run(FormattableString.Invariant($"player {enemy.transform.position.x - 4} {enemy.transform.position.z}"));
		Program.Run("frames 9");
		Assert.Equal(new object[] { 2.4f, "run" }, new object[] { agent.speed, enemy.GetComponent<Animation>().clip });
		Program.Run("save pausegame true");
		Program.Run("frames 1");
		// Pausing sets the time scale to 0.05 rather than 0, and unpausing brings it back to 1.
		Assert.Equal(0.05f, Time.timeScale);
		Program.Run("save pausegame false");
		Program.Run("frames 1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HuntTimerWarpsTheEnemyToWhereThePlayerStood() {
		Program.Run("save notecount 0");
		GameObject enemy = Load("Level");
		// With notecount 0, the player moves to x 20 after 1500 frames. 900 frames later the enemy
		// must be at z 0 with x between 0 and 8.
		Program.Run("frames 1500");
		Program.Run("player 20 0");
		Program.Run("frames 900");
		Assert.InRange(enemy.transform.position.x, 0, 8);
		Assert.Equal(0, enemy.transform.position.z);
	}

	[Fact]
	public void GrainShiftsEveryNineFramesAndFollowsTheEnemysDistance() {
		GameObject enemy = Load("Level");
		Material grain = GameObject.Find("Grain").GetComponent<Renderer>().material;
		Program.Run("frames 8");
		// After 8 frames the grain alpha is 0.058 and its texture offset x is 0.4.
		Assert.Equal(new object[] { 0.058f, 0.4f }, new object[] { grain.color.a, grain.offset.x });
		Program.Run(FormattableString.Invariant($"player {enemy.transform.position.x - 4.5f} {enemy.transform.position.z}"));
		Program.Run("frames 9");
		// With the player 4.5 units away, 9 more frames move the offset x to 0.2. The alpha is
		// expected to match 1 - selisihgrain / 9 and to lie between 0.45 and 0.6.
		Assert.Equal(0.2f, grain.offset.x);
		Assert.Equal(1 - SaveManager.selisihgrain / 9, grain.color.a, 1);
		Assert.InRange(grain.color.a, 0.45f, 0.6f);
	}

	[Fact]
	public void DemoButtonsReachTheSdk() {
		Load("Demo");
		// The demo scene draws 25 buttons.
		Assert.Equal(25, Engine.buttons.Count);
		string printed = Host.Output(() => {
			Program.Run("click Do Billing");
			Program.Run("click Login Google");
			Program.Run("click Get FreeCoin");
			Program.Run("send FacadeListener GetFreeGoldSuccess 120");
		});
		Assert.DoesNotContain("Exception", printed);
		// Login Google sends SignOut before SignIn, and the newline check is made free of carriage
		// returns.
		Assert.Contains("DoBilling(0)\njava: Facade4Unity.SignOut()\njava: Facade4Unity.SignIn()", printed.Replace("\r", ""));
		// The GetFreeGoldSuccess message with 120 ends in a toast naming the amount.
		Assert.Contains("toast: You have got $120.", printed);
		Assert.Equal("Boost()", Host.Java(() => Program.Run("click Boost Memory")));
		// Backspace quits the demo.
		Program.Run("key Backspace");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TestScreenToastsTheConfigAndItsChineseButtonsReachTheSdk() {
		// Loading the test scene toasts the config as JSON.
		Assert.Contains("toast: {", Host.Output(() => Load("Test")));
		Assert.Equal(24, Engine.buttons.Count);
		// The buttons carry Chinese labels. These two send ShowAd(0, 0) and HideAd(1).
		Assert.Equal("ShowAd(0, 0)", Host.Java(() => Program.Run("click 开始广告")));
		Assert.Equal("HideAd(1)", Host.Java(() => Program.Run("click 关闭Banner广告")));
		// Home gives OnStop and OnDestroy without OnQuit, and the engine still quits.
		Assert.Equal("OnStop();OnDestroy()", Host.Java(() => Program.Run("key Home")));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GamepadDemoShowsTheCursorAndToastsStickMoves() {
		string printed = Host.Output(() => Load("NibiruDemo"));
		Assert.Contains("toast: {", printed);
		Assert.Contains("java: NibiruHelper4Unity.setAutoCursorMode(True)", printed);
		Program.Run("click Show Cursor");
		Assert.True(NibiruHelper.Instance.IsCursorShow());
		Program.Run("click Hide Cursor");
		Assert.False(NibiruHelper.Instance.IsCursorShow());
		// Stick toasts show the pad, then x and y.
		Assert.Contains("toast: Left Stick : 0 , 0.5 , -1", Host.Output(() => Program.Run("stick left 0 0.5 -1")));
		Assert.Contains("toast: Right Stick : 1 , 0.25 , 0", Host.Output(() => Program.Run("stick right 1 0.25 0")));
	}

	[Fact]
	public void AdSampleKeepsOneAgentAcrossTheSceneCycle() {
		// After one frame, loading SampleSceneNext1 has led on to SampleScene.
		Load("SampleSceneNext1");
		Assert.Equal("SampleScene", Application.loadedLevelName);
		GameObject agent = GameObject.Find("LeadboltAdAgent");
		string printed = Host.Output(() => {
			Program.Run("click Load Banner");
			Program.Run("click Disable Ad");
			Program.Run("click Load AppWall");
			Program.Run("click Is Ad Enabled?");
			Program.Run("click Enable Ad");
			Program.Run("click Destroy Floating");
		});
		Assert.Contains("OnAdLoaded() Fired. adType -> Banner", printed);
		Assert.Contains("OnAdFailed() Fired. adType -> AppWall", printed);
		// With ads disabled, the check reports False.
		Assert.Contains("Is Ad Enabled? : False", printed);
		Assert.Contains("OnAdClosed() Fired. adType -> Floating", printed);
		List<string> levels = new List<string>();
		for(int i = 0; i < 3; i++) {
			Program.Run("click Load Next Scene");
			levels.Add(Application.loadedLevelName);
		}
		// Three clicks cycle Next1, Next2 and back to SampleScene.
		Assert.Equal(new[] { "SampleSceneNext1", "SampleSceneNext2", "SampleScene" }, levels);
		// Across the whole cycle the same agent object is kept, and no copy is made.
		Assert.Same(agent, Assert.Single(Engine.objects, g => g.name == "LeadboltAdAgent"));
		// Loading an interstitial prints exactly this one line.
		Assert.Equal("LeadboltAdListener - OnAdLoaded() Fired. adType -> Interstitial", Host.Output(() => Program.Run("click Load Interstitial")).Trim());
		Program.Run("key Escape");
		Assert.True(Engine.quit);
	}
}
