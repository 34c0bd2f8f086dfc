/*
 * Lets the player pick a refine material for equipment. The panel creates one RefineItem row for
 * each ItemData whose ItemType is 15 on the first show; later shows only refresh each row's count.
 * Each row shows its bag count minus the amount already chosen in the equip refine data. Choosing
 * a row with a positive count closes the panel through the callback, adds the id to itemIds and
 * calls updateUi on that data. The "Jia" button opens the gain panel for the row's item.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Common;

namespace UI
{
	public class UiEquipSelectItem : PanelBase
	{
		private const PanelID id = PanelID.EquipRefineSelectItem;
		private GameObject preItem;
		private UIScrollView view;
		private UIGrid grid;
		private List<RefineItem> items = new List<RefineItem>();
		public override string GetResPath ()
		{
			return string.Empty;
		}
			
		public override PanelID GetPanelID ()
		{
			return id;
		}
			
		protected override	void Initimp(List<GameObject> prefabs)
		{
			// Uses the second prefab in the list as the row template, so prefabs must contain at
			// least two entries.
			preItem = prefabs[1];
			view = PanelTools.Find<UIScrollView>(Root,"Down/ScrollView");
			grid = PanelTools.Find<UIGrid>(Root,"Down/ScrollView/Grid");
			m_clostBtn = PanelTools.Find(Root,"CloseButton");
			SetVisible(false);
		}
			
		protected override	void onShow()
		{
			base.onShow();
			GameUIManager.me.SetUIPanelDepth(view.gameObject);
			GameUIManager.me.SetUIPanelDepth(m_clostBtn);
			// Rows persist between shows because items is never cleared, so the table is scanned
			// only once per panel instance.
			if(items.Count == 0)
			{
				CreateItemList();
			}
			else
			{
				UpdateItemList();
			}
		}
		private void CreateItemList()
		{
			ItemData[] item = Table<ItemData>.me.datas;
			int haveItemCount = 0;
			for (int i = 0; i < item.Length; i++)
			{
				if(item[i].ItemType == 15)
				{
					RefineItem refineItem = new RefineItem();
					GameObject add = PanelTools.AddChild(grid.gameObject,preItem);
					// Each row gets the panel's onHide as its close callback.
					refineItem.Init(add,onHide);
					refineItem.UpdateUi(item[i]);
					items.Add(refineItem);
					haveItemCount++;
				}
			}
			// Dragging is enabled only when there are more than four rows; five rows enable it,
			// four do not.
			view.GetComponent<BoxCollider>().enabled = haveItemCount > 4;
		}

		private void UpdateItemList()
		{
			for (int i = 0; i < items.Count;i++)
			{
				items[i].UpdateNum();
			}
		}

		protected override  void  OnCloseBtnClick(GameObject go)
		{
			SetVisible (false);
		}
	}

	public class RefineItem
	{
		private UILabel lblName;
		private UILabel lblNum;
		private UISprite sprKuang;
		private UISprite sprDi;
		private UISprite sprIcon;
		private ItemData mData;

		public System.Action ClosePanel;
		public void Init(GameObject obj,System.Action c)
		{
			ClosePanel = c;
			lblName = PanelTools.Find<UILabel>(obj,"WeiZhi");
			lblNum = PanelTools.Find<UILabel>(obj,"Ming2");
			sprIcon = PanelTools.Find<UISprite>(obj,"Kuang/Icon");
			sprDi = PanelTools.Find<UISprite>(obj,"Kuang/Di");
			sprKuang = PanelTools.Find<UISprite>(obj,"Kuang");
			UIEventListener.Get(PanelTools.Find(obj,"XuanZe")).onClick = OnChooseItem;
			UIEventListener.Get(PanelTools.Find(obj,"Jia")).onClick = OnGetClick;
		}

		public void UpdateUi(ItemData data)
		{
			mData = data;
			lblName.text = mData.Name;
			ParameterDef.SetItemAtlasAndIcon(sprIcon,mData.Icon,false);
			sprKuang.spriteName = CardUtils.getQualityBoxName(mData.Quality);
			sprDi.spriteName = GameData.m_BgQuality[mData.Quality -1];
			// The count is the bag count minus the number already picked for refining. For
			// example, 3 owned with 1 picked shows "1".
			lblNum.text = (UiBagData.me.GetDrugCountById(mData.Id) - DataMgr.DataManager.getEquipRefineData().getItemNum(data.Id)).ToString();
		}
		public void UpdateNum()
		{
			lblNum.text = (UiBagData.me.GetDrugCountById(mData.Id) - DataMgr.DataManager.getEquipRefineData().getItemNum(mData.Id)).ToString();
		}

		private void OnChooseItem(GameObject go)
		{
			// Reads the count back from the label, so UpdateUi or UpdateNum must have run before a
			// click.
			if(int.Parse(lblNum.text) > 0)
			{
				// The panel is closed first; the id is then appended to itemIds and the refine UI
				// is told to update.
				if(ClosePanel != null)
					ClosePanel();
				DataMgr.DataManager.getEquipRefineData().itemIds.Add(mData.Id);
				DataMgr.DataManager.getEquipRefineData().itemData = mData;
				DataMgr.DataManager.getEquipRefineData().updateUi();
			}
			else
			{
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1087),ErrorID.Def);
			}
		}

		private void OnGetClick(GameObject go)
		{
			UIHeroGain panel = PanelManage.me.GetPanel <UIHeroGain>(PanelID.GainPanel);

			// The gain panel's type and item fields are set before switching to it, together with
			// the source tab and panel in the gain data.
			panel.m_GainTypeNum = 1;
			panel.m_GainItemId = mData.Id;

			DataMgr.DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.Tab.EquipChangeArea, PanelID.EquipUpStar);

			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
		}
	}
}
