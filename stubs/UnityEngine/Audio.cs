// Stand-in for the Unity engine: AudioSource (plays for the clip's length of simulated time, printed), AudioClip, AudioMixer.
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _end;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying => _playing && clip != null && Time.time < _end;

        public void Play()
        {
            if (clip == null || !CanPlay())
                return;
            _playing = true;
            _end = Time.time + clip.length;
            Engine.Print("[audio] play " + clip.name + Volume());
        }

        public void Stop()
        {
            if (!isPlaying)
                return;
            _playing = false;
            Engine.Print("[audio] stop " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && CanPlay())
                Engine.Print("[audio] one-shot " + clip.name + Volume());
        }

        private bool CanPlay() => enabled && gameObject.activeInHierarchy;

        private string Volume() => volume < 1f ? " (volume " + volume.ToString("0.##", CultureInfo.InvariantCulture) + ")" : "";
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
