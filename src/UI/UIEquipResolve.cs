/*
 * Breakdown selection panel. It lists the player's changeable equipment in a recycling scroll,
 * binding each row through ItemSet and keeping it in mAllResoEquip so UpdataItem can refresh every
 * row's selected state after a change. The green and blue toggles use their check-mark objects as
 * state: turning one on bulk-selects that quality in the shared EquipResolveData, and turning it
 * off clears that list and its totals. The two breakdown buttons set resolveType on the info panel
 * and open it only when at least one equip is selected. Closing clears all selection data and the
 * check marks before hiding.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net.Data;
using DataMgr;
using Common;
using Client.Data;

namespace UI
{
	public class UIEquipResolve : PanelBase
	{
		
		GameObject					greenBtn;						//绿
		GameObject 					blueBtn;						//蓝
		
		GameObject 					PuTongFenJieButton;
		GameObject					GaoJiFenJieButton;

		GameObject					closeBtn;						//关闭按钮
		public UILabel 				fenjieDiolab;
		GameObject					mGrid;							//装备滑动列表
		GameObject					mScrollView;					//装备滑动列表
		private OptimizeScroll mScoll 								= null;//滑动列表脚本
		GameObject					greenGou;
		GameObject					blueGou;
		private List<UIEquipResolveItem> mAllResoEquip				= new List<UIEquipResolveItem>();//所有item
		private const PanelID id = PanelID.EquipResolve;
        public GameObject m_EquipItem;
       
		public override string GetResPath()
		{
			return "UiEquipResolve.prefab";
		}
		public override PanelID GetPanelID()
		{
			return id;
		}
		protected override void Initimp(List<GameObject> prefabs)
		{
			closeBtn 				= PanelTools.Find (Root, "CloseButton");
            // Row template handed to the scroll in UpdateUI.
            m_EquipItem = prefabs[1];
			PuTongFenJieButton 		= PanelTools.FindChild(Root,"PuTongFenJieButton");
			GaoJiFenJieButton		= PanelTools.FindChild(Root,"GaoJiFenJieButton");
			// Each breakdown button gets its own click handler.
			UIEventListener.Get(PuTongFenJieButton).onClick = OnPuTongFenJieClick;
			UIEventListener.Get(GaoJiFenJieButton).onClick = OnGaoJiFenJieClick;
			greenBtn 				= PanelTools.Find (Root, "Select/Green");
			blueBtn 				= PanelTools.Find (Root, "Select/Blue");
			mGrid 					= PanelTools.Find (Root, "ScollViewBody/Scroll View/Grid");
			// mGrid and mScoll refer to the same object: the grid GameObject and its
			// OptimizeScroll component.
			mScoll					= PanelTools.Find<OptimizeScroll>(Root, "ScollViewBody/Scroll View/Grid"); 
			mScrollView				= PanelTools.Find (Root, "ScollViewBody/Scroll View");
			greenGou 				= PanelTools.Find (Root, "Select/Green/Gou");
			blueGou 				= PanelTools.Find (Root, "Select/Blue/Gou");
			fenjieDiolab 			= PanelTools.Find<UILabel> (Root, "ZuanShi/Amount");
			UIEventListener.Get(greenBtn).onClick 					= OnGreenBtnClick;
			UIEventListener.Get(blueBtn).onClick 					= OnBlueBtnClick;
			UIEventListener.Get (closeBtn).onClick 					= OnCloseClick;
			blueGou.SetActive (false);
			greenGou.SetActive (false);
			SetVisible (false);
		}
		/// <summary>
		/// 普通分界
		/// </summary>
		private void OnPuTongFenJieClick(GameObject go)
		{
            var Info = PanelManage.me.GetPanel<UiEquipResolveInfo>(PanelID.EquipResolveInfo);
            // resolveType is written before the empty check, so it stays set even when only the
            // tip appears.
            Info.resolveType = 0;
			OpenInfoPanel();
		}

		/// <summary>
		/// 高级分解
		/// </summary>
		private void OnGaoJiFenJieClick(GameObject go)
		{
            var Info = PanelManage.me.GetPanel<UiEquipResolveInfo>(PanelID.EquipResolveInfo);
            Info.resolveType = 1;
            OpenInfoPanel();
		}

		void SendResolveBack(ObserverEventArgs args)
		{
			OpenInfoPanel();
		}

		void OpenInfoPanel()
		{
            // Counts selections across all three lists; with none selected, a localized tip is
            // shown instead of the info panel.
            if (DataManager.getEquipResolveData().blueEquip.Count == 0
                    && DataManager.getEquipResolveData().greenEquip.Count == 0
                    && DataManager.getEquipResolveData().resolveEquipList.Count == 0)
            {
                PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name665), ErrorID.Def);
            }
            else {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipResolveInfo, null, true);
            }
		}

		protected override void onShow()
		{
			base.onShow ();
			UpdateUI ();
		}
		void OnGreenBtnClick(GameObject go)
		{
			// The check mark's active state is the only toggle state: inactive means select every
			// green equip, active means clear them.
			if (!greenGou.activeSelf) 
			{
				DataManager.getEquipResolveData().SeletGreenResolve();
				greenGou.SetActive(true);
			} 
			else
			{
				DataManager.getEquipResolveData().ClearItem(DataManager.getEquipResolveData().greenEquip);
				greenGou.SetActive (false);
			}
			UpdataItem ();
		}
		public void UpdataItem()
        {
			// Re-reads the selection for every row bound by ItemSet since the last UpdateUI.
			for (int i = 0; i < mAllResoEquip.Count; i++)
            {
				mAllResoEquip[i].UpdataSelect();
			}
        }
		/// <summary>
		/// Resets only the check marks; the selection data has to be cleared separately, as
		/// OnCloseClick does first.
		/// </summary>
		public void Res()
		{
			greenGou.SetActive (false);
			blueGou.SetActive (false);
		}
        public void UpdataCoinAndStone()
        {

        }
		void OnBlueBtnClick(GameObject go)
		{
			if (!blueGou.activeSelf) 
			{
				DataManager.getEquipResolveData().SeletBlueResolve();
				blueGou.SetActive (true);
			} 
			else 
			{
				DataManager.getEquipResolveData().ClearItem(DataManager.getEquipResolveData().blueEquip);
				blueGou.SetActive (false);
			}
			UpdataItem ();
		}
		public void UpdateUI()
		{
            // The bound-row list is emptied before SetData so ItemSet can refill it, and the
            // equipment list is sorted in place so the indices ItemSet receives match the data
            // given to the scroll.
            mAllResoEquip.Clear();
			UiCardData.me.pChangeEquips.Sort (Utils.CompareByResolveEquip);
            mScoll.SetData<Client.Data.Equip>(ItemSet, UiCardData.me.pChangeEquips, m_EquipItem);
            mGrid.GetComponent<UIGrid>().repositionNow = true;
			mScrollView.GetComponent<UIScrollView>().ResetPosition ();
			UpdataCoinAndStone ();
			UpdataItem ();
			mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(this.Root, "ScollViewBody/Scroll View").gameObject);
		}
        void ItemSet(GameObject arg1, int arg2, object arg3)
		{
            UIEquipResolveItem item = arg1.GetComponent<UIEquipResolveItem>();		
            // arg2 indexes the same pChangeEquips list passed to SetData.
            item._mEquip = UiCardData.me.pChangeEquips[arg2];
            item.UpdataResolveItem();
            mAllResoEquip.Add(item);
		}
		void OnCloseClick(GameObject go)
		{
			// ---------清除所有
			DataManager.getEquipResolveData().ClearAllItem();
			Res();
			SetVisible (false);
		}

        public void UpdateDioNum()
        {
            DataManager.getEquipResolveData().UpdateDio();
            fenjieDiolab.text = DataManager.getEquipResolveData().dioNum.ToString();
        }
	}

}
