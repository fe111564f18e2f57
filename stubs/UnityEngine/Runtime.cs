// Stand-in for the Unity 4.6 engine's static services (UnityEngine.dll), not the engine itself: time,
// input set by the host, application, player prefs kept in a file, resources, logs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1;
		/// <summary>The frame's time times timeScale.</summary>
		public static float deltaTime;
		/// <summary>Game time: the sum of deltaTime, so a time scale of 0 stops it.</summary>
		public static float time;
	}

	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input {
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static bool mouseHeld;

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

		/// <summary>Host: the key is down and up again in the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		/// <summary>Host: the pointer (mouse button 0 or a touch) and where it is.</summary>
		public static void SetPointer(bool held, Vector3 position) {
			mouseHeld = held;
			mousePosition = position;
		}

		internal static void EndFrame() { pressed.Clear(); }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		public static void OpenURL(string url) { Engine.Print("Open URL: " + url); }

		public static void Quit() {
			Engine.Print("Application.Quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) { Engine.Print("Log: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class Resources {
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		/// <summary>Host: keeps a prefab under a name, outside every scene.</summary>
		public static void Register(string name, GameObject prefab) {
			Engine.MakePrefab(prefab);
			registered[name] = prefab;
		}

		public static Object Load(string path) {
			Object found;
			return registered.TryGetValue(path, out found) ? found : null;
		}
	}

	/// <summary>Kept in a text file between runs, one "key&lt;TAB&gt;i|s&lt;TAB&gt;value" line a key.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string path = "PlayerPrefs.txt";

		/// <summary>Host: where the prefs are kept; setting it reads that file.</summary>
		public static string FilePath {
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(path)) {
						foreach (string line in File.ReadAllLines(path)) {
							string[] p = line.Split('\t');
							if (p.Length < 3) continue;
							int i;
							if (p[1] == "s") values[p[0]] = p[2];
							else if (int.TryParse(p[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) values[p[0]] = i;
						}
					}
				}
				return values;
			}
		}

		static void Set(string key, object value) {
			Values[key] = value;
			File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}
}
