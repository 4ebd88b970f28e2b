/*
 * Counts down a period of real time since startup: Reset starts it, Remains gives the seconds left
 * clamped at zero, and Finish forces it done.
 */
using System;
using UnityEngine;

namespace Acme.Utils
{
    [Serializable]
    public class Countdown
    {
        private float _time;

        public Countdown(float period = 5f)
        {
            Period = period;
            // With _time at 0 the countdown runs from startup, so it may already be finished when
            // built.
            _time = 0;
        }

        public float Period
        {
            get; set;
        }

        public bool Finished()
        {
            // Remains is never negative, so this is true once less than 0.01 s is left.
            return Math.Abs(Remains()) < 0.01f;
        }

        public void Finish()
        {
            // Moving the start one period before zero makes Remains 0 at any later time.
            _time = -Period;
        }

        public float Remains()
        {
            return Mathf.Max(Period - (Time.realtimeSinceStartup - _time), 0);
        }

        public void Reset()
        {
            _time = Time.realtimeSinceStartup;
        }
    }
}
