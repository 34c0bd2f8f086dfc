/*
 * Shows the crusade victory panel and turns the win data into a reward chest. onShow plays the win
 * music, copies the coin, diamond and expd-score totals from the win data, and calls CheckRewards.
 * CheckRewards rebuilds the shared reward list from those totals plus the drops. When that list
 * has entries, the next and CountButton nodes are hidden and a closed chest is shown. Clicking the
 * chest opens it and shows the RewardBase panel, whose deleClick callback RewardClickBack brings
 * the buttons back. ButtonClick restores the battle scene models and time scale, clears pools and
 * calls StartExpedMain(false) before releasing the panel.
 */
using EnumType;
using Common;
using Client.Data;
using Client;
using UnityEngine;

namespace UI
{
	public class UiWinCrusade : PanelBase
	{
		public GameObject mItem;
		private int curCoin;
		private int curDiamond;
		private int curExpdScore;
		
		/// <summary>
		/// Chest nodes. Kai and BaoXiangWuPin are each held both as a sprite, for the skin, and as
		/// a GameObject, for visibility.
		/// </summary>
		GameObject mBaoXiangObj;
		UISprite spBaoXiangKai;
		UISprite spBaoXiangGuan;
		GameObject mBaoXiangKai;
		GameObject mBaoXiangGuan;
		GameObject mShujuObj;
		GameObject mButtonNextObj;

		private GameObject mAtrribute;
		private const PanelID id = PanelID.CrusadeWinPanel;
		/// <summary>
		/// Set by CheckRewards when curExpdScore is positive. SetBaoXiangOpen uses it to choose
		/// between two chest sprite pairs.
		/// </summary>
		bool isHaveExpCore;

		public UiWinCrusade ()
		{
		}
		
		public override string GetResPath ()
		{
			return "UiCrusadeWin.prefab";
		}
		
		public override PanelID GetPanelID ()
		{
			return id;
		}

		protected override void Initimp (System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
		{
			mItem = prefabs [1];
			UIEventListener.Get (PanelTools.Find (Root, "CountButton")).onClick = OnDamagePaiHangBtnClick;
			mBaoXiangObj = PanelTools.FindChild (Root, "BaoXiang");
			spBaoXiangKai = PanelTools.Find<UISprite> (Root,"BaoXiang/Kai");
			spBaoXiangGuan = PanelTools.Find<UISprite> (Root,"BaoXiang/BaoXiangWuPin");
			mBaoXiangKai = PanelTools.Find (Root,"BaoXiang/Kai");
			mBaoXiangGuan = PanelTools.Find (Root,"BaoXiang/BaoXiangWuPin");
			mShujuObj = PanelTools.FindChild (Root, "CountButton");
			mButtonNextObj = PanelTools.FindChild (Root, "ButtonNext");

			UIEventListener.Get (PanelTools.Find (Root,"BaoXiang/BaoXiangWuPin")).onClick = BaoXiangClick;
			UIEventListener.Get (PanelTools.Find (Root, "ButtonNext")).onClick = ButtonClick;
			SetVisible (false);
		}
		
		protected override void onShow ()
		{
			base.onShow ();
			mDepthCount++;
			Singleton<GameUIManager>.me.SetUIPanelDepth (PanelTools.FindChild (Root, "Rewards"));

			SetAudio ();
			// The totals must be copied before CheckRewards runs, because it reads these fields to
			// build the currency entries.
			curCoin = DataMgr.DataManager.getWinData ().curCoin;
			curDiamond = DataMgr.DataManager.getWinData ().curDiamond;
			curExpdScore = DataMgr.DataManager.getWinData ().curExpdScore;
			CheckRewards ();
		}

		void OnDamagePaiHangBtnClick(GameObject go)
		{
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel);
		}

		private void ButtonClick (GameObject go)
		{
			// Undoes the battle-time view: model visibility flags, HideAnimal0, and a time scale
			// of 1 so later animations run at normal speed.
			BattleClient.BattleClientScene.GetInstance().ChangeModelsVisible(true);
			BattleClient.BattleClientScene.GetInstance().ChangeModelsVisible1(false);
			BattleClient.BattleClientScene.GetInstance().HideAnimal0();
			UnityEngine.Time.timeScale = 1f;
			PanelManage.me.HideAll ();
			Singleton<ObjectsPoolMgr>.me.RemoveAll ();
			SetVisible (false);
			PanelManage.me.BackPrevPanelDel(1);
			Game.Ins.BackJumpInitNull ();
			Singleton<ExpedBeforeBattle>.me.StartExpedMain (false);
			PanelManage.ReleaseSingle (PanelID.CrusadeWinPanel, Root);
		}

