// Stand-in for the Unity engine's AndroidJavaClass: the Android Java bridge; there is no Java on this machine, so it holds nothing
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
