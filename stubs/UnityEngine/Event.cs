// Stand-in for the Unity engine's Event: the GUI event; there is no input event in the stand-in
namespace UnityEngine
{
    public sealed class Event
    {
        public static Event current { get { return null; } }
    }
}
