/*
 * Diamond-paid shop that uses the player's Shop data, the shop endpoints for open, refresh and
 * buy, and refresh schedule row 1. Because IsOpen always returns false, ShopDataManager.OpenShop
 * never requests its data. MainPanelRedPoint also skips it, and GetShopData returns null for it.
 */
using Client;
using DataMgr;
using Net;

namespace Client.Data
{
    public class GuildMineShopPanelData : ShopOriginalModeDataBase
    {

        public override void Init()
        {
            SetShopType(NewShopType.GuildMine);
            currencyType = CurrencyType.Diamond;
            base.Init();
        }

        public override string getShopDesc()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1218);
        }

        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name145);
        }

        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name165);
        }

        public override bool IsOpen()
        {
            // Hard-coded closed. CheckOpenShop can still list this shop, but only if its enum
            // value is below 4.
            return false;
        }

        public override SystemRefreshTime getRefTime()
        {
            return Singleton<Table<SystemRefreshTime>>.me.GetById(1);
        }

        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            HttpMgr.me.SendMsg("shop/open", openShop,false);
        }

        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("shop/ref",refShopBack,false);
        }

        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            HttpMgr.me.SendMsg("shop/buy", buyItemBack,false, UrlParam.GenParams("addr",index));
        }

        public override Net.Data.Shop getShopData()
        {
            // OpenShop would request fresh data when this is null or has no Items, but that path
            // is not reached while the shop is closed.
            return Singleton<UserData>.me.player.Shop;
        }

        public override SystemRefreshCostData getCurrencyType()
        {
            return Singleton<Table<SystemRefreshCostData>>.me.GetById(15);
        }

        public override long getCoin()
        {
            return Singleton<UserData>.me.player.Diamond;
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
