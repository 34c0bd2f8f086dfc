/*
 * Describes the tower-coin shop to the shared shop base: its display strings, unlock check,
 * refresh schedule, stored shop state, balance and the tower server routes for open, refresh and
 * buy. The inherited red dot compares the hours from getRefTime with the LastRefTime read through
 * getShopData.
 */
using Net;
using Net.Data;
using UnityEngine;
using Common;
using UI;

namespace Client.Data
{
    /// <summary>
    /// Tower-coin shop; it has no prop count and no icon name.
    /// </summary>
    public class QianCengTaShopData : ShopOriginalModeDataBase
    {

        /// <summary>
        /// Empty; Init has already run inside the base constructor by the time this body executes.
        /// </summary>
        public QianCengTaShopData() : base()
        {
        }
        public override void Init()
        {
            // Set the type and currency before base.Init builds the icon names.
            SetShopType(NewShopType.QianCengTa);
            currencyType = CurrencyType.QCTCoin;
            base.Init();
        }
        public override string getShopDesc()
        {
           return Singleton<StringManager>.me.GetById(StringIndex.Name1367);
        }
        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1364);
        }
        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1365);
        }
        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            // Results come back through openShop rather than as a return value.
            HttpMgr.me.SendMsg("tower/shopopen", openShop,false);
        }
        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("tower/shoprefresh", refShopBack,false);
        }
        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // Sends the slot index as "addr".
            HttpMgr.me.SendMsg("tower/shopbuy", buyItemBack,false, UrlParam.GenParams("addr", index));
        }
        public override bool IsOpen()
        {
           // The second argument is false here, as in every shop's unlock check.
           return SystemUnlockShowData.me.CanOpen(SystemUnlockType.QianCengT, false);
        }
        public override SystemRefreshTime getRefTime()
        {
            // Row 10 of the refresh table; row 34 of the cost table.
            return Singleton<Table<SystemRefreshTime>>.me.GetById(10);
        }
        /// <summary>
        /// A null TowerShop makes IsRefTime use 0 as the last refresh time.
        /// </summary>
        public override Net.Data.Shop getShopData()
        {
           // Shop state is held in player.TowerShop.
           return UserData.me.player.TowerShop;
        }
        public override SystemRefreshCostData getCurrencyType()
        {
            // The cost row Id is the enum value RefreshCostType.TowerShop cast to int.
            return Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.TowerShop);
        }
        public override long getCoin()
        {
            return UserData.me.player.TowerCoin;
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
