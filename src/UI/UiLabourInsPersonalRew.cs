/*
 * Shows six cumulative damage reward tiers for the open labour chapter and lets the player reset
 * the chapter's damage. UpdateUI fills each LabourPersonRewardItem from a reward row id built from
 * mOpenId and the slot number. The reset button is enabled only when the player's last reset time
 * for the chapter differs from the chapter data's. A click on the enabled button asks for
 * confirmation and sends the reset; the reply refreshes this panel and the chapter panel's
 * cumulative damage.
 */
using Net;
using System.Collections.Generic;
using UnityEngine;

using Client.Data;
using DataMgr;

namespace UI
{
    /// <summary>
    /// 劳工副本个人奖励
    /// </summary>
    public class UiLabourInsPersonalRew : PanelBase
    {

        private const PanelID id = PanelID.LabourInsPersonalRew;
        /// <summary>
        /// Fixed at six slots, matching the Reward1 to Reward6 nodes found in Initimp.
        /// </summary>
        LabourPersonRewardItem[] rewards = new LabourPersonRewardItem[6];

        GameObject ResBtn;

        bool isCanRes = false;

        public UiLabourInsPersonalRew()
        {

        }

        public override string GetResPath()
        {
            return "UiLabourInstancePersonalReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            for (int i = 0; i < 6; i++)
            {
                rewards[i] = new LabourPersonRewardItem();
                rewards[i].Init(PanelTools.Find(Root, "Reward" + (i + 1)));
            }

            ResBtn = PanelTools.Find(Root, "ChongZhiButton");
            UIEventListener.Get(ResBtn).onClick = OnChongZhiClcik;


            m_clostBtn = PanelTools.Find(Root, "ButtonClose");
            SetVisible(false);
        }

        //显示界面
        protected override void onShow()
        {
            base.onShow();

            UpdateUI();
        }


        private void UpdateUI()
        {
            for (int i = 0; i < 6; i++)
            {
                // Reward row ids are the chapter id times 100 plus the 1-based slot, e.g. mOpenId
                // 301 gives 30101 to 30106.
                int id = DataManager.getLabourData().mOpenId * 100 + i + 1;
                rewards[i].UpdateUI(id);
            }


            // Reset starts disabled and stays so when no last reset time is recorded for the
            // chapter.
            isCanRes = false;

            if (UserData.me.player.Labour.InstanceData.LastRefTime.ContainsKey(DataManager.getLabourData().mOpenId - 300))
            {//时间判断
                var d = UserData.me.player.Labour.InstanceData.LastRefTime[DataManager.getLabourData().mOpenId - 300];
                if (d != DataManager.getLabourData().mInsChapterData.LastResetTime)
                {
                    isCanRes = true;
                }
            }
            // Only the sprite changes; the button still takes clicks, and OnChongZhiClcik checks
            // isCanRes itself.
            ResBtn.GetComponent<UIButton>().normalSprite = isCanRes ? "Button14" : "ButtonHui";
        }

        private void OnChongZhiClcik(GameObject go)
        {
            if (!isCanRes)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById((int)StringIndex.Name856), ErrorID.Def);
                return;
            }
            // SendResMsg runs only if the player confirms the dialog.
            PanelManage.me.ShowCommonTips_3(Singleton<StringManager>.me.GetById((int)StringIndex.Name854), ErrorID.Def, SendResMsg);
        }

        private void SendResMsg()
        {
            // The chapter key is mOpenId minus 300, as in the other labour panels.
            DataManager.getLabourData().SendLabourDamagerReset(CallBack, DataManager.getLabourData().mOpenId - 300);
        }


        private void CallBack(List<MsgData> data)
        {
            UpdateUI();
            PanelManage.me.GetPanel<UiLabourInsChaper>(PanelID.LabourInsChapter).UpdateLeiJiDam();
        }


        /// <summary>
        /// Hides directly, without calling the base handler.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }


    class LabourPersonRewardItem
    {
        UILabel shanghai;
        GameObject dacheng;
        UISprite mIcon;
        UISprite mKuang;
        UISprite mDi;
        UILabel mCount;


        Item mItem;
        GameObject suiPian;
        public void Init(GameObject go)
        {
            shanghai = PanelTools.Find<UILabel>(go, "ShangHai");
            dacheng = PanelTools.Find(go, "YiDaCheng");


            mIcon = PanelTools.Find<UISprite>(go, "TuBiao/Icon");
            mKuang = PanelTools.Find<UISprite>(go, "TuBiao/Kuang");
            mDi = PanelTools.Find<UISprite>(go, "TuBiao/Di");
            mCount = PanelTools.Find<UILabel>(go, "ShuLiang");
            suiPian = PanelTools.Find(go,"TuBiao/SuiPian");


            UIEventListener.Get(go).onPress = OnItemPress;
        }


        public void UpdateUI(int id)
        {
            // The reached marker is cleared first, so a slot that is updated again does not keep
            // an old tick.
            dacheng.SetActive(false);

            LabourDamageRewardData data = Singleton<Table<LabourDamageRewardData>>.me.GetById(id);

            shanghai.text = data.NeedDamage.ToString();

            // The marker shows only when the labour data reports NeedDamage as reached.
            if (DataManager.getLabourData().IsReach(data.NeedDamage))
            {
                dacheng.SetActive(true);
            }


            UpdateItem(DataManager.getLabourData().getItem(data));
        }

        private void UpdateItem(Item item)
        {
            // Kept for OnItemPress, which reads it, so a press needs UpdateUI to have run first.
            mItem = item;
            ParameterDef.SetItemAtlasAndIcon(mIcon, item.item.Icon);
            // Quality is 1-based here: quality 3 reads m_BgQuality[2].
            mDi.spriteName = GameData.m_BgQuality[item.item.Quality - 1];
            mKuang.spriteName = CardUtils.getQualityBoxName(item.item.Quality);
            mCount.text = item.count.ToString();

            // The shard overlay shows only for item type 9.
            suiPian.SetActive(item.item.ItemType == 9 ? true : false);
        }

        void OnItemPress(GameObject go, bool b)
        {
            UiItemTips uip = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (b)
            {
                var itemNum = UserData.me.player.Bag.Item.ContainsKey(mItem.item.Id) ? UserData.me.player.Bag.Item[mItem.item.Id] : 0;
                uip.Display(itemNum, mItem.item, go, 0, 40, false);
            }
            else
            {
                uip.Hide();
            }

        }

    }
}
