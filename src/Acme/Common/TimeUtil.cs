/*
 * Gives the current time as whole seconds or milliseconds. It also keeps an older coroutine that
 * asks a web time service for Unix seconds and reports -1 on any failure.
 */
using System;
using System.Collections;

using UnityEngine;

namespace Acme.Common
{
    public class TimeUtil
    {
        public static readonly DateTime JanFirst1970 = new DateTime(1970, 1, 1);

        public static long GetSeconds()
        {
            // Counts seconds from the start of the calendar in local time, not from 1970, so only
            // differences between two calls are meaningful.
            return DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        }

        public static long GetUtcSeconds()
        {
            // Adding 0.5 before the cast rounds the seconds since 1970 to the nearest whole
            // second: 99.6 s becomes 100.
            return (long) ((DateTime.Now.ToUniversalTime() - JanFirst1970).TotalSeconds + 0.5);
        }
		
        public static long GetMilliseconds()
        {
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        [Obsolete("Use a InternetTimestamp and instead")]
        public static void GetTimeByInternet(MonoBehaviour dummy, Action<int> onGetTime)
        {
            // Only an exception thrown while starting the coroutine lands here; failed or
            // unparsable requests are reported inside GetTime.
            try
            {
                dummy.StartCoroutine(GetTime(onGetTime));
            }
            catch (Exception)
            {
                onGetTime(-1);
            }
        }

        private static IEnumerator GetTime(Action<int> onGetTime)
        {
            var http = new WWW("http://www.timeapi.org/utc/now?format=%25s");
            yield return http;
            
            // If the request is not done, the callback is never invoked.
            if (!http.isDone)
                yield break;
            
            if (!string.IsNullOrEmpty(http.text) && string.IsNullOrEmpty(http.error))
            {
	            int seconds = 0;
	            // A failed parse reports -1, as a failed request does.
	            if (!int.TryParse(http.text, out seconds))
		            seconds = -1;
                onGetTime(seconds);
            }
            else
            {
                onGetTime(-1);
            }
        }
    }
}
