// Stand-in for the Unity engine's runtime services (Time, Input, Screen, Application, PlayerPrefs,
// Debug, coroutine yields, WWW), written from the game's calls. The host sets the input and the
// screen; there is no network, so a WWW request finishes at once with an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		static float scale = 1f;

		/// <summary>1/60 s times the time scale: a scale of 0 stops timers, tweens and waits.</summary>
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)now; } }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance() { deltaTime = Engine.FrameTime * scale; now += deltaTime; }
		internal static void Reset() { now = 0; scale = 1f; deltaTime = 0f; }
	}

	public enum KeyCode { None, Escape, Home }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		/// <summary>Set by the host from the player's tilt.</summary>
		public static Vector3 acceleration { get; set; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		/// <summary>The host holds a key for the next frame.</summary>
		public static void Hold(KeyCode key) { held.Add(key); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
		public static int sleepTimeout;
	}

	public enum SystemLanguage { English, Korean }

	public class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		/// <summary>The load takes 30 frames (0.5 s, whatever the time scale), while the current scene runs on; then it is replaced.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.RequestLoad(name);
			return new AsyncOperation();
		}
		public static void Quit() { Engine.QuitRequested = true; }

		/// <summary>Follows the machine's locale: Korean for ko, else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string locale = new[] { "LC_ALL", "LC_MESSAGES", "LANG" }.Select(Environment.GetEnvironmentVariable).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? "";
				return locale.StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English;
			}
		}
	}

	/// <summary>Saved values, kept for the whole run; the host reads and writes them from a file.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		/// <summary>One "type key value" a line, tab separated: i, f or s.</summary>
		public static void Load(string file)
		{
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				if (p[0] == "i") values[p[1]] = int.Parse(p[2]);
				else if (p[0] == "f") values[p[1]] = float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture);
				else values[p[1]] = p[2].Replace("\\n", "\n");
			}
		}

		public static void Save(string file)
		{
			File.WriteAllLines(file, values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
				(kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString().Replace("\n", "\\n"))));
		}
	}

	public static class Debug
	{
		/// <summary>Where the log goes; a test may silence it.</summary>
		public static TextWriter output = Console.Error;
		public static void Log(object message) { output.WriteLine(message); }
		public static void LogError(object message) { output.WriteLine("Error: " + message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	/// <summary>There is no network here: a request is done at once with an error and the engine's 8x8 error texture.</summary>
	public sealed class WWW
	{
		public WWW(string url) { }
		public bool isDone { get { return true; } }
		public Texture2D texture { get { return new Texture2D(8, 8); } }
	}
}
