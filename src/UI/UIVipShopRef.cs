/*
 * Confirmation dialog for a VIP shop refresh. Each show resets the double-click guard, then
 * redraws the cost from the SystemRefreshCostData row and VIPShop.RefNum and stores that cost in
 * the VIP shop data's ShopRefValue. The caller must register a callback through AddEvent before
 * the dialog is confirmed. Confirming calls that callback once with 0 and hides the dialog.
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
    public class UIVipShopRef : PanelBase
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
		/// Blocks a second confirm while the dialog is open; onShow clears it.
		/// </summary>
		private bool isHadClick = false;//是否已经点击过购买
        private const PanelID id = PanelID.VipShopRefPanel;

        public UIVipShopRef() { }

        public override string GetResPath()
        {
            return "UiShopRefresh.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.VipShopRefPanel;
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
        public virtual void UpdateUi()
        {
            // The cost row for this dialog is UIVipShopData.SYSTEM_REF_ID (18), not
            // UiShopData.SYSTEM_REF_ID.
            SystemRefreshCostData fdata = Singleton<Table<SystemRefreshCostData>>.me.GetById(UIVipShopData.SYSTEM_REF_ID);//消耗数据
            diamondIcon.spriteName = GameData.Ins.SetHuoBiIcon(fdata);

            int refValue = Singleton<UserData>.me.player.VIPShop.RefNum;//刷新次数
            // The label shows the raw count; only the price index below is clamped.
            countLabel.text = refValue.ToString();
            // Past the end of the cost table the last price repeats, e.g. NeedMoney {10, 20, 50}
            // with 5 refreshes costs 50. NeedMoney must not be empty.
            if (refValue >= fdata.NeedMoney.Length)
            {
                refValue = fdata.NeedMoney.Length - 1;
            }

            diamondLabel.text = fdata.NeedMoney[refValue] + " ";
            DataManager.getVipShopData().ShopRefValue = fdata.NeedMoney[refValue];   //存储下刷新需要的钻石数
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
            // mBackHandle stays null unless AddEvent has run, and calling it would then throw
            // here.
            mBackHandle(0);
            SetVisible(false);
        }
    }
}
