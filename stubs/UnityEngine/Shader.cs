// Stand-in for the Unity engine's Shader: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class Shader : Object
    {
    }
}
