// Stand-in for Unity's engine: PlayerPrefs, kept in a file under Application.persistentDataPath on Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Stored
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Dictionary<string, object> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null)
					return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath)) {
					Stored s = JsonSerializer.Deserialize<Stored>(File.ReadAllText(FilePath));
					foreach (var p in s.ints) prefs[p.Key] = p.Value;
					foreach (var p in s.floats) prefs[p.Key] = p.Value;
					foreach (var p in s.strings) prefs[p.Key] = p.Value;
				}
				return prefs;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static void Save()
		{
			Stored s = new Stored();
			foreach (var p in Prefs) {
				if (p.Value is int) s.ints[p.Key] = (int)p.Value;
				else if (p.Value is float) s.floats[p.Key] = (float)p.Value;
				else s.strings[p.Key] = (string)p.Value;
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			// Nothing reaches the file until Save is called, while Unity also writes preferences
			// when the application quits.
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s));
		}

		internal static void HostReset()
		{
			prefs = null;
			if (Application.persistentDataPath != null && File.Exists(FilePath))
				File.Delete(FilePath);
		}
	}
}
