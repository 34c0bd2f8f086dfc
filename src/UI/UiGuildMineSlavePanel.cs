/*
 * Shows one row per owned slave, stacked 140 units apart, with a buy button below the last row
 * until the slave count reaches five. The count lives in GuildMiningData.mSlaveNum. UpdateList
 * rebuilds every row from it on each show, while a purchase raises the count and appends a single
 * row through AddItem, which then moves or removes the button and updates the background collider.
 */
using UnityEngine;
using System.Collections.Generic;
using DataMgr;
using Client.Data;

namespace UI
{
    public class UiGuildMineSlavePanel : PanelBase
    {
        private const PanelID id = PanelID.GuildMineSlave;

        GameObject prefab1;
        GameObject prefab2;
        UIScrollView mView;
        GameObject grid;
        GameObject buyBtn;
        BoxCollider mCollider;
        int itemCount;

        public UiGuildMineSlavePanel()
        {

        }

        public override PanelID GetPanelID()
        {
            return id;
        }
        public override string GetResPath()
        {
            return "";
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            this.prefab1 = prefabs[1];
            this.prefab2 = prefabs[2];
            mView = PanelTools.FindChild<UIScrollView>(Root, "Scroll View");
            grid = PanelTools.FindChild(mView.gameObject, "Grid");
            mCollider = PanelTools.FindChild<BoxCollider>(Root, "BG");
            Root.SetActive(false);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(mView.gameObject);
            DataManager.getGuildMiningData().UpdateSlaveListData();
            UpdateList();
        }

        void UpdateList()
        {
            // The grid is cleared first so that rows from an earlier show are not duplicated. With
            // mSlaveNum 3, rows go at y 0, -140 and -280.
            PanelTools.DestroyGameObject(grid);
            var list = DataManager.getGuildMiningData().mSlaveDatas;
            itemCount = DataManager.getGuildMiningData().mSlaveNum;
            for (int i = 0; i < itemCount; ++i)
            {
                GameObject obj = PanelTools.AddChild(grid, prefab1);
                obj.transform.localPosition = new Vector3(0, -140 * i);
            }
            for (int i = 0; i < list.Count; ++i)
            {
            }
            AddBuyBtn();
            mView.ResetPosition();
            SetDragState();
        }

       void OnBuySlave(GameObject go)
        {
            // The count is raised before AddItem, which reads it to place the new row. Going from
            // 2 to 3 puts the row at y -280 and the button at -420.
            DataManager.getGuildMiningData().mSlaveNum++;
            AddItem();
        }

        protected override void onHide()
        {
            base.onHide();
            PanelTools.DestroyGameObject(grid);
        }

        void SetDragState()
        {
            // The BG collider turns on only once three or more rows exist.
            mCollider.enabled = itemCount >= 3;
        }

        void AddBuyBtn()
        {
            // At the maximum the button is destroyed and not recreated. Otherwise an existing
            // button is moved below the last row instead of a second one being added.
            if (DataManager.getGuildMiningData().IsHaveMaxSlave)
            {
                if (buyBtn != null)
                {
                    PanelTools.DestroyGameObjectItem(buyBtn);
                }
                return;
            }
            if (buyBtn != null)
            {
                buyBtn.transform.localPosition = new Vector3(-303, -140 * itemCount);
                return;
            }
            buyBtn = PanelTools.AddChild(grid, prefab2);
            buyBtn.transform.localPosition = new Vector3(-303, -140 * itemCount);
            UIEventListener.Get(buyBtn).onClick = OnBuySlave;
        }

        public void AddItem()
        {
            GameObject obj = PanelTools.AddChild(grid, prefab1);
            itemCount = DataManager.getGuildMiningData().mSlaveNum;
            obj.transform.localPosition = new Vector3(0, -140 * (itemCount - 1));

            AddBuyBtn();
            SetDragState();
        }
    }

    public class GuildMineSlaveItem : MonoBehaviour
    {

    }
}
