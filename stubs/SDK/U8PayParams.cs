// Stand-in for the U8SDK channel SDK's pay/role parameters (U8SDK.U8PayParams): the values the game
// hands the SDK with each call; the stand-in only keeps them.
namespace U8SDK
{
    public class U8PayParams
    {
        public string productId;
        public string productName;
        public int price;
        public int buyNum;
        public int coinNum;
        public int gameprice;
        public string vip;
        public string orderID;
        public string roleId;
        public int roleLevel;
        public string roleName;
        public string serverId;
        public string serverName;
        public string payNotifyUrl;
        public string questId;
        public string questType;
        public string status;
        public string eventname;
        public string eventBUG;
        public int TotalPrice;

        public void Reset()
        {
            productId = productName = vip = orderID = roleId = roleName = serverId = serverName = payNotifyUrl = string.Empty;
            questId = questType = status = eventname = eventBUG = string.Empty;
            price = buyNum = coinNum = gameprice = roleLevel = TotalPrice = 0;
        }
    }
}
