// Stand-in for Unity's PlayerPrefs: typed keys kept in playerprefs.json under Application.persistentDataPath, written on each change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        // Loaded on first use, and again when the persistent data folder changes.
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) ?? new Dictionary<string, object>()
                        : new Dictionary<string, object>();
                    loadedFrom = path;
                }
                return values;
            }
        }

        /// <summary>
        /// Calls are serialized by one lock and may come from any thread; Unity allows PlayerPrefs
        /// only on the main thread and throws elsewhere.
        /// </summary>
        static object Get(string key)
        {
            lock (gate)
            {
                object value;
                return Values.TryGetValue(key, out value) ? value : null;
            }
        }

        static void Set(string key, object value)
        {
            lock (gate)
            {
                Values[key] = value;
                Write();
            }
        }

        static void Write()
        {
            Dictionary<string, object> current = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            string temp = loadedFrom + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(current, Formatting.Indented));
            File.Move(temp, loadedFrom, true);
        }

        public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is long l ? (int)l : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static void SetInt(string key, int value) { Set(key, (long)value); }

        public static float GetFloat(string key, float defaultValue) { object v = Get(key); return v is double d ? (float)d : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static void SetFloat(string key, float value) { Set(key, (double)value); }

        public static string GetString(string key, string defaultValue) { object v = Get(key); return v is string s ? s : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static bool HasKey(string key) { return Get(key) != null; }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                if (Values.Remove(key)) Write();
            }
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                Values.Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (gate)
            {
                Write();
            }
        }
    }
}
