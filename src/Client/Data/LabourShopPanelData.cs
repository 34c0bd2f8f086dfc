/*
 * Configures the labour shop for the shared shop panel and adds a second red-dot source: rewards
 * unlocked by labour contribution. RedPoint first asks the refresh-time check and only then scans
 * the LabourReardData table against the player's MyExp and labourBitSet. Requests go to the labour
 * endpoints, with buyCJShopItem claiming a reward by item id. The shop counts as open only once
 * the feature is unlocked and the player's Labour record has a nonzero Id.
 */
using Net;
using Net.Data;
using UnityEngine;
using Common;
using UI;

namespace Client.Data
{
    public class LabourShopPanelData : ShopOriginalModeDataBase
    {

        public LabourShopPanelData() : base()
        {
        }
        public override void Init()
        {
            SetShopType(NewShopType.LABOURSHOP);
            currencyType = CurrencyType.LabourCoin;
            base.Init();
        }
        public override bool RedPoint()
        {
            // The refresh-time dot wins; the reward scan runs only when no refresh is due.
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
            // With no Labour record, or an Id of 0, no reward can be due, so the dot stays off.
            if (UserData.me.player.Labour != null && UserData.me.player.Labour.Id != 0)
            {
                LabourReardData[] award_data = Singleton<Table<LabourReardData>>.me.datas;
                if (award_data == null)
                {
                    return false;
                }
                // The loop stops at the first row whose LabourContribution exceeds MyExp, so it
                // relies on rows ordered by rising contribution. For example, with MyExp 150 and
                // rows needing 100 and 200, only the first row is tested. If its Id bit is not set
                // the dot shows; otherwise the 200 row ends the scan.
                for (int i = 0; i < award_data.Length; i++)
                {
                    if (award_data[i].LabourContribution <= UserData.me.player.Labour.MyExp)
                    {
                        if (!UserData.me.player.Labour.labourBitSet.Get(award_data[i].Id))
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

        public override string getShopDesc()
        {
           return Singleton<StringManager>.me.GetById(StringIndex.Name1219);
        }
        public override string getShopName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name474);
        }
        public override string getTiShi()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name46);
        }
        public override bool IsOpen()
        {
            // Both the unlock and a nonzero Labour.Id are required. The result is also stored in
            // the protected isOpen field for later reads.
            isOpen = SystemUnlockShowData.me.CanOpen(SystemUnlockType.LabourOpen, false) && UserData.me.player.Labour.Id != 0;
            return isOpen;
        }
        public override SystemRefreshTime getRefTime()
        {
            return Singleton<Table<SystemRefreshTime>>.me.GetById(6);
        }
        public override void getNetItemsData(MsgCallBackHandler openShop)
        {            
            HttpMgr.me.SendMsg("labour/openshop", openShop,false);
        }
        public override void refShopItemsData(MsgCallBackHandler refShopBack)
        {
            HttpMgr.me.SendMsg("labour/refshop", refShopBack,false);
        }
        public override void buyShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            HttpMgr.me.SendMsg("labour/buyitem", buyItemBack,false, UrlParam.GenParams("addr",index));            
        }
        public override void buyCJShopItem(MsgCallBackHandler buyItemBack, int index)
        {
            // The reward id goes under the itemid parameter, not addr as in buyShopItem.
            HttpMgr.me.SendMsg("labour/labreward", buyItemBack,false, UrlParam.GenParams("itemid", index));
        }
        public override Net.Data.Shop getShopData()
        {
           // Shop state and coin both come from the player's Labour record rather than directly
           // from the player.
           return UserData.me.player.Labour.Shop;
        }
        public override SystemRefreshCostData getCurrencyType()
        {
            return Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.LabourShop);
        }
        public override long getCoin()
        {
            return UserData.me.player.Labour.Coin;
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
