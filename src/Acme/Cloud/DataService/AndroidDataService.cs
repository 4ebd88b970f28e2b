/*
 * IDataService whose getters ignore both the key and any default, returning 0, false, default(T),
 * or an empty or null string. Its setters, Delete, Save and Clear do nothing, so data written
 * through it cannot be read back.
 */
using System;
using UnityEngine;

namespace Acme.Cloud.DataService
{
    /// <summary>
    /// Реализация для Unity 
    /// </summary>
    public class AndroidDataService : IDataService
    {
        public long GetLong(string key, long defaultValue)
        {
            return 0;
        }

        public long GetLong(string key)
        {
            return 0;
        }

        public void SetLong(string key, long value)
        {
        }

        public void SetString(string key, string value)
        {
        }

        public void SetObject<T>(string key, T value)
        {
        }

        /// <summary>
        /// For reference types default(T) is null, so GetObject returns null even when a default is
        /// passed.
        /// </summary>
        public T GetObject<T>(string key, T defaultValue)
        {
            return default(T);
        }

        public T GetObject<T>(string key)
        {
            return default(T);
        }

        public bool Has(string key)
        {
            // Has is always false, so code that checks a key first always takes its fallback.
            return false;
        }

        public void SetBool(string key, bool value)
        {
        }

        public int GetInt(string key, int defaultValue)
        {
            return 0;
        }

        public int GetInt(string key)
        {
            return 0;
        }

        public void Delete(string key)
        {
        }

        public void Save()
        {
        }

        public string GetString(string key, string defaultValue)
        {
            // The two GetString overloads differ: this one returns an empty string, while the
            // one-argument form returns null.
            return String.Empty;

        }

        public string GetString(string key)
        {
            return null;
        }

        public bool GetBool(string key, bool defaultValue)
        {
            return false;
        }

        public bool GetBool(string key)
        {
            return false;
        }

        public float GetFloat(string key, float defaultValue)
        {
            return 0;
        }

        public float GetFloat(string key)
        {
            return 0;
        }

        public void SetInt(string key, int value)
        {
        }

        public void SetFloat(string key, float value)
        {
        }

        public void Clear()
        {
        }
    }
}
