// Unity engine stand-in: audio sources, clips and listeners hold playback state and play no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Settable here, unlike Unity, where AudioClip.length is read-only and comes from the
        /// loaded audio data.
        /// </summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public int priority = 128;
        public float minDistance = 1f;

        bool playing;
        float startTime, startedAt, oneShotEnd;

        float Elapsed => (Time.time - startedAt) * Mathf.Abs(pitch);
        bool Finished => !loop && (clip == null || startTime + Elapsed >= clip.length);

        //! a one-shot plays beside the clip: playing until its end too
        public bool isPlaying => playing && !Finished || Time.time < oneShotEnd;

        public float time
        {
            get
            {
                if (!playing) return startTime;
                if (Finished) return 0f;
                float t = startTime + Elapsed;
                return clip != null && clip.length > 0f ? t % clip.length : t;
            }
            set { startTime = value; startedAt = Time.time; }
        }

        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; startTime = oneShotEnd = 0f; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) oneShotEnd = Mathf.Max(oneShotEnd, Time.time + clip.length); }
    }

    public class AudioListener : Behaviour {}
}
