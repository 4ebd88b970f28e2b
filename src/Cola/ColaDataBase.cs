/*
 * Keeps value numbers in memory, keyed by each value's guid string, and stores the whole table in
 * PlayerPrefs as JSON. Get returns the stored number; on the first request for a guid it records
 * the value's current number and returns that, so the value's initial number becomes its entry.
 * Load merges saved entries into the table, and Save rewrites the full table and flushes
 * PlayerPrefs.
 */
namespace Cola
{
    using System.Collections.Generic;
    using UnityEngine;

    public class ColaDataBase
    {
        private const string DATA = "ColaDataBase.Data";

        private readonly Dictionary<string, double> _db = new Dictionary<string, double>();

        public void Set(IValue value)
        {
            _db[value.Guid.Value] = value.Value;
        }

        public double Get(IValue value)
        {
            if (_db.ContainsKey(value.Guid.Value))
            {
                return _db[value.Guid.Value];
            }
            else
            {
                Set(value);
                
                return value.Value;
            }
        }
        
        public void Load()
        {
            var valueString = PlayerPrefs.GetString(ColaDataBase.DATA, "{}");

            // The default "{}" means nothing has been saved yet, so parsing is skipped and the
            // table is left as it is.
            if (valueString != "{}")
            {
                var entries = JsonUtility.FromJson<Entries>(valueString);

                for (int i = 0, len = entries.Values.Length; i < len; i++)
                {
                    // A loaded entry overwrites any in-memory entry that has the same guid.
                    _db[entries.Values[i].Guid] = entries.Values[i].Value;
                }
            }
        }

        public void Save()
        {
            // The array is sized to the table count, and each pair fills the next slot in
            // dictionary order.
            var entries = new Entries(_db.Count);

            int index = 0;

            foreach (var entry in _db)
            {
                entries.Values[index] = new ValueEntry()
                {
                    Guid = entry.Key,
                    Value = entry.Value
                };

                index++;
            }

            var json = JsonUtility.ToJson(entries, true);

            PlayerPrefs.SetString(DATA, json);
            PlayerPrefs.Save();
        }
    }

}
