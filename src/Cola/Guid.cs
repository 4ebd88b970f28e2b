/*
 * A serialized string identifier that keys a value's saved entry; Generate returns a fresh random
 * System.Guid string.
 */
using System;
using UnityEngine;

namespace Cola
{
    [Serializable]
    public class Guid
    {
        [SerializeField] private string _value;

        public string Value
        {
            get { return _value; }
        }

        public static string Generate()
        {
            return System.Guid.NewGuid().ToString();
        }
    }
}
