/*
 * Shows the seaway battle victory panel with rolling totals and a fading grid of dropped items.
 * onShow raises the depth counter, sets the Rewards depth, shows the currency rows and copies the
 * coin, diamond, exp and seaway-coin totals from the win data. It then calls reappear, which
 * starts a NumberRolling on each label and clones one item per drop into the Rewards grid, each
 * fading in one second after the previous. Pressing an item shows a tip with the player's owned
 * count, and releasing it hides the tip. OnNextClick tears the battle view down, opens the log
 * panel for replays and the team level-up panel when flagged, and releases the panel.
 */
using Common;
using Client.Data;
using EnumType;
using Client;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	public class UiWinSeaway : PanelBase
	{
		/// <summary>
		/// Template taken from prefabs[1] and cloned once per drop in reappear.
		/// </summary>
		public GameObject mItem;

		/// <summary>
		/// Totals copied from the win data on each show and passed to the rolling labels by
		/// reappear.
		/// </summary>
		private int curCoin;

		private int curDiamond;

		private int curExp;

		private int curSeawayCoin;

		private GameObject mDiamondLabel;

		private GameObject mCoinLabel;

		private GameObject mDiamondObj;

		private GameObject mCoinObj;

		private GameObject mExpObj;

		private GameObject mExpLab;

		private GameObject mSeawayCoin;

		private GameObject mSeawayCoinLab;

		private const PanelID id = PanelID.GreatBattleWin;

		public override string GetResPath ()
		{
			return "UiWinSeaway.prefab";
		}

		public override PanelID GetPanelID ()
		{
			return id;
		}

		protected override void Initimp (List<GameObject> prefabs)
		{
			UIEventListener.Get (PanelTools.Find (Root, "CountButton")).onClick = OnDamagePaiHangBtnClick;
			this.mDiamondLabel = PanelTools.Find (this.Root, "Atrribute/Diamond/Label");
			this.mCoinLabel = PanelTools.Find (this.Root, "Atrribute/Gold/Label");
			this.mDiamondObj = PanelTools.Find (this.Root, "Atrribute/Diamond");
			this.mCoinObj = PanelTools.Find (this.Root, "Atrribute/Gold");
			this.mExpLab = PanelTools.Find (this.Root, "Atrribute/ZhanDuiExp/Label");
			this.mExpObj = PanelTools.Find (this.Root, "Atrribute/ZhanDuiExp");
			this.mSeawayCoinLab = PanelTools.Find (this.Root, "Atrribute/HangHaiBi/Label");
			this.mSeawayCoin = PanelTools.Find (this.Root, "Atrribute/HangHaiBi");
			this.mItem = prefabs [1];
			UIEventListener.Get (PanelTools.Find (this.Root, "ButtonNext")).onClick = OnNextClick;
			this.SetVisible (false);
		}

		protected override void onShow ()
		{
			base.onShow();
			this.mDepthCount ++;
			Singleton<GameUIManager>.me.SetUIPanelDepth (PanelTools.FindChild (Root, "Rewards"));

			// Runs before the totals are copied, but it reads curExp directly from the win data,
			// so the order does not change its result.
			this.CheckCoinDiaShow();
			this.curCoin = DataMgr.DataManager.getWinData().curCoin;
			this.curDiamond = DataMgr.DataManager.getWinData().curDiamond;
			this.curExp = DataMgr.DataManager.getWinData().curExp;
			this.curSeawayCoin = DataMgr.DataManager.getWinData().curSeawayCoin;
			this.reappear();
			this.SetAudio();
		}

		void OnDamagePaiHangBtnClick(GameObject go)
		{
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel);
		}

		protected override void onHide()
		{
			base.onHide();
			Game.Ins.StopAllCoroutines();
		}

		private void SetAudio()
		{
			SingletonMonoBehaviour<AudioManager>.me.StopAll();
			SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel("Audios/bgm/uibgm/battlewin",GetPanelID(),AudioManager.ChannelName.BgMusic);
		}

		public void OnNextClick(GameObject go)
		{
			// Restores normal time, calls HideAll, clears back to the default scene and the object
			// pools, then hides the subtitles and this panel. The follow-up panels open only after
			// this teardown.
			Time.timeScale = 1f;
			PanelManage.me.HideAll ();
			GameData.Ins.IsMainScene = false;
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
			Singleton<ObjectsPoolMgr>.me.RemoveAll ();
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchHidePanel, PanelID.SubtitlesPanel, null, true);
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchHidePanel, PanelID.GreatBattleWin,null,false);
			// The replay check and the level-up check are independent, so both the log panel and
			// the level-up panel can open.
			if (GameData.Ins.SceneTypeEnum == SceneTypeEnum.Battle_Result_To_SeaWayMainReplay) {
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.GreatLog);
			}
			if (DataMgr.DataManager.getWinData ().isShowLevelUp) {
				// The flag is cleared before switching, so the level-up panel opens once for that
				// win.
				DataMgr.DataManager.getWinData ().isShowLevelUp = false;
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.TeamUpdatePanel);
				SingletonMonoBehaviour<AudioManager>.me.Play ("Audios/ui/U_0005", AudioManager.ChannelName.Sound, false, false);
			}
			PanelManage.ReleaseSingle (PanelID.GreatBattleWin, Root);
		}

		private void CheckCoinDiaShow()
		{
			mDiamondObj.SetActive(true);
			mCoinObj.SetActive(true);
			mSeawayCoin.SetActive (true);
			// The exp row hides only when exp is exactly 0. Nothing in this class shows it again,
			// so after one zero-exp show the row stays hidden on later shows.
			if (DataMgr.DataManager.getWinData().curExp == 0)
			{
				mExpObj.SetActive(false);
			}
		}

		public void reappear()
		{
			this.SetGold (this.curCoin);
			this.SetDiamond (this.curDiamond);
			this.SetExp (this.curExp);
			this.SetSeawayCoin (this.curSeawayCoin);
			// Each call adds new children under Rewards without removing earlier ones.
			Transform mTransParent = PanelTools.Find (this.Root, "Rewards").transform;
			UIGrid grid = mTransParent.GetComponent<UIGrid>();
			for (int i = 0; i < DataMgr.DataManager.getWinData().DropItems.Count; i++)
			{
				GameObject it = NGUITools.AddChild (mTransParent.gameObject, this.mItem);
				it.name = "bagitem" + i;
				it.SetActive(true);
				Client.Data.DropData info = DataMgr.DataManager.getWinData().DropItems[i];
				Client.Data.Item item ;
				BagItem bagItem = it.GetComponent<BagItem>();
				ItemData _itemData = Singleton<Table<ItemData>>.me.GetById(info.Id);
				item = new Client.Data.Item();
				item.item = _itemData;
				item.ShowName = true;
				item.count = info.Num;
				bagItem.InitShow (item, true, BagItem.BagItemPanelType.Default);
				// Alpha 0 keeps the clone invisible until its TweenAlpha runs. A delay of i
				// staggers them, so the third drop (i = 2) starts fading in after 2 seconds.
				it.GetComponent<UIWidget>().alpha = 0;
				TweenAlpha ta = it.AddComponent<TweenAlpha>();
				ta.from = 0;
				ta.to = 1;
				ta.delay = i;
				UIEventListener.Get (it).onPress = this.OnItemPress;
			}
			// Asks the UIGrid to lay out the new children on its next update.
			grid.repositionNow = true;
		}

		/// <summary>
		/// A press shows the tip with the player's bag count for the item, or 0 when the bag has no
		/// entry for its id. A release hides the tip.
		/// </summary>
		private void OnItemPress(GameObject go,bool b)
		{
			var tip = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
			if(b == true)
			{
				var baseItem = go.GetComponent<BagItem>();
				int itemCount = Singleton<UserData>.me.player.Bag.Item.ContainsKey(baseItem.mItemData.Id) 
					? Singleton<UserData>.me.player.Bag.Item[baseItem.mItemData.Id] : 0;
				tip.Display(itemCount, baseItem.mItemData, go, 0, 40);
			}else
			{
				tip.Hide();
			}
		}

		//开始滚动战斗结束面板 数值
		public void SetGold(int number)
		{
			// int.Parse(number.ToString()) yields number unchanged. Each call adds another
			// NumberRolling component to the label.
			this.mCoinLabel.AddComponent<NumberRolling>();
			this.mCoinLabel.GetComponent<NumberRolling>().ItweenValueTo(this.mCoinLabel,int.Parse(number.ToString()),0f,2f,null);
		}
		
		public void SetDiamond(int number)
		{
			this.mDiamondLabel.AddComponent<NumberRolling>();
			this.mDiamondLabel.GetComponent<NumberRolling>().ItweenValueTo(this.mDiamondLabel,int.Parse(number.ToString()),0f,2f,null);
		}
		
		public void SetSeawayCoin(int number)
		{
			this.mSeawayCoinLab.AddComponent<NumberRolling>();
			this.mSeawayCoinLab.GetComponent<NumberRolling>().ItweenValueTo(this.mSeawayCoinLab,int.Parse(number.ToString()),0f,2f,null);
		}
		public void SetExp(int number)
		{
			this.mExpLab.AddComponent<NumberRolling>();
			this.mExpLab.GetComponent<NumberRolling>().ItweenValueTo(this.mExpLab,int.Parse(number.ToString()),0f,2f,null);
		}
	}
}
