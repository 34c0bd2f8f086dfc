/*
 * Describes a shop paid in RongLianCoin whose balance is the player's SmeltCoin. Its name,
 * description, tip text and icon are empty, and its refresh schedule and server shop data are
 * null. Its open, refresh and buy requests do nothing, so only the unlock check, the refresh cost
 * row and the balance carry data.
 */
using Client;
using DataMgr;
using Net;


namespace Client.Data
{
    public class EquipRongLianShopPanelData : ShopOriginalModeDataBase
    {
        public override void Init()
        {
            base.Init();
            shopIcon = string.Empty;
            currencyType = CurrencyType.RongLianCoin;
        }

        public override string getShopDesc()
        {
            return string.Empty;
        }

        public override string getShopName()
        {
            return string.Empty;
        }

        public override string getTiShi()
        {
            return string.Empty;
        }

        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
        }

        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
        }

        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
        }

        public override bool IsOpen()
        {
            // A true result is cached in isOpen, so later calls skip the table. A false result is
            // recomputed on each call, so the shop opens as soon as the team reaches the required
            // level.
            if (isOpen)
            {
                return isOpen;
            }
            SystemUnlockData tablebyid = Singleton<Table<SystemUnlockData>>.me.GetById((int)UI.SystemUnlockType.EquipOpen);
            // Example: with NeedLevel 20 this gives false at TeamLevel 19 and true at TeamLevel
            // 20, and that true result then stays cached.
            isOpen = Singleton<UserData>.me.player.TeamLevel >= tablebyid.NeedLevel;
            return isOpen;
        }

        public override SystemRefreshTime getRefTime()
        {
            return null;
        }

        public override Net.Data.Shop getShopData()
        {
            return null;
        }

        public override SystemRefreshCostData getCurrencyType()
        {
            return Singleton<Table<SystemRefreshCostData>>.me.GetById(13);
        }

        public override long getCoin()
        {
            return Singleton<UserData>.me.player.SmeltCoin;
        }

        public override int getPropCount()
        {
            return 0;
        }

        public override string getIconShuaName()
        {
            return string.Empty;
        }
    }
}
