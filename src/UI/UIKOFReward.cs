/*
 * Shows today's and this week's KOF reward items as bag-item icons that open an item tooltip while
 * pressed. The two headings join mDposName with a fixed string. Each onShow rebuilds both lists of
 * icons. ShowTodayReward creates or clears the shared m_Rearditems list, and ShowWeekReward then
 * appends to it, so the week list must be built second.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using DataMgr;


namespace UI
{
    public class UIKOFReward : PanelBase
    {
        const PanelID id = PanelID.KOFRewardPanel;

        private GameObject m_todayReward;
        private GameObject m_weekReward;

        private UILabel m_todayName;
        private UILabel m_weekName;

        /// <summary>
        /// Holds the icons of both sections, so the next showing destroys all of them before
        /// building new ones.
        /// </summary>
        private List<GameObject> m_Rearditems;

        private UiItemTips tips;

        public override string GetResPath()
        {
            return "UiKOF/UiKOFReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.KOFRewardPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "HeiDi");
            m_todayReward = PanelTools.FindChild(Root, "JinRiReward");
            m_weekReward = PanelTools.FindChild(Root, "BenZhouReward");
            m_todayName = PanelTools.FindChild<UILabel>(Root, "JinRiJiangLi");
            m_weekName = PanelTools.FindChild<UILabel>(Root, "BenZhouJiangLi");

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            ShowTodayReward();
            ShowWeekReward();

            m_todayName.text = DataManager.getKofData().mDposName + Singleton<StringManager>.me.GetById(StringIndex.Name789);
            m_weekName.text = DataManager.getKofData().mDposName + Singleton<StringManager>.me.GetById(StringIndex.Name790);
        }

        private void ShowTodayReward()
        {
            // On the first showing the list is created here; ShowWeekReward relies on this because
            // it adds to the list without checking for null.
            if (m_Rearditems == null)
            {
                m_Rearditems = new List<GameObject>();
            }
            else
            {
                PanelTools.DestroyGameObject(m_Rearditems);
                m_Rearditems.Clear();
            }

            var todayItemData = DataManager.getKofData().GetTodayRewardData();
            for (int i = 0; i < todayItemData.Count; i++)
            {
                var item = PanelTools.AddChild(m_todayReward, Game.Ins.mBagItemPrefab);
                m_Rearditems.Add(item);
                UIEventListener.Get(item).onPress = onPressTips;
                item.GetComponent<BagItem>().InitShow(todayItemData[i]);
                // Columns sit at x = -120, -30 and 60 for i % 3 = 0, 1 and 2, all on one row, so a
                // fourth item lands at -120 again.
                item.transform.localPosition = new Vector3(-120 + (i % 3) * 90, 0, 0);
            }
        }

        private void ShowWeekReward()
        {
            var weekItemData = DataManager.getKofData().GetWeekRewardData();
            for (int i = 0; i < weekItemData.Count; i++)
            {
                var item = PanelTools.AddChild(m_weekReward, Game.Ins.mBagItemPrefab);
                m_Rearditems.Add(item);
                UIEventListener.Get(item).onPress = onPressTips;
                item.GetComponent<BagItem>().InitShow(weekItemData[i]);
                item.transform.localPosition = new Vector3(-120 + (i % 3) * 90, 0, 0);
            }
        }

        /// <summary>
        /// A press shows the tooltip for the item under the finger, with the player's owned count;
        /// a release hides it.
        /// </summary>
        private void onPressTips(GameObject go, bool b)
        {
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (b)
            {
                var itemData = go.GetComponent<BagItem>().ItemData;
                // If the item id is not a key in the bag dictionary, the count shown is 0 instead
                // of an exception.
                int count =
                    Singleton<UserData>.me.player.Bag.Item.ContainsKey(itemData.item.Id)
                        ? Singleton<UserData>.me.player.Bag.Item[itemData.item.Id] : 0;

                string appendStr = itemData.item.Name;
                if (itemData.item.Id == 100002)
                {
                    appendStr = Singleton<StringManager>.me.GetById(StringIndex.Name577); //体力
                }
                else if (itemData.item.Id == 100003)
                {
                    appendStr = Singleton<StringManager>.me.GetById(StringIndex.Name579); //行动力
                }
                tips.Display(count, itemData.item, go, 0, 40, false);
            }
            else
            {
                tips.Hide();
            }
        }

        /// <summary>
        /// Hides the panel; m_clostBtn was set to the HeiDi node in Initimp.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }
}
