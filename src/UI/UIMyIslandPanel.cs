/*
 * Drives the player's own island screen: the countdown until the island is left, the production
 * cycle, the defending lineup, the rob rewards and the rob filter level. Initimp looks up every
 * widget and wires the buttons. onShow attaches seven handlers to mIsland's change events and
 * loads the selected island into it; onHide detaches them. Buttons mostly just send requests
 * through the seaway data manager, and labels change when the island data changes and those
 * handlers run. update ticks both timers on every call and closes the panel once the island's time
 * is used up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using UnityEngine;
using Item = Client.Data.Item;

namespace UI
{
	public class UIMyIslandPanel : PanelBase
	{
		public GameObject ruleBtn;//规则
		public GameObject recordBtn;//记录
		public GameObject tiaoZhengBtn;//调整
		public GameObject QiangDuoBtn;
		public GameObject collectBtn1;
		public GameObject collectBtn2;
		public GameObject nextQualityBtn;
		public GameObject preQualityBtn;
		public GameObject RobCoinOjb;
		public GameObject RobDioOjb;
		public GameObject noZhanlipin;
		public GameObject zuanshi;
		public GameObject jinbi;
		/// <summary>
		/// Row prefab from prefabs[1], cloned under itemParent once for each rob reward that is
		/// shown.
		/// </summary>
		GameObject bagItem;
		GameObject itemParent;

		UILabel qualityLab;
		UILabel produceCoinLab;
		UILabel fpLab;
		public UILabel zhandaoTimelab;
		public UILabel proCDLab;
		public UILabel robBoatTimesLab;
		UILabel chanliangLab;
		public UILabel productTypeLab;
		public UILabel productTypeLab1;
		public GridItem[] cards = new GridItem[5];
		/// <summary>
		/// Horizontal step between reward icons: the n-th icon shown is moved (n-1) times this
		/// offset along x.
		/// </summary>
		Vector3 pos = new Vector3(52, 0, 0);
		UISprite ShenShouSpr;
		
		public ClientIslandInfo mIsland;
		/// <summary>
		/// Filter level the arrows step through. The click handlers keep it between 1 and 5, and
		/// onShow reloads it from the island's Filter.
		/// </summary>
		int quality;
		bool isHaveRobCoin;
		bool isHaveRobDio;
		bool isProductDio;
		/// <summary>
		/// Starting colour of the countdown label, restored when less than 600 remains.
		/// </summary>
		Color _color;
		private GameObject objHide;
		const PanelID id = PanelID.GreatMyIsland;
		private long RobislandCD;
		private int productCoinCD;
		/// <summary>
		/// Limits the refresh request in update to one per two-second window.
		/// </summary>
		bool isSendMessage = false;
		public override PanelID GetPanelID ()
		{
			return PanelID.GreatMyIsland;
		}

		public override string GetResPath ()
		{
			return "UiSeawayIsland.prefab";
		}

		protected override void Initimp (List<GameObject> prefabs)
		{
			objHide = PanelTools.Find(Root, "QiangDuo/NeiRong");
			bagItem = prefabs[1];
			itemParent = PanelTools.Find(Root, "QiangDuo/NeiRong/WuPin");
			mIsland =new ClientIslandInfo ();
			mIsland.island.RobBoatTimes = -1;
			mIsland.island.ProduceCoin = -1;
			m_clostBtn = PanelTools.Find (Root, "AnchorTopLeft/ButtonBack");
			ruleBtn = PanelTools.Find (Root, "GuiZeButton");//规则
			UIEventListener.Get (ruleBtn).onClick = OnRuleBtnClick;
			recordBtn = PanelTools.Find (Root, "ShouDaoJiLuButton");//记录
			UIEventListener.Get (recordBtn).onClick = OnRecordBtnClick;
			tiaoZhengBtn = PanelTools.Find (Root, "ZhenRong/TiaoZhengButton");//调整
			UIEventListener.Get (tiaoZhengBtn).onClick = OnTiaoZhengBtnClick;

			QiangDuoBtn = PanelTools.Find (Root, "QiangDuo/NeiRong/JiLuButton");
			UIEventListener.Get (QiangDuoBtn).onClick = OnQiangDuoBtnClick;
			collectBtn1 = PanelTools.Find (Root, "QiangDuo/NeiRong/ShouQuButton");
			UIEventListener.Get (collectBtn1).onClick = OnColletc1BtnClick;
			collectBtn1.SetActive (false);

			collectBtn2 = PanelTools.Find (Root, "ChanKuang/LingQuButton");
			UIEventListener.Get (collectBtn2).onClick = OnColletc2BtnClick;

			nextQualityBtn = PanelTools.Find (Root, "QiangDuo/NeiRong/YouButton");
			UIEventListener.Get (nextQualityBtn).onClick = OnNextQualityBtnClick;
			preQualityBtn = PanelTools.Find (Root, "QiangDuo/NeiRong/ZuoButton");
			UIEventListener.Get (preQualityBtn).onClick = OnPreQualityBtnClick;
			
			qualityLab = PanelTools.Find<UILabel> (Root, "QiangDuo/NeiRong/PinZhi");
			produceCoinLab = PanelTools.Find<UILabel> (Root, "ChanKuang/Bg");
			fpLab = PanelTools.Find<UILabel> (Root, "ZhenRong/ZhanLi");

			// Slots are named 1 to 5 in the hierarchy but stored at indices 0 to 4.
			for (int i = 1; i <= 5; i++) {
				cards[i-1]=PanelTools.Find<GridItem>(Root,"FangShouZhenRongGrid/"+i+"/UiGridItem1");
			}
			zuanshi =PanelTools.Find(Root,"ChanKuang/ZuanShi");
			jinbi = PanelTools.Find(Root, "ChanKuang/JinBi");
			ShenShouSpr=PanelTools.Find<UISprite>(Root, "ShenShouIcon");
			zhandaoTimelab = PanelTools.Find<UILabel>(Root, "ZhanDaoShiJian");
			proCDLab=PanelTools.Find<UILabel>(Root, "ChanKuang/ShiJian");
			robBoatTimesLab=PanelTools.Find<UILabel>(Root, "QiangDuo/NeiRong/JinRiCiShu/CiShu");
			RobCoinOjb = PanelTools.Find(Root, "QiangDuo/NeiRong/WuPin/JinBi");
			RobDioOjb = PanelTools.Find(Root, "QiangDuo/NeiRong/WuPin/ZuanShi");
			chanliangLab = PanelTools.Find<UILabel>(Root, "ChanKuang/ChanLiang");
			noZhanlipin=PanelTools.Find(Root, "QiangDuo/NeiRong/Label");
			// Captured before any update runs, so it holds the label's designed colour for the
			// green toggle to return to.
			_color = zhandaoTimelab.color;
			productTypeLab=PanelTools.Find<UILabel>(Root, "ChanKuang/Bg/WenZi2");
			productTypeLab1=PanelTools.Find<UILabel>(Root, "ChanKuang/Bg/Label1");
			// Stays hidden until the panel is shown.
			Root.SetActive (false);
		}

		public override void update ()
		{
			base.update ();
			// Remaining island time. A zero or negative result closes the panel in the else
			// branch.
			RobislandCD = Convert.ToInt64 (mIsland.island.LeaveTime - ServerTime.me.serverTime);
			if (RobislandCD > 0)
			{
				// Turns green above 600 and back to the stored colour below 600. At exactly 600
				// neither test passes, so the colour stays as it is.
				if (RobislandCD>600&&zhandaoTimelab.color==_color) {
					zhandaoTimelab.color = Color.green;
				}

				if ((RobislandCD < 600 && zhandaoTimelab.color == Color.green)) {
					zhandaoTimelab.color = _color;
				}
				
				zhandaoTimelab.text = Utils.GetTimeDiffFormatString(RobislandCD);
				// Time since the last take, folded into a repeating 600 cycle. For example, 1450
				// elapsed gives 1450 % 600 = 250, so 600 - 250 = 350 remain; the result is always
				// between 1 and 600.
				productCoinCD = Convert.ToInt32(ServerTime.me.serverTime - mIsland.island.TakeTime);
				productCoinCD = 10*60 - (productCoinCD % (10*60));
				proCDLab.text =string.Format(StringManager.me.GetById(StringIndex.Name536),Utils.GetTimeDiffFormatStringChina(productCoinCD));
				// When the formatted countdown contains the Name745 text, fresh island data is
				// requested. isSendMessage blocks repeats until ResTime clears it two seconds
				// later.
				if (proCDLab.text.Contains(StringManager.me.GetById(StringIndex.Name745))&&!isSendMessage) {
					DataMgr.DataManager.getSeawayData().SendMyIslandMsg();
					isSendMessage = true;
					Game.Ins.StartCoroutine(ResTime());
				}
			}
			else
			{
				OnCloseBtnClick(m_clostBtn);
			}
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GreatMyIsland, "weidahanglu1", false);
			SetVisible (false);
		}
		
		/// <summary>
		/// Runs on Game.Ins rather than on this panel, so the two-second wait does not depend on
		/// this panel's GameObject.
		/// </summary>
		private IEnumerator ResTime()
		{
			yield return new WaitForSeconds(2);
			isSendMessage = false;
		}

		private void OnRuleBtnClick(GameObject go)
		{
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatIslandRule, null , true);
		}

		private void OnRecordBtnClick(GameObject go)
		{
			DataMgr.DataManager.getSeawayData().SendIslandDefendLogMsg ();
		}

		private void OnTiaoZhengBtnClick(GameObject go)
		{
			// Detaches the island handlers first, then opens the lineup grid in island-defence
			// mode with the seaway data pointing at that panel.
			onHide();
			DataMgr.DataManager.getGridData().m_gridType = GridType.EscortLandDefend;
			DataMgr.DataManager.getSeawayData().showPanelID = PanelID.GreatZhenRongGrid;
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatZhenRongGrid, null , true);
		}

		private void OnQiangDuoBtnClick(GameObject go)
		{
			DataMgr.DataManager.getSeawayData().SendIslandRobLogMsg();		
		}

		private void OnColletc1BtnClick(GameObject go)
		{
			// ShowReward is attached to MsgBackDo before the request goes out, so it is in place
			// when the reply arrives.
			DataMgr.DataManager.getSeawayData().MsgBackDo += ShowReward;
			DataMgr.DataManager.getSeawayData().SendGetIslandRobMsg();		
		}

		private void OnColletc2BtnClick(GameObject go)
		{
			DataMgr.DataManager.getSeawayData().MsgBackDo += ShowReward;
			DataMgr.DataManager.getSeawayData().SendGetIslandProductMsg();
		}

		public void ShowReward()
		{
			// Rewards are read from the mail data's item list. A non-empty list refreshes and
			// opens the reward panel and re-checks the current island; an empty list shows the
			// Name504 tip.
			if (DataMgr.DataManager.getMailData().mItemList.Count > 0)
			{
				UIMailReward panel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
				panel.ClearUI();
				panel.UpdateUIList();
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel, null , true);
				mIsland.CheckIslandData(DataMgr.DataManager.getSeawayData().Islands[DataMgr.DataManager.getSeawayData().mIslandIndex].island);
				
			}
			else
				PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name504));
		}
	
		private void OnNextQualityBtnClick(GameObject go)
		{
			// Stops at 5, but the filter request is still sent when the level is already at the
			// limit.
			if (quality < 5)
				quality = quality + 1;
			SetQuality();
		}

		private void OnPreQualityBtnClick(GameObject go)
		{
			if (quality > 1)
				quality = quality - 1;
			SetQuality();
		}

		private void SetQuality()
		{
			// Only sends the request. qualityLab and the arrows change in FilterChanged after the
			// island data comes back.
			DataMgr.DataManager.getSeawayData().SendSetIslandFilterMsg(quality);		
		}

		protected override void onShow ()
		{
			base.onShow ();
			DataMgr.DataManager.getSeawayData().showPanelID = PanelID.GreatMyIsland;
			// Handlers are attached before CheckIsland so that any change events it raises reach
			// this panel.
			mIsland.OnFilterChanged += FilterChanged;
			mIsland.OnPvpChanged += PvpChanged;
			mIsland.OnFpChanged += FpChanged;
			mIsland.OnProduceCoinChanged += ProduceCoinChanged;
			mIsland.OnRobItemsChanged += RobItemsChanged;
			mIsland.OnRobBoatTimesChanged += RobBoatTimesChanged;
			mIsland.OnIslandInfoChanged += TeamLevelChanged;
			CheckIsland();
			// Read after CheckIsland so the arrows start from the loaded island's filter.
			quality=mIsland.island.Filter;
			// Diamond islands show the diamond icon and a production figure; coin islands only
			// swap the icon and the two type labels here.
			if (DataMgr.DataManager.getSeawayData().IslandCoinOrDio(DataMgr.DataManager.getSeawayData().mIslandIndex))
			{
				zuanshi.SetActive(true);
				jinbi.SetActive(false);
				// The third argument is true only when the selected island index is 4.
				chanliangLab.text = DataMgr.DataManager.getSeawayData().ProductDiomand(0, null, DataMgr.DataManager.getSeawayData().mIslandIndex == 4) + StringManager.me.GetById(StringIndex.Name746);
				productTypeLab.text = StringManager.me.GetById(StringIndex.Name747);
				productTypeLab1.text = StringManager.me.GetById(StringIndex.Name748);
			}else
			{
				jinbi.SetActive(true);
				zuanshi.SetActive(false);
				productTypeLab.text = StringManager.me.GetById(StringIndex.Name749);
				productTypeLab1.text = StringManager.me.GetById(StringIndex.Name750);
			}
			// The rob section is shown only for island indices below 9.
			objHide.SetActive(DataMgr.DataManager.getSeawayData().mIslandIndex < 9);
		}

		public void CheckIsland()
		{
			mIsland.CheckIslandData(DataMgr.DataManager.getSeawayData().Islands[DataMgr.DataManager.getSeawayData().mIslandIndex].island);
		}

		protected override void onHide ()
		{
			base.onHide ();
			mIsland.OnPvpChanged -= PvpChanged;
			mIsland.OnFpChanged -= FpChanged;
			mIsland.OnProduceCoinChanged -= ProduceCoinChanged;
			mIsland.OnRobItemsChanged -= RobItemsChanged;
			mIsland.OnFilterChanged -= FilterChanged;
			mIsland.OnRobBoatTimesChanged -= RobBoatTimesChanged;
			mIsland.OnIslandInfoChanged -= TeamLevelChanged;
			// Cleared so that a later show can send the refresh request again.
			isSendMessage = false;
		}

		void TeamLevelChanged(Net.Data.IslandInfo newisland)
		{
			Debuger.Log(newisland.Type);
			// Returns early for diamond islands, so only coin islands rewrite chanliangLab here.
			if (DataMgr.DataManager.getSeawayData().IslandCoinOrDio(DataMgr.DataManager.getSeawayData().mIslandIndex)) return;
			chanliangLab.text =  DataMgr.DataManager.getSeawayData().ProductDiomand(1, newisland).ToString()+StringManager.me.GetById(StringIndex.Name746);
		}

		void PvpChanged(Net.Data.Island newisland)
		{
			int index=0;
			// Everything is hidden first, so a lineup with fewer cards leaves the remaining slots
			// and the icon hidden.
			SetActiveFalse();
			foreach (Net.Data.Card card in newisland.PVP.Cards)
			{
				if (card != null)
				{
					// Type 1 cards fill the slots in the order they appear. Type 2 sets the
					// ShenShouSpr icon instead. Null entries and other types are skipped.
					if (card.Type == 1)
					{
						Client.Data.Card data = new Client.Data.Card();
						cards[index].gameObject.SetActive(true);
						data.card = card;
						data.data = Singleton<Table<CardTableData>>.me.GetById(card.Id);
						cards[index].UpdateEnemyDis(data);
						index++;
					}
					else if (card.Type == 2)
					{
						ShenShouSpr.gameObject.SetActive(true);
						ParameterDef.SetHeadAtlasAndIcon(ShenShouSpr, card.Id.GetCard2DFigurelName(card.Foster));
					}
				}
			}
		}

		private void SetActiveFalse()
		{
			for (int i = 0; i < 5; i++)
			{
				cards[i].gameObject.SetActive(false);
			}
			ShenShouSpr.gameObject.SetActive(false);
		}
		void RobBoatTimesChanged(Net.Data.Island newisland)
		{
			robBoatTimesLab.text = newisland.RobBoatTimes + "/10";
		}

		void RobItemsChanged(Net.Data.Island newisland)
		{
			// Old reward icons are destroyed before the new ones are built.
			if (itemParent.transform.childCount > 0) {
				PanelTools.DestroyGameObject(itemParent);
			}
			int[] items=newisland.RobContent;
			int count = 0;
			for (int i = 0; i < items.Length; i++)
			{
				
				Item _item = null;
				// Each nonzero entry at RobContent index 0 to 3 becomes one reward item of a fixed
				// kind. Zero entries are skipped.
				if (i == 3 && items[i] != 0 )
				{
					_item = items[i].CreateClientItem(100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
					++count;
				}
				if (i == 1 && items[i] != 0)
				{
					_item = items[i].CreateClientItem(100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
					++count;
				}
				if (i == 0 && items[i] != 0)
				{
					_item = items[i].CreateClientItem(100005, StringManager.me.GetById(StringIndex.Name580), "100001", 10000, true, 1);
					++count;
				}

				if (i == 2 && items[i] != 0)
				{
					_item = items[i].CreateClientItem(100007, StringManager.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000, true, 1);
					++count;
				}
				
				if (_item != null)
				{
					//加载实例
					GameObject obj = PanelTools.AddChild(itemParent, bagItem);
					obj.transform.localScale = Vector3.one * 0.6f;
					// count already includes this item, so the first icon sits at offset 0, the
					// second at 52 and the third at 104, in index order.
					obj.transform.localPosition +=  (count- 1)* pos;
					_item.ShowName = false;	//控制显示
					obj.GetComponent<BagItem>().InitShow(_item, true, BagItem.BagItemPanelType.Default);
				}
			}
			// The "no spoils" label appears only when no entry produced an icon.
			if (count > 0)
			{
				noZhanlipin.SetActive(false);
			}
			else
			{
				noZhanlipin.SetActive(true);
			}
		}

		/// <summary>
		/// At 1 the left arrow hides, and at 5 the right arrow hides. Values 2, 3 and 4 turn them back
		/// on. A jump straight from 1 to 5 would leave the left arrow hidden.
		/// </summary>
		void FilterChanged(Net.Data.Island newisland)
		{
			string StrQ=string.Empty;
			switch(newisland.Filter)
			{
			case 1:
				StrQ=StringManager.me.GetById(StringIndex.Name537);
				preQualityBtn.SetActive(false);
				break;
			case 2:
				StrQ=StringManager.me.GetById(StringIndex.Name538);
				preQualityBtn.SetActive(true);
				break;
			case 3:
				StrQ=StringManager.me.GetById(StringIndex.Name539);
				preQualityBtn.SetActive(true);
				nextQualityBtn.SetActive(true);
				break;
			case 4:
				StrQ=StringManager.me.GetById(StringIndex.Name540);
				nextQualityBtn.SetActive(true);
				break;
			case 5:
				StrQ=StringManager.me.GetById(StringIndex.Name541);
				nextQualityBtn.SetActive(false);
				break;
			default:
				
				break;
			}
			// A filter outside 1 to 5 leaves StrQ empty, which blanks the label and leaves the
			// arrows as they were.
			qualityLab.text =StrQ;
		}

		void ProduceCoinChanged(Net.Data.Island newisland)
		{
			if (DataMgr.DataManager.getSeawayData().IslandCoinOrDio(DataMgr.DataManager.getSeawayData().mIslandIndex))
			{
				// Shows the produced amount plus the guard amount in the island's own currency.
				produceCoinLab.text = (newisland.ProduceDiamond+ newisland.GuardDiamond).ToString();
			}
			else
			{
				produceCoinLab.text = (newisland.ProduceCoin+ newisland.GuardCoin).ToString();
			}
		}

		void FpChanged(Net.Data.Island newisland)
		{
			fpLab.text = UserData.getPowerStr(newisland.FP);
		}

		void NextBoatIDChanged(Net.Data.Island newisland)
		{
			
		}
	}
}
