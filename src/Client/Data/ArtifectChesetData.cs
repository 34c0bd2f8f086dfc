/*
 * Configures the artifact variant of the chest. SetData fills the inherited display fields, and it
 * runs through Init, which the base constructor calls, so those fields are set before this class's
 * constructor body executes. The roll handlers check the player's daily ArtifactRoll count or
 * diamonds, write the reward panel selection and ask the chest manager to send a type-4 request.
 * The shop methods list ArtifactShopData items sorted by item quality and price them in GloryCoin.
 * getPosId maps the item held by UiShopBuyData to its shop row, and Is2CanNeed builds on that
 * lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataMgr;
namespace Client.Data
{
    public class ArtifectChesetData:ChestDataBase
    {
        public ArtifectChesetData()
        {

        }
        public override string getChestName()
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name1448);

        }
        /// <summary>
        /// This runs from the ChestDataBase constructor, before this class's constructor body;
        /// base.Init is called first so anything set up there comes before SetData.
        /// </summary>
        public override void Init()
        {
            base.Init();
            SetData();
        }
        public void SetData()
        {
            exchangeBtnName =  Singleton<StringManager>.me.GetById(StringIndex.Name1435);
            exhachangeBtnIcon = "FuMo/04";
            shopTitleIcon1 = "common43";
            rewardIcon = "FuMo/01";
            rewardName = Singleton<StringManager>.me.GetById(StringIndex.Name1436);
            shilianwenzi = Singleton<StringManager>.me.GetById(StringIndex.Name1438);
            shopName = Singleton<StringManager>.me.GetById(StringIndex.Name1461);
            isArtifact = true;
            boxName = "Icon180";
            shopDes = Singleton<StringManager>.me.GetById(StringIndex.Name1440);
            // 880 is the same amount that OnRollTenHandl checks against Diamond and shows in
            // mShowCoin.
            shilianCoin = 880;
        }




        /// <summary>
        /// Each call builds a new four-element array, so a caller that changes it does not affect
        /// later calls.
        /// </summary>
        public override int[] getJilvIds()
        {
            int[] idArr = new int[4];
            idArr[0]=4910;
            idArr[1]=2399;
            idArr[2]=2303;
            idArr[3]=2302;
            return idArr;
        }
        /// <summary>
        /// True while DailyTimes.ArtifactRoll is above zero; GetOnePrice uses the same test to pick
        /// its label.
        /// </summary>
        public override bool IsRed()
        {
            return Singleton<UserData>.me.player.DailyTimes.ArtifactRoll>0;
        }
        public override string GetOnePrice()
        {
            // A count above zero yields the literal "100"; zero or below yields a localized string
            // instead.
            return Singleton<UserData>.me.player.DailyTimes.ArtifactRoll > 0 ? "100" :  Singleton<StringManager>.me.GetById(StringIndex.Name281);
        }

        public override void OnRollOneHandle()
        {
            // _callReward is fetched again on every call, even when the roll is then refused.
            _callReward = UI.PanelManage.me.GetPanel<UI.UiCallReward>(UI.PanelID.CallRewardPanel);
            // The roll goes ahead when ArtifactRoll is below 1, whatever the diamonds, or when
            // Diamond is at least 100; e.g. ArtifactRoll 2 with Diamond 99 fails both tests and
            // only shows the tip.
            if (Singleton<UserData>.me.player.DailyTimes.ArtifactRoll < 1 || Singleton<UserData>.me.player.Diamond >= 100)
            {
                // The call-reward data is filled before ProcessSendMsg is issued; the send's first
                // argument matches m_type (4) and its second matches m_times (1).
                DataManager.getCallRewardData().mSelectId = 7;
                DataManager.getCallRewardData().mButtonName =  Singleton<StringManager>.me.GetById(StringIndex.Name283);
                // This label depends on OneTime.ArtifactRollTimes, which is a different counter
                // from the DailyTimes one tested above.
                DataManager.getCallRewardData().mShowCoin =Singleton<UserData>.me.player.OneTime.ArtifactRollTimes>0?Singleton<StringManager>.me.GetById(StringIndex.Name281) :"100";
                DataManager.getChestManager().ProcessSendMsg(4, 1);
                _callReward.m_type = 4;
                 _callReward.m_times = 1;
            }
            else
	        {
                // On refusal only the tip is shown; the call-reward data and the panel's m_type
                // and m_times are left as they were.
                GameData.Ins.ShowTips( Singleton<StringManager>.me.GetById(StringIndex.Name17),2);
	        }
        }
        public override void OnRollTenHandl()
        {
            _callReward = UI.PanelManage.me.GetPanel<UI.UiCallReward>(UI.PanelID.CallRewardPanel);
            // Ten rolls depend only on holding at least 880 diamonds; unlike the single roll, no
            // daily count is consulted.
            if (Singleton<UserData>.me.player.Diamond >= 880)
            {
                DataManager.getCallRewardData().mSelectId = 8;
                DataManager.getCallRewardData().mButtonName =  Singleton<StringManager>.me.GetById(StringIndex.Name285);
                DataManager.getCallRewardData().mShowCoin = "880";
                DataManager.getChestManager().ProcessSendMsg(4, 10);
                _callReward.m_type = 4;
                 _callReward.m_times =10;
            }
            else
            {
                GameData.Ins.ShowTips( Singleton<StringManager>.me.GetById(StringIndex.Name17),2);
            }
        }
        public override List<int> getPreviewIds()
        {
            List<int> retList = new List<int>();
            System.Collections.ArrayList arrList = Singleton<Table<DropItemData>>.me.GetAllData();
            foreach (DropItemData item in arrList)
            {
                // Both bounds are exclusive, so ids 930000 and 940000 themselves are left out;
                // order follows GetAllData.
                if (item.Id > 930000 && item.Id <940000)
                {
                    retList.Add(item.Id);
                }
            }
            return retList;
        }
        public override int getMyCoin()
        {
            return Singleton<UserData>.me.player.GloryCoin;
        }
        public override List<int> getData()
        {
            List<int> retList = new List<int>();
            ArtifactShopData[] datas=Singleton<Table<ArtifactShopData>>.me.datas;
            // The rows are copied into a new list, so sorting does not reorder the table's datas
            // array.
            List<ArtifactShopData> newList = new List<ArtifactShopData>();
            for (int i = 0; i < datas.Length;i++ )
            {
                newList.Add(datas[i]);

            }
            // Sorts by ItemData quality, ascending; List.Sort is not stable, so items of equal
            // quality may not keep their table order.
            newList.Sort(CompareByArtifact);
            for (int i = 0; i < newList.Count;i++ )
            {
                retList.Add(newList[i].ItemId);
                
            }
                return retList;
        }
        /// <summary>
        /// Compares the Quality of each row's ItemData; e.g. qualities 3 and 1 give a positive
        /// result, so the quality-1 item sorts first.
        /// </summary>
        public static int CompareByArtifact( ArtifactShopData x,  ArtifactShopData y)
        {
            return Singleton<Table<ItemData>>.me.GetById(x.ItemId).Quality.CompareTo(Singleton<Table<ItemData>>.me.GetById(y.ItemId).Quality);
        }

        /// <summary>
        /// Prices the item in UiShopBuyData.m_itemData in GloryCoin, the same currency that
        /// getMyCoin reports.
        /// </summary>
        public override int getSinglePrice()
        {
            ItemData itemData = Singleton<UiShopBuyData>.me.m_itemData;
            ItemValueData itemValue = Singleton<Table<ItemValueData>>.me.GetById(itemData.Id);
            return itemValue.GloryCoin;

        }
        /// <summary>
        /// Linear search for the row whose ItemId equals the selected item's Id; returns that row's
        /// Id, or 0 when no row matches.
        /// </summary>
        public override int getPosId()
        {
      
            ArtifactShopData[] datas = Singleton<Table<ArtifactShopData>>.me.datas;
            for (int i = 0; i < datas.Length; i++)
            {
                if (datas[i].ItemId == Singleton<UiShopBuyData>.me.m_itemData.Id)
                {
                    return datas[i].Id;
                }
            }
            return 0;
        }
        public override bool Is2CanNeed()
        {
            bool isCanBuy = false;
            // When getPosId finds no row it returns 0, and the null check guards whatever row this
            // lookup gives back.
            ArtifactShopData artifactData = Singleton<Table<ArtifactShopData>>.me.GetById(getPosId());
            if (artifactData != null && artifactData.NeedItemId!=-1)
            {
                
                // Only rows whose NeedItemId is not -1 reach this test, and the bag count must be
                // strictly greater than NeedItemNum, so holding exactly NeedItemNum gives false.
                if (Singleton<UiBagData>.me.GetDrugCountById(artifactData.NeedItemId) > artifactData.NeedItemNum)
                {
                    return true;
                }
            }
            return isCanBuy;
        }
    }
}
