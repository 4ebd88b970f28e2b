/*
 * Plays background music chosen at random from a list of themes, on the attached AudioSource, with
 * the volume stored in PlayerPrefs under "MusicVolume". Play picks a theme other than the current
 * clip and starts it. Whenever the source stops while playing is on, Update calls Play again, so
 * the music keeps moving through random themes. Setting the volume stops playing music when the
 * new volume is near zero and otherwise calls Play, which does nothing while the volume is zero.
 */
using UnityEngine;

namespace Common
{
    using System;
    using Utils;
    using Zenject;
    using UnityEngine.Events;

    [RequireComponent(typeof(AudioSource))]
    public class MusicPlayer : MonoBehaviour
    {
        [Serializable]
        public class Settings
        {
            public AudioClip[] Themes;

        }

        [Inject] private Settings _settings;

        private bool _playing;

        private const string VolumeKey = "MusicVolume";

        private AudioSource _source;
        private float _volume = 1;

        public float Volume
        {
            get { return PlayerPrefs.GetFloat(VolumeKey, 1); }
            set
            {
                PlayerPrefs.SetFloat(VolumeKey, value);
                _volume = value;
                _source.volume = _volume;
                
                D.Log("Volume", _volume);

                // A volume below 0.1 stops the music only while it is playing. Any other case
                // calls Play, so setting 1 starts a theme while silent, or switches to a different
                // theme while music is already playing.
                if (System.Math.Abs(_volume) < 0.1f && _playing)
                {
                    Stop();
                }    
                else
                {
                    Play();
                }
                
            }
        }

        private void Awake()
        {
            _source = GetComponent<AudioSource>();
            _volume = Volume;
            _source.volume = _volume;
        }

        public void Play()
        {
            if (Volume > 0f)
            {
                // The flag is set before the source check, so a Play call made before Awake still
                // lets Update start the music later.
                _playing = true;
                
                if (_source == null)
                {
                    return;
                }
                
                _source.clip = Get();
                _source.Play();
            }
        }

        public void Stop()
        {
            _playing = false;
            _source.Stop();
        }

        public bool Toggle()
        {
            Volume = Volume > 0 ? 0 : 1;
            return _volume > 0;
        }

        private void Update()
        {
            if (_playing && !_source.isPlaying)
            {
                Play();
            }
        }

        private AudioClip Get()
        {
            var clipName = _source == null || _source.clip == null ? string.Empty : _source.clip.name;
            var clip = RandomTheme();

            // With a single theme the repeat check is skipped, because no different name could
            // ever be drawn; with more themes it redraws until the name differs from the current
            // clip's.
            if (_settings.Themes.Length > 1)
            {
                while (clipName == clip.name)
                {
                    clip = RandomTheme();
                }
            }
            
            return clip;
        }

        private AudioClip RandomTheme()
        {
            // Random.Range with int bounds excludes the upper bound, so it yields indexes 0 to
            // Length-1.
            return _settings.Themes[UnityEngine.Random.Range(0, _settings.Themes.Length)];
        }
    }
}
