// Stand-in for the Unity engine: PlayerPrefs, string/int/float settings kept in
// <Application.dataPath>/PlayerPrefs.txt, one "<type><key>\t<value>" line each (type s, i or f;
// backslash, tab and line breaks escaped). Written on every change; read again when dataPath
// changes or the file changed on disk. Without a dataPath they live in memory only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string loadedPath;
        private static DateTime loadedStamp;

        private static string FilePath =>
            string.IsNullOrEmpty(Application.dataPath) ? null : Path.Combine(Application.dataPath, "PlayerPrefs.txt");

        public static string GetString(string key, string defaultValue = "") =>
            Sync().TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            Sync().TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            Sync().TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static bool HasKey(string key) => Sync().ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Sync().Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Sync().Clear();
            Save();
        }

        public static void Save()
        {
            string path = FilePath;
            if (path == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values)
            {
                char type = kv.Value is int ? 'i' : kv.Value is float ? 'f' : 's';
                string text = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString());
            loadedPath = path;
            loadedStamp = File.GetLastWriteTimeUtc(path);
        }

        private static void Set(string key, object value)
        {
            Sync()[key] = value;
            // Every change is written to the file at once, unlike Unity, which keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        private static Dictionary<string, object> Sync()
        {
            string path = FilePath;
            DateTime stamp = path != null && File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
            if (path == loadedPath && stamp == loadedStamp) return values;

            values.Clear();
            loadedPath = path;
            loadedStamp = stamp;
            if (stamp == DateTime.MinValue) return values;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (line.Length < 2 || tab < 1) continue;
                string key = Unescape(line.Substring(1, tab - 1)), text = Unescape(line.Substring(tab + 1));
                switch (line[0])
                {
                    case 'i': if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i; break;
                    case 'f': if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f; break;
                    default: values[key] = text; break;
                }
            }
            return values;
        }

        private static string Escape(string s) =>
            s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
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
    }
}
