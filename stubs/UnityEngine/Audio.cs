// Stand-in for Unity's AudioSource and AudioClip: volume, pitch, clip and play state as plain values; no sound is made.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public class AudioClip : Object
    {
        // Placeholder clips hold no samples, so their length is 0 unless the loader gives one.
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }

        // A source plays from Play until Stop, or, when not looping, until its clip's length has passed.
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
        }

        public void Play()
        {
            playing = clip != null;
            startTime = Time.time;
        }

        // The delay is in samples at 44.1 kHz.
        public void Play(ulong delay)
        {
            Play();
            startTime += delay / 44100f;
        }

        public void Stop() { playing = false; }
    }
}
