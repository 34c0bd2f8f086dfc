/*
 * Supplies the arena shop's data to the shared shop code: its texts from the string table, its
 * server endpoints for opening, refreshing and buying, its refresh schedule and refresh cost rows,
 * and the player's arena coin balance and stock. The shop type and currency are set before
 * base.Init runs.
 */
using Client;
using DataMgr;
using Net;

namespace Client.Data
{
    /// <summary>
    /// 競技場商店
    /// </summary>
    public class ArenaShopPanelData : ShopOriginalModeDataBase
    {


        public override void Init()
        {
            SetShopType(NewShopType.ARENASHOP);
            currencyType = CurrencyType.ArenaCoin;
            // Runs last, so the arena type and currency are already set when base.Init runs.
            base.Init();
        }

        public override string getShopDesc()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1222);
        }

        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name147);
        }

        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name91);
        }
        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            HttpMgr.me.SendMsg("arena/openshop", openShop, false);
        }

        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("arena/refshop", refShopBack, false);
        }

        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // The chosen slot index is sent as the addr parameter.
            HttpMgr.me.SendMsg("arena/buyitem", buyItemBack, false, UrlParam.GenParams("addr", index));
        }

        public override SystemRefreshTime getRefTime()
        {
            return Singleton<Table<SystemRefreshTime>>.me.GetById(3);
        }

        /// <summary>
        /// Once the level check passes, it is cached and not evaluated again.
        /// </summary>
        public override bool IsOpen()
        {
            if (isOpen)
            {
                return isOpen;
            }
            SystemUnlockData tablebyid = Singleton<Table<SystemUnlockData>>.me.GetById((int)UI.SystemUnlockType.ArenaOpen);
            // Passing needs the team level to be at least NeedLevel. For example, with NeedLevel
            // 20, a level 20 team opens the shop.
            isOpen = Singleton<UserData>.me.player.TeamLevel >= tablebyid.NeedLevel;
            return isOpen;
        }

        public override Net.Data.Shop getShopData()
        {
            // OpenShop asks the server for stock when this is null or has no Items.
            return Singleton<UserData>.me.player.Arena.Shop;
        }

        public override SystemRefreshCostData getCurrencyType()
        {
            return Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.ArenaShop);
        }

        public override long getCoin()
        {
            return Singleton<UserData>.me.player.Arena.Value;
        }

        public override int getPropCount()
        {
            // Reports no refresh tickets, and getIconShuaName below gives no ticket icon.
            return 0;
        }

        public override string getIconShuaName()
        {
            return string.Empty;
        }
    }
}
