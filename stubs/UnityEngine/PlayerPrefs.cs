// Stand-in for UnityEngine (outside code, not available here): PlayerPrefs kept in a file under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        /// <summary>Values as "i:" or "s:" + text, read once from the file of the current data folder.</summary>
        static Dictionary<string, string> Values
        {
            get
            {
                var f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (values == null || f != file)
                {
                    file = f;
                    values = File.Exists(f) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static string Get(string key, char kind)
        {
            return Values.TryGetValue(key, out var v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        }
        /// <summary>
        /// Unity keeps changes in memory until Save or quit. This stub writes the whole file on
        /// every Set.
        /// </summary>
        static void Set(string key, char kind, string v) { Values[key] = kind + ":" + v; Save(); }

        public static int GetInt(string key) { var v = Get(key, 'i'); return v == null ? 0 : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return Get(key, 's') ?? ""; }
        public static void SetString(string key, string value) { Set(key, 's', value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            var v = Values;
            File.WriteAllText(file, JsonConvert.SerializeObject(v, Formatting.Indented));
        }
    }
}
