/*
 * Shows the first-recharge reward panel: a list of gift items and either a recharge button or a
 * claim button. On each show, UpdateUi picks the button from the online data's first-charge flag.
 * It then asks the online data for the gift list, and CreateList lays that list out in pooled
 * BagItem slots. Claiming passes UpdateUi as the callback, so the same refresh path runs again.
 * Pressing a slot opens a card or item tip, and releasing it hides both tips. Hiding the panel
 * clears the activity data's current panel and refreshes the main panel's red point.
 */
using UnityEngine;
using DataMgr;
using System.Collections.Generic;
using Client.Data;

namespace UI
{
    public class UIFirstRecharge : PanelBase
    {
        private const PanelID id = PanelID.FirstRerchargePanel;

        private GameObject m_GetRewardBtn;
        private GameObject m_GoChongZhi;
        private GameObject m_ItemList;
        /// <summary>
        /// Pooled item slots, six to start; GetPoolGo grows the array when a gift list is longer
        /// than six.
        /// </summary>
        private GameObject[] m_ItemsGo = new GameObject[6];
        private UISprite btnState;
        private UiItemTips tips;
        private UiHeadTips headTips;
        public override string GetResPath()
        {
            return "UiFirstRechargeReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.FirstRerchargePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_GoChongZhi = PanelTools.Find(Root, "RechargeButton");
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            m_GetRewardBtn = PanelTools.FindChild(Root, "Button");
            m_ItemList = PanelTools.FindChild(Root, "ScrollViewBody");
            btnState = PanelTools.Find<UISprite>(m_GetRewardBtn, "Background");
            UIEventListener.Get(m_GetRewardBtn).onClick = OnGetRewardHandle;
            UIEventListener.Get(m_GoChongZhi).onClick = ChongZhiBtnClick;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            this.UpdateUi();
        }

        private void UpdateUi()
        {
            // A true flag shows the claim button and false shows the recharge button; the gift
            // list is requested separately through a callback.
            UpdateBtnShow(DataManager.getOnlineData().GetShowFirstCharge());
            DataManager.getOnlineData().GetGiftsInfo(CreateList);
        }

        private void UpdateBtnShow(bool isChongZhi)
        {
            m_GoChongZhi.SetActive(!isChongZhi);
            m_GetRewardBtn.SetActive(isChongZhi);
            // Once FirstChargeDone is set, the claim button stays hidden even when the flag is
            // true, so in that case neither button is shown.
            if (UserData.me.player.OneTime.FirstChargeDone)
            {
                m_GetRewardBtn.SetActive(false);
            }
        }

        private void ChongZhiBtnClick(GameObject go)
        {
            // The VIP panel's details flag is set before the switch to that panel.
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel);
            PanelManage.me.BackPrevPanelDel();
            this.SetVisible(false);
        }

        private void CreateList(List<Client.Data.Item> items)
        {
            // Every existing slot is hidden first, so slots left over from a longer earlier list
            // stay hidden; an empty list leaves no slot visible.
            RecoverPool();
            for (int index = 0; index < items.Count; index++)
            {
                GameObject go = GetPoolGo(index);
                go.SetActive(true);
                // Assigning onPress rather than adding to it means rebuilding the list never
                // stacks handlers on a reused slot.
                UIEventListener.Get(go).onPress = this.onPressTips;
                go.GetComponent<BagItem>().InitShow(items[index]);
                // Six slots per row, 100 apart horizontally, and rows 120 apart, counting
                // downward. Index 0 sits at (-36, 20); index 7 gives x = 1*100-36 = 64 and y =
                // (-7/6)*120+20 = -100.
                go.transform.localPosition = new Vector3(index % 6 * 100 - 36, -index / 6 * 120 + 20, 0);
            }
        }

        private GameObject GetPoolGo(int index)
        {
            if (index >= m_ItemsGo.Length)
            {
                // Slots are requested in index order, so the array grows one element at a time
                // past six; Array.Resize keeps the slots already created.
                System.Array.Resize(ref m_ItemsGo, index + 1);
            }
            if (m_ItemsGo[index] == null)
            {
                // Slots are created lazily under the scroll body from the shared bag-item prefab
                // and reused on later builds.
                m_ItemsGo[index] = PanelTools.AddChild(m_ItemList, Game.Ins.mBagItemPrefab);
            }
            return m_ItemsGo[index];
        }

        private void RecoverPool()
        {
            for (int i = 0; i < m_ItemsGo.Length; i++)
            {
                if (m_ItemsGo[i] != null)
                {
                    m_ItemsGo[i].SetActive(false);
                }
            }
        }

        private void OnGetRewardHandle(GameObject go)
        {
            // UpdateUi is passed as the callback for the claim request.
            DataManager.getOnlineData().GetGifts(UpdateUi);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
        }

        protected override void onHide()
        {
            base.onHide();
            DataManager.getNewActivityData().nowShow = PanelID.Null;
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).RefreshRedPoint();
        }

        private void hidePanel()
        {
            SetVisible(false);
        }

        private void onPressTips(GameObject go, bool b)
        {
            // Both tip panels are looked up on every press, and these fields are reused for the
            // matching release.
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            headTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (b)
            {
                Client.Data.Item item = go.GetComponent<BagItem>().ItemData;
                // A single card uses the card-head tip with the card's table level; anything else
                // uses the item tip with the owned count from the bag, or 0 when the id is absent.
                if (item.IsCard && item.count == 1)
                {
                    CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
                    headTips.Display(cardData, cardData.Level, go, 120);
                }
                else
                {
                    int itemcount = UserData.me.player.Bag.Item.ContainsKey(item.item.Id) ? UserData.me.player.Bag.Item[item.item.Id] : 0;
                    tips.Display(itemcount,item.item,go,-200);
                }
            }
            else
            {
                // Release hides both tips because either one may be the one showing.
                tips.Hide();
                headTips.Hide();
            }
        }
    }
}
