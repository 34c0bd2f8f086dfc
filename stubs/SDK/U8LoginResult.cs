// Stand-in for the U8SDK channel SDK's sign-in answer (U8SDK.U8LoginResult).
namespace U8SDK
{
    public class U8LoginResult
    {
        public bool isSuc;
        public string userID;
        public string sdkUserID;
        public string username;
        public string sdkUsername;
    }
}
