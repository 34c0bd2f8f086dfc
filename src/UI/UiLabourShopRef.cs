/*
 * Confirmation popup for refreshing the labour shop. Each showing clears the click latch and works
 * out the price from the refresh cost table, clamping the refresh count to the last listed price
 * and caching the result in ShopRefJifen. Confirm calls the one handler registered through
 * AddEvent, then hides the popup.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    public class UiLabourShopRef : PanelBase
    {
        private BackHandle mBackHandle;
        private UIButton sureBtn;
        public UILabel diamondLabel;
        private UILabel countLabel;
        private UISprite diamondIcon;
        private bool isHadClick;

        private const PanelID id = PanelID.LabourShopRefPanel;

        public override string GetResPath()
        {
            return "UiShopRefresh.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.LabourShopRefPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            this.mIsCanEase = true;
            this.sureBtn = PanelTools.FindChild(Root, "Button").GetComponent<UIButton>();
            this.m_clostBtn = PanelTools.FindChild(Root, "Button1");
            this.diamondLabel = PanelTools.FindChild(Root, "diamondCount").GetComponent<UILabel>();
            this.countLabel = PanelTools.FindChild(Root, "shuaxinCount").GetComponent<UILabel>();
            this.diamondIcon = PanelTools.Find(Root, "Bg/TuBiao").GetComponent<UISprite>();
            UIEventListener.Get(this.sureBtn.gameObject).onClick = this.SureRefClick;
            this.SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Cleared on each showing, so confirm acts only once per showing.
            this.isHadClick = false;
            this.UpdateUi();
        }

        public void UpdateUi()
        {
            SystemRefreshCostData refreshCost = Singleton<Table<SystemRefreshCostData>>.me.GetById(LabourData.SYSTEM_REF_ID);
            diamondIcon.spriteName = GameData.Ins.SetHuoBiIcon(refreshCost);
            int refNum = Singleton<UserData>.me.player.Labour.Shop.RefNum;
            // The raw refresh count is shown before clamping, so a count beyond the table still
            // appears as it is.
            countLabel.text = refNum.ToString();
            if (refNum >= refreshCost.NeedMoney.Length)
            {
                refNum = refreshCost.NeedMoney.Length - 1;
            }
            diamondLabel.text = refreshCost.NeedMoney[refNum].ToString();
            DataManager.getLabourData().ShopRefJifen = refreshCost.NeedMoney[refNum];
        }

        public void AddEvent(BackHandle handle)
        {
            this.mBackHandle = handle;
        }

        private void SureRefClick(GameObject go)
        {
            if (this.isHadClick)
            {
                return;
            }
            this.isHadClick = true;
            // AddEvent must have set the handler before confirm is pressed; the id passed is
            // always 0.
            this.mBackHandle(0);
            SetVisible(false);
        }

        /// <summary>
        /// Signature of the confirm callback; its int is the value that SureRefClick passes.
        /// </summary>
        public delegate void BackHandle(int id);
    }
}
