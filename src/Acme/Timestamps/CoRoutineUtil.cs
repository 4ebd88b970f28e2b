using System.Collections;
using UnityEngine;

namespace Acme.Timestamps
{
    public static class CoRoutineUtil
    {
        /// <summary>
        /// Waits the given seconds of Time.realtimeSinceStartup, counted from its first step.
        /// </summary>
        public static IEnumerator WaitSeconds(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;

            while (Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
        }
    }
}
