/*
 * Lists smelt-shop goods for one of three tabs, building one ShopItem cell from prefabs[1] for
 * each SmeltShopData row whose Id / 100 equals type; for example, Id 203 belongs to tab 2.
 * Changing tabs clears and rebuilds the grid and updates the tab overlays. Clicking a cell stores
 * its ShopItem in getRongLianShopData().item and opens the buy panel, which reads that cell's data
 * and calls UpdateMyCoin after a purchase.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Common;
namespace UI
{
	public class UiEquipRongLianDuiHuanPanel : PanelBase
	{
		private const PanelID id = PanelID.EquipRongLianShop;

		private UILabel lblSmeltCoin;

		private GameObject mGrid;

		private UIScrollView mView;

		private GameObject objItemPre;

		/// <summary>
		/// Tab number from 1 to 3. It selects table rows and the tabBg index type - 1.
		/// </summary>
		public int type = 1;

		/// <summary>
		/// Count of cells placed during the current rebuild, used for grid layout.
		/// </summary>
		private int itemIndex;

		private BoxCollider collider;

		/// <summary>
		/// Cells currently in the grid, destroyed by ClearList.
		/// </summary>
		private List<ShopItem> Items = new List<ShopItem>();

		private int datasCount;

		/// <summary>
		/// Overlay objects, one per tab. An active overlay marks a tab that is not selected.
		/// </summary>
		private GameObject[] tabBg = new GameObject[3];
		public override PanelID GetPanelID()
		{
			return PanelID.EquipRongLianShop;
		}
		public override string GetResPath()
		{
			return string.Empty;
		}
		protected override void Initimp(List<GameObject> prefabs)
		{
			this.objItemPre = prefabs[1];
			this.lblSmeltCoin = PanelTools.Find<UILabel>(this.Root, "RongLianJiFen/JiFenShu");
			this.mGrid = PanelTools.Find(this.Root, "ScrollViewBody/ScrollView/Grid");
			this.mView = PanelTools.Find<UIScrollView>(this.Root, "ScrollViewBody/ScrollView");
			UIEventListener.Get(PanelTools.Find(this.Root, "GaoJiZhuangBei")).onClick = new UIEventListener.VoidDelegate(this.OnTabClick);
			UIEventListener.Get(PanelTools.Find(this.Root, "JingLianDaoJu")).onClick = new UIEventListener.VoidDelegate(this.OnTabClick);
			UIEventListener.Get(PanelTools.Find(this.Root, "ShengXingDaoJu")).onClick = new UIEventListener.VoidDelegate(this.OnTabClick);
			this.tabBg[0] = PanelTools.Find(this.Root, "GaoJiZhuangBei/Hei");
			this.tabBg[1] = PanelTools.Find(this.Root, "JingLianDaoJu/Hei");
			this.tabBg[2] = PanelTools.Find(this.Root, "ShengXingDaoJu/Hei");
			UIEventListener.Get(PanelTools.Find(this.Root, "AnchorTopLeft/ButtonBack")).onClick = new UIEventListener.VoidDelegate(this.OnCloseBtnClick);
			this.collider = PanelTools.Find<BoxCollider>(this.Root, "Bg/BeiJingZu/BianKuang");
			this.SetVisible(false);
		}
		protected override void OnCloseBtnClick(GameObject go)
		{
			base.OnCloseBtnClick(go);
		}
		protected override void onShow()
		{
			base.onShow();
			this.UpdateMyCoin();
			this.ClearList();
			this.UpdateList();
			this.Updatetab();
		}
		public void UpdateMyCoin()
		{
			Singleton<GameUIManager>.me.SetUIPanelDepth(this.mView.gameObject);
			this.lblSmeltCoin.text = Singleton<UserData>.me.player.SmeltCoin.ToString();
		}
		/// <summary>
		/// An unrecognised name keeps tab 1. Clicking the current tab returns early, so the list is
		/// not rebuilt.
		/// </summary>
		private void OnTabClick(GameObject go)
		{
			int num = 1;
			string name = go.name;
			if (name != null)
			{
				if (!(name == "GaoJiZhuangBei"))
				{
					if (!(name == "JingLianDaoJu"))
					{
						if (name == "ShengXingDaoJu")
						{
							num = 3;
						}
					}
					else
					{
						num = 2;
					}
				}
				else
				{
					num = 1;
				}
			}
			if (num == this.type)
			{
				return;
			}
			this.ClearList();
			this.type = num;
			this.UpdateList();
			this.Updatetab();
		}
		private void Updatetab()
		{
			for (int i = 0; i < this.tabBg.Length; i++)
			{
				if (i == this.type - 1)
				{
					this.tabBg[i].gameObject.SetActive(false);
				}
				else
				{
					this.tabBg[i].gameObject.SetActive(true);
				}
			}
		}
		/// <summary>
		/// Dragging and the frame collider are enabled only when there are more than 4 rows,
		/// meaning more than one grid row of four cells.
		/// </summary>
		private void UpdateList()
		{
			this.mView.ResetPosition();
			this.itemIndex = 0;
			SmeltShopData[] datas = Singleton<Table<SmeltShopData>>.me.datas;
			this.datasCount = 0;
			for (int i = 0; i < datas.Length; i++)
			{
				if (datas[i].Id / 100 == this.type)
				{
					this.AddItem(datas[i]);
					this.datasCount++;
				}
			}
			for (int j = 0; j < this.Items.Count; j++)
			{
				this.Items[j].GetComponent<UIDragScrollView>().enabled = (this.datasCount > 4);
			}
			this.collider.enabled = (this.datasCount > 4);
		}
		private void AddItem(SmeltShopData data)
		{
			GameObject gameObject = PanelTools.AddChild(this.mGrid, this.objItemPre);
			UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(this.OnItemClick);
			ShopItem component = gameObject.GetComponent<ShopItem>();
			// Four columns 185 apart, with each row 220 lower. For example, index 5 is column 1,
			// row 1, at (-101.4, -146.44).
			gameObject.transform.localPosition = new Vector3(-286.4f + (float)(this.itemIndex % 4) * 185f, 73.56f - (float)(this.itemIndex / 4) * 220f, 0f);
			ItemData itemData = Singleton<Table<ItemData>>.me.GetById(data.ItemId);
			component.suiPian.SetActive(itemData.ItemType == (int)ENUM_ITEMTYPE.EquipPicec);
			ParameterDef.SetItemAtlasAndIcon(component.ItemIcon, itemData.Icon, false);
			// Quality is 1-based, so quality 1 reads m_BgQuality[0].
			component.Di.spriteName = GameData.m_BgQuality[itemData.Quality - 1];
			component.BgBox.spriteName = CardUtils.getQualityBoxName(itemData.Quality);
			component.nameLabel.text = itemData.Name;
			component.numsLabel.gameObject.SetActive(false);
			component.MoneyIcon.spriteName = "common16";
			ItemValueData itemValue = Singleton<Table<ItemValueData>>.me.GetById(data.ItemId);
			// The price comes from ItemValueData by the same ItemId. It is stored on the cell as
			// m_SellNum, which the buy panel uses for cost and maxNum.
			component.m_SellNum = itemValue.SmeltCoin;
			component.ValueLabel.text = itemValue.SmeltCoin.ToString();
			component.mItemData = itemData;
			this.Items.Add(component);
			component.smeltId = data.Id;
			this.itemIndex++;
		}
		private void OnItemClick(GameObject go)
		{
			DataMgr.DataManager.getRongLianShopData().item = go.GetComponent<ShopItem>();
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipSmeltShopItemInfo, null, true);
		}
		private void UpdateItemsShow()
		{
		}
		/// <summary>
		/// DestroyImmediate removes the old cells at once, before UpdateList adds new ones in the
		/// same call.
		/// </summary>
		private void ClearList()
		{
			if (this.Items.Count > 0)
			{
				for (int i = 0; i < this.Items.Count; i++)
				{
					UnityEngine.Object.DestroyImmediate(this.Items[i].gameObject);
				}
			}
			this.Items.Clear();
		}
	}
}
