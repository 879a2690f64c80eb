// Stand-in for the Unity engine: time, screen, input, application, saved settings, sound and the
// phone's Java side. Nothing is heard; the ad service only prints what it is asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameTime = 1f / 30;
		internal static float scaled, real, delta;
		public static float timeScale = 1;
		/// <summary>The frame time times timeScale as it was when the frame began, so 0 while paused.</summary>
		public static float deltaTime { get { return delta; } }
		public static float time { get { return scaled; } }
		public static float realtimeSinceStartup { get { return real; } }
	}

	public static class Screen
	{
		internal static int w = 480, h = 800;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}

	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, Menu, Home }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool held;
		internal static KeyCode down = KeyCode.None;

		/// <summary>Screen pixels, origin bottom-left.</summary>
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == down; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index", "no touches"); }
	}

	public enum SystemLanguage { Chinese, English }

	public static class Application
	{
		internal static int level = -1;
		internal static string pending;
		internal static int pendingFrames;

		/// <summary>Chinese when the process's UI culture is Chinese, else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English; }
		}

		public static int loadedLevel { get { return level; } }
		public static bool isLoadingLevel { get { return pending != null; } }

		/// <summary>The scene is built at the end of this frame.</summary>
		public static void LoadLevel(string name) { pending = name; pendingFrames = 0; }
		/// <summary>The scene is built a few frames later; isLoadingLevel is true until then.</summary>
		public static void LoadLevelAsync(int index) { pending = Engine.SceneName(index); pendingFrames = 3; }

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			Host.quit = true;
		}
	}

	/// <summary>Ints by key, kept in the file the host names (none named: memory only).</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string file;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}

		internal static void Load(string path)
		{
			values = new Dictionary<string, int>();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.LastIndexOf('=');
				int v;
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v)) values[line.Substring(0, eq)] = v;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// <summary>Plays its clip for the clip's length; nothing is heard.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		[NonSerialized] float _started = -1;

		public void Play() { _started = Time.realtimeSinceStartup; }
		public bool isPlaying
		{
			get { return _started >= 0 && clip != null && (loop || Time.realtimeSinceStartup - _started < clip.length); }
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	/// <summary>The phone's Java side: the activity answers getServerVale with 1 and prints every other call.</summary>
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) { Console.WriteLine("[ad] " + methodName); }

		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "getServerVale") return (T)(object)1;
			Console.WriteLine("[ad] " + methodName);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			{
				return (T)(object)new AndroidJavaObject("currentActivity");
			}
			throw new InvalidOperationException(className + "." + fieldName);
		}
	}
}
