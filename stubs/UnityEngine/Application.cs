// Stand-in for the Unity engine: Application, Time, Debug, PlayerPrefs and the script attributes
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { English = 10 }

	public static class Application
	{
		public static string persistentDataPath => EngineHost.PersistentDataPath;
		// The bundles shipped with the player: the web root's folders
		public static string streamingAssetsPath => EngineHost.WebRoot;
		/// <summary>
		/// Always Android here, while Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; }

		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		public static void Quit()
		{
			if (EngineHost.s_Quit) return;
			EngineHost.s_Quit = true;
			Life.Quit();
		}
	}

	// Virtual time: each frame adds 1/60 s times timeScale
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Unity measures the real time between frames; here it is a fixed frame time scaled by
		/// timeScale.
		/// </summary>
		public static float deltaTime => (float)(EngineHost.kFrameTime * timeScale);
		public static float time => (float)EngineHost.s_Time;
	}

	public static class Debug
	{
		public static void Log(object message) => Write("", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);

		public static void LogException(Exception exception)
		{
			string where = exception.StackTrace?.Split('\n')[0].Trim();
			Write("Exception: ", exception.GetType().FullName + ": " + exception.Message + (where == null ? "" : " " + where));
		}

		static void Write(string kind, object message) =>
			Console.WriteLine(kind + (message?.ToString() ?? "Null").Replace("\r", "").Replace("\n", " | "));
	}

	// Kept in <persistentDataPath>/PlayerPrefs.txt, read on first use and written on every change
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_Path;
		internal static bool s_Loaded;

		static string FilePath => EngineHost.PersistentDataPath == null ? null : Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Loaded && s_Path == EngineHost.PersistentDataPath) return s_Values;
				s_Loaded = true;
				s_Path = EngineHost.PersistentDataPath;
				s_Values.Clear();
				if (FilePath != null && File.Exists(FilePath))
					foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
						s_Values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString();
				return s_Values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Unity writes preferences to disk on Save or on quit; here every Set rewrites the
			// whole file at once.
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			if (FilePath == null) return;
			Directory.CreateDirectory(EngineHost.PersistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;
		public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
	}
}
