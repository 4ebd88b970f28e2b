/*
 * Fetches the current time from a configured web address through an async processor, parses it,
 * and then advances it with Unity's real time since startup. Each fetch first clears the value to
 * invalid and -1. It then fires OnTimeFetched with the outcome whether the network is unreachable,
 * the request fails or parsing finishes. Tick forwards frame updates to the processor while it is
 * running.
 */
using System.Collections;
using UnityEngine;
using Zenject;

namespace Acme.Timestamps
{
    public class RobustTimestamp : ITimestamp, ITickable
    {
        /// <summary>
        /// Seconds from the parser at fetch time, or -1 when the time is unknown.
        /// </summary>
        private long _timestamp;
        /// <summary>
        /// Real time since startup at the moment of parsing; the getter uses it to age the value.
        /// </summary>
        private float _timeSinceStartup;
        
        private readonly string _timeApiUrl;
        
        private readonly AsyncProcessor _asyncHandler;
        
        private readonly ITimestampParser _parser;
        private readonly Signals.OnTimeFetched _onTimeFetched;
        
        [Inject]
        public RobustTimestamp(Signals.OnTimeFetched onTimeFetched,
                               AsyncProcessor  asyncHandler,
                               ITimestampParser parser,
                               string timeApiUrl)
        {
            _onTimeFetched = onTimeFetched;
            _asyncHandler = asyncHandler;
            _parser = parser;

            _timeApiUrl = timeApiUrl;
        }

        public bool IsValid { get; private set; }

        public long Timestamp
        {
            // Adds the seconds since the fetch, truncated to whole seconds; -1 (unknown) stays -1.
            get { return _timestamp == -1 ? -1 : _timestamp + (long)(Time.realtimeSinceStartup - _timeSinceStartup); }
            
            private set { _timestamp = value; }
        }

        public void Tick()
        {
            if(_asyncHandler.IsRunning)
                _asyncHandler.Tick();
        }

        public void Refresh()
        {
            _asyncHandler.Process(GetTime());
        }
        
        public void Refresh(float delay)
        {
            // Delays below 0.5 s are raised to 0.5 s, so a zero or negative delay still waits.
            _asyncHandler.Process(WaitAndRefresh(Mathf.Max(delay, 0.5f)));
        }

        private IEnumerator WaitAndRefresh(float delay)
        {
            yield return CoRoutineUtil.WaitSeconds(delay);
            yield return GetTime();
        }

        private IEnumerator GetTime()
        {
            // Cleared before the request, so readers see no time while the fetch is in flight.
            IsValid = false;
            Timestamp = -1;
			
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                _onTimeFetched.Fire(IsValid, Timestamp);
                yield break;
            }

            var http = new WWW(_timeApiUrl);
            yield return http;
				
            // Waits frame by frame in case the yielded request is not yet done.
            while (!http.isDone)
            {
                yield return null;
            }
				
            if (!string.IsNullOrEmpty(http.text) && string.IsNullOrEmpty(http.error))
            {
                IsValid = _parser.Parse(http.text);
	            // Taken together with the parse so the getter's elapsed seconds start at this
	            // moment. Example: a value of 5000 fetched at 12.0 s and read at 15.7 s gives
	            // 5003.
	            _timeSinceStartup = Time.realtimeSinceStartup;
                _timestamp = _parser.Timestamp;
            }
			
            _onTimeFetched.Fire(IsValid, Timestamp);
        }
    }
}
