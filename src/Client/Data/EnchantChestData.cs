/*
 * Configures the enchant variant of the chest with the same flow as the artifact variant but its
 * own values. Roll requests use type 3, a single roll checks for 80 diamonds and ten rolls check
 * for 680. Preview ids come from the range between 920000 and 930000, exclusive. Shop items come
 * from EmchantShopData in table order and are priced in EnchantCoin. SetData runs through Init
 * from the base constructor, and Is2CanNeed always returns false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataMgr;
namespace Client.Data
{
    public class EnchantChestData : ChestDataBase
    {
        public EnchantChestData()
        {}
        public override string getChestName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1443);

        }
        /// <summary>
        /// This runs from the base constructor, before this class's constructor body, so the fields
        /// are set by the time construction ends.
        /// </summary>
        public override void Init()
        {
            base.Init();
            SetData();
        }
        public void SetData()
        {
            exchangeBtnName = Singleton<StringManager>.me.GetById(StringIndex.Name1434);
            exhachangeBtnIcon = "FuMo/02";
            shopTitleIcon1 = "FuMo/03";
            rewardIcon = "FuMo/01";
            rewardName = Singleton<StringManager>.me.GetById(StringIndex.Name1436);
            shilianwenzi = Singleton<StringManager>.me.GetById(StringIndex.Name1437);
            shopName = Singleton<StringManager>.me.GetById(StringIndex.Name1460);
            isArtifact = false;
            shopDes = Singleton<StringManager>.me.GetById(StringIndex.Name1439);
            boxName = "Icon179";
            // 680 is the same amount that OnRollTenHandl checks and shows.
            shilianCoin = 680;
        }




        public override int[] getJilvIds()
        {
            int[] idArr = new int[4];
            idArr[0] = 1000001;
            idArr[1] = 2102;
            idArr[2] = 302;
            idArr[3] = 324;
            return idArr;
        }
        public override bool IsRed()
        {
            return Singleton<UserData>.me.player.DailyTimes.EnchantRoll > 0;
        }
        public override string GetOnePrice()
        {
            // A positive EnchantRoll yields the literal "80"; zero or below yields a localized
            // string.
            return Singleton<UserData>.me.player.DailyTimes.EnchantRoll > 0 ? "80" : Singleton<StringManager>.me.GetById(StringIndex.Name281);
        }


        public override void OnRollOneHandle()
        {
            _callReward = UI.PanelManage.me.GetPanel<UI.UiCallReward>(UI.PanelID.CallRewardPanel);
            // The roll goes ahead when EnchantRoll is below 1 or Diamond is at least 80; e.g.
            // EnchantRoll 1 with Diamond 79 is refused and shows the tip.
            if (Singleton<UserData>.me.player.DailyTimes.EnchantRoll < 1||Singleton<UserData>.me.player.Diamond >=80)
            {
                DataManager.getCallRewardData().mSelectId = 5;
                DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name283);
                // This label reads OneTime.EnchantRollTimes, not the DailyTimes counter tested
                // above.
                DataManager.getCallRewardData().mShowCoin = Singleton<UserData>.me.player.OneTime.EnchantRollTimes > 0 ? Singleton<StringManager>.me.GetById(StringIndex.Name281) : "80";
                // The first argument matches m_type (3) and the second matches m_times (1).
                DataManager.getChestManager().ProcessSendMsg(3, 1);
                _callReward.m_type = 3;
                _callReward.m_times = 1;
               
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
            }

        }
        public override void OnRollTenHandl()
        {
            _callReward = UI.PanelManage.me.GetPanel<UI.UiCallReward>(UI.PanelID.CallRewardPanel);
            // Ten rolls only need Diamond to be at least 680; no daily count is involved.
            if (Singleton<UserData>.me.player.Diamond >= 680)
            {
                DataManager.getCallRewardData().mSelectId = 6;
                DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name285);
                DataManager.getCallRewardData().mShowCoin = "680";
                DataManager.getChestManager().ProcessSendMsg(3, 10);
                _callReward.m_type = 3;
                _callReward.m_times = 10;
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
            }
        }
        public override List<int> getPreviewIds()
        {
            List<int> retList = new List<int>();
            System.Collections.ArrayList arrList = Singleton<Table<DropItemData>>.me.GetAllData();
            foreach (DropItemData item in arrList)
            {
                // Both bounds are exclusive, so 920000 and 930000 are not included.
                if (item.Id > 920000 && item.Id < 930000)
                {
                    retList.Add(item.Id);
                }
            }
            return retList;
        }
        public override int getMyCoin()
        {
            return Singleton<UserData>.me.player.EnchantCoin;
        }
        /// <summary>
        /// Unlike the artifact variant, nothing is sorted here; ids come back in the order of the
        /// table's datas array.
        /// </summary>
        public override List<int> getData()
        {
            List<int> retList = new List<int>();
            EmchantShopData[] datas = Singleton<Table<EmchantShopData>>.me.datas;
            for (int i = 0; i < datas.Length; i++)
            {
                retList.Add(datas[i].ItemId);

            }
            return retList;
        }

        /// <summary>
        /// Prices the item in UiShopBuyData.m_itemData in EnchantCoin, the currency that getMyCoin
        /// returns.
        /// </summary>
        public override int getSinglePrice()
        {
            ItemData itemData = Singleton<UiShopBuyData>.me.m_itemData;
            ItemValueData itemValue = Singleton<Table<ItemValueData>>.me.GetById(itemData.Id);
            return itemValue.EnchantCoin;

        }
        /// <summary>
        /// Returns the Id of the first row whose ItemId matches the selected item, or 0 if none
        /// does.
        /// </summary>
        public override int getPosId()
        {
            EmchantShopData[] datas = Singleton<Table<EmchantShopData>>.me.datas;
            for (int i = 0; i < datas.Length; i++)
            {
                if (datas[i].ItemId == Singleton<UiShopBuyData>.me.m_itemData.Id)
                {
                    return datas[i].Id;
                }
            }
            return 0;
        }
        /// <summary>
        /// Always false, with no table lookup, unlike the artifact variant.
        /// </summary>
        public override bool Is2CanNeed()
        {
            return false;
        }

    }
}
