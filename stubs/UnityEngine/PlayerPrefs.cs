// Stand-in for Unity's UnityEngine.PlayerPrefs: string key/values kept in a JSON file (env UNITY_PLAYERPREFS).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        // The file the values came from; Save writes back to it.
        static string loadedFrom;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(path) ? "PlayerPrefs.json" : path;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// Unity keeps these values in platform storage; this stub writes them as one JSON object
        /// to the path read at first access, even if the variable has changed since.
        /// </summary>
        public static void Save()
        {
            string json = JsonSerializer.Serialize(Values);
            File.WriteAllText(loadedFrom, json);
        }

        internal static void Unload()
        {
            values = null;
        }
    }
}
