/*
 * Does the engine's part and no more: builds each scene from the game's real scripts, loads one,
 * runs frames and takes typed commands, one a line (see README).
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using com.h.a.z.u.nibiru;
using com.unity3d.player;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Registers every scene, as the build settings list them: Menu is build index 0, Level 1.
	/// </summary>
	public static void AddScenes() {
		Engine.AddScene("Menu", () => {
			startScript start = new GameObject("Start").AddComponent<startScript>();
			start.status = new GameObject("Status").AddComponent<TextMesh>();
			start.scene = 1;
			new GameObject("MoreGames").AddComponent<buttonclick>();
		});
		Engine.AddScene("Level", () => {
			GameObject player = new GameObject("Player");
			// Static fields outlive scene loads, so the saved position is zeroed each time Level
			// is built; the "player" command later sets it again together with the Player
			// transform.
			SaveManager.posx = SaveManager.posy = 0;
			GameObject enemy = new GameObject("Slenderman");
			enemy.transform.position = new Vector3(50, 0, 50);
			// AddComponent sends Awake at once, so slendermanmove's Awake runs before
			// navcomponent, param_spawn_onplayer and state are set. Only its Start, sent in the
			// first Frame, sees those values.
			slendermanmove move = enemy.AddComponent<slendermanmove>();
			move.navcomponent = enemy.AddComponent<NavMeshAgent>();
			enemy.AddComponent<Animation>();
			move.param_spawn_onplayer = player;
			move.state = 0;
			GameObject grain = new GameObject("Grain");
			grain.AddComponent<Renderer>();
			grain.AddComponent<grainyCoding>();
		});
		Engine.AddScene("Demo", () => new GameObject("Demo").AddComponent<Demo>());
		Engine.AddScene("Test", () => {
			new GameObject("Sdk").AddComponent<TaltetixInit>();
			new GameObject("Test").AddComponent<Test>();
		});
		Engine.AddScene("NibiruDemo", () => {
			new GameObject("Sdk").AddComponent<TaltetixInit>();
			new GameObject("NibiruDemo").AddComponent<NibiruDemo>();
		});
		Engine.AddScene("SampleScene", () => {
			new GameObject("LeadboltAdAgent").AddComponent<LeadboltAdListener>();
			new GameObject("AdTest").AddComponent<LeadboltAdTest>();
		});
		Engine.AddScene("SampleSceneNext1", () => new GameObject("AdTest").AddComponent<LeadboltAdTest>());
		Engine.AddScene("SampleSceneNext2", () => new GameObject("AdTest").AddComponent<LeadboltAdTest>());
	}

	static void Main(string[] args) {
		AddScenes();
		// A name that was never registered only prints "is not in the build" and builds nothing.
		Engine.Load(args.Length > 0 ? args[0] : "Menu");
		// This first frame sends Start to each enabled behaviour and fills buttons and labels
		// through OnGUI, so "show" has something to list before any command runs.
		Engine.Frame();
		string line;
		// The loop ends at the end of input or once a command quits. Bad arguments, such as a
		// missing word (IndexOutOfRangeException) or text that cannot be parsed, are caught per
		// line and do not end the session.
		while(!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				Run(line.Trim());
			} catch(Exception e) {
				Console.WriteLine("Cannot run \"" + line + "\": " + e.Message);
			}
		}
	}

	/// <summary>
	/// Invariant culture makes "1.5" read as 1.5 under any locale; under a comma-decimal culture
	/// the dot would be taken as a group separator, giving 15.
	/// </summary>
	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Runs one command.
	/// </summary>
	public static void Run(string line) {
		// The line is split on single spaces. rest is everything after the first word, so "click
		// New Game" clicks the button "New Game".
		string[] w = line.Split(' ');
		string rest = string.Join(" ", w.Skip(1));
		switch(w[0]) {
		case "frames":
			// "frames 0" or a negative count runs no frame, and a quit stops the count early.
			for(int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--) {
				Engine.Frame();
			}
			break;
		case "click":
			if(!Engine.Click(rest)) {
				Console.WriteLine("No button took \"" + rest + "\"");
			}
			break;
		case "key":
			// The key name is matched without regard to case, so "key escape" presses Escape.
			Engine.Press((KeyCode) Enum.Parse(typeof(KeyCode), w[1], true));
			break;
		case "tap":
			if(!Engine.Tap(rest)) {
				Console.WriteLine("No object " + rest);
			}
			break;
		case "send":
			// "send Obj Method a b" sends "a b" to Method on Obj. A frame follows so that the
			// effects show in Update and OnGUI.
			UnityPlayer.UnitySendMessage(w[1], w[2], string.Join(" ", w.Skip(3)));
			Engine.Frame();
			break;
		case "stick":
			// For example, "stick left 0 0.5 -1" sets axes 0 and 1 of player 0 and sends
			// onLeftStickChanged with "0:0.5:-1".
			NibiruHelper4Unity.MoveStick(w[1] == "left", int.Parse(w[2]), Number(w[3]), Number(w[4]));
			Engine.Frame();
			break;
		case "player":
			GameObject player = GameObject.Find("Player");
			if(player == null) {
				Console.WriteLine("No object Player");
				break;
			}
			SaveManager.posx = Number(w[1]);
			SaveManager.posy = Number(w[2]);
			// The height is kept; posx becomes x and posy becomes z.
			player.transform.position = new Vector3(SaveManager.posx, player.transform.position.y, SaveManager.posy);
			break;
		case "save":
			// Only a public field with exactly this name is found. An unknown name gives null, and
			// the NullReferenceException that follows is printed by Main.
			FieldInfo field = typeof(SaveManager).GetField(w[1]);
			field.SetValue(null, Convert.ChangeType(w[2], field.FieldType, CultureInfo.InvariantCulture));
			break;
		case "app":
			bool pause = w[1] == "pause";
			// "app pause" sends OnApplicationFocus(false) and then OnApplicationPause(true). Any
			// other word resumes: OnApplicationPause(false), then OnApplicationFocus(true).
			Engine.Broadcast(pause ? "OnApplicationFocus" : "OnApplicationPause", false);
			Engine.Broadcast(pause ? "OnApplicationPause" : "OnApplicationFocus", true);
			Engine.Frame();
			break;
		case "call":
			Call(w[1], w.Skip(2).ToArray());
			break;
		case "scene":
			Engine.Load(rest);
			break;
		case "show":
			Show();
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("Unknown command " + w[0]);
			break;
		}
	}

	/// <summary>
	/// Calls a public method or property of a project class, static or on its static Instance.
	/// </summary>
	static void Call(string target, string[] args) {
		// The target is split at its last dot, so "Ns.Class.Method" looks up the type "Ns.Class"
		// in the assembly that holds TaltetixFacade. A target with no dot gets no type and prints
		// "No public member".
		int dot = target.LastIndexOf('.');
		Type type = dot < 0 ? null : typeof(TaltetixFacade).Assembly.GetType(target.Substring(0, dot));
		string name = target.Substring(dot + 1);
		// A method fits when its name or property getter matches and it takes at least as many
		// parameters as the given words, with no more required ones. For example, F(int a, int b =
		// 2) fits one or two words. The first fit that GetMethods returns is used.
		MethodInfo m = type == null ? null : type.GetMethods().FirstOrDefault(x => (x.Name == name || x.Name == "get_" + name)
			&& x.GetParameters().Length >= args.Length && x.GetParameters().Count(p => !p.HasDefaultValue) <= args.Length);
		if(m == null) {
			Console.WriteLine("No public member " + target + " taking " + args.Length + " arguments");
			return;
		}
		// Instance members are reached through a static Instance property. A type without one
		// throws, and Main prints the error.
		object self = m.IsStatic ? null : type.GetProperty("Instance").GetValue(null);
		// Missing trailing arguments take their defaults. Enums are parsed by name without regard
		// to case; other types go through Convert.ChangeType with invariant culture.
		object[] values = m.GetParameters().Select((p, i) => i >= args.Length ? p.DefaultValue
			: p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i], true)
			: Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		object result = m.Invoke(self, values);
		if(m.ReturnType != typeof(void)) {
			// Collections print as JSON and anything else through its ToString, so a null result
			// prints only "= ".
			Console.WriteLine("= " + (result is ICollection ? MiniJSON.jsonEncode(result) : result));
		}
	}

	/// <summary>
	/// Each object is listed with its position and its stub engine components, except Transform;
	/// the game's own scripts are left out. Buttons and labels are those from the last frame's
	/// OnGUI.
	/// </summary>
	static void Show() {
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		foreach(GameObject go in Engine.objects) {
			Console.WriteLine("  " + go.name + " at " + go.transform.position + string.Concat(go.components
				.Where(c => c.GetType().Assembly == typeof(GameObject).Assembly && !(c is Transform))
				.Select(c => "; " + c.GetType().Name + " " + c)));
		}
		Console.WriteLine("buttons: " + string.Join(" | ", Engine.buttons));
		Console.WriteLine("labels: " + string.Join(" | ", Engine.labels));
	}
}
