// Stand-in for the Unity engine: PlayerPrefs kept in a text file, read on first use and written on Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
    public static class PlayerPrefs {
        internal static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> data;

        // One line a key: type (i, f or s), tab, key, tab, value; backslash, tab and line breaks escaped.
        static Dictionary<string, object> Data {
            get {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path)) {
                        string[] f = line.Split('\t');
                        if (f.Length != 3) continue;
                        string v = Unescape(f[2]);
                        data[Unescape(f[1])] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
                    }
                return data;
            }
        }

        static string Escape(string s) =>
            s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s) {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++) {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        internal static void Forget() => data = null;

        public static int GetInt(string key, int defaultValue = 0) =>
            Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetFloat(string key, float value) => Data[key] = value;
        public static void SetString(string key, string value) => Data[key] = value;

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteAll() => Data.Clear();

        /// <summary>
        /// Prefs reach the file only through this call, and only when they were read or set since
        /// the last load or Forget. Unity also writes prefs on its own when the application quits,
        /// which this stub never does.
        /// </summary>
        public static void Save() {
            if (data == null) return;
            File.WriteAllLines(path, data.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t" +
                Escape(string.Format(CultureInfo.InvariantCulture, "{0}", p.Value))));
        }
    }
}
