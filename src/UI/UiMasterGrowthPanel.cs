/*
 * Draws the master-growth panel: seven tab buttons, up to four item slots, and current and next
 * bonus areas built from PropertyArea. Its state lives in the shared MasterGrowthData, which
 * onShow fetches before it refreshes the display, hides locked tabs and marks the selected tab. A
 * tab change sets showType and calls UpdateUi. UpdateUi has MasterGrowthData fill that tab's slot,
 * then draws the items and the bonus rows that suit the tab's group. Clicking an item jumps to the
 * panel where that kind of growth is done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;

namespace UI
{
	/// <summary>
	/// 主角成长界面
	/// </summary>
	public class UiMasterGrowthPanel : PanelBase {

		#region override

		private const PanelID id = PanelID.UIMasterGrowthPanel;
        private PropertyArea nowPro;
		private PropertyArea nextPro;
		private UILabel lblContent;
		private MasterGrowthData masterData;
		private Client.Data.MasterGrowthData.SingleMasterGrowthData singleMasterData;

		#region item
		private MasterGrowthItem[] items = new MasterGrowthItem[4];

		#endregion item

		#region tag按钮
		/// <summary>
		/// Order matters: UpdateTagShow indexes this array by the int value of showType, so entry i
		/// must be the button for the type with value i. btnobjs and unlockId follow the same
		/// order.
		/// </summary>
		private string[] btnNames = new string[]{
			"ZhuanJingFuMo",
			"ZhuanJingQiangHua",
			"YingXiongPeiYang",
			"ZhuangBeiQiangHua",
			"ZhungBeiShengXing",
			"ShenQiQiangHua",
			"ShenQiShengXing"};
        private GameObject[] btnobjs = new GameObject[7];
        /// <summary>
        /// Each entry is cast to SystemUnlockType to decide whether the button at the same index is
        /// shown.
        /// </summary>
        private int[] unlockId = new int[]{ 33,32,23, 13,16,52,53};
		#endregion tag按钮

		public override PanelID GetPanelID()
		{
			return PanelID.UIMasterGrowthPanel;
		}

		public override String GetResPath()
		{
			return string.Empty;
		}

		protected override void Initimp(List<UnityEngine.GameObject> prefabs)
		{
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
			nowPro = new PropertyArea (PanelTools.Find (Root, "Growing/Bong2/Shu"));
			nextPro = new PropertyArea (PanelTools.Find (Root, "Growing/Bong2/ShuHou"), true);
			lblContent = PanelTools.Find<UILabel> (Root, "Growing/Bong/ChuanSong");

			Root.SetActive (false);
			for(int i =0;i < 4;i ++)
			{
				// Slot i binds to child Team(i+1), that is Team1 to Team4. Every slot shares
				// OnItemClick, which acts on the current tab and not on which slot was clicked.
				items[i] = new MasterGrowthItem (PanelTools.Find (Root, "Growing/Bong/Team" + (i+1)), OnItemClick);
			}
			for(int i=0;i<btnNames.Length;i++)
			{
				btnobjs [i] = PanelTools.Find (Root, "List/" + btnNames [i]);
				UIEventListener.Get (btnobjs [i]).onClick = OnTagClick;
			}
		}

        #endregion

        #region method

        protected override void OnCloseBtnClick(GameObject go)
        {	
			// The card panel's earlier tab is restored only when cardTabShow is set. onHide then
			// clears the flag, so the restore happens on at most one close.
			if(DataMgr.DataManager.getMasterGrowthData().cardTabShow)
			{
				Singleton<UiCardData>.me.SetTab (DataMgr.DataManager.getMasterGrowthData().cardTab);
			}
			SetVisible (false);
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchHidePanel, GetPanelID (), null, false);
        }

		protected override void onHide(){
			base.onHide ();
			DataMgr.DataManager.getMasterGrowthData().cardTabShow = false;
		}


		private void ShowUnLockTag()
		{
			for (int i = 0; i < btnobjs.Length; i++) {
				btnobjs [i].SetActive (Singleton<SystemUnlockShowData>.me.CanOpen((SystemUnlockType)unlockId[i]));
			}
		}

		private void OnTagClick(GameObject go)
		{
			// The clicked object is matched by name against the seven button names; an object with
			// any other name is ignored.
			for(int i=0;i<7;i++)
			{
				if(go.name == btnNames[i])
				{
					go.GetComponent<UIToggle>().Set(true);
					OnChangeTagState (go.name);
					break;
				}
			}
		}

        /// <summary>
        /// An unknown name falls back to CardEnchant. Clicking the tab already shown returns early,
        /// with no refresh.
        /// </summary>
        private void OnChangeTagState(String btnName) {
			MasterGrowthType type;
			switch (btnName) {
			case "ZhuanJingFuMo":
				type = MasterGrowthType.CardEnchant;
				break;
			case "ZhuanJingQiangHua":
				type = MasterGrowthType.CardEnhance;
				break;
			case "YingXiongPeiYang":
				type = MasterGrowthType.CardCultivate;
				break;
			case "ZhuangBeiQiangHua":
				type = MasterGrowthType.EquipStrength;
				break;
			case "ZhungBeiShengXing":
				type = MasterGrowthType.EquipUpStar;
				break;
			case "ShenQiQiangHua":
				type = MasterGrowthType.ArtifactStrength;
				break;
			case "ShenQiShengXing":
				type = MasterGrowthType.ArtifactUpStar;
				break;
			default:
				type = MasterGrowthType.CardEnchant;
				break;
			}

			if(masterData.showType == type)
			{
				return;
			}

			masterData.SetTag (type);
			singleMasterData = masterData.getSingleData ();
			UpdateUi ();
        }

		private void UpdateTagShow()
		{
			MasterGrowthType type = masterData.showType;
			// showType must be one of the seven tab types, with an int value below 7, or this
			// index fails.
			string tagName = btnNames [(int)type];

			PanelTools.Find<UIToggle> (Root, "List/" + tagName).Set (true);
		}

		/// <summary>
		/// GemBreak and GemEnhance have no case, so clicking an item on those tabs does nothing.
		/// </summary>
		private void OnItemClick(){
			switch (DataMgr.DataManager.getMasterGrowthData().showType) {
			case MasterGrowthType.CardCultivate:
				gotoCardPanel ();
                    break;
			case MasterGrowthType.CardEnchant:
					gotoCardAdvancedPanel (UiAdvancedType.Enchant);
				break;
			case MasterGrowthType.CardEnhance:
					gotoCardAdvancedPanel (UiAdvancedType.Strengthen);
				break;
			case MasterGrowthType.EquipUpStar:
					PanelManage.me.GetPanel<UIUpStartEquip> (PanelID.EquipUpStar).mType = UpEquipType.UpStar;
					Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.EquipUpStar, null);
				break;
			case MasterGrowthType.EquipStrength:
					PanelManage.me.GetPanel<UIUpStartEquip> (PanelID.EquipUpStar).mType = UpEquipType.Strength;
					Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.EquipUpStar, null);
				break;
			case MasterGrowthType.ArtifactStrength:
					// Every artifact tab toggle is cleared before one is set: index 1 for
					// strengthen, index 2 for up-star.
					DataMgr.DataManager.getArtifaceData ().mType = ArtifactType.enchant;
					for (int i = 0; i < PanelManage.me.GetPanel<UIArtifactMain> (PanelID.ArtifactMain).tabToggles.Length; i++) {
						PanelManage.me.GetPanel<UIArtifactMain> (PanelID.ArtifactMain).tabToggles [i].Set (false);
					}
					PanelManage.me.GetPanel<UIArtifactMain> (PanelID.ArtifactMain).tabToggles [1].Set (true);
					Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.ArtifactMain, null);
				break;
			case MasterGrowthType.ArtifactUpStar:
					DataMgr.DataManager.getArtifaceData ().mType = ArtifactType.upstar;
					for (int i = 0; i < PanelManage.me.GetPanel<UIArtifactMain> (PanelID.ArtifactMain).tabToggles.Length; i++) {
						PanelManage.me.GetPanel<UIArtifactMain> (PanelID.ArtifactMain).tabToggles [i].Set (false);
					}
					PanelManage.me.GetPanel<UIArtifactMain> (PanelID.ArtifactMain).tabToggles [2].Set (true);
					Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.ArtifactMain, null);
				break;
			}
		}

		private void gotoCardPanel(){
			SetVisible (false);
			Singleton<UiCardData>.me.SetTab (UiCardData.Tab.Cultivate);
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel, null);
		}

		private void gotoCardAdvancedPanel(UiAdvancedType _type){
			SetVisible (false);
			DataMgr.DataManager.getUiCardAdvancedData().ItemIndex = 1;
			DataMgr.DataManager.getUiCardAdvancedData().mType = _type;
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.UICardAdvancedPanel, null);
		}

		protected override void onShow(){
			base.onShow ();

			masterData = DataMgr.DataManager.getMasterGrowthData ();
            UpdateUi ();
            ShowUnLockTag();
            UpdateTagShow();
		}

		/// <summary>
		/// Only the three card tabs and the two equipment tabs have a tip string; artifact and gem
		/// tabs get an empty label.
		/// </summary>
		public string getTipContent(MasterGrowthType type){
			switch (type) {
			case MasterGrowthType.CardCultivate://"YingXiongPeiYang":
				return Singleton<StringManager>.me.GetById (StringIndex.Name1321);
			case MasterGrowthType.CardEnchant://"ZhuanJingFuMo":
				return Singleton<StringManager>.me.GetById (StringIndex.Name1322);
			case MasterGrowthType.CardEnhance://"ZhuanJingQiangHua":
				return Singleton<StringManager>.me.GetById (StringIndex.Name1323);
			case MasterGrowthType.EquipStrength://"ZhuangBeiQiangHua":
				return Singleton<StringManager>.me.GetById (StringIndex.Name1324);
			case MasterGrowthType.EquipUpStar://"ZhungBeiShengXing":
				return Singleton<StringManager>.me.GetById (StringIndex.Name1325);
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// UpdateData must run first: it fills the current slot in place, and only then is the slot
		/// read for items and bonuses. Gem tabs match no case below, so only the items and the
		/// label update.
		/// </summary>
		public void UpdateUi(){
			masterData.UpdateData ();
            singleMasterData = masterData.getSingleData ();
			UpdateItem (singleMasterData.itemDatas);
			switch (masterData.showType) {
			case MasterGrowthType.CardEnchant:
			case MasterGrowthType.CardEnhance:
			case MasterGrowthType.CardCultivate:
				UpdatePro (singleMasterData.masterData, singleMasterData.level);
				break;
			case MasterGrowthType.EquipStrength:
			case MasterGrowthType.EquipUpStar:
				UpdateEquipMasterPro (singleMasterData.equipMasterData, singleMasterData.level);
				break;
			case MasterGrowthType.ArtifactStrength:
			case MasterGrowthType.ArtifactUpStar:
				UpdateArtifactMasterPro (singleMasterData.artifactMasterData, singleMasterData.level);
				break;
			}
			lblContent.text = getTipContent(masterData.showType);
		}

		/// <summary>
		/// Values holds four entries per master level, with level L at indices (L-1)*4 to L*4-1, so
		/// length is the top level. With 12 values and level 2, the current area shows Values[4..7]
		/// and the next area shows Values[8..11] as level 3. At level 3, the next area gets level
		/// 4, past the top, and shows blanks.
		/// </summary>
		public void UpdatePro(CardMasterGrowthData data, int level){
			int length = data.Values.Length / 4;
			nowPro.UpdateUi (level,data.Type, data.Values, (level - 1) * 4, level * 4, length);
            nextPro.UpdateUi (level+1, data.Type, data.Values, level * 4, (level + 1) * 4, length);
		}

		public void UpdateEquipMasterPro(EquipMasterGrowthData data, int level){
			int length = data.Values.Length / 4;
			nowPro.UpdateUi (level,data.Type, data.Values, (level - 1) * 4, level * 4, length);
            nextPro.UpdateUi (level+1,data.Type, data.Values, level * 4, (level + 1) * 4, length);
		}

		public void UpdateArtifactMasterPro(ArtifactSuitData data, int level){
			int length = data.Values.Length / 4;
			nowPro.UpdateUi (level,data.Type, data.Values, (level - 1) * 4, level * 4, length);
            nextPro.UpdateUi (level+1,data.Type, data.Values, level * 4, (level + 1) * 4, length);
		}

		/// <summary>
		/// Up to four slots are shown; a slot past the array's length or with a null entry is
		/// hidden. datas itself must not be null.
		/// </summary>
		private void UpdateItem(ItemShowData[] datas){
			int length = datas.Length;
			for (int i = 0; i < 4; i++) {
				if (i < length && datas [i] != null) {
					items [i].setActive (true);
					items [i].UpdateUi (datas [i]);
				} else {
					items [i].setActive (false);
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Draws one column of four bonus rows, a level title and a tip object, found under the child
	/// names ShuXing0 to ShuXing3, TiTle and Tips.
	/// </summary>
	class PropertyArea{
		protected UILabel[] proTypes = new UILabel[4];
		protected UILabel[] proValues = new UILabel[4];
		private UILabel lblLv;
		private GameObject obj;
		private GameObject lvObj;
		private bool isAfter = false;
		public PropertyArea(GameObject go,bool b = false){
			isAfter = b;
			for(int i=0;i<4;i++){
				proTypes [i] = PanelTools.Find<UILabel> (go, "ShuXing" + i + "/SX1");
				proValues [i] = PanelTools.Find<UILabel> (go, "ShuXing" + i + "/SX1Num");
			}
			lvObj = PanelTools.FindChild (go, "TiTle");
			lblLv = PanelTools.Find<UILabel> (go, "TiTle/DengJi");
			obj = PanelTools.FindChild (go, "Tips");
		}

		/// <summary>
		/// Level 0 or a level above maxLevel means there is nothing to show: the rows are blanked
		/// and Tips is shown. Otherwise row j takes its type from _proTypes[j] and its value from
		/// values[start + j], so end - start must not exceed four.
		/// </summary>
		public void UpdateUi(int level, int[] _proTypes, int[] values, int start, int end,int maxLevel){
			lblLv.text = level.ToString ();
			int j = 0;
			obj.gameObject.SetActive (level == 0 || level > maxLevel);
			// Only the next-level area hides its title past the top level, so at the maximum it
			// shows no level number.
			if(isAfter) lvObj.SetActive (level<=maxLevel);
			for (int i = start; i < end; i++) {
				if (level == 0 || level > maxLevel) {
					proTypes [j].text = string.Empty;
					proValues [j].text = string.Empty;
				} else {
					proTypes [j].text = Utils.GetProTypeDesc ((ENUM_EQUIPATT)_proTypes [j]);
					proValues [j].text = "+"+values [i] + "";
				}
				j++;
			}
		}
	}
}
