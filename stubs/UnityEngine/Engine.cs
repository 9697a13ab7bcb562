// A plain stand-in for the Unity engine, not Unity itself: no renderer, no sound device and no real
// physics engine. It holds only the members that src/, the example and the tests call.
// This file: the frame loop that the host drives, and the engine's services to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side: it builds scenes, sets the held input, then steps frames of 1/60 s.
	/// </summary>
	public static class Engine {
		/// <summary>
		/// Where the engine says what happens: logs, clips played, objects destroyed, levels loaded,
		/// exceptions from scripts.
		/// </summary>
		public static Action<string> print = Console.WriteLine;

		/// <summary>
		/// Called with a level's name once the scene is cleared, to build that scene.
		/// </summary>
		public static Action<string> buildLevel = name => { };

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		private static Dictionary<GameObject, double> doomed = new Dictionary<GameObject, double>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static int frame;
		internal static double now;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double resumeAt;
		}

		public static IEnumerable<GameObject> scene {
			get { return objects; }
		}

		/// <summary>
		/// Empties the scene and sets time, input and random numbers back to their start.
		/// </summary>
		public static void reset() {
			clearScene();
			Input.hold();
			Input.before.Clear();
			Application.levelToLoad = null;
			Application.loadedLevelName = null;
			Random.seed = 1;
			frame = 0;
			now = 0;
		}

		/// <summary>
		/// Keeps an object out of the scene, as a prefab that Instantiate copies.
		/// </summary>
		public static GameObject prefab(GameObject go) {
			objects.Remove(go);
			return go;
		}

		/// <summary>
		/// One frame: Start where due, FixedUpdate, the physics step, Update, coroutines, then what
		/// waits for the end of the frame.
		/// </summary>
		public static void step() {
			frame++;
			now = frame * (double)Time.deltaTime;
			List<GameObject> live = new List<GameObject>(objects);
			foreach (GameObject go in live) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour script = c as MonoBehaviour;
					if (script != null && !script.started) {
						script.started = true;
						call(script, "Start");
					}
				}
			}
			foreach (GameObject go in live) {
				send(go, "FixedUpdate");
			}
			Physics2D.step();
			foreach (GameObject go in live) {
				send(go, "Update");
			}
			foreach (Routine r in routines.ToArray()) {
				if (now >= r.resumeAt - 1e-6 && routines.Remove(r)) {
					resume(r);
				}
			}
			endFrame();
		}

		private static void endFrame() {
			Input.before = new HashSet<string>(Input.held);
			foreach (KeyValuePair<GameObject, double> d in new List<KeyValuePair<GameObject, double>>(doomed)) {
				if (now >= d.Value - 1e-6) {
					doomed.Remove(d.Key);
					d.Key.destroyed = true;
					objects.Remove(d.Key);
					routines.RemoveAll(r => r.owner.gameObject == d.Key);
					print(d.Key.name + " destroyed");
				}
			}
			string level = Application.levelToLoad;
			if (level != null) {
				Application.levelToLoad = null;
				clearScene();
				Application.loadedLevelName = level;
				print("load level " + level);
				buildLevel(level);
			}
		}

		private static void clearScene() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			Physics2D.reset();
		}

		internal static void destroyAt(GameObject go, float t) {
			if (!doomed.ContainsKey(go) || doomed[go] > now + t) {
				doomed[go] = now + t;
			}
		}

		internal static void resume(Routine r) {
			try {
				if (!r.routine.MoveNext()) {
					return;
				}
			} catch (Exception e) {
				report(r.owner, "coroutine", e);
				return;
			}
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.resumeAt = now + (wait != null ? wait.seconds : 0);
			routines.Add(r);
		}

		/// <summary>
		/// Sends a message to every script on the object that has a method of that name, private
		/// ones too.
		/// </summary>
		internal static void send(GameObject go, string message, params object[] args) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour) {
					call((MonoBehaviour)c, message, args);
				}
			}
		}

		private static void call(MonoBehaviour script, string message, params object[] args) {
			string key = script.GetType().FullName + "." + message;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = method;
			}
			if (method == null) {
				return;
			}
			try {
				method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				report(script, message, e.InnerException);
			}
		}

		private static void report(MonoBehaviour script, string message, Exception e) {
			print(script.GetType().Name + "." + message + " threw " + e.GetType().Name + ": " + e.Message);
		}
	}

	public static class Time {
		public static float time {
			get { return (float)Engine.now; }
		}

		public static float deltaTime {
			get { return 1 / 60f; }
		}
	}

	public static class Input {
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> before = new HashSet<string>();
		private static Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// Sets what is held from the next frame on: key and button names, and axes as
		/// "name=value"; all else is let go.
		/// </summary>
		public static void hold(params string[] inputs) {
			held.Clear();
			axes.Clear();
			foreach (string input in inputs) {
				string[] parts = input.Split('=');
				if (parts.Length == 2) {
					axes[parts[0].Trim()] = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
				} else {
					held.Add(input.Trim());
				}
			}
		}

		public static float GetAxis(string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKey(string name) {
			return held.Contains(name);
		}

		/// <summary>
		/// True only on the first frame that a key is held.
		/// </summary>
		public static bool GetKeyDown(string name) {
			return held.Contains(name) && !before.Contains(name);
		}
	}

	public static class Application {
		internal static string levelToLoad;

		/// <summary>
		/// The level last loaded, as the engine names it.
		/// </summary>
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The scene is cleared and the level built at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) {
			levelToLoad = name;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.print(message.ToString());
		}
	}
}
