// Stand-in for UnityEngine's PlayerPrefs (engine not available here): values kept in a plain text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // One entry a line: type (i, f or s), key and value, tab separated, with \\, \t and \n escaped.
        static Dictionary<string, object> dicValue;
        static string strPath;

        /// <summary>
        /// Unity's PlayerPrefs has no such property; assigning it drops the loaded values, so the
        /// next access reads the new file and any changes not yet saved are lost.
        /// </summary>
        public static string FilePath
        {
            get { return strPath ?? Environment.GetEnvironmentVariable("GAME_PLAYERPREFS") ?? "playerprefs.txt"; }
            set { strPath = value; dicValue = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (dicValue != null) return dicValue;
                dicValue = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return dicValue;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] arr = line.Split('\t');
                    if (arr.Length != 3) continue;
                    string key = Unescape(arr[1]), val = Unescape(arr[2]);
                    if (arr[0] == "i") dicValue[key] = int.Parse(val, CultureInfo.InvariantCulture);
                    else if (arr[0] == "f") dicValue[key] = float.Parse(val, CultureInfo.InvariantCulture);
                    else dicValue[key] = val;
                }
                return dicValue;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        /// <summary>
        /// Nothing reaches the file until Save is called, whereas Unity also writes the values when
        /// the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }
    }
}
