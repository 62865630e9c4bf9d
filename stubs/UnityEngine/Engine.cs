// Stand-in for Unity: the frame loop, which is the host's side (Engine), and the engine services
// the game's scripts call (Time, Input, Screen, Application, PlayerPrefs, Debug, WaitForSeconds).
// Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>The host's side: levels, the objects of the current one, and one frame at a time.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static readonly List<GameObject> toDestroy = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static bool building;
		internal static int? pendingLevel;
		static int frameCount;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
			public int frame;

			// Runs to the next yield; false when it has ended.
			public bool Step()
			{
				frame = frameCount;
				if (!steps.MoveNext()) return false;
				resumeAt = steps.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
				return true;
			}
		}

		/// <summary>Registers the builder of a level for Application.LoadLevel.</summary>
		public static void AddLevel(int number, Action builder) { levels[number] = builder; }

		/// <summary>Takes an object out of the scene: a prefab, only copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in go.Tree()) { g.inScene = false; scene.Remove(g); }
			return go;
		}

		/// <summary>Destroys every object of the current level, builds the level, then wakes its active behaviours in creation order.</summary>
		public static void LoadLevel(int number)
		{
			foreach (GameObject g in scene) g.destroyed = true;
			scene.Clear();
			routines.Clear();
			touching.Clear();
			building = true;
			try { levels[number](); }
			finally { building = false; }
			Application.loadedLevel = number;
			foreach (GameObject g in scene.ToArray()) Wake(g);
		}

		internal static void Refresh(GameObject go)
		{
			if (!building && go.inScene) foreach (GameObject g in go.Tree()) Wake(g);
		}

		// Sends Awake, OnEnable and OnDisable as the object's state in the hierarchy now asks.
		static void Wake(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c is AudioSource a && a.playOnAwake && !a.woke && g.activeInHierarchy) { a.woke = true; a.Play(); }
				if (!(c is MonoBehaviour b) || g.destroyed) continue;
				if (!b.awoken && g.activeInHierarchy) { b.awoken = true; b.Send("Awake"); }
				bool want = g.activeInHierarchy;
				if (want && !b.live) { b.live = true; b.Send("OnEnable"); }
				else if (!want && b.live) { b.live = false; b.Send("OnDisable"); }
			}
		}

		/// <summary>The components of type T on the active objects of the level.</summary>
		public static IEnumerable<T> Active<T>() where T : Component
		{
			foreach (GameObject g in scene.ToArray())
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is T t) yield return t;
		}

		static void Each(string message, Func<MonoBehaviour, bool> first = null)
		{
			foreach (MonoBehaviour b in new List<MonoBehaviour>(Active<MonoBehaviour>()))
				if (b.live && !b.gameObject.destroyed && (first == null || first(b))) b.Send(message);
		}

		/// <summary>One frame: time, Start, Update, coroutines, triggers, LateUpdate, bodies and clips moved, destroys and a level load, key edges cleared.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			Each("Start", b => { bool s = b.started; b.started = true; return !s; });
			Each("Update");
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner.live) routines.Remove(r);
				else if (r.frame < frameCount && Time.time >= r.resumeAt && !r.Step()) routines.Remove(r);
			}
			Triggers();
			Each("LateUpdate");
			foreach (Rigidbody r in Active<Rigidbody>()) r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
			foreach (Animation a in Active<Animation>()) a.Advance(Time.deltaTime);
			foreach (GameObject g in toDestroy.ToArray())
			{
				foreach (GameObject d in g.Tree()) { d.destroyed = true; scene.Remove(d); }
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			}
			toDestroy.Clear();
			if (pendingLevel != null) { int n = pendingLevel.Value; pendingLevel = null; LoadLevel(n); }
			Input.down.Clear();
			Input.up.Clear();
		}

		// Each pair of active box colliders that has just begun to overlap, one of them a trigger.
		static void Triggers()
		{
			var boxes = new List<BoxCollider>(Active<BoxCollider>());
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					TriggerEnter(a, b);
					TriggerEnter(b, a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void TriggerEnter(Collider own, Collider other)
		{
			foreach (Component c in own.gameObject.components.ToArray()) if (c is MonoBehaviour m && m.live) m.Send("OnTriggerEnter", other);
		}
	}

	public static class Time
	{
		/// <summary>The host's fixed step.</summary>
		public static float deltaTime = 1 / 30f;
		public static float time;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>What the host presses, sets and touches reaches the game here.</summary>
	public static class Input
	{
		internal static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly List<Vector2> touches = new List<Vector2>();
		public static Vector3 acceleration;

		public static void PressKey(string key) { down.Add(key); }
		public static void ReleaseKey(string key) { up.Add(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static bool GetKeyDown(string key) { return down.Contains(key); }
		public static bool GetKeyUp(string key) { return up.Contains(key); }
		public static float GetAxis(string name) { axes.TryGetValue(name, out float v); return v; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return new Touch { position = touches[i] }; }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public enum RuntimePlatform { WindowsPlayer = 2, Android = 11 }

	public static class Application
	{
		/// <summary>Not Android unless the host says so.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int loadedLevel;
		/// <summary>Carried out at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
	}

	/// <summary>Kept in a plain text file of key=value lines at path, written on every Set.</summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;
		static string loaded;

		static Dictionary<string, string> Values
		{
			get
			{
				if (loaded == path) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
				loaded = path;
				return values;
			}
		}

		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue) { return int.TryParse(GetString(key, null), out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}

	/// <summary>Text to stderr; a line drawn is not drawn.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
