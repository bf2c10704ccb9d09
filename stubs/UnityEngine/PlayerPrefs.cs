// Stand-in for the Unity engine: PlayerPrefs kept in a plain text file in the working folder (not Unity's code).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string File = "playerprefs.prefs";
		static Dictionary<string, object> data;

		// One line per key: type (i, f, s), key, value; key and value escaped.
		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (var parts in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).Where(p => p.Length == 3))
					{
						string k = Uri.UnescapeDataString(parts[1]), v = Uri.UnescapeDataString(parts[2]);
						data[k] = parts[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: parts[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return data;
			}
		}

		internal static void Reload() => data = null;

		/// <summary>
		/// Each Set rewrites the whole file at once, whereas Unity writes PlayerPrefs to disk only
		/// on PlayerPrefs.Save or when the application quits.
		/// </summary>
		static void Set(string key, object value)
		{
			Data[key] = value;
			System.IO.File.WriteAllLines(File, data.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" +
				Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
	}
}
