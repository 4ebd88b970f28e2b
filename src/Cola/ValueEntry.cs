/*
 * One saved pair: a value's guid string and its number, serialized by JsonUtility.
 */
using System;

namespace Cola
{
    [Serializable]
    public class ValueEntry
    {
        public string Guid;
        public double Value;
    }
}
