/*
 * Key-value store contract with typed getters and setters for strings, numbers, bools and generic
 * objects, plus a presence check, deletion, saving and clearing. Each getter also has a form that
 * takes a default; what the one-argument forms return for a missing key is left to
 * implementations.
 */
namespace Acme.Cloud.DataService
{
    public interface IDataService
    {
        string GetString(string key);
        string GetString(string key, string defaultValue);
        void SetString(string key, string value);

        int GetInt(string key);
        int GetInt(string key, int defaultValue);
        void SetInt(string key, int value);

        long GetLong(string key);
        long GetLong(string key, long defaultValue);
        void SetLong(string key, long value);

        float GetFloat(string key);
        float GetFloat(string key, float defaultValue);
        void SetFloat(string key, float value);

        bool GetBool(string key);
        bool GetBool(string key, bool defaultValue);
        void SetBool(string key, bool value);
        
        /// <summary>
        /// How a T value is stored is up to the implementation.
        /// </summary>
        T GetObject<T>(string key);
        T GetObject<T>(string key, T defaultValue);
        void SetObject<T>(string key, T value);
        
        bool Has(string key);
        void Delete(string key);

        void Save();
        void Clear();
    }
}
