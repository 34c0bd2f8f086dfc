// Stand-in for the Unity engine's UnityEngine.EventSystems.EventSystem (the namespace is named by a file that uses none of it).
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
