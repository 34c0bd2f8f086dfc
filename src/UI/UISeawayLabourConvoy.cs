/*
 * Shows a scrollable list of guards that can be invited for a convoy. UpdateItem copies the given
 * array, sorts it with Utils.SeawayLabour and passes it to the OptimizeScroll. The scroll then
 * calls ItemSet to bind each row prefab to the entry at that index in laitems. Closing the panel
 * returns to the GreatLuXian panel.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using UnityEngine;

namespace UI
{
	public class UISeawayLabourConvoy : PanelBase
	{
		OptimizeScroll myScoll;
		
		UIGrid grid;							//表格
		
		UIScrollView ScrollView;					//滚动条
		/// <summary>
		/// //////////
		/// 唯一ID
		/// </summary>
		private const PanelID id = PanelID.GreatLabourConvoy;
		private GameObject item;
		/// <summary>
		/// Sorted copy of the last array passed to UpdateItem. ItemSet indexes into it.
		/// </summary>
		private List<Net.Data.SeawayGuard> laitems;

		public override PanelID GetPanelID()
		{
			return PanelID.GreatLabourConvoy;
		}
		 
		public override string GetResPath()
		{
			return "UiSeawayLabourConvoy.prefab";
		}

		protected override void Initimp(List<GameObject> prefabs)
		{
			m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
			myScoll = PanelTools.Find<OptimizeScroll>(Root, "ScrollViewBody/ScrollView/Grid");
			grid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
			ScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
			item=prefabs[1];
			Root.SetActive(false);
		}
		protected override void onShow ()
		{
			base.onShow();
			Singleton<GameUIManager>.me.SetTopPanelDepth(ScrollView.gameObject, 0);
		}
		
		public void UpdateItem(SeawayGuard[] items)
		{
			laitems = new List<SeawayGuard>(items);
			laitems.Sort(Utils.SeawayLabour);
			myScoll.SetData<Net.Data.SeawayGuard>(ItemSet, laitems,item);
			grid.repositionNow = true;
			ScrollView.ResetPosition();
			// Raises the scroll panel's depth by 2 on every call.
			ScrollView.GetComponent<UIPanel>().depth += 2;
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			SetVisible(false);
			DataMgr.DataManager.getSeawayData().showPanelID = PanelID.GreatLuXian;
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.GreatLuXian, null , true);	
		}
		
		private void ItemSet(GameObject go, int index, System.Object rowData)
		{
			UISeawayLabourConvoyItem us = go.GetComponent<UISeawayLabourConvoyItem>();
			// Each row's background collider is on only when the list has more than six guards.
			if (laitems.Count <= 6)
			{
				PanelTools.Find<BoxCollider>(go, "Bg/Spritebg").enabled = false;
			} 
			else
			{
				PanelTools.Find<BoxCollider>(go, "Bg/Spritebg").enabled = true;
			}
			us.InitShow(laitems[index]);

		}
	}
}
