// A stand-in for the Unity engine, not Unity's own API: it holds the scene and runs frames as the
// engine's player loop does. The example program and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		// What the GUI drew in the last frame, in screen pixels.
		public static List<string> drawn = new List<string>();
		public static Dictionary<string, object> prefs = new Dictionary<string, object>();
		// Makes a level's objects, as loading its scene would.
		public static Action<string> build;
		public static bool quit;
		internal static string pendingLevel;
		internal static KeyCode? queuedKey, keyDown;
		internal static Vector3? queuedTap, tap;
		internal static bool pointerDown;
		internal static Vector3 pointer;

		public static IEnumerable<T> All<T>() {
			return objects.SelectMany(o => o.components).OfType<T>();
		}

		public static void Load(string level) {
			objects.Clear();
			Application.loadedLevel = Array.IndexOf(Application.levels, level);
			Application.loadedLevelName = level;
			Time.timeSinceLevelLoad = 0;
			build(level);
		}

		public static void PressKey(KeyCode key) {
			queuedKey = key;
		}

		// x, y: screen pixels from the top-left corner, as the GUI counts them.
		public static void Tap(float x, float y) {
			queuedTap = new Vector3(x, y, 0);
		}

		// The pointer reaches scripts as the mouse, from the bottom-left corner.
		public static void Touch(float x, float y) {
			pointerDown = true;
			pointer = new Vector3(x, Screen.height - y, 0);
		}

		public static void Lift() {
			pointerDown = false;
		}

		public static void Collide(GameObject hit, GameObject other) {
			Collision collision = new Collision();
			collision.gameObject = other;
			foreach (MonoBehaviour script in hit.components.OfType<MonoBehaviour>().ToList())
				Send(script, "OnCollisionEnter", collision);
		}

		public static void Frame() {
			keyDown = queuedKey;
			tap = queuedTap;
			queuedKey = null;
			queuedTap = null;
			List<MonoBehaviour> scripts = objects.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour script in scripts) {
				if (!script.started) {
					script.started = true;
					Send(script, "Start");
				}
			}
			if (Time.timeScale > 0) {
				float step = Time.fixedDeltaTime * Time.timeScale;
				Time.time += step;
				Time.timeSinceLevelLoad += step;
				foreach (MonoBehaviour script in scripts)
					Send(script, "FixedUpdate");
			}
			foreach (MonoBehaviour script in scripts)
				Send(script, "Update");
			drawn.Clear();
			foreach (MonoBehaviour script in scripts) {
				GUI.matrix = Matrix4x4.identity;
				Send(script, "OnGUI");
			}
			keyDown = null;
			tap = null;
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		// The scripts' message methods are private: the engine calls them by name.
		static void Send(MonoBehaviour script, string message, params object[] args) {
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
