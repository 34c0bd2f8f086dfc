/*
 * Panel for the CfDiamondUse reward activity, built from the same prefab as the CfDiamondCall
 * panel. Initimp only fills the title, description and widget references. The CfDiamondRewardItem
 * rows are created on the first onShow, one per entry of cfDiamondUse.Reward, and later showings
 * only rebind them. UpdateList sorts conData and gives the i-th gift to the i-th row, which then
 * works out its own state. Rows call SetCallBack before claiming and ClosePanel when sending the
 * player elsewhere, and a countdown tied to Game's CD tick runs while the panel is shown.
 */
using System;
using System.Collections.Generic;
using Client;
using Client.Data;
using Common;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;


namespace UI
{
	public class UiCfDiamondPanel : PanelBase
	{
		private const PanelID
			id = PanelID.CfDiamondRewardPanel;

		private GameObject rewardItem;
		private UIGrid mGrid;
		private GameObject mScrollView;
		List<CfDiamondRewardItem> itemList = new List<CfDiamondRewardItem>();

		/// <summary>
		/// Kept in step with itemList: CreateList adds one gift per row, so the two lists have the
		/// same count.
		/// </summary>
		List<ConsumGift> conData = new List<ConsumGift>();

		private UILabel cdTime;

		UiItemTips tips;
		UiHeadTips tipscard;

		public override PanelID GetPanelID() {return PanelID.CfDiamondRewardPanel;}

		public override string GetResPath()
		{
			return "UiDiamondCallReward.prefab";
		}

		protected override void Initimp(List<GameObject> prefabs)
		{
			PanelTools.Find<UILabel>(Root, "Bg /Label").text = DataManager.getNewActivityData().activityIds[(int) ActivityType.CfDiamondUse].mData.Name;
			PanelTools.Find<UILabel>(Root, "MiaoShu").text = DataManager.getNewActivityData().activityIds[(int) ActivityType.CfDiamondUse].mData.Desc;
			cdTime = PanelTools.Find<UILabel>(Root, "Time");
			m_clostBtn = PanelTools.Find(Root, "CloseButton");
			rewardItem = prefabs[1];
			mGrid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
			mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
			SetVisible(false);
		}

		protected override void onShow()
		{
			base.onShow();
			Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView);

			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
			Game.Ins.InvokeRepet();

			Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView);
			// An empty itemList means this is the first showing, so the rows are built; on later
			// showings the existing rows are rebound.
			if (itemList.Count == 0)
			{
				CreateList();
			}
			else
			{
				UpdateList();
			}
		}

		public void SetCallBack()
		{
			DataMgr.DataManager.getNewActivityData().SetCallBack(UpdateList);
		}

		/// <summary>
		/// Called by rows below target before they leave: resets the panel state through Game,
		/// hides this panel and closes the action panel.
		/// </summary>
		public void ClosePanel()
		{
			Game.Ins.RestPanel();
			SetVisible(false);

			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
		}

		private void UpdateActivityTime()
		{
			// Remaining time is the activity end time minus the current server time.
			long time = DataManager.getNewActivityData().activityIds[(int) ActivityType.CfDiamondUse].endTime - Singleton<ServerTime>.me.serverTime;
			
			if (time > 0)
			{
				cdTime.text =Utils.GetTimeActivity(time);
			}
			else
			{
				cdTime.text = Utils.GetTimeActivity(time);
				// At zero or below, the handler shows the last value and then stops the countdown.
				Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			}
		}

		void CreateList()
		{
			foreach(var o in DataManager.getNewActivityData().cfDiamondUse.Reward)
			{
				GameObject obj = PanelTools.AddChild(mGrid.gameObject, rewardItem);
				CfDiamondRewardItem item = new CfDiamondRewardItem();
				itemList.Add(item);
				item.Init(obj, OnItemPress);
				conData.Add(o.Value);
			}

			// Data is bound before the scroll view is reset and the grid repositioned.
			UpdateList();
			mScrollView.GetComponent<UIScrollView>().ResetPosition();
			mGrid.Reposition();
		}

		void UpdateList()
		{
			// Sorted on every refresh, so rows are reassigned gifts in the new order.
			conData.Sort(Utils.CompareByCFUseDiam);
			// Loops over conData, which has the same length as itemList.
			for (int i = 0; i < conData.Count; i++)  {
				itemList[i].UpdateRewardData(conData[i]);
			}
			// Updates this activity's red point on the action panel after the rows are rebound.
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.CfDiamondUse);
		}

		#region 通用关闭
        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // Closing this panel also closes the action panel.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }

        protected override void onHide()
		{
			base.onHide();
			// Unsubscribes so the countdown does not keep running while the panel is hidden.
			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			if (tips != null)
			{
				tips.Hide();
			}
			if(tipscard != null)
			{
				tipscard.Hide();
			}
		}

		private void OnItemPress(GameObject go,bool boolen)
		{
			Client.Data.Item item = go.GetComponent<BagItem>().ItemData;
			tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
			tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
			if (boolen)
			{
				// A single card shows the card tip. Anything else shows the item tip with the
				// owned count, or 0 when the item is not in the bag.
				if (item.IsCard && item.count == 1)
				{
					CardTableData tableData = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
					tipscard.Display(tableData, tableData.Level, go, 120);
				}
				else
				{
					int own = Singleton<UserData>.me.player.Bag.Item.ContainsKey(item.item.Id) ? Singleton<UserData>.me.player.Bag.Item[item.item.Id] : 0;
					tips.Display(own, item.item, go, 0, 40, false);
				}
			}
			else
			{
				// On release, both tips are hidden.
				tips.Hide();
				tipscard.Hide();
			}
		}
		#endregion

	}
}
