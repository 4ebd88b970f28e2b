// Stand-in for the Unity engine: PlayerPrefs, kept in memory and, when UseFile was called, in a JSON file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private static string _file;

        static PlayerPrefs()
        {
            Engine.Resetting += () => { _values.Clear(); _file = null; };
        }

        public static void UseFile(string path)
        {
            _file = path;
            _values.Clear();
            if (!File.Exists(path))
                return;
            try
            {
                foreach (var pair in JObject.Parse(File.ReadAllText(path)))
                {
                    var token = pair.Value;
                    if (token.Type == JTokenType.Integer) _values[pair.Key] = token.Value<int>();
                    else if (token.Type == JTokenType.Float) _values[pair.Key] = token.Value<float>();
                    else if (token.Type == JTokenType.String) _values[pair.Key] = token.Value<string>();
                }
            }
            catch (JsonException)
            {
                _values.Clear();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => _values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => _values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => _values.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void DeleteKey(string key)
        {
            if (_values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            _values.Clear();
            Save();
        }

        public static void Save()
        {
            if (_file == null)
                return;
            var json = new JObject();
            foreach (var pair in _values.OrderBy(p => p.Key, StringComparer.Ordinal))
                json[pair.Key] = JToken.FromObject(pair.Value);
            var folder = Path.GetDirectoryName(Path.GetFullPath(_file));
            Directory.CreateDirectory(folder);
            File.WriteAllText(_file, json.ToString(Formatting.Indented));
        }

        public static string Dump()
        {
            return string.Join("\n", _values.OrderBy(p => p.Key, StringComparer.Ordinal)
                .Select(p => p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Each change writes the whole file at once when UseFile gave a path, unlike Unity, which
        /// keeps changes in memory until Save or the application quits.
        /// </summary>
        private static void Set(string key, object value)
        {
            _values[key] = value;
            Save();
        }
    }
}
