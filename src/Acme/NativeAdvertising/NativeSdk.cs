/*
 * Wraps static calls to a native Android advertising class and keeps a small local cache of ads
 * parsed from the JSON it returns. Get fills the cache through GetNew, one ad per call, until it
 * holds five ads or the native total. After that it hands cached ads out in turn, drops clicked or
 * expired ones, and asks the native side to refresh when the last request is older than the time
 * to live. Initialize records the first request time and requests a refresh.
 */
using UnityEngine;

namespace Acme.NativeAdvertising
{
    public class NativeSdk
    {
        private static readonly AndroidJavaClass SdkClass = new AndroidJavaClass(SdkClassName);
        private const int Cache = 5;
        private const int TimeToLive = 150; //in seconds
        private const string SdkClassName = "acme.sdk.Native";
        
        /// <summary>
        /// Seconds of the last refresh request; it stays -1 until Initialize or Refresh sets it.
        /// </summary>
        private long _lastRequest = -1;
        
        /// <summary>
        /// Grows on each handout from the full cache, and its remainder by the cache size picks the
        /// ad, so ads rotate.
        /// </summary>
        private int _last;
        /// <summary>
        /// Counts every ad GetNew has parsed, including ones later dropped from the cache.
        /// </summary>
        private int _used;
        
        private readonly System.Collections.Generic.List<NativeAdvertiseData> _advertise = new System.Collections.Generic.List<NativeAdvertiseData>();
        
        /// <summary>
        /// -1 means the native total has not been read yet; after the first read the value is
        /// cached and not read again.
        /// </summary>
        private int _available = -1;
        
        public NativeSdk()
        {
        }
        
        public void Initialize()
        {
            _lastRequest = GetTimestamp();
            Call("refresh");
        }
        
        public bool IsInitialized
        {
            get
            {
                // A false reading also asks the native side to refresh, so polling this property
                // keeps sending requests.
                if (Get<bool>("isInitialized"))
                    return true;
                
                Refresh();
                return false;
            }
        }
        
        public bool IsAvailable
        {
            // Used minus cached is the number of ads already dropped, and ads remain while the
            // native total exceeds it. Example: total 10, used 7 and cached 5 give 10 - 2 = 8,
            // which is true.
            get { return Available - (_used - _advertise.Count) > 0; }
        }

        public int Available
        {
            get 
            { 
                if (_available == -1)
                _available = Get<int>("total");

                return _available;
            }
        }

        private static long GetTimestamp()
        {
            // File time counts 100-nanosecond ticks since 1601, so dividing by ticks per second
            // gives whole seconds since 1601; only differences between values are used.
            return System.DateTime.UtcNow.ToFileTime() / System.TimeSpan.TicksPerSecond;
        }

        public NativeAdvertiseData Get()
        {
            // Fills the local cache first, up to five ads or the native total if smaller, and
            // always while it is empty; GetNew may return null when nothing is ready.
            if (_advertise.Count < Mathf.Min(Cache, Available) || _advertise.Count == 0)
                return GetNew();

            long timestamp = GetTimestamp();
           
            if (timestamp - _lastRequest > TimeToLive)
                Refresh();

            for (int i = 0; i < _advertise.Count; i++)
            {
                // At most one ad is dropped per pass. The recursive call then re-runs the fill
                // check, so GetNew may refill the freed slot.
                if (_advertise[i].Clicked || timestamp - _advertise[i].Timestamp > TimeToLive)
                {
                    _advertise[i].Dispose();
                    _advertise.RemoveAt(i);
                    
                    return Get();
                }
            }
            
            // Example: with three cached ads and _last at 7, ad 1 is returned and _last becomes 8.
            return _advertise[_last++ % _advertise.Count];
        }

        public void Click(int index)
        {
            Call("click", index);
        }
        
        public void ItVisible(int index)
        {
            Call("itVisible", index);
        }

        private void Refresh()
        {
            Call("refresh");
            _lastRequest = GetTimestamp();
        }

        private NativeAdvertiseData GetNew()
        {
            NativeAdvertiseData advertise = null;
            string result = Get<string>("get");
            
            if (string.IsNullOrEmpty(result))
            {
                Call("refresh");
                return null;
            }

            int index = _advertise.Count;
            advertise = JsonUtility.FromJson<NativeAdvertiseData>(result);
            // Id is the cache size at insertion, not a native index, and it is not updated when
            // earlier ads are removed.
            advertise.Id = index;
            advertise.Timestamp = GetTimestamp();
            advertise.Clicked = false;
            _advertise.Add(advertise);
            _used++;
            
            return advertise;
        }

        private static void Call<T>(string name, T value)
        {
            SdkClass.CallStatic(name, value);
        }

        private static void Call(string name)
        {
            SdkClass.CallStatic(name);
        }
        
        private static T Get<T>(string name)
        {
            return SdkClass.CallStatic<T>(name);
        }
    }
}
