// Stand-in for the Unity engine's SystemInfo: this machine
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceUniqueIdentifier { get { return System.Environment.MachineName; } }
    }
}
