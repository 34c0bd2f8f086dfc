/*
 * Shows the arena victory result. On show it restarts the win music. Unless
 * GameData.Ins.mBattleReplay is set, it fills the score area from the battle's reward messages and
 * fills the mine/enemy rows. UpdateUi branches on GameData.Ins.SceneTypeEnum:
 * Battle_Result_To_Arena takes the offline arena path, and Battle_Result_To_ArenaOnline takes
 * glory data from the online arena data. The next button runs ButtonNextClick, which picks the
 * following scene or panel by the same scene type, and only then releases the panel.
 */
using System;
using Net;
using Net.Data;
using DataMgr;
using Client.Data;
using System.Collections.Generic;
using Common;
using EnumType;
using UnityEngine;

namespace UI
{
	public class UiWinArena :PanelBase
	{
		private GameObject mAtrribute;
		private GameObject numLab;
		private GameObject jifen;
		private GameObject nojifen;
		private UILabel typeLab;
		private const PanelID id = PanelID.ArenaWinPanel;
		/// <summary>
		/// Wrappers around the Up and Down nodes. Offline results fill them with
		/// UpdateUi(true/false) and online results with UpdateOnline(true/false).
		/// </summary>
		private UpDownItem mine;
		private UpDownItem enemy;
		private UILabel gloryCoinType;
		public UiWinArena ()
		{
		}

		public override string GetResPath ()
		{
			return "UiArenaWin.prefab";
		}

		public override PanelID GetPanelID ()
		{
			return id;
		}

		/// <summary>
		/// Resolves the nodes under Root once and wires both buttons. The panel stays hidden until
		/// shown, and mine/enemy are built here so onShow can toggle them.
		/// </summary>
		protected override void Initimp (List<GameObject> prefabs)
		{
			nojifen = PanelTools.Find (Root, "NoJiFen");
			jifen = PanelTools.Find (Root, "GetJiFen");
			numLab = PanelTools.Find (Root, "GetJiFen/shuliang");
			typeLab = PanelTools.Find<UILabel> (Root, "GetJiFen/jifenleixing");
			UIEventListener.Get (PanelTools.Find (Root, "CountButton")).onClick = OnDamagePaiHangBtnClick;
			mAtrribute = PanelTools.Find (Root, "Atrribute");
			// Atrribute is hidden here, and nothing in this class shows it again.
			mAtrribute.SetActive (false);
			gloryCoinType = PanelTools.FindChild<UILabel> (Root, "CrossCoinType");
			UIEventListener.Get (PanelTools.FindChild (Root, "ButtonNext")).onClick = ButtonClick;
			SetVisible (false);
			mine = new UpDownItem (PanelTools.Find (Root, "Up"));
			enemy = new UpDownItem (PanelTools.Find (Root, "Down"));
		}


		void OnDamagePaiHangBtnClick (GameObject go)
		{
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBattleFinishStatsPanel);
		}

		protected override void onShow ()
		{
			base.onShow ();
			SingletonMonoBehaviour<AudioManager>.me.StopAll ();
			SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel ("Audios/bgm/uibgm/battlewin", GetPanelID (), AudioManager.ChannelName.BgMusic);
			// In a replay all result widgets are hidden and UpdateUi is skipped, so no reward data
			// is read.
			if (GameData.Ins.mBattleReplay) {
				jifen.SetActive (false);
				nojifen.SetActive (false);
				mine.obj.SetActive (false);
				enemy.obj.SetActive (false);
				gloryCoinType.gameObject.SetActive (false);
			} else {
				mine.obj.SetActive (true);
				enemy.obj.SetActive (true);
				jifen.SetActive (true);
				UpdateUi ();

			}
		}

