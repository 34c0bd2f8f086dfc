/*
 * Shows the training victory panel: a completion percentage, stars that appear one by one, then a
 * fading grid of dropped items. onShow fills the label from the PVE result, reads StarNum from the
 * win data and starts waitingStart on Game.Ins. waitingStart adds a star every 0.5 seconds and
 * then calls reappear to build the drop grid. onHide stops the Game.Ins coroutines, which cuts
 * that sequence short. ButtonClick is accepted once per show and tears the battle view down before
 * showing a level-up or system-unlock panel.
 */
using Client.Data;
using BattleClient;
using Common;
using Client;
using EnumType;
using System.Collections;
using UnityEngine;

namespace UI
{
	public class UiWinTrian : PanelBase
	{
		/// <summary>
		/// The m item.
		/// </summary>
			private GameObject mItem;
		/// <summary>
		/// The number of the star.
		/// </summary>
			public int StarNum = 1;

		/// <summary>
		/// One-shot guard for ButtonClick: set true on each show and false on the first accepted
		/// click.
		/// </summary>
		private bool IsClick;
		private UILabel labelFinishValue;
		private GameObject mAtrribute;

		private GameObject StarParent;
		/// <summary>
		/// Star template from prefabs[2], cloned under StarParent once per star.
		/// </summary>
		public GameObject Star;

		private const PanelID id = PanelID.TrainWinPanel;
		/// <summary>
		/// 获取路径
		/// </summary>
		/// <returns>The res path.</returns>
		public override string GetResPath ()
		{
			return "UiTrianWin.prefab";
		}
		/// <summary>
		/// 获取枚举值
		/// </summary>
		/// <returns>The panel I.</returns>
		public override PanelID GetPanelID ()
		{
			return id;
		}

		protected override void Initimp (System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
		{
			UIEventListener.Get (PanelTools.Find (Root, "CountButton")).onClick = OnDamagePaiHangBtnClick;
			mItem = prefabs [1];
			Star = prefabs [2];
			labelFinishValue = PanelTools.Find<UILabel> (Root,"Atrribute/WanChengJinDu/Label");
			StarParent = PanelTools.Find (Root,"Sprite_title/Star");
			UIEventListener.Get (PanelTools.Find (Root, "ButtonNext")).onClick = ButtonClick;
			SetVisible (false);
		}
		/// <summary>
		/// 这个方法 表达  在面板显示 是会回调 方法
		/// </summary>
		protected override void onShow ()
		{
			base.onShow ();
			mDepthCount++;
			// The percentage comes from the PVE result's star field, while StarNum below comes
			// from the win data's star field.
			labelFinishValue.text = BattleManageController.Instance.GetPVEResultData ().star + "%";
			IsClick = true;
			Singleton<GameUIManager>.me.SetUIPanelDepth (PanelTools.FindChild (Root, "Rewards"));

			StarNum = DataMgr.DataManager.getWinData().star;
			// Started on Game.Ins, so onHide's StopAllCoroutines on the same object ends it.
			Game.Ins.StartCoroutine (waitingStart ());
			this.SetAudio ();
		}

		void OnDamagePaiHangBtnClick(GameObject go)
		{
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel);
		}

