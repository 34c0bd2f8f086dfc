/*
 * Describes the KOF-coin shop to the shared shop base: its display strings, unlock check, refresh
 * schedule, stored shop state, coin balance and the server routes for opening, refreshing and
 * buying. The inherited red-dot check uses getRefTime and getShopData together to decide whether a
 * refresh is due.
 */
using Net;
using Net.Data;
using UnityEngine;
using Common;
using UI;

namespace Client.Data
{
    /// <summary>
    /// KOF-coin shop; it has no prop count and no icon name.
    /// </summary>
    public class KOFShopPanelData : ShopOriginalModeDataBase
    {

        /// <summary>
        /// The body runs after the base constructor has already called Init, so the shop type and
        /// icon names are set by then.
        /// </summary>
        public KOFShopPanelData() : base()
        {
        }
        public override void Init()
        {
            // Set the type and currency before base.Init so the icon names use NewShopType.KOF.
            SetShopType(NewShopType.KOF);
            currencyType = CurrencyType.KOFCoin;
            base.Init();
        }
        public override string getShopDesc()
        {
           return Singleton<StringManager>.me.GetById(StringIndex.Name1366);
        }
        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1362);
        }
        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1363);
        }
        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            // The reply is handled by openShop, not returned; the refresh and buy requests work
            // the same way.
            HttpMgr.me.SendMsg("kof/shopopen", openShop,false);
        }
        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("kof/shoprefresh", refShopBack,false);
        }
        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // The slot index goes in "addr".
            HttpMgr.me.SendMsg("kof/shopbuy", buyItemBack,false, UrlParam.GenParams("addr", index));
        }
        public override bool IsOpen()
        {
            return SystemUnlockShowData.me.CanOpen(SystemUnlockType.KOFOpen, false);
        }
        public override SystemRefreshTime getRefTime()
        {
            // Row 9 of the refresh table; row 33 of the cost table.
            return Singleton<Table<SystemRefreshTime>>.me.GetById(9);
        }
        public override Net.Data.Shop getShopData()
        {
           // If KofShop is null, IsRefTime treats the last refresh time as 0.
           return UserData.me.player.KofShop;
        }
        public override SystemRefreshCostData getCurrencyType()
        {
            // The cost row Id is the int value of RefreshCostType.KofShop.
            return Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.KofShop);
        }
        public override long getCoin()
        {
            return UserData.me.player.KofCoin;
        }
        public override int getPropCount()
        {
            // Always zero, so no bag item is counted for this shop.
            return 0;
        }
        public override string getIconShuaName()
        {
            return string.Empty;
        }
    }
}
