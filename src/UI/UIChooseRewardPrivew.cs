/*
 * Shows a read-only preview of the rewards in the shared choose-gift data. Each ItemGroup entry,
 * paired with the NumGroup count at the same index, becomes a GiftSelectItem cell whose toggle is
 * hidden. onShow raises the depth, resets the scroll view and builds the cells. Closing through
 * the mask or the button hides the panel, nulls the shared choose data and destroys the cells.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;

namespace UI
{
    public class UIChooseRewardPrivew : PanelBase
    {
        private const PanelID id = PanelID.GiftChoosePrivew;
        private GameObject _instancePre = null;
        private GameObject sureBtn;
        private GameObject zheZhaoBtn;
        private GameObject rewardGrid;
        private GameObject selectItem;
        private UIScrollView mView;
        /// <summary>
        /// Cells built by UpdateUI; ClearGameObject destroys and empties them before every rebuild
        /// and on close.
        /// </summary>
        private List<GameObject> _objeList = new List<GameObject>();
        public override string GetResPath()
        {
            return string.Empty;
        }
        public override PanelID GetPanelID()
        {
            return PanelID.GiftChoosePrivew;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            // The cell prefab is the second loaded prefab, so prefabs needs at least two entries.
            selectItem = prefabs[1];
            sureBtn = PanelTools.Find(Root, "Button");
            zheZhaoBtn = PanelTools.Find(Root, "Bg/ZheZhao");
            mView = PanelTools.Find<UIScrollView>(Root, "JiangLi/Scroll View");
            rewardGrid = PanelTools.Find(Root, "JiangLi/Scroll View/Grid");
            UIEventListener.Get(zheZhaoBtn).onClick = OnHideHandle;
            UIEventListener.Get(sureBtn).onClick = OnHideHandle;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount ++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(mView.gameObject);
            mView.ResetPosition();
            UpdateUI();
        }

        public void UpdateUI()
        {
            ClearGameObject();
            if (DataMgr.DataManager.getUiChooseData().chooseData != null)
            {
                for (int i = 0; i < DataMgr.DataManager.getUiChooseData().chooseData.ItemGroup.Length; i++)
                {
                    GameObject item = PanelTools.AddChild(rewardGrid, selectItem);
                    // Cells sit 130 units apart from x = -210: index 0 at -210, 1 at -80, 2 at 50,
                    // 3 at 180.
                    item.transform.localPosition = new UnityEngine.Vector3(-210 + i*130f, 0, 0);
                    Client.Data.Item tempItem = new Client.Data.Item();
                    tempItem.item = Table<ItemData>.me.GetById(DataMgr.DataManager.getUiChooseData().chooseData.ItemGroup[i]);
                    // NumGroup is read at the ItemGroup index, so it must be at least as long as
                    // ItemGroup.
                    tempItem.count = DataMgr.DataManager.getUiChooseData().chooseData.NumGroup[i];
                    GiftSelectItem gItem = new GiftSelectItem();
                    // No callback is passed and isPre is true, so the cell shows its item-name
                    // label; its toggle is then hidden, so the cell cannot be selected here.
                    gItem.Init(item, i, tempItem, null ,true);
                    gItem.uiToggle.gameObject.SetActive(false);
                    _objeList.Add(item);
                }
            }
            // More than four cells pin the content to the left; four or fewer are centred.
            mView.contentPivot = _objeList.Count>4 ?   UIWidget.Pivot.Left : UIWidget.Pivot.Center;
            mView.ResetPosition();
        }


        private void OnHideHandle(GameObject go)
        {
            SetVisible(false);
            DataMgr.DataManager.getUiChooseData().SetDataNull();
            ClearGameObject();
        }

        public void ClearGameObject()
        {
            if (_objeList.Count > 0)
            {
                for (int i = 0; i < _objeList.Count; i++)
                {
                    GameObject.Destroy(_objeList[i]);
                }
            }
            _objeList.Clear();
        }
    }
}
