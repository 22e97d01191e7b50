// Stand-in for PlayerPrefs (in memory, kept in a text file the host names), Resources (loading
// from the host's asset registry) and WWW.EscapeURL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Values keep their type: a getter of another type gives its default, as in Unity. The file has
	/// one key a line: "int" or "string", tab, key, tab, value; backslash, tab and line breaks escaped.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		// The file Save() writes; null keeps the prefs in memory only.
		static string filePath;

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

		public static void SetInt(string key, int value) { values[key] = value; }

		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetString(string key, string value) { values[key] = value ?? ""; }

		public static void DeleteKey(string key) { values.Remove(key); }

		public static void Save()
		{
			if (string.IsNullOrEmpty(filePath)) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in All())
			{
				sb.Append(values[kv.Key] is int ? "int" : "string").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			}
			File.WriteAllText(filePath, sb.ToString());
		}

		/// <summary>Host: forgets the prefs in memory, reads them from path (a missing file is empty) and saves there from now on.</summary>
		public static void LoadFrom(string path)
		{
			values.Clear();
			filePath = path;
			if (!File.Exists(path)) return;
			int lineNo = 0;
			foreach (string line in File.ReadAllLines(path))
			{
				lineNo++;
				if (line.Length == 0) continue;
				string[] parts = line.Split('\t');
				string value = parts.Length == 3 ? Unescape(parts[2]) : null;
				if (parts.Length == 3 && parts[0] == "int" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[Unescape(parts[1])] = i;
				else if (parts.Length == 3 && parts[0] == "string") values[Unescape(parts[1])] = value;
				else Debug.LogWarning("PlayerPrefs: skipped line " + lineNo + " of " + path);
			}
		}

		/// <summary>Host: every key with its value as text, sorted by key.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All()
		{
			List<string> keys = new List<string>(values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys) yield return new KeyValuePair<string, string>(key, Convert.ToString(values[key], CultureInfo.InvariantCulture));
		}

		internal static void Reset()
		{
			values.Clear();
			filePath = null;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 == s.Length) { sb.Append(c); continue; }
				char n = s[++i];
				sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
			}
			return sb.ToString();
		}
	}

	public static class Resources
	{
		static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		/// <summary>Host: the assets found at path (several for a sprite sheet), replacing what was there.</summary>
		public static void Register(string path, params Object[] items)
		{
			assets.RemoveAll(a => Same(a.Key, path));
			foreach (Object item in items) assets.Add(new KeyValuePair<string, Object>(path, item));
		}

		public static Object Load(string path) { return Load<Object>(path); }

		public static T Load<T>(string path) where T : Object
		{
			foreach (KeyValuePair<string, Object> a in assets)
			{
				if (Same(a.Key, path) && a.Value is T t) return t;
			}
			return null;
		}

		/// <summary>The assets of type T at path or in the folder path, in the order they were registered.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			foreach (KeyValuePair<string, Object> a in assets)
			{
				bool inside = Same(a.Key, path) || path.Length == 0 || a.Key.StartsWith(path.TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase);
				if (inside && a.Value is T t) found.Add(t);
			}
			return found.ToArray();
		}

		static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
	}

	public class WWW
	{
		/// <summary>Percent-encodes as a form value: UTF-8, unreserved characters kept, space as '+'.</summary>
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}
