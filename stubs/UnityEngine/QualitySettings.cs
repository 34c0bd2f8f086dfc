// Stand-in for the Unity engine's QualitySettings: a plain class that keeps what is set on it
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }
}
