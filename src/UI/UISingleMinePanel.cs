/*
 * Single mine detail panel. Initimp wires the slave, speed-up, buy-collect-times and collect
 * buttons, finds the reward item scroll view and its grid, and then hides the root. Closing hides
 * the panel with SetVisible(false) instead of running the base close. CreateItemList resets the
 * scroll position and repositions the grid, and ClearItem destroys the grid object.
 */
using System.Collections.Generic;
using Client.Data;
using Common;
using UnityEngine;

namespace UI
{
    public class UiSingleMinePanel : PanelBase
    {
        private const PanelID id = PanelID.SingleMinePanel;

        private UILabel lblLevel;
        private UILabel lblName;
        private UILabel lblPower;

        private UILabel lblResources;
        private UILabel lblTheOutPut;

        private UILabel lblNowOutPut;
        private UILabel lblSlaveOutPut;

        private UILabel lblBtnState;
        private UILabel lblDoubleTime;

        private UILabel lblCollectTimes;
        private UILabel lblCollectCountDown;

        private UIScrollView mView;
        private UIGrid mGrid;


        public override PanelID GetPanelID()
        {
            return PanelID.SingleMinePanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            UIEventListener.Get(PanelTools.FindChild(Root, "ChaKanNuLi")).onClick = OnSlaveClick;
            UIEventListener.Get(PanelTools.Find(Root, "Normal/JiaSu/Button")).onClick = OnDoubleClick;
            UIEventListener.Get(PanelTools.Find(Root, "ShouHuoCiShu/Button")).onClick = OnBuyCollectTimeHandle;
            UIEventListener.Get(PanelTools.Find(Root, "ShouHuoZiYuan/Button")).onClick = OnGetRewardHandle;

            mView = PanelTools.Find<UIScrollView>(Root, "ChanChuDaoJu/Scroll View");
            // The grid is looked up under the scroll view's object, so mView must be found first.
            mGrid = PanelTools.FindChild<UIGrid>(mView.gameObject, "Grid");

            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            Root.SetActive(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // Only hides the panel and skips the base close behaviour.
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
        }

        private void OnSlaveClick(GameObject go)
        { }

        private void OnDoubleClick(GameObject go)
        { }

        private void OnGetRewardHandle(GameObject go)
        {
        }

        private void OnBuyCollectTimeHandle(GameObject go)
        {
        }

        private void CreateItemList()
        {
            // The scroll position is reset before the grid repositions, so the list starts at its
            // top.
            mView.ResetPosition();
            mGrid.Reposition();
        }

        private void ClearItem()
        {
            PanelTools.DestroyGameObject(mGrid.gameObject);
        }
    }
}
