// Stand-in for the Unity engine, not the engine itself: the frame loop that the host runs, scene
// loading, input, stored preferences and the ray cast, with only the members that src/ and the
// host call. What a player would see or hear outside the objects is written to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	// The host's side: it registers a builder for each scene and runs the frames.
	public static class Engine {
		internal const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static double now;
		static int frame;
		internal static string levelToLoad;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public WWW www;
			public int frame;
		}

		public static void Register (string scene, Action build) { scenes[scene] = build; }

		public static GameObject Find (string name) { return objects.Find(o => o.name == name); }

		// Ends the scene's objects and their coroutines, then builds the named scene.
		public static void Load (string scene) {
			if (!scenes.ContainsKey(scene)) {
				Console.WriteLine("no scene \"" + scene + "\"");
				return;
			}
			foreach (GameObject o in objects.ToList())
				o.SendMessage("OnDestroy");
			objects.Clear();
			routines.Clear();
			touching.Clear();
			Console.WriteLine("loaded " + scene);
			scenes[scene]();
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
				Frame();
		}

		public static void Frame () {
			now += Time.deltaTime;
			frame++;
			List<GameObject> active = objects.FindAll(o => o.activeSelf);
			foreach (GameObject o in active)
				foreach (MonoBehaviour s in o.GetComponents<MonoBehaviour>())
					if (!s.started) {
						s.started = true;
						Call(s, "Start");
					}
			foreach (GameObject o in active)
				foreach (MonoBehaviour s in o.GetComponents<MonoBehaviour>())
					if (s.started && o.activeSelf)
						Call(s, "Update");
			Triggers();
			foreach (Routine r in routines.ToList()) {
				if (r.frame == frame)
					continue;
				if (r.www != null)
					r.www.Wait();
				if (now + 1e-4 >= r.until && !Step(r))
					routines.Remove(r);
			}
			Input.mouseButtonUp = false;
			Input.keyHeld = null;
			if (levelToLoad != null) {
				string scene = levelToLoad;
				levelToLoad = null;
				Load(scene);
			}
		}

		// Pairs of active colliders, one of them a trigger, whose boxes have just come to overlap.
		static void Triggers () {
			List<Collider> colliders = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			HashSet<Tuple<Collider, Collider>> overlapping = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.Overlaps(b)) {
						Tuple<Collider, Collider> pair = Tuple.Create(a, b);
						overlapping.Add(pair);
						if (!touching.Contains(pair)) {
							a.gameObject.SendMessage("OnTriggerEnter", b);
							b.gameObject.SendMessage("OnTriggerEnter", a);
						}
					}
				}
			touching = overlapping;
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r))
				routines.Add(r);
		}

		// Runs a coroutine to its next yield; false once it has ended.
		static bool Step (Routine r) {
			try {
				if (!r.body.MoveNext())
					return false;
			} catch (Exception e) {
				Report(r.owner, "coroutine", e);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0 : now + wait.seconds;
			r.www = r.body.Current as WWW;
			r.frame = frame;
			return true;
		}

		// An exception ends that call alone, and the frames go on.
		internal static void Call (MonoBehaviour s, string method, object value = null) {
			MethodInfo m = s.GetType().GetMethod(method, AnyMember);
			if (m == null)
				return;
			try {
				m.Invoke(s, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Report(s, method, e.InnerException);
			}
		}

		static void Report (MonoBehaviour s, string where, Exception e) {
			Console.WriteLine(e.GetType().Name + " in " + s.GetType().Name + "." + where + ": " + e.Message);
		}
	}

	public static class Time {
		public static float deltaTime = 1f / 60;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		// Loads at the end of the frame.
		public static void LoadLevel (string name) { Engine.levelToLoad = name; }
		public static void OpenURL (string url) { Console.WriteLine("open " + url); }
		public static void Quit () { Console.WriteLine("quit"); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum KeyCode { Escape }

	// The host sets the button and the key for one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseButtonUp;
		public static KeyCode? keyHeld;
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseButtonUp; }
		public static bool GetKey (KeyCode key) { return keyHeld == key; }
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	// Screen x, y are world x, y.
	public sealed class Camera {
		public static readonly Camera main = new Camera();
		public Ray ScreenPointToRay (Vector3 position) { return new Ray { origin = position }; }
	}

	public static class Physics {
		// Hits the nearest active collider whose box holds the ray's x and y.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			foreach (GameObject o in Engine.objects) {
				Collider c = o.activeSelf ? o.GetComponent<Collider>() : null;
				if (c != null && c.Holds(ray.origin.x, ray.origin.y)
					&& (hit.collider == null || o.transform.position.z < hit.collider.transform.position.z))
					hit.collider = c;
			}
			return hit.collider != null;
		}
	}

	// Lives across scenes; a key never set reads as 0, 0f or "".
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> stored = new Dictionary<string, object>();
		public static void SetInt (string key, int value) { stored[key] = value; }
		public static void SetFloat (string key, float value) { stored[key] = value; }
		public static void SetString (string key, string value) { stored[key] = value; }
		public static int GetInt (string key) { return Read(key, 0); }
		public static float GetFloat (string key) { return Read(key, 0f); }
		public static string GetString (string key) { return Read(key, ""); }
		public static void DeleteAll () { stored.Clear(); }
		// For the host: what is stored under the key, or null.
		public static object Stored (string key) { return Read<object>(key, null); }

		static T Read<T> (string key, T unset) { object v; return stored.TryGetValue(key, out v) && v is T ? (T)v : unset; }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 600;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static int seed { set { generator = new System.Random(value); } }
		// The upper bound is excluded.
		public static int Range (int min, int max) { return generator.Next(min, max); }
		public static float Range (float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}
}
