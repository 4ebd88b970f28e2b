/*
 * Same real-time countdown as Countdown, but with a period fixed at construction. Reset starts it,
 * Remains is clamped at zero, Finish forces it done, and Finished allows 0.01 s of slack.
 */
using System;

using UnityEngine;

namespace Acme.Utils
{
    [Serializable]
    public class Waitter
    {
        private readonly float _period;
        private float _time;
        
        public Waitter(float period = 5)
        {
            _period = period;
            // Starting from 0 measures from startup until the first Reset.
            _time = 0;
        }
		
        public bool Finished()
        {
            return Math.Abs(Remains()) < 0.01f;
        }
		
        public void Finish()
        {
            _time = -_period;
        }

        private float GetTime()
        {
            return Time.realtimeSinceStartup;
        }
        
        public float Remains()
        {
            return Mathf.Max(_period - (GetTime() - _time), 0);
        }

        public void Reset()
        {
            _time = GetTime();
        }
    }
}
