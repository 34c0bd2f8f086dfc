// Stand-in for the U8SDK channel SDK's role report (U8SDK.U8ExtraGameData): the role data the game
// submits to the SDK's analytics; the stand-in only keeps it.
namespace U8SDK
{
    public class U8ExtraGameData
    {
        public int dataType;
        public string roleID;
        public string roleName;
        public string roleLevel;
        public string serverID;
        public string serverName;
        public int moneyNum;
        public string roleCreateTime;
    }
}
