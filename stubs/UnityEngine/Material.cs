// Stand-in for the Unity engine's Material: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
