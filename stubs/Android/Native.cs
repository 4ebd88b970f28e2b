// Stand-in for the Java native-ads SDK (acme.sdk.Native): a small pool of loaded ads handed out as JSON.
using System;
using System.Collections.Generic;

namespace Android
{
    [JavaClass("acme.sdk.Native")]
    public class Native
    {
        private const int Capacity = 5;
        private static readonly Queue<string> _loaded = new Queue<string>();
        private static int _nextId;
        private static bool _initialized;

        internal static void Reset()
        {
            _loaded.Clear();
            _nextId = 0;
            _initialized = false;
        }

        // Loads new ads until the pool is full.
        public static void refresh()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            while (_loaded.Count < Capacity)
                _loaded.Enqueue("{\"Id\":" + _nextId++ + ",\"Timestamp\":" + now + "}");
            _initialized = true;
        }

        public static bool isInitialized() { return _initialized; }

        public static int total() { return _loaded.Count; }

        public static string get() { return _loaded.Count > 0 ? _loaded.Dequeue() : ""; }

        public static void click(int index) { }

        public static void itVisible(int index) { }
    }
}
