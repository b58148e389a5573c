/*
 * Stand-in for Unity's engine (UnityEngine), not the engine itself: only the members that the
 * game's scripts call, and a plain player loop (Engine) that the host drives frame by frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) {
			return o != null && !o.destroyed;
		}

		static GameObject Owner(Object o) {
			return o as GameObject ?? ((Component) o).gameObject;
		}

		/// <summary>
		/// In this stub Destroy acts at once, and always on the whole GameObject even when it is
		/// given a component, sending OnDisable and OnDestroy to each component. Unity waits until
		/// the end of the frame and destroys only the object it is given.
		/// </summary>
		public static void Destroy(Object o) {
			GameObject go = Owner(o);
			if(go.destroyed) {
				return;
			}
			go.destroyed = true;
			Engine.objects.Remove(go);
			foreach(Component c in go.components) {
				c.destroyed = true;
				if(c is Behaviour && ((Behaviour) c).enabled) {
					Engine.Send(c, "OnDisable");
				}
				Engine.Send(c, "OnDestroy");
			}
		}

		public static void DontDestroyOnLoad(Object o) {
			Owner(o).kept = true;
		}

		public static Object FindObjectOfType(Type type) {
			return Engine.objects.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public sealed class GameObject : Object {
		public readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Send(c, "Awake");
			if(!destroyed && c is Behaviour && (c as Behaviour).enabled) {
				Engine.Send(c, "OnEnable");
			}
			return c;
		}

		/// <summary>
		/// A method that no component has is skipped silently here. Unity's SendMessage, with its
		/// default RequireReceiver option, logs an error in that case.
		/// </summary>
		public void SendMessage(string method, object value) {
			foreach(Component c in components.ToList()) {
				Engine.Send(c, method, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
	}

	public class Behaviour : Component {
		internal bool started;
		bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if(_enabled != value && !destroyed) {
					_enabled = value;
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void InvokeRepeating(string method, float delay, float rate) {
			Engine.invokes.Add(new Engine.Invoke { target = this, method = method, next = Time.time + delay, rate = rate });
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Renderer : Component {
		public Material material = new Material();

		public override string ToString() {
			return "alpha " + material.color.a + ", offset " + material.offset;
		}
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 offset;

		public void SetTextureOffset(string property, Vector2 value) {
			offset = value;
		}
	}

	public class Animation : Behaviour {
		public string clip;

		public void Play(string animation) {
			clip = animation;
		}

		public override string ToString() {
			return "playing " + clip;
		}
	}

	public class TextMesh : Component {
		public string text;

		public override string ToString() {
			return "text \"" + text + "\"";
		}
	}

	/// <summary>
	/// No navigation mesh: each frame the agent moves straight toward its destination.
	/// </summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public Vector3 destination;

		public void SetDestination(Vector3 target) {
			destination = target;
		}

		public void Warp(Vector3 position) {
			transform.position = position;
		}

		void Update() {
			Vector3 way = destination - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination : transform.position + way * (step / way.magnitude);
		}

		public override string ToString() {
			return "speed " + speed + ", to " + destination;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float) Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Min(float a, float b) {
			return Math.Min(a, b);
		}

		public static float Abs(float f) {
			return Math.Abs(f);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float time;

		/// <summary>
		/// A frame is 1/60 s, scaled.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed at 800 by 600 in this stub; Unity reports the real screen or
		/// window size.
		/// </summary>
		public const int width = 800;
		public const int height = 600;
	}

	public enum KeyCode {
		Backspace = 8,
		Escape = 27,
		Home = 278
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Engine.key == key;
		}
	}

	public static class GUI {
		public static bool Button(Rect position, string text) {
			Engine.buttons.Add(text);
			// The rectangle is ignored in this stub. A button is hit only when its text equals the
			// one Engine.Click set, and only once, whereas Unity tests the mouse position against
			// the rectangle.
			if(Engine.click != text) {
				return false;
			}
			Engine.click = null;
			return true;
		}

		public static void Label(Rect position, string text) {
			Engine.labels.Add(text);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("warning: " + message);
		}
	}

	public static class SystemInfo {
		/// <summary>
		/// This stub gives the machine name, unlike Unity, which gives an identifier generated for
		/// the device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese,
		Korean, Latvian, Lithuanian, Norwegian, Portuguese, Romanian, Russian, SerboCroatian, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown, Hungarian
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The language of the current culture, by the first word of its English name.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get {
				SystemLanguage lang;
				string word = CultureInfo.CurrentCulture.EnglishName.Split(' ')[0];
				return Enum.TryParse(word, out lang) ? lang : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(int index) {
			Engine.pending = Engine.scenes[index].Key;
		}

		public static void LoadLevel(string name) {
			Engine.pending = name;
		}

		public static void Quit() {
			Engine.Broadcast("OnApplicationQuit");
			Engine.quit = true;
		}
	}

	/// <summary>
	/// The host's side of the stand-in: it registers scenes, runs frames and gives input.
	/// </summary>
	public static class Engine {
		internal class Invoke {
			public MonoBehaviour target;
			public string method;
			public float next, rate;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> buttons = new List<string>();
		public static readonly List<string> labels = new List<string>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static string pending;
		internal static KeyCode? key;
		internal static string click;
		public static bool quit;

		/// <summary>
		/// Registers a scene; its build index is the order of registration.
		/// </summary>
		public static void AddScene(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void Load(string name) {
			quit = false;
			Application.LoadLevel(name);
			LoadPending();
		}

		static void LoadPending() {
			while(pending != null) {
				string name = pending;
				pending = null;
				int index = scenes.FindIndex(s => s.Key == name);
				if(index < 0) {
					Console.WriteLine("Scene " + name + " is not in the build");
					return;
				}
				foreach(GameObject go in objects.Where(g => !g.kept).ToList()) {
					Object.Destroy(go);
				}
				Application.loadedLevelName = name;
				scenes[index].Value();
			}
		}

		public static void Frame() {
			buttons.Clear();
			labels.Clear();
			Time.time += Time.deltaTime;
			foreach(Behaviour b in Live()) {
				if(!b.started && !b.destroyed) {
					b.started = true;
					Send(b, "Start");
				}
			}
			Broadcast("Update");
			foreach(Invoke i in invokes.ToList()) {
				while(!i.target.destroyed && i.next <= Time.time) {
					i.next += i.rate;
					Send(i.target, i.method);
				}
			}
			invokes.RemoveAll(i => i.target.destroyed);
			// OnGUI runs once per frame here; Unity calls it several times per frame, once for
			// each GUI event.
			Broadcast("OnGUI");
			key = null;
			LoadPending();
		}

		public static void Press(KeyCode pressed) {
			key = pressed;
			Frame();
		}

		/// <summary>
		/// Clicks the GUI button with that text in the next frame; false when no button took it.
		/// </summary>
		public static bool Click(string text) {
			click = text;
			Frame();
			bool taken = click == null;
			click = null;
			return taken;
		}

		/// <summary>
		/// Taps the object (OnMouseDown); false when there is no such object.
		/// </summary>
		public static bool Tap(string name) {
			GameObject go = GameObject.Find(name);
			if(go == null) {
				return false;
			}
			go.SendMessage("OnMouseDown", null);
			Frame();
			return true;
		}

		static List<Behaviour> Live() {
			return objects.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
		}

		public static void Broadcast(string message, object value = null) {
			foreach(Behaviour b in Live()) {
				if(!b.destroyed) {
					Send(b, message, value);
				}
			}
		}

		/// <summary>
		/// Calls the method of that name, of any access, with the value or with no parameter.
		/// </summary>
		internal static void Send(Component c, string method, object value = null) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null) {
				return;
			}
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch(TargetInvocationException e) {
				Console.WriteLine("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
