/*
 * Plays one-shot sound effects through the attached AudioSource, with the volume stored in
 * PlayerPrefs under "SoundVolume". Awake caches the stored volume, and Play skips clips while that
 * cached volume is zero.
 */
using UnityEngine;

namespace Common
{
    using System;
    using UnityEngine.Audio;
    using UnityEngine.Events;

    [RequireComponent(typeof(AudioSource))]
    public class AudioPlayer : MonoBehaviour
    {
        [Serializable]
        public class Settings
        {
            public AudioMixer Mixer;
        }

        private const string VolumeKey = "SoundVolume";

        private AudioSource _source;
        private float _volume = 1;

        public float Volume
        {
            get { return PlayerPrefs.GetFloat(VolumeKey, 1); }
            set
            {
                PlayerPrefs.SetFloat(VolumeKey, value);
                _volume = value;
                // The setter uses the source found in Awake, so Volume can be set only after Awake
                // has run.
                _source.volume = _volume;
            }
        }

        private void Awake()
        {
            _source = GetComponent<AudioSource>();
            _volume = Volume;
        }

        public void Play(AudioClip clip)
        {
            if (_volume > 0f)
            {
                _source.PlayOneShot(clip);
            }
        }

        public bool Toggle()
        {
            // Toggles between muted and full: any stored volume above zero becomes 0, and zero
            // becomes 1. The return value is true when the sound is now on.
            Volume = Volume > 0 ? 0 : 1;
            return _volume > 0;
        }
    }
}
