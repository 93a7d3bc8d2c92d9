// Stand-in for Unity's PlayerPrefs: one JSON file under persistentDataPath, written on every change (engine stub; see README).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, float> Floats = new Dictionary<string, float>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        private static Store _store;
        private static string _path;

        private static Store Data
        {
            get
            {
                if (_store == null)
                {
                    _path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                    _store = File.Exists(_path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(_path)) : new Store();
                }
                return _store;
            }
        }

        /// <summary>
        /// Not in Unity's PlayerPrefs: dropping the cache makes the next access reread the file.
        /// </summary>
        internal static void Reload() => _store = null;

        public static int GetInt(string key, int defaultValue = 0) => Data.Ints.TryGetValue(key, out var v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Data.Floats.TryGetValue(key, out var v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Data.Strings.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Set(key, s => s.Ints[key] = value);

        public static void SetFloat(string key, float value) => Set(key, s => s.Floats[key] = value);

        public static void SetString(string key, string value) => Set(key, s => s.Strings[key] = value);

        public static bool HasKey(string key) => Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);

        public static void DeleteKey(string key) => Set(key, s => { });

        public static void DeleteAll() => Set(null, s => { });

        public static void Save()
        {
            var json = JsonConvert.SerializeObject(Data);
            File.WriteAllText(_path, json);
        }

        // A key holds one type at a time, as in Unity; a null key clears all.
        private static void Set(string key, System.Action<Store> write)
        {
            var data = Data;
            foreach (var map in new System.Collections.IDictionary[] { data.Ints, data.Floats, data.Strings })
            {
                if (key == null)
                {
                    map.Clear();
                }
                else
                {
                    map.Remove(key);
                }
            }
            write(data);
            // Unity holds changes in memory until Save or a normal quit; here each set or delete
            // rewrites the whole file.
            Save();
        }
    }
}
