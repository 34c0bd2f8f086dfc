// Stand-in for the Unity engine's Event and EventType: the GUI event; the stand-in has none, so Event.current is null
namespace UnityEngine
{
    public sealed class Event
    {
        public static Event current { get { return null; } }
        public KeyCode keyCode { get; set; }
        public EventType type { get; set; }
    }

    public enum EventType
    {
        KeyDown,
        KeyUp,
    }
}
