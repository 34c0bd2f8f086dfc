/*
 * Configures the hero shop for the shared shop panel. It fixes the shop type and SoulCoin
 * currency, and supplies display strings, refresh-time and refresh-cost table rows, and the
 * player's SoulShop state and coin balance. It sends the soulshop open, ref and buy requests,
 * whose replies go to the caller's handler.
 */
using Net;
using Net.Data;
using UnityEngine;
using Common;
using UI;

namespace Client.Data
{
    public class HeroShopPanelData : ShopOriginalModeDataBase
    {            

        public HeroShopPanelData() : base()
        {                    
        }
        public override void Init()
        {
            // shopType and currencyType are set before base.Init(), since ShopDataBase.Init builds
            // shopIcon and shopTagIcon from shopType. Calling base first would name the icons from
            // the enum's default value.
            SetShopType(NewShopType.HEROSHOP);
            currencyType = CurrencyType.SoulCoin;
            base.Init();
        }
        public override string getShopDesc()
        {
           return Singleton<StringManager>.me.GetById(StringIndex.Name1223);
        }
        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1209);
        }
        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1210);
        }
        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            HttpMgr.me.SendMsg("soulshop/open", openShop, false);
        }
        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("soulshop/ref", refShopBack,false);
        }
        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {            
            // The slot index travels as the addr URL parameter.
            HttpMgr.me.SendMsg("soulshop/buy", buyItemBack,false, UrlParam.GenParams("addr", index));
        }
        public override bool IsOpen()
        {
            return SystemUnlockShowData.me.CanOpen(SystemUnlockType.ShopOpen, false);
        }
        public override SystemRefreshTime getRefTime()
        {
            return Singleton<Table<SystemRefreshTime>>.me.GetById(8);
        }
        public override Net.Data.Shop getShopData()
        {
           return UserData.me.player.SoulShop;
        }
        public override SystemRefreshCostData getCurrencyType()
        {
            return Singleton<Table<SystemRefreshCostData>>.me.GetById(32);
        }
        /// <summary>
        /// Reads SoulCoin from the player record on each call rather than keeping its own count.
        /// </summary>
        public override long getCoin()
        {
            return UserData.me.player.SoulCoin;
        }
        public override int getPropCount()
        {
            return Singleton<UiBagData>.me.GetDrugCountById(203);
        }
        public override string getIconShuaName()
        {
            return "common42";
        }
    }
}
