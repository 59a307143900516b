// Stand-in for the Unity 4 engine API: PlayerPrefs, kept in a text file (PlayerPrefs.FilePath), written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the values in a tab-separated text file that is read into a dictionary on first
    /// access. Every Set, DeleteKey and DeleteAll rewrites the whole file at once, unlike Unity,
    /// which writes to disk only on Save or when the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        static string s_path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> s_data;

        /// <summary>Not Unity API: the file the values live in (tests point it at a temporary file).</summary>
        public static string FilePath { get { return s_path; } set { s_path = value; s_data = null; } }
        internal static void Reset() { s_data = null; }

        // One line per key: type (i/f/s), key and value, the last two URI-escaped.
        static Dictionary<string, object> Data
        {
            get
            {
                if (s_data != null) return s_data;
                s_data = new Dictionary<string, object>();
                if (File.Exists(s_path))
                    foreach (string line in File.ReadAllLines(s_path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        if (p[0] == "i") s_data[k] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (p[0] == "f") s_data[k] = float.Parse(v, CultureInfo.InvariantCulture);
                        else s_data[k] = v;
                    }
                return s_data;
            }
        }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Data)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(t).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(s_path));
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(s_path, sb.ToString());
        }
        static void Set(string key, object value) { Data[key] = value; Save(); }
        static T Get<T>(string key, T def) { object v; return Data.TryGetValue(key, out v) && v is T ? (T)v : def; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
    }
}