		private void UpdateUi ()
		{
			// Starts with the score group shown and the no-score group and coin-type label hidden.
			// The message loop and the online branch below override these.
			nojifen.SetActive (false);
			jifen.SetActive (true);
			gloryCoinType.gameObject.SetActive (false);
			List<MsgData> MsgDataList = BattleClient.BattleManageController.Instance.GetRewardNetData ();
			// Each ACK_ARENA_FIGHT_SCORE message is handled in turn. With two such messages the
			// label switch runs twice and a second roll starts, and the later message decides the
			// text.
			for (int i = 0; i < MsgDataList.Count; i++) {
				if (MsgDataList [i].MsgId == Convert.ToInt32 (MsgId.ACK_ARENA_FIGHT_SCORE)) {
					UpStar starData = MsgJson.JsonDeserializeObject<UpStar> (MsgDataList [i].Data);
					// Id 0 swaps the score group for nojifen, ids 1 to 3 pick the type label text,
					// and any other id leaves the label as it was. The value roll below runs in
					// every case, including id 0.
					switch (starData.Id) {
					case 0:
						jifen.SetActive (false);
						nojifen.SetActive (true);
						break;
					case 1: 
						typeLab.text = Singleton<StringManager>.me.GetById (StringIndex.Name923);
						break;
					case 2: 
						typeLab.text = Singleton<StringManager>.me.GetById (StringIndex.Name924);
						break;
					case 3: 
						typeLab.text = Singleton<StringManager>.me.GetById (StringIndex.Name925);
						break;
					}
					numLab.AddComponent<NumberRolling> ();
					numLab.GetComponent<NumberRolling> ().ItweenValueTo (numLab, starData.Value, 0, 1, null);
				}

			}
			// Offline arena: the rows come from UpdateUi and the score icon uses currency icon 3.
			if (GameData.Ins.SceneTypeEnum == SceneTypeEnum.Battle_Result_To_Arena) {
				mine.UpdateUi (true);
				enemy.UpdateUi (false);
				PanelTools.FindChild<UISprite> (jifen, "Icon").spriteName = Utils.getCurrencyIconName (3);
			}
			// Online arena: the rolled value is gloryChanged from the online arena data, whether
			// or not a score message arrived. The type label is emptied and gloryCoinType is
			// shown. AddType 0 clears the coin text, 1 puts x2 and 2 puts x1.5 before the same
			// string, and any other value keeps whatever text the label had.
			if (GameData.Ins.SceneTypeEnum == SceneTypeEnum.Battle_Result_To_ArenaOnline) {
				mine.UpdateOnline (true);
				enemy.UpdateOnline (false);
				ArenaOnLineBattleStartBack data = DataMgr.DataManager.getArenaOnlineData ().battleStartData;
				numLab.AddComponent<NumberRolling> ();
				numLab.GetComponent<NumberRolling> ().ItweenValueTo (numLab, DataMgr.DataManager.getArenaOnlineData ().gloryChanged, 0, 1, null);
				gloryCoinType.gameObject.SetActive (true);
				typeLab.text = string.Empty;
				switch (data.AddType) {
				case 0:
					gloryCoinType.text = string.Empty;
					break;

				case 1:
					gloryCoinType.text = "x2" + Singleton<StringManager>.me.GetById (StringIndex.Name114);
					break;
				case 2:
					gloryCoinType.text = "x1.5" + Singleton<StringManager>.me.GetById (StringIndex.Name114);
					break;
				}
				PanelTools.FindChild<UISprite> (jifen, "Icon").spriteName = Utils.getCurrencyIconName (14);
			}
		}

		/// <summary>
		/// Routing runs first, while GameData.Ins.SceneTypeEnum still holds the battle's scene
		/// type. Then this panel's Root is released.
		/// </summary>
		private void ButtonClick (GameObject go)
		{

			ButtonNextClick ();
			PanelManage.ReleaseSingle (PanelID.ArenaWinPanel, Root);
		}

		public void ButtonNextClick ()
		{
			// Arena replay: returns to the default scene, closes, opens the record panel and
			// returns early. The scene type and battleIsSuccess reset below is therefore skipped.
			if (GameData.Ins.SceneTypeEnum == SceneTypeEnum.Battle_Result_To_ArenaReplay) {
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
				OnCloseBtnClick (null);
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaRecordPanel);
				return;
			}
			// Online replay: returns to the default scene and closes, also returning before the
			// reset below.
			if (GameData.Ins.SceneTypeEnum == SceneTypeEnum.Battle_Result_To_ArenaOnlineReplay) {
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
				OnCloseBtnClick (null);
				return;
			}
			if (GameData.Ins.SceneTypeEnum == SceneTypeEnum.Battle_Result_To_Arena) {
				GameData.Ins.m_isRefreshArenaTimes = true;
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName);
				OnCloseBtnClick (null);
			} else if (GameData.Ins.SceneTypeEnum == SceneTypeEnum.Battle_Result_To_ArenaOnline) {
				// Online arena: hiding the panels and switching to the ArenaOnline scene happen
				// only when SendChangeRivalMsg invokes its callback. The reset below runs
				// immediately.
				Game.Ins.BackJumpInitNull ();
				DataMgr.DataManager.getArenaOnlineData ().SendChangeRivalMsg (0, () => {
					PanelManage.me.HideAll();
					Game.Ins.SwitchPanel (SwitchPanelType.SwitchSceneAndPanel, PanelID.ArenaOnline, "ArenaOnlineScreen");
				});
			} else {

			}
			// Reached for the offline arena, the online arena and any unmatched scene type. It
			// clears the scene type and marks the battle as won.
			GameData.Ins.SceneTypeEnum = SceneTypeEnum.NULL;
			GameData.Ins.battleIsSuccess = true;
		}
	}
}
