// Stand-in for Unity's PlayerPrefs: real, kept in the file "playerprefs" of the save folder
// (setting SAVE_DIR, default ./save), written at the end of each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static bool dirty;

        public static string SaveDir
        {
            get { return Environment.GetEnvironmentVariable("SAVE_DIR") is string s && s != "" ? s : "save"; }
        }

        private static string FilePath
        {
            get { return Path.Combine(SaveDir, "playerprefs"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null) Reload();
                return values;
            }
        }

        // One entry a line: the key and the value, each escaped, a tab between.
        public static void Reload()
        {
            values = new Dictionary<string, string>();
            dirty = false;
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
            }
        }

        /// <summary>
        /// Flush and Reload have no counterpart in Unity's PlayerPrefs, which writes its store with
        /// PlayerPrefs.Save.
        /// </summary>
        public static void Flush()
        {
            if (!dirty) return;
            Directory.CreateDirectory(SaveDir);
            File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
            dirty = false;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            return s.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            dirty = true;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            dirty = true;
            Flush();
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) dirty = true;
        }

        /// <summary>
        /// Any stored text that parses is read here, even one set with SetString. Unity keeps each
        /// key's type and returns the default on a mismatch.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string s) ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }
    }
}
