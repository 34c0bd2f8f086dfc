/*
 * Confirmation dialog for refreshing the expedition shop. Each show reads the refresh cost table
 * for the current refresh count, shows the price and stores it in the crusade data. The confirm
 * button calls the handler registered through AddEvent once per showing.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;
using Client;

namespace UI
{
    public class UiCrusadeShopRef : PanelBase
    {
        public delegate void BackHandle(int id);

        /// <summary>
        /// Set by AddEvent; it must be set before confirm is clicked, because it is called without
        /// a null check.
        /// </summary>
        private BackHandle mBackHandle;
        private UIButton sureBtn;
        public UILabel diamondLabel;
        private UILabel countLabel;
        private UISprite diamondIcon;

        private const PanelID id = PanelID.CrusadeShopRefPanel;
        //是否点击过确定按钮
        private bool isHadClick;
        public override string GetResPath()
        {
            return "UiShopRefresh.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.CrusadeShopRefPanel;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            sureBtn = PanelTools.FindChild(Root, "Button").GetComponent<UIButton>();
            m_clostBtn = PanelTools.FindChild(Root, "Button1");
            diamondLabel = PanelTools.FindChild(Root, "diamondCount").GetComponent<UILabel>();
            countLabel = PanelTools.FindChild(Root, "shuaxinCount").GetComponent<UILabel>();
            diamondIcon = PanelTools.Find(Root, "Bg/TuBiao").GetComponent<UISprite>();

            UIEventListener.Get(sureBtn.gameObject).onClick = SureRefClick;

            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            // Re-arms the confirm button for this showing.
            isHadClick = false;
            UpdateUi();
        }
        /// <summary>
        /// 更新界面
        /// </summary>
        public void UpdateUi()
        {
            SystemRefreshCostData strData = Table<SystemRefreshCostData>.me.GetById((int)RefreshCostType.FateStayNightShop);
            diamondIcon.spriteName = GameData.Ins.SetHuoBiIcon(strData);
            int count = UserData.me.player.ExpdShop.RefNum;
            // Shows the raw refresh count, before clamping.
            countLabel.text = count.ToString();
            // Counts past the end of the table reuse the last price: with three prices and RefNum
            // 5, index 2 is used; with RefNum 1, index 1 is used.
            if(count>= strData.NeedMoney.Length)
            {
                count = strData.NeedMoney.Length-1;
            }
            diamondLabel.text = strData.NeedMoney[count].ToString();
            // Stores the shown price in the crusade data for other code to read.
            DataManager.getCrusadeData().ShopRefJiFen = strData.NeedMoney[count];
        }
        public void AddEvent(BackHandle handle)
        {
            mBackHandle = handle;
        }

        private void SureRefClick(GameObject go)
        {
            // Further clicks are ignored until the next onShow.
            if (isHadClick)
            {
                return;
            }
            isHadClick = true;
            mBackHandle(0);
            SetVisible(false);
        }
    }
}
