/*
 * Shows the equipment star-master panel, with the current master level's bonuses beside the next
 * level's. onShow passes the current card to the star-master data and raises panel depths.
 * UpdateUI then draws up to four equipped items, and SetProperty fills the titles and three
 * property rows from that data. The level decides which groups appear: at level 0 the left group
 * is replaced by a tip, and at level 6 the right group and arrow are replaced by a tip.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Client;
using Net;
using Net.Data;
using Equip = Client.Data.Equip;
using Common;

namespace UI
{
	public class UiEquipStarMaster : PanelBase
	{
		PanelID id = PanelID.EquipStarMaster;
		/// <summary>
		/// 视图面板（0，1，2，3）
		/// </summary>
		GameObject[] Items = new GameObject[4];
		/// <summary>
		/// 属性名称
		/// </summary>
		public	UILabel[]	currentLables = new UILabel[3];
		/// <summary>
		/// Indexed in parallel with currentLables: entry i holds the next level's text for property
		/// row i.
		/// </summary>
		public	UILabel[]	afterLables = new UILabel[3];
		/// <summary>
		/// 属性值
		/// </summary>
		public	UILabel[] currentValuesLables = new UILabel[3];
		public	UILabel[] afterValuesLable = new UILabel[3];

		private	UILabel		afterLable;
		private	UILabel		title;
		private	GameObject	jiantou;
		private GameObject	leftGroup;
		private	GameObject	RightGroup;
		private	GameObject	leftTips;
		private	GameObject	rightTips;
		public int MinLevel;
		public override string GetResPath ()
		{
			return "UiEquipShengXingDaShiMain.prefab";
		}

		public override PanelID GetPanelID ()
		{
			return id;
		}

		protected override	void Initimp(List<GameObject> prefabs)
		{
			m_clostBtn = PanelTools.Find(Root,"RongLian/CloseButton");
			// Team1 to Team4 map to Items[0] to Items[3], matching equip slots 0 to 3 in UpdateUI.
			for (int i = 0; i < 4; i++)
			{
				Items[i] = PanelTools.Find(Root,"RongLian/Bong/Team" + (i+1));
			}
			// Property rows are named ShuXing0 to ShuXing2, with identical paths under Shu
			// (current) and ShuHou (next).
			for (int i = 0; i < 3; i++) {
				currentLables[i] = PanelTools.Find<UILabel> (Root, "RongLian/Bong2/Shu/ShuXing" + i + "/SX1");
				afterLables[i] = PanelTools.Find<UILabel> (Root, "RongLian/Bong2/ShuHou/ShuXing" + i + "/SX1");
				currentValuesLables[i] = PanelTools.Find<UILabel> (Root, "RongLian/Bong2/Shu/ShuXing" + i + "/SX1Num");
				afterValuesLable[i] = PanelTools.Find<UILabel> (Root, "RongLian/Bong2/ShuHou/ShuXing" + i + "/SX1Num");
			}
			leftGroup = PanelTools.Find (Root, "RongLian/Bong2/Shu");
			RightGroup = PanelTools.Find (Root, "RongLian/Bong2/ShuHou");
			leftTips = PanelTools.Find (Root, "RongLian/Bong2/LeftTips");
			rightTips = PanelTools.Find (Root, "RongLian/Bong2/RightTips");

			afterLable = PanelTools.Find<UILabel>(Root,"RongLian/Bong2/ShuHou/TiTle");
			jiantou = PanelTools.Find (Root,"RongLian/Bong2/JianTou");
			title = PanelTools.Find<UILabel>(Root,"RongLian/Bong2/BT");
			SetVisible(false);
		}

		protected override	void	onShow()
		{
			base.onShow();
			// Runs before UpdateUI and the level checks below, all of which read the star-master
			// data.
			DataMgr.DataManager.getEquipStarMasterData().SetCardData(UiCardData.me.card);
			GameUIManager.me.SetUIPanelDepth(Root);
			// The EquipUpStar panel's depth is raised as well as this panel's.
			GameUIManager.me.SetUIPanelDepth(PanelManage.me.GetPanel<UIUpStartEquip>(PanelID.EquipUpStar).Root);
			UpdateUI();
			// At level 0 the left group is hidden and its tip shown, while the arrow and right
			// group stay visible. At level 6 the arrow and right group are hidden and the right
			// tip is shown.
			jiantou.SetActive(DataMgr.DataManager.getEquipStarMasterData().currentLevel==6?false:true);
			leftGroup.SetActive (DataMgr.DataManager.getEquipStarMasterData ().currentLevel == 0 ? false : true);
			leftTips.SetActive (DataMgr.DataManager.getEquipStarMasterData ().currentLevel == 0 ? true : false);
			RightGroup.SetActive (DataMgr.DataManager.getEquipStarMasterData ().currentLevel == 6 ? false : true);
			rightTips.SetActive (DataMgr.DataManager.getEquipStarMasterData ().currentLevel == 6 ? true : false);

		}

		public void UpdateUI(){
			for (int i = 0; i < 4; i++)
			{
				// Empty equip slots are hidden, so their views do not show a previous card's equipment.
				Equip equip = UiCardData.me.mainPanel.equips[i] as Equip;
				Items[i].SetActive(equip != null);
				if(equip != null)
				{
					// A new EquipItem is bound to the same view on every call to fill it with this
					// slot's equip.
					EquipItem star = new EquipItem();
					star.InitData(Items[i]);
					star.SetData(equip);
				}
			}
			SetProperty();
		}

		public	void	SetProperty()
		{
			title.text = Singleton<StringManager>.me.GetById(StringIndex.Name1138)+DataMgr.DataManager.getEquipStarMasterData().currentLevel+Singleton<StringManager>.me.GetById(StringIndex.Name191);
			// The next-level label uses currentLevel + 1; at level 3 the title shows 3 and this
			// label shows 4.
			afterLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name1137)+(DataMgr.DataManager.getEquipStarMasterData().currentLevel + 1);

			// The right-side toggle is repeated here so that calling SetProperty on its own keeps
			// it consistent with the level.
			RightGroup.SetActive (DataMgr.DataManager.getEquipStarMasterData ().currentLevel == 6 ? false : true);
			rightTips.SetActive (DataMgr.DataManager.getEquipStarMasterData ().currentLevel == 6 ? true : false);
			// The data's four string and value arrays must each hold at least three entries.
			for (int i = 0; i < 3; i++){
				currentLables[i].text =DataMgr.DataManager.getEquipStarMasterData().propertyStr[i];
				afterLables[i].text =DataMgr.DataManager.getEquipStarMasterData().nextLevelStr[i];
				currentValuesLables[i].text =" + "+ DataMgr.DataManager.getEquipStarMasterData().currentValus[i];
				afterValuesLable[i].text =" + "+ DataMgr.DataManager.getEquipStarMasterData().nextValues[i];
			}
		}
		protected override  	void  OnCloseBtnClick(GameObject go)
		{
			base.OnCloseBtnClick(go);
		}
	}
}
