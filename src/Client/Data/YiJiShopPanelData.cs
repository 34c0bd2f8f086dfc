/*
 * Describes the expedition shop to the shared shop base and adds win-count rewards on top of the
 * timed refresh. Purchases and refreshes go to expd routes with a slot index, while reward claims
 * go to the reward route with a reward Id. RedPoint combines the inherited IsRefTime check with
 * checkCJRedPoint, which walks the ExpdReward table against the player's Expd.WinCount and
 * expdBitSet.
 */
using Net;
using Net.Data;
using UnityEngine;
using Common;
using UI;

namespace Client.Data
{
    /// <summary>
    /// Expedition shop with rewards based on win count.
    /// </summary>
    public class YiJiShopPanelData : ShopOriginalModeDataBase
    {

        /// <summary>
        /// Init has already run from the base constructor when this empty body executes.
        /// </summary>
        public YiJiShopPanelData() : base()
        {            
        }
        public override void Init()
        {
            // The type must be set before base.Init builds the icon names.
            SetShopType(NewShopType.YIJISHOP);
            currencyType = CurrencyType.YiJiCoin;
            base.Init();
        }
        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name146);
        }
        public override string getShopDesc()
        {
           return Singleton<StringManager>.me.GetById(StringIndex.Name1221);
        }
        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name128);
        }
        public override void buyCJShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // Reward claims send the reward Id as "itemid".
            HttpMgr.me.SendMsg("expd/expdreward", buyItemBack, false,UrlParam.GenParams("itemid", index));
        }
        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            HttpMgr.me.SendMsg("expd/openshop", openShop,false);
        }
        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("expd/refshop", refShopBack,false);
        }
        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // Purchases send the slot index as "addr".
            HttpMgr.me.SendMsg("expd/buyitem", buyItemBack,false, UrlParam.GenParams("addr", index));
        }
        public override bool IsOpen()
        {
           return SystemUnlockShowData.me.CanOpen(SystemUnlockType.ExpedOpen, false);
        }
        public override SystemRefreshTime getRefTime()
        {
            // Row 5 of the refresh table supplies the hours that IsRefTime compares.
            return Singleton<Table<SystemRefreshTime>>.me.GetById(5);
        }
        public override Net.Data.Shop getShopData()
        {
           // A null ExpdShop makes IsRefTime use 0 as the last refresh time.
           return UserData.me.player.ExpdShop;
        }
        public override SystemRefreshCostData getCurrencyType()
        {
            // Uses the literal cost row Id 16, while some other shops pass a RefreshCostType
            // value.
            return Singleton<Table<SystemRefreshCostData>>.me.GetById(16);
        }
        public override long getCoin()
        {
            // The balance shown is ExpdScore.
            return UserData.me.player.ExpdScore;
        }
        public override int getPropCount()
        {
            return 0;
        }
        public override string getIconShuaName()
        {
            return string.Empty;
        }
        /// <summary>
        /// A due refresh takes priority; otherwise unclaimed rewards light the dot.
        /// </summary>
        public override bool RedPoint()
        {
            bool redPoint = IsRefTime();
            if (!redPoint)
            {
                redPoint = checkCJRedPoint();
            }
            return redPoint;
        }

        /// <summary>
        /// Assumes rows are sorted by ascending WinCount. The first unreachable row ends the scan.
        /// </summary>
        public override bool checkCJRedPoint()
        {
            bool redPoint = false;
            // With no Expd data, no reward applies and the method returns false.
            if (UserData.me.player.Expd != null)
            {
                ExpdReward[] award_data = Singleton<Table<ExpdReward>>.me.datas;
                // A missing reward table also yields false rather than an exception.
                if (award_data == null)
                {
                    return false;
                }
                for (int i = 0; i < award_data.Length; i++)
                {
                    // Example: thresholds 1, 5 and 10 with WinCount 6; if row 1's bit is set and
                    // row 2's is not, row 2 lights the dot; if both are set, row 3 exceeds 6 and
                    // ends the scan with false.
                    if (award_data[i].WinCount <= UserData.me.player.Expd.WinCount)
                    {
                        // A set bit marks a claimed reward.
                        if (!UserData.me.player.Expd.expdBitSet.Get(award_data[i].Id))
                        {
                            redPoint = true;
                            // One unclaimed reward is enough, so the scan stops here.
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return redPoint;
        }
    }
}
