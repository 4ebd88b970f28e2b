/*
 * Button that answers a click with a squash animation and an optional sound, and runs the Listen
 * callback only when the shrink tween ends.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Zenject;
using Quaternion = UnityEngine.Quaternion;

namespace Widgets
{
    public sealed class RoundButton : Button
    {
        /// <summary>
        /// Distinct from Button.Settings and injected separately; the base press sound still plays
        /// before Click, so both clips can sound.
        /// </summary>
        [Serializable]
        public class Settings
        {
            public float Duration = 0.2f;
            public AnimationCurve Ease = AnimationCurve.EaseInOut(0,0,1,1);
            public AudioClip Sound;
            public AudioSource Source;
        }

        [Inject] private Settings _settings;
        [Inject] private Common.AudioPlayer _audio;

        private Transform _it;
        private Transform _child;

        /// <summary>
        /// Needs at least one child; the first child gets the counter-scale.
        /// </summary>
        private void OnEnable()
        {
            _it = transform;
            _child = _it.GetChild(0);  
        }

        protected override void Click ()
        {
            // Scales snap back to 1 first, so a repeated click restarts from full size.
            _it.localScale = new Vector3(1,1,1);
            
            // OnComplete, and with it the Listen callback, runs after Duration seconds.
            _it.DOScale(0.75f, _settings.Duration).SetEase(_settings.Ease).OnComplete(OnComplete);
               
                
            _child.localScale = new Vector3(1, 1, 1);
            // The child scale is relative to the parent, so at the end the child appears at about
            // 0.75 × 1.15 ≈ 0.86.
            _child.DOScale(1.15f, _settings.Duration).SetEase(_settings.Ease);

            if (_settings.Sound != null)
            {
                _audio.Play(_settings.Sound);   
            }
            
            
        }
    }
}
