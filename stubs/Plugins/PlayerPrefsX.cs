// Stand-in for the PlayerPrefsX helper (bools, bool arrays and string arrays in PlayerPrefs), written from the game's
// callers in src/ (not the helper's code). Each value is one PlayerPrefs entry under the given key: a bool is an int
// 0/1, a bool array a string of '0'/'1', a string array each string as "length:text" one after another.
using System.Text;
using UnityEngine;

public static class PlayerPrefsX {
	public static bool GetBool(string key) {
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool[] GetBoolArray(string key) {
		string s = PlayerPrefs.GetString(key, "");
		bool[] values = new bool[s.Length];
		for (int i = 0; i < s.Length; i++) values[i] = s[i] == '1';
		return values;
	}

	public static void SetBoolArray(string key, bool[] values) {
		StringBuilder s = new StringBuilder();
		foreach (bool v in values) s.Append(v ? '1' : '0');
		PlayerPrefs.SetString(key, s.ToString());
	}

	public static string[] GetStringArray(string key) {
		string s = PlayerPrefs.GetString(key, "");
		System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
		for (int i = 0; i < s.Length;) {
			int colon = s.IndexOf(':', i);
			int length = int.Parse(s.Substring(i, colon - i));
			values.Add(s.Substring(colon + 1, length));
			i = colon + 1 + length;
		}
		return values.ToArray();
	}

	public static void SetStringArray(string key, string[] values) {
		StringBuilder s = new StringBuilder();
		foreach (string v in values) s.Append(v.Length).Append(':').Append(v);
		PlayerPrefs.SetString(key, s.ToString());
	}
}
