/*
 * IDataService over Unity PlayerPrefs. Strings, ints and floats map directly, longs are kept as
 * decimal strings, bools as 1 or 0, and objects as JsonUtility JSON. The keys share PlayerPrefs
 * with AdSdk's conversions counter.
 */
using UnityEngine;

namespace Acme.Cloud.DataService
{
    /// <summary>
    /// Реализация для Unity 
    /// </summary>
    public class MockDataService : IDataService
    {
        public long GetLong(string key, long defaultValue)
        {
            // The default applies only when the key is missing; a value that is present but cannot
            // be parsed gives 0.
            if (Has(key))
                return GetLong(key);
            return defaultValue;
        }

        public long GetLong(string key)
        {
            var str = GetString(key);
            long value = 0;
            // TryParse fails on null, empty or non-numeric text; for example, "12x" gives 0.
            if (long.TryParse(str, out value))
                return value;
            return 0;
        }

        public void SetLong(string key, long value)
        {
            // PlayerPrefs has no long type, so 9000000000 is stored as the string "9000000000".
            SetString(key, value.ToString());
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public bool Has(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public void SetObject<T>(string key, T value)
        {
            // JsonUtility writes the public and [SerializeField] fields of a serializable type, so
            // GameData's fields and arrays are included.
            PlayerPrefs.SetString(key, JsonUtility.ToJson(value));
        }

        public T GetObject<T>(string key, T defaultValue)
        {
            string json;
            if (Has(key))
            {
                json = GetString(key);
                // An empty stored string is treated like a missing key, and malformed JSON makes
                // FromJson throw.
                if (!string.IsNullOrEmpty(json))
                    return JsonUtility.FromJson<T>(json);
            }
            return defaultValue;
        }

        public T GetObject<T>(string key)
        {
            if (Has(key))
            {
                string json = GetString(key);
                if (!string.IsNullOrEmpty(json))
                    return JsonUtility.FromJson<T>(json);
            }
            return default(T);
        }

        public void Load()
        {
            Debug.Log("Load");
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }
        
        public void Delete(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public void Save()
        {
            // Writes pending PlayerPrefs changes to disk; DataManager calls it after SetObject.
            PlayerPrefs.Save();
        }

        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public bool GetBool(string key, bool defaultValue)
        {
            // Any value other than 1 reads as false. A missing key with default true becomes
            // GetInt(key, 1), which yields true.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key) == 1;
        }

        public float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public float GetFloat(string key)
        {
            return PlayerPrefs.GetFloat(key);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public void Clear()
        {
            // Deletes every PlayerPrefs key, including keys written outside this class, such as
            // AdSdk's conversions counter.
            PlayerPrefs.DeleteAll();
        }
    }
}
