// Stand-in for Easy Save 2 (ES2): values kept by key in the file "es2" of the save folder (setting
// SAVE_DIR, default ./save), written at each Save and Delete.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
    private static Dictionary<string, string> values;
    private static string loadedFrom;

    private static string FilePath
    {
        get { return Path.Combine(PlayerPrefs.SaveDir, "es2"); }
    }

    private static Dictionary<string, string> Values
    {
        get
        {
            if (values == null || loadedFrom != FilePath)
            {
                values = new Dictionary<string, string>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
            return values;
        }
    }

    private static void Write()
    {
        Directory.CreateDirectory(PlayerPrefs.SaveDir);
        File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value));
    }

    public static void Save<T>(T data, string identifier)
    {
        string text;
        if (data is Color c) text = string.Join(",", new[] { c.r, c.g, c.b, c.a }.Select(f => f.ToString("R", CultureInfo.InvariantCulture)));
        else text = Convert.ToString(data, CultureInfo.InvariantCulture);
        Values[identifier] = text.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
        Write();
    }

    public static T Load<T>(string identifier)
    {
        if (!Values.TryGetValue(identifier, out string text)) throw new InvalidOperationException("ES2: no data saved with identifier " + identifier);
        text = text.Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\");
        if (typeof(T) == typeof(Color))
        {
            float[] f = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return (T)(object)new Color(f[0], f[1], f[2], f[3]);
        }
        // Only Color and types Convert.ChangeType accepts (int, float, bool, string and the like)
        // load back here. Easy Save 2 also round-trips arrays, lists, vectors and other Unity
        // types, which this stub saves as text it cannot convert back.
        return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string identifier)
    {
        return Values.ContainsKey(identifier);
    }

    public static void Delete(string identifier)
    {
        if (Values.Remove(identifier)) Write();
    }

    public static void DeleteDefaultFolder()
    {
        Values.Clear();
        Write();
    }
}
