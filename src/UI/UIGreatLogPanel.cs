/*
 * Lists seaway battle records in a scroll view. On each show, UpdateItem copies and sorts the log
 * from seaway data and hands it to OptimizeScroll. OptimizeScroll calls ItemSet for each cell with
 * its index into the sorted list, and an empty list shows a placeholder.
 */
using BattleClient;
using System;
using System.Collections.Generic;
using UnityEngine;
using EnumType;

namespace UI
{


	public class UIGreatLogPanel : PanelBase
	{



		private const PanelID id = PanelID.GreatLog;

		#region 成员变量
		// 滚动列表
		private OptimizeScroll myScoll;
		private UIGrid grid;
		private UIScrollView ScrollView;
		private UIDragScrollView mDrag;
		private GameObject item;
		private GameObject noneShow;

		/// <summary>
		/// Sorted copy that ItemSet indexes into; it is rebuilt on every show.
		/// </summary>
		private List<Net.Data.SeawayLog> showlog;

		#endregion
		public override PanelID GetPanelID()
		{
			return PanelID.GreatLog;
		}

		public override string GetResPath()
		{
			return "UiSeawayRecord.prefab";
		}


		protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
		{
			m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

			// prefabs[1] is the record cell template passed to the scroll.
			item = prefabs[1];
			myScoll = PanelTools.Find<OptimizeScroll>(Root, "ScrollViewBody/ScrollView/Grid");
			grid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
			ScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
			mDrag = PanelTools.Find<UIDragScrollView>(Root, "ScrollViewBody");

			noneShow = PanelTools.Find(Root, "WuYouJian");
			Root.SetActive(false);
		}

		protected override void onShow()
		{
			base.onShow();
			UpdateItem();
		}

		protected override void OnCloseBtnClick(GameObject go)
		{

			SetVisible(false);
		}

		public void UpdateItem()
		{
			// Copying keeps the sort from reordering the list held by seaway data.
			showlog = new List<Net.Data.SeawayLog>(DataMgr.DataManager.getSeawayData().logdatas.Log);

			showlog.Sort(Utils.SeawayLog);
			myScoll.SetData(ItemSet, showlog, item);
			grid.repositionNow = true;
			ScrollView.ResetPosition();
			Singleton<Common.GameUIManager>.me.SetUIPanelDepth(ScrollView.gameObject);
			if (showlog.Count == 0 || null == showlog)
			{
				noneShow.SetActive(true);
			}
			else
			{
				noneShow.SetActive(false);
			}

		}

		private void ItemSet(GameObject arg1, int arg2, object arg3)
		{
			UiSeawayRecordItem node = arg1.GetComponent<UiSeawayRecordItem>();
			node.UpdateUI(showlog[arg2], ItemClickHandle);
			// With four or fewer records, dragging is turned off on both the cell and the body so
			// the short list stays put; more records turn it back on.
			if (showlog.Count <= 4)
			{
				arg1.GetComponent<UIDragScrollView>().enabled = false;
				mDrag.enabled = false;
			}
			else
			{
				arg1.GetComponent<UIDragScrollView>().enabled = true;
				mDrag.enabled = true;
			}
		}
		private void ItemClickHandle(PVPServerBattleData pvpData)
		{
			// Every record click shows the same tip; the battle data is not read.
			GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name940), 2);
		}

		private void BattleReplayOver(BattleResultData battleResult)
		{
			GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_SeaWayMainReplay;
			// A broken battle closes this panel and reopens the log, and a win opens the win
			// panel. Any other result except a skip opens the fail panel; a skip changes only the
			// scene type.
			if (battleResult.battleResultType == BattleResultType.BattleBreak)
			{
				base.OnCloseBtnClick(null);
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatLog);

			}
			else if (battleResult.battleResultType == BattleResultType.BattleSucceed)
			{
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatBattleWin);
			}
			else if (battleResult.battleResultType != BattleResultType.BattleSkip)
			{
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel);
			}
		}
	}
}
