// Stand-in for the Unity engine's RenderSettings: a plain class that keeps what is set on it
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }
}
