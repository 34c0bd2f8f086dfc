/*
 * Shows the next recommended recharge tier above the player's current VipExp, along with up to
 * five rewards for that tier. The RecommendRewardData rows are loaded once, sorted with
 * Utils.CompareByRecReward and cached in listdata; IsMax can load them before onShow does. onShow
 * takes the first row in that order whose Diamond is greater than VipExp. Rows with a description
 * use layout Ui1, which has a description label, and other rows use Ui2. Each layout is a
 * FuLiSinglePanel that displays current VipExp, the diamonds still needed and the reward slots.
 * The recharge button leaves for the VIP panel.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
   /// <summary>
   /// Wraps one of the two reward layouts: its labels, buttons and five reward slots.
   /// </summary>
   public class FuLiSinglePanel
        {
            private UILabel desc;
            private UILabel mDiam;
            private UILabel needDiam;
            public  GameObject mObj;
            private GameObject closeBtn;
            private GameObject CZBtn;
            /// <summary>
            /// Five fixed slots, filled in order from Reward1 to Reward5.
            /// </summary>
            BagItem[] items = new BagItem[5];
            public FuLiSinglePanel()
             {

             }          
           public void Init(GameObject go, UIEventListener.VoidDelegate cz,UIEventListener.VoidDelegate close,bool b,UIEventListener.BoolDelegate click)
            {
                mObj = go;
                // b says whether this layout has a description label; when it is false, desc stays
                // null and UpdateRewardData skips the description.
                desc = b ? PanelTools.Find<UILabel>(go, "ShuoMing") : null;
                mDiam = PanelTools.Find<UILabel>(go, "WenZi1/Label");
                needDiam = PanelTools.Find<UILabel>(go, "WenZi2/Label");
                closeBtn = PanelTools.Find(go, "CloseButton");
                CZBtn = PanelTools.Find(go, "RechargeButton");
                for (int i = 0; i < items.Length; i++)
                {
                    // Slot objects are named UiBagItem1 to UiBagItem5, so the index is shifted by
                    // one.
                    items[i] = PanelTools.Find<BagItem>(go, "ScrollViewBody/UiBagItem" + (i + 1));
                    UIEventListener.Get(items[i].gameObject).onPress = click;
                }
                UIEventListener.Get(CZBtn).onClick = cz;
                UIEventListener.Get(closeBtn).onClick = close;
                // The layout root also gets the press handler. The root has no BagItem, so
                // pressing it hides any open tip through the null check in OnItemPress.
                UIEventListener.Get(go).onPress = click;
            }
            public void UpdateRewardData(RecommendRewardData _data)
            {
                mDiam.text = Singleton<Client.Data.UserData>.me.player.VipExp.ToString();
                // Diamonds still needed equal the tier's Diamond minus VipExp; e.g. 500 - 320 =
                // 180. onShow picks only rows with Diamond above VipExp, so the value is positive.
                needDiam.text = (_data.Diamond - Singleton<Client.Data.UserData>.me.player.VipExp).ToString();
                if (desc != null)
                {
                    desc.text = _data.Desc;
                }
                UpdateShow(0, Utils.RewardItem(_data.Reward1));
                UpdateShow(1, Utils.RewardItem(_data.Reward2));
                UpdateShow(2, Utils.RewardItem(_data.Reward3));
                UpdateShow(3, Utils.RewardItem(_data.Reward4));
                UpdateShow(4, Utils.RewardItem(_data.Reward5));
        }
            private void UpdateShow(int i,Client.Data.Item itemData)
            {
                // A null item from Utils.RewardItem hides the slot, so tiers with fewer than five
                // rewards show fewer slots.
                if(itemData!= null)
                {
                    items[i].gameObject.SetActive(true);
                    items[i].InitShow(itemData, true, BagItem.BagItemPanelType.Default);
                }else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }

    public class UiFuLiRewardPanel : PanelBase
    {
        const PanelID id = PanelID.FuLiReward;

       public FuLiSinglePanel mSinglePanel1;
       public FuLiSinglePanel mSinglePanel2;
       UiItemTips tips;
       UiHeadTips tipscard;
       List<RecommendRewardData> listdata;

        public override PanelID GetPanelID()
        {
            return PanelID.FuLiReward;
        }
        public override string GetResPath()
        {
            return string.Empty;
        }
        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            mSinglePanel1 = new FuLiSinglePanel();
            // Both layouts share the same recharge, close and press handlers; only Ui1 gets a
            // description label.
            mSinglePanel1.Init(PanelTools.Find(Root, "Ui1"),OnChongZhiClick,OnCloseBtnClick,true,OnItemPress);
            mSinglePanel2 = new FuLiSinglePanel();
            mSinglePanel2.Init(PanelTools.Find(Root, "Ui2"), OnChongZhiClick, OnCloseBtnClick, false,OnItemPress);
            SetVisible(false);
        }


        /// <summary>
        /// 显示物品详细信息
        /// </summary>
        /// <param name="go"></param>
        /// <param name="boolen"></param>
        private void OnItemPress(GameObject go, System.Boolean boolen)
        {
            BagItem bagItem = go.GetComponent<BagItem>();
            // The null guard covers presses on the layout root, which carries no BagItem, so such
            // presses fall into the hide branch.
            Client.Data.Item temp = bagItem != null ? bagItem.ItemData : null;

            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);

            if (boolen && temp != null)
            {
                if (temp.IsCard && temp.count == 1)
                {
                    CardTableData data = Singleton<Table<CardTableData>>.me.GetById(temp.item.Id);
                    tipscard.Display(data, data.Level, go, 120);
                }
                else
                {
                    int amount = Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(temp.item.Id) ? Singleton<Client.Data.UserData>.me.player.Bag.Item[temp.item.Id] : 0;
                    tips.Display(amount, temp.item, go, 0, 40, false);
                }
            }
            else
            {
                tips.Hide();
                tipscard.Hide();
            }
        }
        protected override void onShow()
        {
            base.onShow();
            // The sorted table is cached after the first load; IsMax may have filled it already.
            if (listdata == null)
            {
                listdata = Singleton<Table<RecommendRewardData>>.me.GetAllDataList();
                listdata.Sort(Utils.CompareByRecReward);
            }
            for (int i = 0; i < listdata.Count; i++)
            {
                // The first qualifying row in sorted order wins. If no row is above VipExp,
                // nothing is updated and the layouts keep their previous state.
                if (listdata[i].Diamond > Singleton<Client.Data.UserData>.me.player.VipExp)
                {
                    UpdateShow(listdata[i]);
                    break;
                }
            }
        }
        /// <summary>
        /// IsMax checks only the last row in sorted order; e.g. a last Diamond of 10000 with VipExp
        /// 10000 returns true.
        /// </summary>
        public bool IsMax()
        {
            if (listdata == null)
            {
                listdata = Singleton<Table<RecommendRewardData>>.me.GetAllDataList();
                listdata.Sort(Utils.CompareByRecReward);
            }
            if (listdata[listdata.Count-1].Diamond <= Singleton<Client.Data.UserData>.me.player.VipExp)
            {
                return true;
            }
            return false;
        }
        private void UpdateShow(RecommendRewardData data)
        {
            // An empty or null Desc selects the second layout; only one layout is active at a
            // time.
            if (!string.IsNullOrEmpty(data.Desc))
            {
                mSinglePanel1.mObj.SetActive(true);
                mSinglePanel2.mObj.SetActive(false);
                mSinglePanel1.UpdateRewardData(data);
            }
            else
            {
                mSinglePanel1.mObj.SetActive(false);
                mSinglePanel2.mObj.SetActive(true);
                mSinglePanel2.UpdateRewardData(data);
            }
        }

        private void OnChongZhiClick(GameObject go)
        {
            SetVisible(false);
            PanelManage.me.getPanelById(PanelID.MainPanel).SetVisible(false);
            // The VIP panel's details flag is true unless the clicked object's name contains
            // "Vip". For the button found as RechargeButton this gives true.
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(!go.name.Contains("Vip"));
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            // Reached from the close button of either layout, because both were wired to this
            // method in Initimp.
            SetVisible(false);
        }       
    }
}
