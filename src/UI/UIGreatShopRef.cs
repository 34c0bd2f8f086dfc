/*
 * Confirms a refresh of the seaway shop. On each show, `onShow` resets the click guard and
 * `UpdateUi` displays the refresh count and cost, also storing the cost in `ShopRefJifen` for the
 * caller's diamond check. On confirm, the `BackHandle` registered through `AddEvent` is called
 * once per showing with 0, and the panel hides; the callback decides whether to send the refresh
 * request.
 */
namespace UI
{
    using Client;
    using Client.Data;
    using System.Collections.Generic;
    using UnityEngine;

    public class UIGreatShopRef : PanelBase
    {
        private const PanelID id = PanelID.GreatShopRefPanel;
        private UIGreatShopRef.BackHandle mBackHandle;
        private UIButton sureBtn;
        public UILabel diamondLabel;
        private UILabel countLabel;
        private UISprite diamondIcon;
        /// <summary>
        /// Stops a second confirm within one showing from calling the callback twice; `onShow`
        /// resets it.
        /// </summary>
        private bool isHadClick;

        public UIGreatShopRef()
        {
        }

        public override string GetResPath() => 
            "UiShopRefresh.prefab";

        public override PanelID GetPanelID() => 
            PanelID.GreatShopRefPanel;

        protected override void Initimp(List<GameObject> prefabs)
        {
            this.mIsCanEase = true;
            this.sureBtn = PanelTools.FindChild(this.Root, "Button").GetComponent<UIButton>();
            // `m_clostBtn` is a base-class field; clicks on it reach `OnCloseBtnClick`, which only
            // hides the panel without calling the callback.
            this.m_clostBtn = PanelTools.FindChild(this.Root, "Button1");
            this.diamondLabel = PanelTools.FindChild(this.Root, "diamondCount").GetComponent<UILabel>();
            this.countLabel = PanelTools.FindChild(this.Root, "shuaxinCount").GetComponent<UILabel>();
            this.diamondIcon = PanelTools.Find(this.Root, "Bg/TuBiao").GetComponent<UISprite>();
            UIEventListener.Get(this.sureBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.SureRefClick);
            this.SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            this.isHadClick = false;
            this.UpdateUi();
        }

        public void UpdateUi()
        {
            SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.SeawayShop);
            this.diamondIcon.spriteName = GameData.Ins.SetHuoBiIcon(data);
            int num = Singleton<UserData>.me.player.Seaway.Shop.RefNum;
            this.countLabel.text = num.ToString();
            // The count label shows the unclamped `RefNum`, while the cost uses the last
            // `NeedMoney` entry once the count goes past the table.
            if (num >= data.NeedMoney.Length)
            {
                num = data.NeedMoney.Length - 1;
            }
            this.diamondLabel.text = data.NeedMoney[num].ToString();
            DataMgr.DataManager.getSeawayData().ShopRefJifen = data.NeedMoney[num];
        }

        public void AddEvent(UIGreatShopRef.BackHandle handle)
        {
            this.mBackHandle = handle;
        }

        private void SureRefClick(GameObject go)
        {
            if (!this.isHadClick)
            {
                this.isHadClick = true;
                // `AddEvent` must have been called before confirm;
                // `UIGreatShopPanel.ShuanxinClick` does this before opening the panel.
                this.mBackHandle(0);
                base.SetVisible(false);
            }
        }

        public delegate void BackHandle(int id);
    }
}
