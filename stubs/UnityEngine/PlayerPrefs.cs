// Stand-in for UnityEngine.PlayerPrefs (Unity is not rebuilt here): typed int and string values kept in a
// text file, one "int KEY=VALUE" or "string KEY=VALUE" a line; the path comes from BOMBASTIC_PREFS,
// default prefs.txt in the working folder. Loaded when first used, written by Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's store, every value lives in one dictionary read from the file on first use,
	/// and Save rewrites the whole file, escaping backslashes, line breaks and '=' so each entry
	/// stays on one line.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;

		private static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("BOMBASTIC_PREFS");
				return string.IsNullOrEmpty(path) ? "prefs.txt" : path;
			}
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int space = line.IndexOf(' ');
							int eq = line.IndexOf('=');
							if (space < 0 || eq < space)
							{
								continue;
							}
							string type = line.Substring(0, space);
							string key = Unescape(line.Substring(space + 1, eq - space - 1));
							string value = Unescape(line.Substring(eq + 1));
							int i;
							if (type == "int" && int.TryParse(value, out i))
							{
								values[key] = i;
							}
							else if (type == "string")
							{
								values[key] = value;
							}
						}
					}
				}
				return values;
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e");
		}

		private static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					b.Append(s[i] == 'n' ? '\n' : (s[i] == 'r' ? '\r' : (s[i] == 'e' ? '=' : s[i])));
				}
				else
				{
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				b.Append(pair.Value is int ? "int " : "string ").Append(Escape(pair.Key)).Append('=').Append(Escape(pair.Value.ToString())).Append('\n');
			}
			File.WriteAllText(FilePath, b.ToString());
		}
	}
}
