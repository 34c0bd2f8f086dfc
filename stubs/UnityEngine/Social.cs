// Stand-in for the Unity engine's Social: the platform's social (game centre) sign-in; there is none on this machine, so sign-in fails
namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public class LocalUser
        {
            public string id { get { return ""; } }
            public bool authenticated { get { return false; } }
            public void Authenticate(System.Action<bool> callback) { callback?.Invoke(false); }
        }
    }
}
