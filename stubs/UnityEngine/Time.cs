// Stand-in for the Unity engine's Time: game time advanced by FrameLoop.Step in fixed steps.
namespace UnityEngine
{
    public static class Time
    {
        static float s_timeScale = 1f;
        static double s_time, s_unscaledTime;
        public static float time { get { return (float)s_time; } }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get { return (float)s_unscaledTime; } }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Advances only with FrameLoop steps, not with wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - s_levelLoadTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedTime { get { return time; } }
        public static float fixedDeltaTime { get; set; } = FrameLoop.FrameTime;
        /// <summary>
        /// Stored only; Advance does not cap deltaTime with it as Unity does.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int captureFramerate { get; set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0f ? 0f : value; } }
        static float s_levelLoadTime;

        internal static void Advance(double step)
        {
            frameCount++;
            unscaledDeltaTime = (float)step;
            s_unscaledTime += step;
            deltaTime = (float)step * s_timeScale;
            s_time += (double)step * s_timeScale;
        }
        internal static void LevelLoaded() { s_levelLoadTime = time; }
    }
}
