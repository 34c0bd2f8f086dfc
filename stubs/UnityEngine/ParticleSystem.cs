// Stand-in for the Unity engine's ParticleSystem: a plain class that keeps what is set on it; it emits nothing
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float m_start = -1f;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float startDelay { get; set; }
        public float time { get; set; }
        /// <summary>
        /// Always 0 here, because nothing is emitted; Unity reports the number of live particles.
        /// </summary>
        public int particleCount { get { return 0; } }
        public bool isPlaying { get { return m_start >= 0f && (loop || Time.time - m_start < duration); } }
        public bool isStopped { get { return !isPlaying; } }
        internal bool m_emission = true;
        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_start = Time.time; time = 0f; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_start = -1f; }
        public void Pause() { Pause(true); }
        /// <summary>
        /// Pause does exactly what Stop does, so isPlaying turns false and a later Play starts
        /// again from time 0; Unity keeps a paused system's particles and resumes from where it
        /// paused.
        /// </summary>
        public void Pause(bool withChildren) { m_start = -1f; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
        public void Simulate(float t) { Simulate(t, true, true); }

        public struct MainModule
        {
            readonly ParticleSystem m_system;
            internal MainModule(ParticleSystem system) { m_system = system; }
            public float duration { get { return m_system.duration; } set { m_system.duration = value; } }
            public bool loop { get { return m_system.loop; } set { m_system.loop = value; } }
            public Color startColor { get { return m_system.startColor; } set { m_system.startColor = value; } }
            public float startDelayMultiplier { get { return m_system.startDelay; } set { m_system.startDelay = value; } }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem m_system;
            internal EmissionModule(ParticleSystem system) { m_system = system; }
            public bool enabled { get { return m_system.m_emission; } set { m_system.m_emission = value; } }
        }
    }
}