		protected override void onHide ()
		{
			base.onHide ();
			// StopAllCoroutines on Game.Ins stops every coroutine started on that object,
			// including ones other panels started there.
			Game.Ins.StopAllCoroutines ();
		}

		private void SetAudio ()
		{
			SingletonMonoBehaviour<AudioManager>.me.StopAll ();
			SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel ("Audios/bgm/uibgm/battlewin", GetPanelID (), AudioManager.ChannelName.BgMusic);
		}

		private void CheckRewards ()
		{
			isHaveExpCore = false;
			// The shared list is cleared first so entries from an earlier reward do not remain.
			// Entries are then appended in this order: diamonds, coins, expd score, drops. For
			// example, 50 diamonds, 0 coins, 10 expd score and two drops give four entries and the
			// expd-score chest sprites.
			DataMgr.DataManager.getRewardBaseData().mItemList.Clear();

			if(curDiamond > 0)
			{
				Client.Data.Item tItem = Utils.CreateClientItem(curDiamond, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001,true ,1);
				Utils.AddToArrayList(tItem, DataMgr.DataManager.getRewardBaseData().mItemList, true);
			}
			if(curCoin > 0)
			{
				Client.Data.Item tItem = Utils.CreateClientItem(curCoin, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000,true ,1);
				Utils.AddToArrayList(tItem, DataMgr.DataManager.getRewardBaseData().mItemList, true);
			}
			if(curExpdScore > 0)
			{
				isHaveExpCore = true;
				Client.Data.Item tItem = Utils.CreateClientItem(curExpdScore, 100003, Singleton<StringManager>.me.GetById(StringIndex.Name588), "ZhanZhengJiFen01", 10002,true ,1);
				Utils.AddToArrayList(tItem, DataMgr.DataManager.getRewardBaseData().mItemList, true);
			}
			for(int i = 0 ; i < DataMgr.DataManager.getWinData().DropItems.Count ; i ++)
			{
				Client.Data.DropData info = DataMgr.DataManager.getWinData().DropItems[i];
				Client.Data.Item _item ;
				// Each drop is resolved through the ItemData table by its id, and the drop's Num
				// becomes the item count.
				ItemData _itemData = Singleton<Table<ItemData>>.me.GetById(info.Id);
				 _item = new Client.Data.Item();
				_item.item = _itemData;
				_item.ShowName = true;
				_item.count = info.Num;
				Utils.AddToArrayList(_item, DataMgr.DataManager.getRewardBaseData().mItemList, true);
			}
			// With an empty list nothing here changes: the next and CountButton nodes keep their
			// current state and the chest is not enabled.
			if (DataMgr.DataManager.getRewardBaseData().mItemList.Count != 0)
			{
				mButtonNextObj.SetActive(false);
				mShujuObj.SetActive(false);
				mBaoXiangObj.SetActive(true);
				SetBaoXiangOpen(false);
			}
		}
		/// <summary>
		/// Opens the chest and assigns deleClick before ClearUI and UpdateUIList run on the reward
		/// panel, then switches to that panel. The chest stays open afterwards.
		/// </summary>
		void BaoXiangClick (GameObject go)
		{
			SetBaoXiangOpen (true);
			UIRewardBase basePanel = PanelManage.me.GetPanel<UIRewardBase> (PanelID.RewardBase);
			basePanel.deleClick = RewardClickBack;
			basePanel.ClearUI();
			basePanel.UpdateUIList();
			SingletonMonoBehaviour<AudioManager>.me.Play ("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.RewardBase);
		}
		/// <summary>
		/// The sprite pair follows isHaveExpCore, so CheckRewards must have run first. Kai and
		/// BaoXiangWuPin are always set to opposite visibility.
		/// </summary>
		void SetBaoXiangOpen (bool isOpen)
		{
			if(!isHaveExpCore)
			{
				spBaoXiangKai.spriteName = "QianCengTa/QianCeng12";
				spBaoXiangGuan.spriteName = "QianCengTa/QianCeng11";
			}else
			{
				spBaoXiangKai.spriteName = "QianCengTa/QianCeng15";
				spBaoXiangGuan.spriteName = "QianCengTa/QianCeng14";
			}
			mBaoXiangKai.SetActive (isOpen);
			mBaoXiangGuan.SetActive (!isOpen);
		}
		/// <summary>
		/// Assigned as the reward panel's deleClick in BaoXiangClick. It restores the two nodes
		/// that CheckRewards hid.
		/// </summary>
		public void RewardClickBack()
		{
			mButtonNextObj.SetActive(true);
			mShujuObj.SetActive(true);
		}
	}
}
