/*
 * Diamond-paid shop backed by the player's VIPShop data. Its open, refresh and buy requests go to
 * the vshop endpoints and pass on the caller's reply handler. IsOpen is recomputed on every call
 * from the VIP trigger countdown, the team level and the VIP table row, and nothing is cached.
 */
using System;

using Client;
using DataMgr;
using Net;


namespace Client.Data
{
    /// <summary>
    /// 高级商店
    /// </summary>
    public class GaoJiShopPanelData : ShopOriginalModeDataBase
    {

        public override void Init()
        {
            SetShopType(NewShopType.GAOJISHOP);
            currencyType = CurrencyType.Diamond;
            base.Init();
        }

        public override string getShopDesc()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1217);
        }

        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name590);
        }

        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name165);
        }

        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            HttpMgr.me.SendMsg("vshop/open", openShop,false);
        }

        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("vshop/ref",refShopBack,false);
        }

        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // The slot index chosen by the caller is sent as the addr parameter.
            HttpMgr.me.SendMsg("vshop/buy",buyItemBack,false,UrlParam.GenParams("addr",index));
        }
        
        public override bool IsOpen()
        {
            // This is positive while VIPShopTriggerCD is still ahead of the server time.
            // Convert.ToInt32 throws OverflowException if the difference falls outside int range.
            int startTime = Convert.ToInt32(Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD - Singleton<ServerTime>.me.serverTime);
            VipData vipData = Singleton<Table<VipData>>.me.GetByStrId(Singleton<UserData>.me.player.Vip, "Level");
            // && binds tighter than ||, so this reads (countdown running && TeamLevel > 8 &&
            // ShopVIP == 0) || ShopVIP == 1. Example: ShopVIP 1 opens at any level with or without
            // a countdown. ShopVIP 0 opens with 30 seconds left at level 9, but not at level 8 and
            // not once the countdown reaches zero.
            if (startTime > 0 && Singleton<UserData>.me.player.TeamLevel > 8 && vipData.ShopVIP == 0 || vipData.ShopVIP == 1)
            {
                return true;
            }
            return false;
        }

        public override SystemRefreshTime getRefTime()
        {
            return Singleton<Table<SystemRefreshTime>>.me.GetById(2);
        }

        public override Net.Data.Shop getShopData()
        {
            return Singleton<UserData>.me.player.VIPShop;
        }

        public override SystemRefreshCostData getCurrencyType()
        {
           return Singleton<Table<SystemRefreshCostData>>.me.GetById(18);  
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
