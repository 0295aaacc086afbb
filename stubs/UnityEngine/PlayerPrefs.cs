// Engine stand-in: PlayerPrefs kept in one JSON file prefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static readonly object gate = new object();

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");

        static Store Data
        {
            get
            {
                if (store != null) return store;
                try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
                catch (JsonException e) { Debug.LogException(e); }
                return store = store ?? new Store();
            }
        }

        // Forgets the in-memory copy; the next read loads prefs.json again.
        internal static void Reload() { lock (gate) store = null; }

        public static void Save()
        {
            lock (gate) File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
        }

        static void Remove(Store s, string key) { s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); }

        /// <summary>
        /// Every SetInt, SetFloat and SetString here writes prefs.json at once, and DeleteKey and
        /// DeleteAll do the same; Unity keeps changes in memory until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { lock (gate) { var s = Data; Remove(s, key); s.ints[key] = value; } Save(); }
        public static void SetFloat(string key, float value) { lock (gate) { var s = Data; Remove(s, key); s.floats[key] = value; } Save(); }
        public static void SetString(string key, string value) { lock (gate) { var s = Data; Remove(s, key); s.strings[key] = value ?? ""; } Save(); }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { lock (gate) return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { lock (gate) return Data.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { lock (gate) return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }

        public static bool HasKey(string key) { lock (gate) { var s = Data; return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key); } }
        public static void DeleteKey(string key) { lock (gate) Remove(Data, key); Save(); }
        public static void DeleteAll() { lock (gate) store = new Store(); Save(); }
    }
}
