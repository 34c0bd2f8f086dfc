// Stand-in for the Unity engine (UnityEngine.dll): not the engine, only the members the game's code calls.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public override string ToString() { return name; }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { System.Console.Error.WriteLine(message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogWarning(object message) { System.Console.WriteLine(message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
    }
}