		private void ButtonClick (GameObject go)
		{
			if (!IsClick)
				return;
			IsClick = false;
			UnityEngine.Time.timeScale = 1f;
			PanelManage.me.HideAll ();
			GameData.Ins.IsMainScene = false;
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null,GameData.DefSceneName);
			PanelManage.me.BackPrevPanelDel(1);
			Singleton<ObjectsPoolMgr>.me.RemoveAll ();
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchHidePanel, PanelID.SubtitlesPanel,null,true);
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchHidePanel, PanelID.TrainWinPanel,null,false);
			// Level-up takes precedence. isInstancesChanged is checked and cleared only when no
			// level-up was pending; otherwise it stays set.
			if (DataMgr.DataManager.getWinData().isShowLevelUp) {
				DataMgr.DataManager.getWinData().isShowLevelUp = false;
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.TeamUpdatePanel);
				SingletonMonoBehaviour<AudioManager>.me.Play ("Audios/ui/U_0005", AudioManager.ChannelName.Sound, false, false);
			} else if (DataMgr.DataManager.getWinData().isInstancesChanged) {
				DataMgr.DataManager.getWinData().isInstancesChanged = false;
				Singleton<SystemUnlockShowData>.me.ShowSystemOpen ();
			}
			PanelManage.ReleaseSingle(PanelID.TrainWinPanel, Root);
		}


		private IEnumerator waitingStart ()
		{
			StarParent.SetActive (true);
			// Each star waits 0.5 seconds first. Its x position steps by 80 from -72, and
			// odd-numbered stars sit 7 lower, so three stars land at (-72,-333), (8,-340) and
			// (88,-333), and reappear runs about 1.6 seconds in. With StarNum 0, reappear runs
			// after 0.1 seconds.
			for (int i = 0; i < StarNum; i++) {
				yield return new WaitForSeconds (0.5f);
				SingletonMonoBehaviour<AudioManager>.me.Play ("Audios/ui/U_0022", AudioManager.ChannelName.Sound, false, false);

				GameObject star = NGUITools.AddChild (StarParent, Star);
				star.transform.localPosition = new UnityEngine.Vector3 (-72 + i * 80, -333 - i % 2 * 7, 0);
				star.SetActive (true);
			}

			yield return new WaitForSeconds (0.1f);
			this.reappear ();
		}

		protected override void onHide ()
		{
			base.onHide ();
			Game.Ins.StopAllCoroutines ();
		}

		private void SetAudio ()
		{
			SingletonMonoBehaviour<AudioManager>.me.StopAll ();
			SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel ("Audios/bgm/uibgm/battlewin", GetPanelID (), AudioManager.ChannelName.BgMusic);
		}



		/// <summary>
		/// Reappear this instance.
		/// </summary>
		public  void reappear ()
		{
			Transform mTransParent = PanelTools.Find (Root, "Rewards").transform;
			UIGrid grid = mTransParent.GetComponent<UIGrid>();
			for (int i = 0; i < DataMgr.DataManager.getWinData().DropItems.Count; i++) {
				GameObject it = NGUITools.AddChild (mTransParent.gameObject, mItem);
				it.name = "bagitem" + i;
				it.SetActive(true);
				Client.Data.DropData info = DataMgr.DataManager.getWinData().DropItems[i];
				Client.Data.Item _item ;
				BagItem bagItem = it.GetComponent<BagItem>();
				ItemData _itemData = Singleton<Table<ItemData>>.me.GetById(info.Id);
				_item = new Client.Data.Item();
				_item.item = _itemData;
				_item.ShowName = true;
				_item.count = info.Num;
				bagItem.InitShow (_item, true, BagItem.BagItemPanelType.Default);
				// A UIWidget is added when the clone lacks one, so the alpha below has a target.
				if (it.GetComponent<UIWidget> () == null) {
					it.AddComponent<UIWidget> ();
				}

				it.GetComponent<UIWidget> ().alpha = 0;
				TweenAlpha ta = it.AddComponent<TweenAlpha> ();
				ta.from = 0;
				ta.to = 1;
				// A delay of i starts each clone's fade one second after the previous one.
				ta.delay = i;
				UIEventListener.Get (it).onPress = OnItemPress;
			}
			grid.repositionNow = true;
		}

		/// <summary>
		/// A press shows the tip with the player's bag count for the item, or 0 when the bag has no
		/// entry for its id. A release hides the tip.
		/// </summary>
		void OnItemPress (GameObject go, bool b)
		{
			var tip = PanelManage.me.GetPanel<UiItemTips> (PanelID.ItemTips);
			if (b == true) {
				var baseItem = go.GetComponent<BagItem> ();
				int itemCount = Singleton<UserData>.me.player.Bag.Item.ContainsKey (baseItem.mItemData.Id) 
					? Singleton<UserData>.me.player.Bag.Item [baseItem.mItemData.Id] : 0;
				tip.Display (itemCount, baseItem.mItemData, go, 0, 40);
			} else {
				tip.Hide ();
			}
		}
	}
}
