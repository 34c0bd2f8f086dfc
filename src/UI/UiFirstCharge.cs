/*
 * Shows the first-charge activity. UpdateUi finds the activity whose id equals
 * UiAllActivity.FirstChargeID among the "Other" activities. It builds that activity's reward items
 * and background, and then shows one of three states: a claim button, a go-to-charge button or a
 * claimed marker. Claiming sends a reward request by taskId with UpdateUi as its callback and
 * switches to the claimed state right away. Charging opens the VIP panel in details mode and hides
 * both this panel and the main panel.
 */
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Client.Data;
using Net.Data;
using Item = Client.Data.Item;


namespace UI
{
    public class UiFirstCharge : PanelBase
    {
        private const PanelID id = PanelID.ActivityFirstCharge;
        private GameObject goBtn;
        private GameObject reciveBtn;
        private GameObject recivedBg;
        private GameObject m_ItemList;
        private string taskId = string.Empty;
        private UITexture bgTexture;

        private List<GameObject> itemArr;
        public override PanelID GetPanelID()
        {
            return PanelID.ActivityFirstCharge;
        }

        public override string GetResPath()
        {
            return "UiActivity/FirstCharge.prefab";
        }

        public override void update()
        {
            base.update();
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            itemArr = new List<GameObject>();
            goBtn = PanelTools.Find(Root, "chargeBtn");
            reciveBtn = PanelTools.Find(Root, "chargeBtn1");
            recivedBg = PanelTools.Find(Root, "icon");
            m_clostBtn = PanelTools.Find(Root, "closeBtn");

            m_ItemList = PanelTools.Find(Root, "ScrollViewBody");
            bgTexture = PanelTools.FindChild<UITexture>(Root, "chargebg");

            UIEventListener.Get(reciveBtn).onClick = GetRewardBtnClick;
            UIEventListener.Get(goBtn).onClick = ChongZhiBtnClick;
            SetVisible(false);
        }

        private void ChongZhiBtnClick(GameObject go)
        {
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
            SetVisible(false);
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).SetVisible(false);
        }

        private void GetRewardBtnClick(GameObject go)
        {
            // taskId is the last task UpdateUi looked at before it stopped.
            DataMgr.DataManager.getAllActivityData().GetRewardByTaskId(taskId, UpdateUi);
            goBtn.SetActive(false);
            reciveBtn.SetActive(false);
            recivedBg.SetActive(true);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateUi();

        }

        private void UpdateUi()
        {
            List<ActivitySingleData> _ActivityData = DataMgr.DataManager.getAllActivityData().GetDataByAllActvityType(AllActivityType.Other);
            // All three states are hidden first, so only the state chosen below is visible.
            goBtn.SetActive(false);
            reciveBtn.SetActive(false);
            recivedBg.SetActive(false);
            for (int i = 0; i < _ActivityData.Count; i++)
            {
                string id = _ActivityData[i].Id;
                if (id == UiAllActivity.FirstChargeID)
                {
                    ActivityRewardData[] tasks = _ActivityData[i].Tasks;
                    // Each task overwrites taskId and rebuilds the items. The loop stops at the
                    // first claimable task, showing the claim button, or at the first task that is
                    // neither claimable nor claimed, showing the charge button. Claimed tasks show
                    // the marker and the loop moves on, so if all tasks are claimed the last
                    // task's items and the marker remain.
                    for (int j = 0; j < tasks.Length; j++)
                    {
                        taskId = tasks[j].Id;
                        // Clears a marker left by an earlier claimed task before this task's state
                        // is set.
                        recivedBg.SetActive(false);
                        ActivityData aData = DataMgr.DataManager.getAllActivityData().GetActivityTableData(id, tasks[j].Id);
                        List<Gift> _gifts = DataMgr.DataManager.getAllActivityData().GetGifts(aData);
                        createItemList(_gifts);
                        string _TitleName = aData.TitleBgName;
                        Singleton<ResourceManager>.me.SetTexture(bgTexture, "UiTexUseCode/Activity/" + _TitleName, _TitleName);
                        if (tasks[j].Claimable)
                        {
                            reciveBtn.SetActive(true);
                            break;
                        }
                        else
                        {
                            if (tasks[j].Claimed)
                            {
                                recivedBg.SetActive(true);
                            }
                            else
                            {
                                goBtn.SetActive(true);
                                break;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Replaces the grid with one slot per gift that yields an item. Gifts that produce no item
        /// still use up their index, which leaves a gap in the grid.
        /// </summary>
        private void createItemList(List<Gift> _gifts)
        {
            ClearItems();
            for (int i = 0; i < _gifts.Count; i++)
            {
                GameObject _itemGO = null;
                Item _item = DataMgr.DataManager.getAllActivityData().CreateItemByGift(_gifts[i]);
                if (_item != null)
                {
                    _itemGO = PanelTools.AddChild(m_ItemList, Game.Ins.mBagItemPrefab);
                    UIEventListener.Get(_itemGO).onPress = DataMgr.DataManager.getAllActivityData().onPressTips;
                    _itemGO.GetComponent<BagItem>().InitShow(_item);
                    // Six per row, 100 apart horizontally and 120 apart vertically. E.g. i = 7
                    // gives x = 1*100-36 = 64 and y = -1*120+20 = -100.
                    _itemGO.transform.localPosition = new Vector3(i % 6 * 100 - 36, -i / 6 * 120 + 20, 0);
                    itemArr.Add(_itemGO);
                }
            }
        }

        private void ClearItems()
        {
            for (int i = 0; i < itemArr.Count; i++)
            {
                GameObject go = itemArr[i];
                GameObject.Destroy(go);
            }
            itemArr.Clear();
        }
    }
}
