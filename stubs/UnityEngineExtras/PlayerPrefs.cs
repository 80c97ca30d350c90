// Stand-in for Unity's UnityEngine.PlayerPrefs (engine): key/value settings kept in memory and in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.txt";

        // Each value remembers its kind: 'i' int, 'f' float, 's' string.
        private static Dictionary<string, (char kind, string value)> s_Values;

        static PlayerPrefs()
        {
            // Engine.Reset: read the file again on next use.
            Engine.Resetting += () => s_Values = null;
        }

        private static Dictionary<string, (char kind, string value)> Values
        {
            get
            {
                if (s_Values == null) Reload();
                return s_Values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            if (Values.TryGetValue(key, out var v) && v.kind == 'i')
                return int.Parse(v.value, CultureInfo.InvariantCulture);
            return defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            if (Values.TryGetValue(key, out var v) && v.kind == 'f')
                return float.Parse(v.value, CultureInfo.InvariantCulture);
            return defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            if (Values.TryGetValue(key, out var v) && v.kind == 's')
                return v.value;
            return defaultValue;
        }

        public static void SetInt(string key, int value) =>
            Put(key, 'i', value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) =>
            Put(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));

        public static void SetString(string key, string value) => Put(key, 's', value ?? string.Empty);

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var pair in Values)
            {
                sb.Append(pair.Value.kind).Append('\t').Append(Escape(pair.Key)).Append('\t')
                  .Append(Escape(pair.Value.value)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        // Host only: forgets the values in memory and reads the file again (none if it is missing).
        public static void Reload()
        {
            s_Values = new Dictionary<string, (char, string)>();
            string path = FilePath;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3 || parts[0].Length != 1) continue;
                s_Values[Unescape(parts[1])] = (parts[0][0], Unescape(parts[2]));
            }
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        private static void Put(string key, char kind, string value)
        {
            Values[key] = (kind, value);
            Save();
        }

        private static string Escape(string s) =>
            s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
