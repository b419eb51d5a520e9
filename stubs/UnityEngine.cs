// Stand-in for the Unity engine, which cannot run here: only the members the game's scripts call,
// with real arithmetic and state, and one frame loop (Engine.Frame) that calls the scripts' Awake,
// Start, Update, OnDisable and Invoke'd methods as Unity does. Nothing is drawn: the start prints
// the scene as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }

		public static bool operator == (Object a, Object b) { return a ? ReferenceEquals (a, b) : !b; }

		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destruction happens at once here: the object leaves the scene and OnDisable runs during
		/// the call. Unity instead defers destruction until after the current frame's update loop.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (!o) return;
			o.destroyed = true;
			if (o is GameObject go) {
				Engine.scene.Remove (go);
				foreach (Component c in go.components.ToArray ()) Destroy (c);
			}
			if (o is Component component) {
				component.gameObject.components.Remove (component);
				if (o is Behaviour b && b.awake && b.enabled) Engine.Call (b, "OnDisable");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awake, started;

		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string methodName, float time) { Engine.invokes.Add (Tuple.Create (this, methodName, Time.time + time)); }
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component> ();
		public Transform transform;
		bool active = true;

		public GameObject () : this ("GameObject") {}

		public GameObject (string name)
		{
			this.name = name;
			Engine.scene.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeInHierarchy { get { return active && !destroyed; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public Component AddComponent (string className) { return AddComponent (typeof(GameObject).Assembly.GetType ("UnityEngine." + className)); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.name = name;
			c.gameObject = this;
			components.Add (c);
			if (active) Engine.Awake (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		// Awake waits for an inactive object to be set active, so the scene can set fields first.
		public void SetActive (bool value)
		{
			active = value;
			if (value) foreach (Component c in components.ToArray ()) Engine.Awake (c);
		}
	}

	public class Transform : Component {
		public Vector3 position, localScale;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);

		// Objects have no parents here, so the local position is the position.
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public class Texture2D : Object {
		public int width, height;

		public Texture2D (int width, int height) { this.width = width; this.height = height; }

		// Reads the size of a PNG image: width and height stand big-endian at bytes 16 and 20.
		public bool LoadImage (byte[] data)
		{
			// No pixels are decoded, and any data of 24 bytes or more is read as a PNG. Unity
			// decodes PNG and JPG data and returns false on data it cannot read.
			if (data.Length < 24) return false;
			width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian (data.AsSpan (16));
			height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian (data.AsSpan (20));
			return true;
		}
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Texture2D texture;
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);

		// The position is in screen fractions, the inset in pixels.
		public Rect GetScreenRect ()
		{
			Vector3 p = transform.position;
			return new Rect (p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string clip] {
			get {
				if (!states.ContainsKey (clip)) states [clip] = new AnimationState ();
				return states [clip];
			}
		}
	}

	public class AnimationState {
		public float speed = 1;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }

		public override string ToString () { return string.Format ("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height); }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override string ToString () { return string.Format ("({0:0.###}, {1:0.###}, {2:0.###})", x, y, z); }
	}

	public struct Vector4 {
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static implicit operator Color (Vector4 v) { return new Color (v.x, v.y, v.z, v.w); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		// Lerps the shorter way round and normalizes the result.
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion (a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			float length = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}

	public enum KeyCode { None, Escape }

	public static class Screen {
		/// <summary>
		/// This is a fixed size that the tests overwrite. In Unity these values are read-only and
		/// report the real display.
		/// </summary>
		public static int width = 1280, height = 800;
	}

	public static class Time {
		public static float deltaTime, time;
	}

	// The start sets what the player does for the frames it runs.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static KeyCode keyDown;

		/// <summary>
		/// The button argument is ignored, so every button reads as the left one, unlike Unity,
		/// which tracks each button separately.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return mouseDown; }
		public static bool GetMouseButtonUp (int button) { return mouseUp; }
		public static bool GetKeyDown (KeyCode key) { return keyDown == key; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	// What the game logs; the start prints it after each command.
	public static class Debug {
		public static List<string> logged = new List<string> ();

		public static void Log (object message) { logged.Add ("" + message); }
	}

	public static class Application {
		public static bool hasQuit;

		public static void LoadLevel (string name)
		{
			Debug.Log ("LoadLevel " + name);
			Engine.levelToLoad = name;
		}

		/// <summary>
		/// This only logs the URL. Unity opens it in the browser or store.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }

		public static void Quit ()
		{
			Debug.Log ("Quit");
			hasQuit = true;
		}
	}

	// Kept in a plain file, one key=value a line, as a device keeps them between runs.
	public static class PlayerPrefs {
		public static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=', 2)).ToDictionary (kv => kv [0], kv => kv [1]) : new Dictionary<string, string> ();
				return prefs;
			}
		}

		public static string GetString (string key) { return Prefs.GetValueOrDefault (key, ""); }

		public static int GetInt (string key)
		{
			int value;
			int.TryParse (GetString (key), out value);
			return value;
		}

		public static void SetString (string key, string value)
		{
			Prefs [key] = value;
			// The whole file is rewritten on every set, whereas Unity writes prefs to disk on
			// PlayerPrefs.Save or when the application quits.
			File.WriteAllLines (file, Prefs.Select (kv => kv.Key + "=" + kv.Value));
		}

		public static void SetInt (string key, int value) { SetString (key, "" + value); }
	}

	// The frame loop: what Unity runs each frame, in its order.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject> ();
		// Plug-ins' answers, delivered at the start of the next frame.
		public static List<Action> nextFrame = new List<Action> ();
		// Set by the start: builds the named level's scene.
		public static Action<string> loadLevel;
		internal static string levelToLoad;
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();

		internal static void Call (Object script, string method)
		{
			MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null) m.Invoke (script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Awake (Component c)
		{
			if (c.awake) return;
			c.awake = true;
			Call (c, "Awake");
		}

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Action[] answers = nextFrame.ToArray ();
			nextFrame.Clear ();
			foreach (Action answer in answers) answer ();
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject o in scene.ToArray ()) Object.Destroy (o);
				invokes.Clear ();
				loadLevel (level);
			}
			MonoBehaviour[] scripts = scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour s in scripts)
				if (s && !s.started && s.enabled && s.gameObject.activeInHierarchy) {
					s.started = true;
					Call (s, "Start");
				}
			foreach (MonoBehaviour s in scripts)
				if (s && s.started && s.enabled && s.gameObject.activeInHierarchy) Call (s, "Update");
			foreach (var i in invokes.ToArray ())
				if (i.Item3 <= Time.time) {
					invokes.Remove (i);
					if (i.Item1) Call (i.Item1, i.Item2);
				}
		}
	}
}
