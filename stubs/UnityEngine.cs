// Stand-in for the Unity engine's core (UnityEngine), written from what the scripts call: objects,
// components, tags, messages, frames, coroutines, transforms, values, time, prefs, input, audio,
// 2D triggers, Social and the Android bridge. There is no engine here: the host program
// (example/) builds the objects and drives the frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Example")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine {

	/// <summary>The host's side of the engine: loading the scene, prefabs and the frame step.</summary>
	public static class Engine {
		internal static bool loaded;
		internal static int frame;
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static void Reset() {
			GameObject.all.Clear(); routines.Clear(); doomed.Clear(); touching.Clear();
			loaded = false; frame = 0;
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
			Application.quitRequested = false;
		}

		/// <summary>Takes an object tree out of the scene: it is only ever cloned.</summary>
		public static void Prefab(GameObject root) {
			foreach (GameObject go in root.Tree()) { go.prefab = true; GameObject.all.Remove(go); }
		}

		/// <summary>Awakes every active object, then starts them.</summary>
		public static void Load() {
			loaded = true;
			foreach (GameObject go in GameObject.all.ToArray()) go.Wake();
			RunStarts();
		}

		public static void Frame(float dt) {
			frame++;
			Time.deltaTime = dt; Time.time += dt; Time.realtimeSinceStartup += dt;
			RunStarts();
			// Unlike Unity, FixedUpdate runs exactly once per frame whatever dt is, and no
			// LateUpdate is sent. Trigger messages come after Update and the coroutines, whereas
			// Unity sends them right after its physics step.
			Broadcast("FixedUpdate", false, null, true);
			Broadcast("Update", false, null, true);
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner.gameObject || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.wakeAt && !r.Step()) routines.Remove(r);
			}
			Triggers();
			GUI.labels.Clear();
			Broadcast("OnGUI", false, null, true);
			foreach (var d in doomed.ToArray()) {
				if (d.Value > Time.time) continue;
				doomed.Remove(d);
				d.Key.destroyed = true;
				if (d.Key is Component c) c.go.components.Remove(c);
				else if (d.Key is GameObject go) {
					foreach (GameObject g in go.Tree()) {
						g.destroyed = true;
						GameObject.all.Remove(g);
						foreach (Component k in g.components) k.destroyed = true;
					}
					go.transform.parent = null;
				}
			}
			Input.down.Clear(); Input.up.Clear();
		}

		static void RunStarts() {
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.started && c is Behaviour b && b.enabled) { c.started = true; Call(c, "Start", false, null); }
		}

		/// <summary>Sends a message to every active object, e.g. OnApplicationPause from the host.</summary>
		public static void Broadcast(string method, object arg) { Broadcast(method, true, arg, false); }

		static void Broadcast(string method, bool hasArg, object arg, bool engine) {
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!engine || (c.started && !c.dying && c is Behaviour b && b.enabled && go.activeInHierarchy)) Call(c, method, hasArg, arg);
		}

		// After the updates: world boxes of colliders that start or stop overlapping, where one of
		// the two objects has a Rigidbody2D, send OnTriggerEnter2D / OnTriggerExit2D to both.
		static void Triggers() {
			var cols = new List<Collider2D>();
			foreach (GameObject go in GameObject.all)
				if (go.activeInHierarchy) cols.AddRange(go.components.OfType<Collider2D>().Where(c => c.enabled && !c.dying));
			var now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider2D a = cols[i], b = cols[j];
					// Any overlapping pair with a body on either collider's own object sends
					// trigger messages. Unity also needs one collider marked as a trigger, sends
					// collision messages otherwise, and accepts a body on a parent.
					if (a.go == b.go || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) continue;
					if (a.Overlaps(b)) now.Add((a, b));
				}
			foreach (var p in now.Except(touching).ToList()) {
				p.Item1.go.Send("OnTriggerEnter2D", true, p.Item2);
				p.Item2.go.Send("OnTriggerEnter2D", true, p.Item1);
			}
			foreach (var p in touching.Except(now).ToList()) {
				if (p.Item1.go) p.Item1.go.Send("OnTriggerExit2D", true, p.Item2);
				if (p.Item2.go) p.Item2.go.Send("OnTriggerExit2D", true, p.Item1);
			}
			touching = now;
		}

		/// <summary>Calls a method by name at any access level; an optional parameter takes its default.</summary>
		internal static void Call(Component c, string name, bool hasArg, object arg) {
			int given = hasArg ? 1 : 0;
			var key = (c.GetType(), name, given);
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name
					&& x.GetParameters().Length >= given && x.GetParameters().Count(p => !p.IsOptional) <= given);
				methods[key] = m;
			}
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Select(p => p.DefaultValue).ToArray();
			if (hasArg) args[0] = arg is IConvertible && ps[0].ParameterType.IsPrimitive ? Convert.ChangeType(arg, ps[0].ParameterType) : arg;
			try {
				m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}
	}

	internal class Routine {
		public MonoBehaviour owner;
		public IEnumerator body;
		public float wakeAt;
		public int frame;

		public bool Step() {
			if (!body.MoveNext()) return false;
			frame = Engine.frame;
			// Any yield other than WaitForSeconds waits one frame, whereas Unity also waits on a
			// nested coroutine or on WaitForEndOfFrame.
			wakeAt = Time.time + (body.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}
	}

	public class Object {
		string _name;
		internal bool destroyed, dying;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b) {
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>Clones a GameObject tree; public fields pointing into it point into the clone.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			// Only a GameObject can be cloned here, and the rotation is ignored. Only public
			// fields carry over, so each script's private state starts fresh; Unity also copies
			// serialized private fields and can clone from a component.
			GameObject copy = ((GameObject)original).CloneTree(map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			foreach (var pair in map.ToList()) {
				if (!(pair.Key is Component from) || from is Transform) continue;
				foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object v = f.GetValue(from);
					if (v is GameObject[] list) v = list.Select(g => g != null && map.ContainsKey(g) ? map[g] : g).Cast<GameObject>().ToArray();
					else if (v != null && map.ContainsKey(v)) v = map[v];
					f.SetValue(pair.Value, v);
				}
			}
			copy.Wake();
			return copy;
		}

		public static void Destroy(Object o) { Destroy(o, 0); }

		/// <summary>Removes the object at the end of the frame, or after t seconds.</summary>
		public static void Destroy(Object o, float t) {
			if (o == null) return;
			if (t <= 0) o.dying = true;
			Engine.doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool awake, prefab;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.go = this;
			all.Add(this);
		}

		/// <summary>
		/// Activation only awakes objects never woken before; unlike Unity, no OnEnable or
		/// OnDisable is sent.
		/// </summary>
		public void SetActive(bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			if (value) Wake();
			else Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
		}

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (Transform t in transform.children.ToArray())
				foreach (GameObject g in t.go.Tree()) yield return g;
		}

		/// <summary>Awake, once, for each object of this tree that is now active.</summary>
		internal void Wake() {
			if (!Engine.loaded || prefab || !activeInHierarchy) return;
			if (!awake) {
				awake = true;
				foreach (Component c in components.ToArray()) Engine.Call(c, "Awake", false, null);
			}
			foreach (Transform t in transform.children.ToArray()) t.go.Wake();
		}

		internal GameObject CloneTree(Dictionary<object, object> map) {
			var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = copy;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.turnY = transform.turnY;
			map[transform] = copy.transform;
			foreach (Component c in components) {
				var k = (Component)Activator.CreateInstance(c.GetType());
				k.go = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in transform.children) t.go.CloneTree(map).transform.parent = copy.transform;
			return copy;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(c => r.type.IsInstanceOfType(c))) AddComponent(r.type);
			var k = (Component)Activator.CreateInstance(type);
			k.go = this;
			components.Add(k);
			if (awake && activeInHierarchy) Engine.Call(k, "Awake", false, null);
			return k;
		}

		public void SendMessage(string method) { Send(method, false, null); }
		public void SendMessage(string method, object value) { Send(method, true, value); }

		/// <summary>
		/// Sends even to an inactive object and says nothing when no component has the method.
		/// Unity's SendMessage skips inactive objects and by default reports a missing receiver.
		/// </summary>
		internal void Send(string method, bool hasArg, object arg) {
			foreach (Component c in components.ToArray())
				if (!c.destroyed) Engine.Call(c, method, hasArg, arg);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		/// <summary>
		/// An unknown tag gives an empty result here, where Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		/// <summary>The active object of that name (the host's taps and messages).</summary>
		public static GameObject Find(string name) {
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs to the first yield now; then each frame, waiting out WaitForSeconds in game time.</summary>
		public void StartCoroutine(IEnumerator routine) {
			var r = new Routine { owner = this, body = routine };
			if (r.Step()) Engine.routines.Add(r);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		internal float turnY;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the local values.</summary>
		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>
		/// Only a turn about y is kept, rounded to a multiple of 180: 180 mirrors, while 90 rounds
		/// to 0 and 270 to 2, so neither mirrors. Unity keeps the full rotation on all axes.
		/// </summary>
		bool mirrored { get { return Math.Abs(Math.Round(turnY / 180)) % 2 == 1; } }
		Vector3 ownScale { get { return new Vector3(mirrored ? -localScale.x : localScale.x, localScale.y, localScale.z); } }
		internal Vector3 lossyScale { get { return _parent == null ? ownScale : Vector3.Scale(_parent.lossyScale, ownScale); } }

		/// <summary>
		/// Read-only here and built only from the parent scale and the y mirror, unlike Unity's
		/// settable world position, which also applies rotation.
		/// </summary>
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
		}

		/// <summary>A turn of 180 about y mirrors x of the children.</summary>
		public void Rotate(Vector3 angles) { turnY = (turnY + angles.y) % 360; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		/// <summary>
		/// Prints x and y rounded to whole numbers and no z, where Unity prints all three with
		/// decimals.
		/// </summary>
		public override string ToString() { return "(" + Math.Round(x) + ", " + Math.Round(y) + ")"; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		/// <summary>
		/// Returns all zeros, unlike Unity's identity, whose w is 1.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	/// <summary>All from the host's clock, advanced by Engine.Frame.</summary>
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	/// <summary>Kept in a text file, one key=value a line, written on each Set.</summary>
	public static class PlayerPrefs {
		static string path;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static void Open(string file) {
			path = file;
			values.Clear();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file)) {
					int i = line.IndexOf('=');
					if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
				}
		}

		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static int GetInt(string key) { int.TryParse(GetString(key), out int i); return i; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		/// <summary>
		/// Writes the whole file on every set, where Unity holds changes in memory until Save or
		/// quit.
		/// </summary>
		public static void SetString(string key, string value) {
			values[key] = value;
			if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Screen {
		public static int width = 720, height = 1280;
	}

	public enum RuntimePlatform { WindowsEditor, Android }
	public enum SystemLanguage { English, Turkish }
	public enum KeyCode { Escape }
	public enum TextAnchor { UpperLeft }

	public static class Application {
		public static RuntimePlatform platform;
		public static SystemLanguage systemLanguage;
		/// <summary>Set by Quit; the host ends the run.</summary>
		public static bool quitRequested;
		public static void Quit() { Debug.Log("application: quit"); quitRequested = true; }
		/// <summary>The phone's browser is a device: the URL is printed.</summary>
		public static void OpenURL(string url) { Debug.Log("open url: " + url); }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
	}

	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		/// <summary>The host presses or releases a key for the next frame.</summary>
		public static void Key(KeyCode key, bool pressed) { (pressed ? down : up).Add(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>No sound device: what plays is printed.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		bool isPlaying;
		public void Play() { isPlaying = true; Debug.Log("sound: " + (clip != null ? clip.name : name) + (loop ? " (loop)" : "")); }
		public void Stop() { if (isPlaying) Debug.Log("sound stops: " + (clip != null ? clip.name : name)); isPlaying = false; }
	}

	public class Collider2D : Behaviour {
		internal virtual bool Overlaps(Collider2D other) { return false; }
		internal virtual bool Contains(Vector2 point) { return false; }
	}

	/// <summary>A box of size times the world scale, around the object's world position.</summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size;
		Vector3 half { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, 0); } }
		internal override bool Overlaps(Collider2D other) {
			var o = other as BoxCollider2D;
			if (o == null) return false;
			Vector3 d = transform.position - o.transform.position, h = half + o.half;
			return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y;
		}
		internal override bool Contains(Vector2 point) {
			Vector3 p = transform.position, h = half;
			return Math.Abs(point.x - p.x) <= h.x && Math.Abs(point.y - p.y) <= h.y;
		}
	}

	/// <summary>
	/// An empty marker here, so nothing moves or falls, while Unity's default dynamic Rigidbody2D
	/// falls under gravity.
	/// </summary>
	public class Rigidbody2D : Component { }

	public class Camera : Behaviour {
		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public static class LayerMask {
		/// <summary>The layer names the host declares; the index is the layer.</summary>
		public static string[] names = { "Default" };
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		/// <summary>The labels drawn this frame, kept for the screen.</summary>
		public static List<string> labels = new List<string>();
		/// <summary>
		/// Only records the text; nothing is drawn, and position and style are ignored.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}

	public interface ISocialPlatform {
		void Authenticate(Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievement, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}

	public class LocalUser {
		public void Authenticate(Action<bool> callback) { Social.Active.Authenticate(callback); }
	}

	/// <summary>Forwards to the platform made active (PlayGamesPlatform.Activate).</summary>
	public static class Social {
		public static ISocialPlatform Active;
		public static LocalUser localUser = new LocalUser();
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievement, double progress, Action<bool> callback) { Active.ReportProgress(achievement, progress, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}

	/// <summary>The Android bridge: each call is printed.</summary>
	public class AndroidJavaObject {
		protected string who;
		public AndroidJavaObject(string who) { this.who = who; }
		public void Call(string method, params object[] args) { Debug.Log("android: " + who + "." + method + "(" + string.Join(", ", args) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string name) : base(name) { }
		public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(who + "." + field); }
	}

	public static class WWW {
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public class HideInInspector : Attribute { }

	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
