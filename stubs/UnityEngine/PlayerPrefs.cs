// Stand-in for the Unity engine: not the engine, only the part of it that the game's scripts call.
// The saved values are kept in one file, so that a second start reads what the first saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static string path;
		private static Dictionary<string, string> values;

		/// <summary>The file the values live in; the environment's PLAYERPREFS_FILE, else game.prefs here.</summary>
		public static string FilePath
		{
			get { return path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "game.prefs"; }
			set { path = value; values = null; }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			int number;
			return Values.TryGetValue(key, out value) && int.TryParse(value, out number) ? number : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
