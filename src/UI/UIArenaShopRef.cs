/*
 * Confirmation panel for refreshing the arena shop. On each show it displays how many refreshes
 * have been made and the diamond cost of the next one. Its confirm button calls the handler
 * registered through AddEvent, which UIArenaShop uses to send the refresh.
 */
using Client.Data;
using DataMgr;
using Net.Data;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
	public class UIArenaShopRef : PanelBase
	{
		private UIArenaShopRef.BackHandle mBackHandle;
		private UIButton sureBtn;
		public UILabel diamondLabel;
		private UILabel countLabel;
		private UISprite diamondIcon;
		/// <summary>
		/// Blocks a second confirm until the next show, when onShow resets it.
		/// </summary>
		private bool isHadClick = false;
		private const PanelID id = PanelID.ArenaShopRefPanel;

		// override
		public override string GetResPath()
		{
			return "UiShopRefresh.prefab";
		}

		public override PanelID GetPanelID()
		{
			return PanelID.ArenaShopRefPanel;
		}

		protected override void Initimp (List<GameObject> prefabs)
		{
			// 初始化界面元素
			mIsCanEase = true;
			sureBtn = PanelTools.FindChild<UIButton>(Root, "Button");
			m_clostBtn = PanelTools.FindChild(Root, "Button1");
			diamondLabel = PanelTools.FindChild<UILabel>(Root, "diamondCount");
			countLabel = PanelTools.FindChild<UILabel>(Root, "shuaxinCount");
			diamondIcon = PanelTools.Find<UISprite>(Root, "Bg/TuBiao");

			UIEventListener.Get(sureBtn.gameObject).onClick = SureRefClick;
			SetVisible(false);
		}

		protected override void OnCloseBtnClick (GameObject go)
		{
			SetVisible (false);
		}

		// override
		protected override void onShow()
		{
			base.onShow();
			isHadClick = false;
			UpdateUi();
		}

		//update ui
		public void UpdateUi()
		{
			SystemRefreshCostData systemRefreshCostData = Table<SystemRefreshCostData>.me.GetById((int)RefreshCostType.ArenaShop); // 查询竞技场刷新需要花费的钻石
			diamondIcon.spriteName = GameData.Ins.SetHuoBiIcon(systemRefreshCostData);
			int refnum = Singleton<UserData>.me.player.Arena.Shop.RefNum;    //刷新次数
			// The count label shows the raw refresh count, while the cost uses the clamped index,
			// so any count past the last NeedMoney entry shows the last price.
			countLabel.text = refnum.ToString();
			if (refnum >= systemRefreshCostData.NeedMoney.Length)
			{
				refnum = systemRefreshCostData.NeedMoney.Length - 1;
			}
				diamondLabel.text = systemRefreshCostData.NeedMoney[refnum].ToString();
				DataManager.getArenaData().ShopRefJifen = systemRefreshCostData.NeedMoney[refnum];
            
		}

		//注册事件
		public void AddEvent(UIArenaShopRef.BackHandle handle)
		{
			// Replaces any earlier handler; only one callback is kept.
			this.mBackHandle = handle;
		}

		private void SureRefClick(GameObject go)
		{
			if (isHadClick)
			{
				return;
			}
			isHadClick = true;
			// AddEvent must have been called before this click; the handler always receives 0 as
			// its id.
			mBackHandle(0);
			SetVisible(false);
		}

		public delegate void BackHandle(int id);
	}
}
