/*
 * Lists tabs for the activities of the selected activity's type and opens the matching activity
 * panel when a tab is clicked. UpdateUI destroys the previous rows and builds new ones under the
 * grid each time the panel is shown. For a rebate-type selection it lists every cash product whose
 * title maps to the rebate type. For any other type it lists that type's activity entries and
 * shifts the scroll view so the selected entry is visible. Closing also hides the panel mapped
 * from the selected activity id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using Net;
using Client.Data;
using Net.Data;
using Common;
using DataMgr;
 
namespace UI
{
    public class UiRoutineChargeActivity : PanelBase
    {
        GameObject scroll;
        UIScrollView _scrollView;
        GameObject gridParent;
        GameObject activityItem;
        /// <summary>
        /// Rows from the latest UpdateUI, in display order. ClickTab and ClickRebateTab refresh
        /// through this list, and ClearItems destroys through it.
        /// </summary>
        List<GameObject> itemArr;

        PanelID id = PanelID.RoutineRechargeActivity;
        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return "UiRoutineRechargeActivities.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            activityItem = prefabs[1];
            itemArr = new List<GameObject>();
            scroll = PanelTools.Find(Root, "ScrollView");
            _scrollView = PanelTools.Find<UIScrollView>(Root, "ScrollView");
            gridParent = PanelTools.FindChild(scroll, "Grid");
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
        }

        void UpdateUI()
        {
            ClearItems();
            int count = 0;
            // Rows are placed by hand, one grid cell height apart; the grid component does not
            // position them.
            float cellHeight = gridParent.GetComponent<UIGrid>().cellHeight;
            Singleton<GameUIManager>.me.SetUIPanelDepth(scroll);
            string activeId = DataManager.getAllActivityData().GetSelectID();
            AllActivityType type = DataManager.getAllActivityData().GetAllActivityTypeById(activeId);
            if(type == AllActivityType.Rebate)
            {
                List<CashProductData> data = Table<CashProductData>.me.GetAllDataList();
                for (int i = 0; i < data.Count; ++i)
                {
                    // Each product's TitleID is resolved to an activity type, so only products
                    // filed under the rebate type become rows.
                    AllActivityType pType = DataManager.getAllActivityData().GetAllActivityTypeById(data[i].TitleID);
                    if (pType == AllActivityType.Rebate)
                    {
                        GameObject item = PanelTools.AddChild(gridParent, activityItem);
                        item.SetActive(true);
                        // Rebate rows are placed by how many were added, so non-rebate rows in
                        // the table leave no gaps in the layout.
                        item.transform.localPosition = new Vector3(0, -cellHeight * itemArr.Count, 0);
                        itemArr.Add(item);
                        UIEventListener.Get(item).onClick = ClickRebateTab;
                        ActivityItem skillItem = item.GetComponent<ActivityItem>();
                        skillItem.id = data[i].TitleID;
                        skillItem.ShowRebateActivityItem();
                    }
                }
                _scrollView.ResetPosition();
            }
            else
            {
                // Resets the panel and its clip offset to a base position each time. The shift for
                // a selected entry further down is applied on top of this base.
                scroll.gameObject.transform.localPosition = new Vector3(-345f, 128f, 0f);
                scroll.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 8);
                List<ActivitySingleData> activityData = DataManager.getAllActivityData().GetDataByAllActvityType(type);
                // When this type has no data the panel keeps the base position and shows no rows.
                if (activityData == null)
                {
                    return;
                }
                int selIndex = 0;
                for (int i = 0; i < activityData.Count; ++i)
                {
                    GameObject item = PanelTools.AddChild(gridParent, activityItem);
                    item.SetActive(true);
                    item.transform.localPosition = new Vector3(0, -cellHeight * count, 0);
                    itemArr.Add(item);
                    UIEventListener.Get(item).onClick = ClickTab;
                    string activeid = activityData[i].Id;                    
                    // An entry counts as selected when its id equals the selected id or equals
                    // that id with an "old_" prefix.
                    if (activeid == activeId || activeid == "old_" + activeId)
                    {
                        selIndex = i;
                    }
                    // For ids containing "old_", a SingleActivityData component is set up from the
                    // row's ActivityItem, and that ActivityItem is then destroyed. The number
                    // comes from the text after the first underscore, so "old_17" gives 17, and a
                    // non-numeric remainder makes Convert.ToInt32 throw.
                    if (!activeid.Contains("old_"))
                    {
                        ActivityItem skillItem = item.GetComponent<ActivityItem>();
                        skillItem.id = activityData[i].Id;
                        skillItem.ShowActivityItem();
                    }
                    else
                    {
                        activeid = activeid.Split('_')[1];
                        ActivityItem skillItem = item.GetComponent<ActivityItem>();
                        SingleActivityData s = item.AddComponent<SingleActivityData>();
                        s.OnInit(skillItem);
                        s.id = Convert.ToInt32(activeid);
                        s.ShowActivityItem();
                        Destroy(skillItem);
                    }
                    count++;
                }

                // Moving the panel up and its clip offset down by the same amount scrolls the
                // list. Each row after the fifth adds 100, so selIndex 6 gives y = 328 and a clip
                // offset of -192.
                if (selIndex > 4)
                {
                    scroll.gameObject.transform.localPosition = new Vector3(-345f, 128 + 100 * (selIndex - 4), 0f);
                    scroll.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 8 - 100 * (selIndex - 4));
                }
            }
        }

        void ClickTab(GameObject go)
        {
            DataManager.getAllActivityData().OpenActivityPanel(go.GetComponent<ActivityItem>().GetId());
            for(int i = 0; i < itemArr.Count; ++i)
            {
                itemArr[i].GetComponent<ActivityItem>().ShowActivityItem();
            }
            UiMain main = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            // The main panel's UpdateRedAndPos runs after each tab change as well as on show.
            main.UpdateRedAndPos();
        }

        void ClickRebateTab(GameObject go)
        {
            DataManager.getAllActivityData().OpenActivityPanel(go.GetComponent<ActivityItem>().GetId());
            for (int i = 0; i < itemArr.Count; ++i)
            {
                itemArr[i].GetComponent<ActivityItem>().ShowRebateActivityItem();
            }
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateUI();
            UiMain main = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            main.UpdateRedAndPos();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            string id = DataManager.getAllActivityData().GetSelectID();
            PanelID panel = DataManager.getAllActivityData().GetPanelById(id);
            // The panel mapped from the selected id is hidden as well, so closing this list also
            // closes the activity panel it opened.
            PanelManage.me.getPanelById(panel).SetVisible(false);
        }

        void ClearItems()
        {
            for (int i = 0; i < itemArr.Count; i++)
            {
                GameObject item = itemArr[i];
                // Rows have to be destroyed here because UpdateUI adds new children every time the
                // panel is shown.
                Destroy(item);
            }
            itemArr.Clear();
        }
    }
}
