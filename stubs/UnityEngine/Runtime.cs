// Stand-in for the Unity engine's runtime services: Time, Input, Application, QualitySettings, Debug,
// PlayerPrefs (kept in a plain text file) and scene loading (SceneManager, AsyncOperation).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// Always Android in this stub, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in the file named by the PLAYERPREFS environment variable, else playerprefs.txt; a line a key: kind, key, value.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t', 3);
				if (parts[0] == "i") values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else if (parts[0] == "f") values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
				else values[parts[1]] = parts[2];
			}
		}

		static object Get(string key)
		{
			if (values == null) Load();
			values.TryGetValue(key, out object value);
			return value;
		}

		/// <summary>
		/// This stub rewrites the whole file on every set, whereas Unity keeps changes in memory
		/// until PlayerPrefs.Save or quitting.
		/// </summary>
		static void Set(string key, object value)
		{
			if (values == null) Load();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				lines.Add(kind + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(FilePath, lines);
		}

		public static bool HasKey(string key) { return Get(key) != null; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key) is int v ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key) is float v ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key) is string v ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
		internal int scene;
	}
}

namespace UnityEngine.SceneManagement
{
	// Loads at the end of the frame; an async load over a few frames.
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			Engine.pendingAsync = new AsyncOperation { scene = sceneBuildIndex };
			return Engine.pendingAsync;
		}
	}
}
