// A stand-in for the Unity engine: input, saved preferences (kept in memory), levels, time and
// the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition { get { return Engine.pointer; } }

		public static bool GetKeyDown(KeyCode key) {
			return Engine.keyDown == key;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && Engine.pointerDown;
		}
	}

	public static class PlayerPrefs {
		public static int GetInt(string key) {
			return Engine.prefs.GetValueOrDefault(key) is int value ? value : 0;
		}

		public static string GetString(string key) {
			return Engine.prefs.GetValueOrDefault(key) as string ?? "";
		}

		public static void SetInt(string key, int value) {
			Engine.prefs[key] = value;
		}

		public static void SetString(string key, string value) {
			Engine.prefs[key] = value;
		}

		public static void Save() {
		}

		public static void DeleteAll() {
			Engine.prefs.Clear();
		}
	}

	public static class Application {
		// The build order: the index of a level is its place here.
		public static readonly string[] levels = { "mainMenu", "scene1", "scene2", "scene3", "scene4", "scene5", "scene6", "scene7", "scene8", "scene9", "scene10" };
		public static int loadedLevel;
		public static string loadedLevelName;

		// The level replaces the scene at the end of the frame. An index past the build order is
		// logged and loads nothing, as in the engine.
		public static void LoadLevel(int index) {
			if (index < levels.Length)
				Engine.pendingLevel = levels[index];
			else
				Debug.Log("Level " + index + " is not in the build order");
		}

		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}

		public static void Quit() {
			Console.WriteLine("Application.Quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("Application.OpenURL " + url);
		}
	}

	public static class Time {
		public static float timeScale = 1, time, fixedDeltaTime = 0.02f, timeSinceLevelLoad;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
