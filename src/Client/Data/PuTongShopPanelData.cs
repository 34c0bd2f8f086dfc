/*
 * Configures the diamond-priced shop for the shared shop panel. Init fixes the type and Diamond
 * currency, and the overrides supply display strings, refresh-time and refresh-cost table rows,
 * and the player's Shop state and diamond balance. They also send shop/open, shop/ref and shop/buy
 * requests to the caller's handlers. It has no reward section and does not override RedPoint or
 * checkCJRedPoint.
 */
using Net;
using Net.Data;
using UnityEngine;
using Common;
using UI;

namespace Client.Data
{
    public class PuTongShopPanelData : ShopOriginalModeDataBase
    {

        public PuTongShopPanelData() : base()
        {
        }
        public override void Init()
        {
            // Type and currency must be set before base.Init(), because ShopDataBase.Init reads
            // shopType to name the icons.
            SetShopType(NewShopType.PUTONGSHOP);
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
           return SystemUnlockShowData.me.CanOpen(SystemUnlockType.ShopOpen, false);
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
            HttpMgr.me.SendMsg("shop/ref", refShopBack,false);
        }
        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {            
            // The slot index is sent as the addr parameter.
            HttpMgr.me.SendMsg("shop/buy", buyItemBack,false, UrlParam.GenParams("addr", index));
        }
        public override Net.Data.Shop getShopData()
        {
           return UserData.me.player.Shop;
        }
        public override SystemRefreshCostData getCurrencyType()
        {
            return Singleton<Table<SystemRefreshCostData>>.me.GetById(15);
        }
        public override long getCoin()
        {
            return UserData.me.player.Diamond;
        }
        /// <summary>
        /// No refresh prop is counted for this shop, and getIconShuaName likewise returns an empty
        /// name.
        /// </summary>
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
