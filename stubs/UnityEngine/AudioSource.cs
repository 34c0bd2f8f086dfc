// Stand-in for the Unity engine's AudioSource: a plain class that keeps what is set on it; it plays no sound, a clip plays for its length in game time
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float m_start = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying
        {
            get { return m_start >= 0f && clip != null && (loop || Time.time - m_start < clip.length); }
        }
        public void Play() { m_start = Time.time; }
        public void Pause() { m_start = -1f; }
        public void Stop() { m_start = -1f; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }
}
