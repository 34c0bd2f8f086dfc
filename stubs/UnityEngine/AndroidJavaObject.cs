// Stand-in for the Unity engine's AndroidJavaObject: the Android Java bridge; there is no Java on this machine, so it holds nothing
namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        public void Dispose() { }
    }
}
