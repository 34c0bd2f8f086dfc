/*
 * Confirmation dialog for an ordinary shop refresh, the counterpart of UIVipShopRef for
 * player.Shop. Each show resets the double-click guard and shows the refresh count and the price
 * from the UiShopData.SYSTEM_REF_ID cost row. It stores that price in the shop data's
 * ShopRefValue, which UiShop.onBackHandle then checks against the player's diamonds. Confirming
 * calls the callback set by AddEvent once with 0 and hides the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Common;
using Net;
using Client.Data;

namespace UI
{
    /// <summary>
    /// 刷新商店提示
    /// </summary>
    public class UiShopRef : PanelBase
    {
        public delegate void BackHandle(int id);
        private BackHandle mBackHandle;
        /// <summary>
        /// 确定刷新
        /// </summary>
        private UIButton sureBtn;
        /// <summary>
        /// 消耗钻石
        /// </summary>
        public UILabel diamondLabel;
        /// <summary>
        /// 次数
        /// </summary>
        private UILabel countLabel;
        private UISprite diamondIcon;//钻石图片
		/// <summary>
		/// Stops a second confirm from calling the callback again; onShow clears it.
		/// </summary>
		private bool isHadClick = false;//是否已经点击过购买
        private const PanelID id = PanelID.ShopRefPanel;

        public UiShopRef() { }

        public override string GetResPath()
        {
            return "UiShopRefresh.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ShopRefPanel;
        }

        //初始化
        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            sureBtn = PanelTools.FindChild(this.Root, "Button").GetComponent<UIButton>();
            m_clostBtn = PanelTools.FindChild(this.Root, "Button1");
            diamondLabel = PanelTools.FindChild(this.Root, "diamondCount").GetComponent<UILabel>();
            countLabel = PanelTools.FindChild(this.Root, "shuaxinCount").GetComponent<UILabel>();
            diamondIcon = PanelTools.Find(this.Root, "Bg/TuBiao").GetComponent<UISprite>();

            UIEventListener.Get(sureBtn.gameObject).onClick = SureRefClick;
            SetVisible(false);
        }

        //关闭
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
			isHadClick = false;
            UpdateUi();
        }

        //刷新界面
        public void UpdateUi()
        {
            SystemRefreshCostData fdata = Singleton<Table<SystemRefreshCostData>>.me.GetById(UiShopData.SYSTEM_REF_ID);//消耗数据
            diamondIcon.spriteName = GameData.Ins.SetHuoBiIcon(fdata);

            int refValue = Singleton<UserData>.me.player.Shop.RefNum;//刷新次数
            countLabel.text = refValue.ToString();
            // Counts past the end of the table reuse the last price, e.g. NeedMoney {10, 20, 50}
            // with RefNum 3 gives index 2 and a price of 50. NeedMoney must not be empty.
            if (refValue >= fdata.NeedMoney.Length)
            {
                refValue = fdata.NeedMoney.Length - 1;
            }

            diamondLabel.text = fdata.NeedMoney[refValue] + " ";
            // Must be written before the confirm, since the callback reads it.
            DataManager.getShopData().ShopRefValue = fdata.NeedMoney[refValue];   //存储下刷新需要的钻石数
        }

        public void AddEvent(BackHandle handle)
        {
            mBackHandle = handle;
        }
        //确定刷新
        private void SureRefClick(GameObject go)
        {
			if( isHadClick )
				return;
				
			isHadClick = true;
            // AddEvent must have run first; UiShop registers onBackHandle just before switching
            // this dialog in.
            mBackHandle(0);
            SetVisible(false);
        }
    }
}
