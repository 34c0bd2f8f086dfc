/*
 * Panel for the CfDiamondCall reward activity. Initimp fills the title and description from the
 * activity data and takes prefabs[1] as the row template. It then builds one CfCallRewardItem per
 * entry of cfDiamondCall.Reward, keeping the gifts in conData in the same order. Each showing
 * subscribes a countdown to Game's CD tick and rebinds the rows through UpdateList, which sorts
 * conData and hands the i-th gift to the i-th row. Rows call SetCallBack before a claim so the
 * list refreshes afterwards.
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
	public class UiCfDiamondCallPanel : PanelBase
	{
		private const PanelID id = PanelID.CfDiamondCall;

		private GameObject rewardItem;
		private UIGrid mGrid;
		private GameObject mScrollView;
		/// <summary>
		/// Rows are created once and reused; each row gets its data from conData by position.
		/// </summary>
		List<CfCallRewardItem> itemList = new List<CfCallRewardItem>();

		List<ConsumGift> conData = new List<ConsumGift>();

		private UILabel cdTime;

		UiItemTips tips;
		UiHeadTips tipscard;

		public override PanelID GetPanelID()
		{
			return PanelID.CfDiamondCall;
		}

		public override string GetResPath()
		{
			return "UiDiamondCallReward.prefab";
		}

		protected override void Initimp(List<GameObject> prefabs)
		{
			PanelTools.Find<UILabel>(Root, "Bg /Label").text = DataManager.getNewActivityData().activityIds[(int)ActivityType.CfDiamondCall].mData.Name;
			PanelTools.Find<UILabel>(Root, "MiaoShu").text = DataManager.getNewActivityData().activityIds[(int)ActivityType.CfDiamondCall].mData.Desc;
			cdTime = PanelTools.Find<UILabel>(Root, "Time");
			m_clostBtn = PanelTools.Find(Root, "CloseButton");
			rewardItem = prefabs[1];
			Debuger.Log(rewardItem.name + "~~~~~~");
			mGrid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
			mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");

			SetVisible(false);
			// The list is built only here, once; onShow binds data to it.
			CreateList();
		}

		public void SetCallBack()
		{
			// Registers UpdateList with the activity data; rows call this right before sending a
			// claim.
			DataMgr.DataManager.getNewActivityData().SetCallBack(UpdateList);
		}

		protected override void onShow()
		{
			base.onShow();

			// Removing before adding keeps a single subscription across repeated showings.
			Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
			Game.Ins.InvokeRepet();

			Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView);
			UpdateList();
		}

		private void UpdateActivityTime()
		{
			// Remaining time is end time minus server time; for example, 1000 - 940 leaves 60.
			long time = DataManager.getNewActivityData().activityIds[(int)ActivityType.CfDiamondCall].endTime - Singleton<ServerTime>.me.serverTime;
			if (time > 0)
			{
				cdTime.text = Utils.GetTimeActivity(time);
			}
			else
			{
				cdTime.text =Utils.GetTimeActivity(time);
				// Once time runs out, the final text is shown and the handler unsubscribes itself,
				// which stops the countdown.
				Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
			}
		}

		void CreateList()
		{
			foreach(var o in DataManager.getNewActivityData().cfDiamondCall.Reward)
			{
				GameObject obj = PanelTools.AddChild(mGrid.gameObject, rewardItem);
				CfCallRewardItem item = new CfCallRewardItem();
				itemList.Add(item);
				item.Init(obj, OnItemPress);
				conData.Add(o.Value);
			}
			mScrollView.GetComponent<UIScrollView>().ResetPosition();
			mGrid.Reposition();
		}

		void UpdateList()
		{
			// Because conData is sorted before binding, a row may show a different gift after each
			// refresh.
			conData.Sort(Utils.CompareByCFDiamond);
			for (int i = 0; i < itemList.Count; i++)  {
				itemList[i].UpdateRewardData(conData[i]);
			}

			// Refreshes this activity's red point on the action panel after the rows change state.
			PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.CfDiamondCall);
		}

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // Closing this panel also closes the action panel.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }

		protected override void onHide()
		{
			base.onHide();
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

		#region 通用关闭

		private void OnItemPress(GameObject go,bool boolen)
		{
			// Tip panels are fetched on every press and kept in fields so onHide can close them.
			Client.Data.Item item = go.GetComponent<BagItem>().ItemData;
			tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
			tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
			if (boolen)
			{
				// A single card shows the card tip built from its table data. Anything else shows
				// the item tip with the owned count, or 0 when the item is not in the bag.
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
