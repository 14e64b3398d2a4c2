// Unity engine stand-in: PlayerPrefs, read at the start from the data folder's device/prefs.json (DataFolder) and written there on Save and on quit.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;     //! key -> "i:5", "f:0.5" or "s:text", as in the file

        public static void SetInt(string key, int value) { values()[key] = "i:" + value; }
        public static void SetFloat(string key, float value) { values()[key] = "f:" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { values()[key] = "s:" + value; }
        public static int GetInt(string key, int defaultValue = 0) { return get(key, "i:", out string v) ? int.Parse(v) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return get(key, "f:", out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return get(key, "s:", out string v) ? v : defaultValue; }
        public static void Save() { File.WriteAllText(file(), JsonSerializer.Serialize(values())); }

        //! A new start: the values are read again from the file.
        internal static void reload() { s_values = null; }

        static bool get(string key, string type, out string value)
        {
            value = values().TryGetValue(key, out string v) && v.StartsWith(type) ? v.Substring(2) : null;
            return value != null;
        }

        static Dictionary<string, string> values()
        {
            return s_values ??= File.Exists(file()) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file())) : new Dictionary<string, string>();
        }

        static string file() { return Path.Combine(DataFolder.get("device"), "prefs.json"); }
    }
}
