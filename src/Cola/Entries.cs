/*
 * A serializable wrapper that gives JsonUtility an array of guid and number pairs to write and
 * read.
 */
using System;

namespace Cola
{
    [Serializable]
    public class Entries
    {
        public ValueEntry[] Values;

        public Entries(int size)
        {
            Values = new ValueEntry[size];
        }
    }
}
