// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): the Obscured* types hold the
// plain value; ObscuredPrefs stores through PlayerPrefs.
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private int value;

        public static implicit operator ObscuredInt(int v) { return new ObscuredInt { value = v }; }
        public static implicit operator int(ObscuredInt o) { return o.value; }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }

    public struct ObscuredLong
    {
        private long value;

        public static implicit operator ObscuredLong(long v) { return new ObscuredLong { value = v }; }
        public static implicit operator long(ObscuredLong o) { return o.value; }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }

    public struct ObscuredFloat
    {
        private float value;

        public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat { value = v }; }
        public static implicit operator float(ObscuredFloat o) { return o.value; }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }


    public sealed class ObscuredString
    {
        private readonly string value;

        private ObscuredString(string v)
        {
            value = v;
        }

        public static implicit operator ObscuredString(string v) { return v == null ? null : new ObscuredString(v); }
        public static implicit operator string(ObscuredString o) { return o == null ? null : o.value; }
        public override string ToString() { return value; }
    }

    public static class ObscuredPrefs
    {
        /// <summary>
        /// Values are stored in PlayerPrefs as plain readable entries, unlike Anti-Cheat Toolkit,
        /// whose ObscuredPrefs encrypts what it saves.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static float GetFloat(string key, float defaultValue = 0f) { return PlayerPrefs.GetFloat(key, defaultValue); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static void DeleteAll() { PlayerPrefs.DeleteAll(); }

        public static long GetLong(string key, long defaultValue = 0)
        {
            return long.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : defaultValue;
        }

        public static void SetLong(string key, long value)
        {
            PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
