/*
 * Configures the seaway shop for the shared shop panel, using SeawayCoin and reading shop data and
 * coins from the player's Seaway record. Its red dot combines the refresh-time check with a scan
 * of the SeaRewardData table. A reward becomes due once TotalRobBoatTimes reaches its RobberyCount
 * and its Id bit in seaBitSet is not set. Shop purchases and reward claims go to separate seaway
 * endpoints.
 */
using Net;
using Net.Data;
using UnityEngine;
using Common;
using UI;

namespace Client.Data
{
    public class SeawayShopPanelData : ShopOriginalModeDataBase
    {
        public SeawayShopPanelData() : base()
        {
        }
        public override void Init()
        {
            SetShopType(NewShopType.SEAWAYSHOP);
            currencyType = CurrencyType.SeawayCoin;
            base.Init();
        }
        public override string getShopDesc()
        {
           return Singleton<StringManager>.me.GetById(StringIndex.Name1220);
        }
        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name734);
        }
        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name769);
        }
        public override void getNetItemsData(MsgCallBackHandler openShop)
        {
            HttpMgr.me.SendMsg("seaway/openshop", openShop,false);
        }
        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("seaway/refshop", refShopBack,false);
        }
        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            HttpMgr.me.SendMsg("seaway/buyitem", buyItemBack,false, UrlParam.GenParams("addr", index));
        }
        public override void buyCJShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // Reward claims pass the id as itemid; shop purchases pass a slot as addr.
            HttpMgr.me.SendMsg("seaway/seareward", buyItemBack,false, UrlParam.GenParams("itemid", index));
        }
        public override bool IsOpen()
        {
           return SystemUnlockShowData.me.CanOpen(SystemUnlockType.SeawayInstanceOpen, false);
        }
        public override SystemRefreshTime getRefTime()
        {
            return Singleton<Table<SystemRefreshTime>>.me.GetById(4);
        }
        public override Net.Data.Shop getShopData()
        {
           // Shop state lives under the Seaway record, not directly on the player as for the
           // diamond shop.
           return UserData.me.player.Seaway.Shop;
        }
        public override SystemRefreshCostData getCurrencyType()
        {
            return Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.SeawayShop);
        }
        public override long getCoin()
        {
            return UserData.me.player.Seaway.Coin;
        }
        public override int getPropCount()
        {
            return 0;
        }
        public override string getIconShuaName()
        {
            return string.Empty;
        }
        public override bool RedPoint()
        {
            // A due refresh short-circuits the reward scan.
            bool redPoint = IsRefTime();
            if (!redPoint)
            {
                redPoint = checkCJRedPoint();
            }
            return redPoint;
        }

        public override bool checkCJRedPoint()
        {
            bool redPoint = false;
            // Without a Seaway record, no reward can be due and the method returns false.
            if (UserData.me.player.Seaway != null)
            {
                SeaRewardData[] award_data = Singleton<Table<SeaRewardData>>.me.datas;
                if (award_data == null)
                {
                    return false;
                }
                // The scan ends at the first row whose RobberyCount exceeds TotalRobBoatTimes, so
                // rows must be ordered by rising count. For example, with 5 robberies and rows
                // needing 3 and 10, only the 3 row is tested against seaBitSet.
                for (int i = 0; i < award_data.Length; i++)
                {
                    if (award_data[i].RobberyCount <= UserData.me.player.Seaway.TotalRobBoatTimes)
                    {
                        if (!UserData.me.player.Seaway.seaBitSet.Get(award_data[i].Id))
                        {
                            redPoint = true;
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
