/*
 * Turns server reply lists into reward totals and chooses the result panel to show.
 * UiWinData.OnFinishInstance resets its values, reads each message by id, deserializes the payload
 * and writes coins, diamonds, exp, star rating, dropped items and cards into public fields. It
 * then hides all panels, switches to the panel for the result type, tries guide steps, and
 * schedules the new-god panel if a type-2 card arrived. Init must run before the first
 * OnFinishInstance, because ResetWinData clears lists that only Init creates. UiWorldBossData
 * sends world boss HTTP requests whose replies refresh the boss info and the player's open and
 * close times, and OnFinishWorldBoss gathers coin, rank and drops before showing the finish panel.
 */
using System;
using System.Collections.Generic;
using DataMgr;
using UI;
using UnityEngine;
using Net;
using Net.Data;
using System.Collections;
using BattleClient;
using EnumType;
/// <summary>
/// 存储胜利界面需要到的数据
/// </summary>

namespace Client.Data
{
    public class UiWinData
    {
        /// <summary>
        /// Items dropped in this battle, one entry per Id because AddToArrayList merges repeats;
        /// created by Init and cleared by each reset.
        /// </summary>
        public List<DropData> DropItems;
        /// <summary>
        /// Holds the last type-2 card from ACK_NEW_CARD; ResetWinData sets it to null, so readers
        /// must allow null when no such card came.
        /// </summary>
        public DropData DropCard;
        /// <summary>
        /// Per-card level and exp results, recorded only for cards whose table Type is 1.
        /// </summary>
        public List<LevelAndExp> LevelAndExpList;

        public int curCoin;    // 当前得到的金币
        public int curlevel;   // 当前得到的团队等级
        public int curExp;     // 当前得到的团队经验
        public int curDiamond; // 当前得到的钻石
        public int curSeawayCoin; // 大海航行获得的银币
        public int curExpdScore; // 远征积分
        /// <summary>
        /// -1 means no star rating was received; ACK_INSTANCE or ACK_TOWER_STOP overwrite it.
        /// </summary>
        public int star=-1; //星级
        public bool isShowLevelUp;
        public bool isInstancesChanged = false;

        /// <summary>
        /// Set by a type-2 card so that OnFinishInstance starts ShowGetGodPanel after the win panel
        /// is shown.
        /// </summary>
        private bool isGetNewGod = false;

        private EnumType.SceneTypeEnum m_eResultType = EnumType.SceneTypeEnum.Battle_Result_To_Default;
        public UiWinData()
        {
        }

        #region RespondFinishInstanceService
		/// <summary>
		/// Messages are read in list order and most fields are assigned, not summed. ACK_COIN,
		/// ACK_TOWER_COIN and ACK_COIN_GLORYCOIN all write curCoin, so whichever comes last wins.
		/// Ids that match no branch are ignored.
		/// </summary>
		public void OnFinishInstance(List<MsgData> allData, EnumType.SceneTypeEnum resultType)
		{
			// DropItems and LevelAndExpList must already exist from Init, or the Clear calls
			// inside throw NullReferenceException.
			ResetWinData();
			// Records whether a non-type-2 card went to the call reward list, so the win panel can
			// be asked to show it after the switch.
			bool isGetCard = false;
			
			m_eResultType = resultType;
			for (int i = 0; i < allData.Count; i++)
			{
				int nMsgId = allData[i].MsgId;

				if (nMsgId == Convert.ToInt32(MsgId.ACK_ITEM))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.Item> (allData [i].Data);
					SetDropItem (item);
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_VIP_SHOP_TRIGGER))
				{
					// A VIP shop trigger only raises the tip flag and stores the message Id as
					// VIPShopTriggerCD; it adds nothing to the totals.
					DataMgr.DataManager.getInstaceDescData().isShowHighShopTip = true;

					var item = MsgJson.JsonDeserializeObject<Net.Data.HighShopMsg> (allData [i].Data);
					Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD = item.Id;
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_COIN))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.Coin> (allData [i].Data);
					curCoin = item.Changed;
				}
				else if(nMsgId == Convert.ToInt32(MsgId.ACK_DIAMOND))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.Diamond> (allData [i].Data);
					curDiamond = item.Changed;
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp> (allData [i].Data);
					SetCardItem(item);
					
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.TeamAndLevel> (allData [i].Data);
					// The level comes from GameData.TeamLevelPre and not from the message; only
					// the exp change is read from the payload.
					curlevel = GameData.Ins.TeamLevelPre;
					curExp = item.Changed;
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_SEAWAY_CAPTURE_ISLAND))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.SeawayRobIslandReward > (allData [i].Data);
					// Content is read by position: index 0 exp, 1 coin, 2 seaway coin, 3 diamond.
					// An array with fewer than four entries throws IndexOutOfRangeException.
					int[] content = item.Content;
					
					curCoin = content[1];
					curDiamond = content[3];
					curSeawayCoin = content[2];
					curlevel = GameData.Ins.TeamLevelPre;
					curExp = content[0];
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_TOWER_COIN))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.Coin> (allData [i].Data);
					curCoin = item.Changed;
				}
				else if(nMsgId == Convert.ToInt32(MsgId.ACK_COIN_GLORYCOIN))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.Coin> (allData [i].Data);
					curCoin = item.Changed;
				}
                else if (nMsgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    // A new equip is wrapped as an Item with count 1, so it reaches DropItems
                    // through the same merge. Two messages with the same EquipId become one entry
                    // with Num 2.
                    NewEquip equip = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                    Net.Data.Item item = new Net.Data.Item();
                    item.Id = equip.Equip.EquipId;
                    item.Changed = 1;
                    SetDropItem(item);
                }
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_SEAWAY_COIN))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.Coin> (allData [i].Data);
					curSeawayCoin = item.Changed;
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_GEMCOIN))
				{
					// Gem coins also write curDiamond, replacing any value an earlier ACK_DIAMOND
					// set.
					var item = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData> (allData [i].Data);
					curDiamond = item.Changed;
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_INSTANCE))
				{
					//当前战斗副本胜利成功
					var item = MsgJson.JsonDeserializeObject<Net.Data.InstanceFinish> (allData [i].Data);
					GameData.Ins.currentInsanceId = item.InstanceId;
					star = item.Star;
					// Passes the instance id as a string, plus the star count, to the U8SDK
					// manager.
					Singleton<U8SDKMgr>.me.EndLevel(item.InstanceId.ToString(), star);

				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
				{
					NewCard card = MsgJson.JsonDeserializeObject<Net.Data.NewCard>
						(allData [i].Data);
					CardTableData cardTable = Singleton<Table<CardTableData>>.me.GetById(card.Card.Id);
					// Type-2 cards go to the new-god talk panel and to DropCard, which keeps only
					// the last one. Every other card is appended to the call reward list.
					if (cardTable.Type == 2 )
					{
						UiGetNewGodTalk tt = PanelManage.me.GetPanel<UI.UiGetNewGodTalk>
							(UI.PanelID.GetNewGodPanel);

						tt.SetCardData(cardTable);
						isGetNewGod = true;
						SetDropCard(card);
					}
					else
					{
						DataMgr.DataManager.getCallRewardData().mCardList.Add(card);
						isGetCard = true;
					}
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_EXPD_SCORE))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData> (allData [i].Data);
					curExpdScore = item.Changed;
				}
				else if (nMsgId == Convert.ToInt32(MsgId.ACK_TOWER_STOP))
				{
					var item = MsgJson.JsonDeserializeObject<Net.Data.TowerStop> (allData [i].Data);
					star = item.FightStar;
					// Tower results take the level from the player's current TeamLevel, not from
					// GameData.
					curlevel = Singleton<UserData>.me.player.TeamLevel;

				}
			}
			
			// The panel is switched only after every message is read, so all fields are filled
			// before it opens.
			ShowWinPanel(resultType);
			
			// Always asks the BattleWinPanel instance for the delayed card display, whatever panel
			// resultType selected.
			if (isGetCard)
			{
				UiWin win = PanelManage.me.GetPanel<UI.UiWin>(UI.PanelID.BattleWinPanel);
				win.DelayShowGetNewCard();
			}
			
			// Tests GameData's current scene type, not resultType. Because && short-circuits,
			// guide types are tried in order and the first StartGuide that returns true stops the
			// rest; the body is empty, so only the calls' side effects matter.
			if(GameData.Ins.SceneTypeEnum == SceneTypeEnum.Battle_Result_To_Default)
				if(!Singleton<GuideManager>.me.StartGuide(GuideType.WinBack, null)
			  		&& !Singleton<GuideManager>.me.StartGuide(GuideType.WinBack1, null)
			   		&& !Singleton<GuideManager>.me.StartGuide(GuideType.WinBack2, null)
			   		&& !Singleton<GuideManager>.me.StartGuide(GuideType.Instance5Back, null)
					&& !Singleton<GuideManager>.me.StartGuide(GuideType.WinBack16, null)
					&& !Singleton<GuideManager>.me.StartGuide(GuideType.WinBackThird, null))
	  			{
	   	       }
			
			// Started through Game.Ins because UiWinData is a plain class and has no
			// StartCoroutine of its own.
			if(isGetNewGod)
			{
				Game.Ins.StartCoroutine(ShowGetGodPanel());
			}

		}
		#endregion
		
		private void ShowWinPanel(EnumType.SceneTypeEnum resultType)
		{
			// Every case hides all panels first, so Battle_Result_To_KOF and unlisted types end
			// with nothing shown.
			UI.PanelManage.me.HideAll();
			switch(resultType)
			{
			  // These five types share BattleWinPanel with the default scene name; Crusade and
			  // Arena pass a null scene name.
			  case EnumType.SceneTypeEnum.Battle_Result_To_Default:
			  case EnumType.SceneTypeEnum.Battle_Result_To_Trial:
			  case EnumType.SceneTypeEnum.Battle_Result_To_GodAnimal:
			  case EnumType.SceneTypeEnum.Battle_Result_To_ThousandLayersTower:
			  case EnumType.SceneTypeEnum.Battle_Result_To_Mine:
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.BattleWinPanel, GameData.DefSceneName, true);
				break;
			case EnumType.SceneTypeEnum.Battle_Result_To_Trian:
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.TrainWinPanel, GameData.DefSceneName, true);

				break;
			case EnumType.SceneTypeEnum.Battle_Result_To_Crusade:
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.CrusadeWinPanel, null, true);
				break;
            case EnumType.SceneTypeEnum.Battle_Result_To_Arena:
            case EnumType.SceneTypeEnum.Battle_Result_To_ArenaOnline:
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.ArenaWinPanel, null, true);
				break;
				case EnumType.SceneTypeEnum.Battle_Result_To_SeawayLand:
				case EnumType.SceneTypeEnum.Battle_Result_To_SeawayShip:
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GreatBattleWin, GameData.DefSceneName, true);
				break;
			case EnumType.SceneTypeEnum.Battle_Result_To_KOF:
				break;
			default:
				break;
			}
			
			
		}

		/// <summary>
		/// Waits one second of Unity's scaled time, so the win panel is on screen before the
		/// new-god panel replaces it.
		/// </summary>
		IEnumerator ShowGetGodPanel()
		{

            yield return new UnityEngine.WaitForSeconds(1f);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GetNewGodPanel, null, true);
        }

        /// <summary>
        /// Must be called before OnFinishInstance, SetDropItem or SetCardItem, which all use these
        /// lists.
        /// </summary>
        public void Init()
        {
            DropItems = new List<DropData>();
            DropCard = new DropData();
            LevelAndExpList = new List<LevelAndExp>();
        }

        /// <summary>
        /// 设置掉落道具
        /// </summary>
        /// <param name="itemData"></param>
        public void SetDropItem(Net.Data.Item itemData)
        {
            // A fresh entry is built for each item; AddToArrayList then merges it into an existing
            // entry with the same Id.
            DropData dropData = new DropData();
            dropData.Id = itemData.Id;
            dropData.Num = itemData.Changed;
            AddToArrayList(dropData);
        }

        /// <summary>
        /// 设置掉落卡牌
        /// </summary>
        /// <param name="cardData"></param>
        public void SetDropCard(Net.Data.NewCard cardData)
        {
            DropData dropData = new DropData();
            dropData.Id = cardData.Card.Id;
            dropData.Num = cardData.Card.Changed;
            // Replaces any earlier DropCard rather than adding to it.
            DropCard = dropData;
        }

        /// <summary>
        /// 设置卡牌升级
        /// </summary>
        /// <param name="itemData"></param>
        public void SetCardItem(Net.Data.CardLevelAndExp itemData)
        {
            CardTableData cardTable = Singleton<Table<CardTableData>>.me.GetById(itemData.CardId);


            // Only Type 1 cards are recorded; other types are ignored.
            if (cardTable.Type == 1)
            {
                LevelAndExp levelAndExpData = new LevelAndExp();
                levelAndExpData.levelAndExp = itemData;
                levelAndExpData.data = cardTable;
                LevelAndExpList.Add(levelAndExpData);
                // On a level gain, the upgrade effect is spawned at the card's Dummy01 child in
                // camps[0], but only while that unit is alive and in battle. X and z are zeroed,
                // so only the y rotation is kept.
                if (levelAndExpData.levelAndExp.LevelChange > 0)
                {
                    var res = UnityEngine.Resources.Load("UIPrefab/Effect/UI_Effect/TY_SJ_Upgrade_Scene") as GameObject;
                    var csr = Singleton<BattleClient.BattleClient>.me.camps[0].GetById(itemData.CardId);
                    if (csr.isAlive && csr.isInBattle)
                    {
                        var posDummy01 = csr.model.transform.FindChildWithName("Dummy01");
                        var angle = posDummy01.localEulerAngles;
                        angle.x = 0;
                        angle.z = 0;
                        GameObject.Instantiate(res, posDummy01.position, Quaternion.Euler(angle));
                    }
                }
            }
        }

        /// <summary>
        /// curlevel resets to 1 and star to -1, not 0. DropCard becomes null rather than a new
        /// object.
        /// </summary>
        public  void ResetWinData()
        {
			isGetNewGod = false;
			DropItems.Clear ();
			DropCard = null;
			LevelAndExpList.Clear ();
			curSeawayCoin = 0;
			star = -1;
			curlevel = 1;
			curExp = 0;
			curDiamond = 0;
			curExpdScore = 0;
			curCoin = 0;

        }

        /// <summary>
        /// Linear search by Id. Example: an existing {Id 5, Num 2} plus an incoming {Id 5, Num 3}
        /// gives Num 5, and the incoming object is dropped. This works because DropData is a
        /// reference type, as ResetWinData's null assignment shows.
        /// </summary>
        private void AddToArrayList(DropData dropData)
        {
            for (int i = 0; i < DropItems.Count; i++)
            {
                var dropItem = DropItems[i];
                if (dropItem.Id == dropData.Id)
                {
                    dropItem.Num += dropData.Num;
                    return;
                }
            }

            DropItems.Add(dropData);
        }
    }

    public class UiWorldBossData
    {
		/// <summary>
		/// Last world boss info from the server; null until a reply or OnFinishWorldBoss sets it.
		/// </summary>
		public Net.Data.WorldBossInfo m_WorldBossInfo;
        public int curCoin;    // 当前得到的金币
		/// <summary>
		/// Unlike UiWinData, repeated ids are not merged here.
		/// </summary>
		public List<DropData> DropItems = new List<DropData>();
		public long curdamage;
		public Net.Data.TWorldBossBattleRank rankdata;


        public UiWorldBossData()
        {
        }

        public void Init()
        {
            
        }

		public void SendWorldBossOpen()
		{
			// Skips the request when cached info has a RefTime later than the stored close time;
			// with no cached info the request is always sent.
			if(m_WorldBossInfo!=null && m_WorldBossInfo.WorldBoss.RefTime > Singleton<UserData>.me.player.Ext.WorldBossCloseTime)
			{
				return;
			}
			HttpMgr.me.SendMsg ("worldboss/open", BossOpenBackHandle, false);
		}

		public void SendWorldBossBuyTime()
		{
			// Every world boss request here routes its reply to BossOpenBackHandle.
			HttpMgr.me.SendMsg ("worldboss/buytimes", BossOpenBackHandle, false);
		}

		public void SendWorldApointment(bool isBuy,int[] tempints)
		{
			string herotemp = string.Empty;
			string godtemp = string.Empty;
			string helptemp = string.Empty;
			// Splits m_gridTempArr into dash-joined strings: indexes 0–5 heroes, 6–10 animals, 11
			// and up helps. Example: a first six of 1,2,0,0,0,0 gives heroes "1-2-0-0-0-0". With
			// fewer than 12 entries helps stays empty, and with fewer than 7 animals stays empty
			// too.
			for (int i = 0; i < GameData.Ins.m_gridTempArr.Length; i++) {
				if(i<6)
				{
					if(i!=0)
					{
						herotemp += "-"+GameData.Ins.m_gridTempArr[i];
					}
					else
					{
						herotemp = GameData.Ins.m_gridTempArr[i].ToString();
					}
				}
				else if(i<11)
				{
					if(i!=6)
					{
						godtemp += "-"+GameData.Ins.m_gridTempArr[i];
					}
					else
					{
						godtemp = GameData.Ins.m_gridTempArr[i].ToString();
					}
				}
				else
				{
					if(i!=11)
					{
						helptemp += "-"+GameData.Ins.m_gridTempArr[i];
					}
					else
					{
						helptemp = GameData.Ins.m_gridTempArr[i].ToString();
					}
				}
			}

			// autoBuy is sent as 1 or 0; ba carries the currently selected god id from GameData.
			HttpMgr.me.SendMsg ("worldboss/appointment", BossOpenBackHandle, false,
			                    UrlParam.GenParams ("autoBuy", isBuy ? 1 : 0),
			                    UrlParam.GenParams ("heros", herotemp),
			                    UrlParam.GenParams ("animals", godtemp),
			                    UrlParam.GenParams ("ba", GameData.Ins.mCurrentGridSelectGodId),
			                    UrlParam.GenParams ("helps", helptemp));
		}

		public void SendCancelWorldApointment()
		{
			HttpMgr.me.SendMsg ("worldboss/cancelappointment", BossOpenBackHandle, false);
		}

		private void BossOpenBackHandle(List<Net.MsgData> jsonList)
		{
			for (int i = 0; i < jsonList.Count; i++) 
			{

				switch (jsonList [i].MsgId) {
				// Stores the info, copies its open and close times into the player's Ext, then
				// refreshes the WorldBossMain panel; other ids are ignored.
				case (int)Net.MsgId.ACK_WORLD_BOSS_INFO:
				{
					m_WorldBossInfo = Net.MsgJson.JsonDeserializeObject<Net.Data.WorldBossInfo>(jsonList[i].Data);
					Singleton<UserData>.me.player.Ext.WorldBossOpenTime = m_WorldBossInfo.WorldBoss.OpenTime;
					Singleton<UserData>.me.player.Ext.WorldBossCloseTime = m_WorldBossInfo.WorldBoss.CloseTime;
					UI.UiWorldBossMain panel = UI.PanelManage.me.GetPanel<UI.UiWorldBossMain> (UI.PanelID.WorldBossMain);
					panel.UpdateUI();

				}
				break;
				default:
				break;
				}
			}
		}

		public bool CheckRedPointForMain()
		{
			// True while server time is in [open, close): the open time counts, the close time
			// does not.
			if(Singleton<ServerTime>.me.serverTime >= Singleton<UserData>.me.player.Ext.WorldBossOpenTime && Singleton<ServerTime>.me.serverTime < Singleton<UserData>.me.player.Ext.WorldBossCloseTime)
			{
				return true;
			}
			return false;
		}

		public string GetOpenTimeD()
		{
			// Negative once the open time has passed; how that is shown is left to Utils.
			long timeD = Singleton<UserData>.me.player.Ext.WorldBossOpenTime - Singleton<ServerTime>.me.serverTime;
			return Utils.GetTimeDiffFormatStringChina(timeD);
		}

		public string GetCloseTimeD()
		{
			long timeD = Singleton<UserData>.me.player.Ext.WorldBossCloseTime - Singleton<ServerTime>.me.serverTime;
			return Utils.GetTimeDiffFormatStringChina(timeD);
		}

		public void OnFinishWorldBoss(List<MsgData> listData)
		{
			// Resets only coin and drops; m_WorldBossInfo and rankdata keep old values until
			// replaced.
			curCoin = 0;
			DropItems.Clear ();
			for (int i = 0; i < listData.Count; i++) 
			{
				int nMsgId = listData [i].MsgId;
				if (nMsgId == Convert.ToInt32 (MsgId.ACK_COIN)) {
					var item = MsgJson.JsonDeserializeObject<Net.Data.Coin> (listData [i].Data);
					curCoin = item.Changed;
				} else if (nMsgId == Convert.ToInt32 (MsgId.ACK_WORLD_BOSS_INFO)) {
					m_WorldBossInfo = MsgJson.JsonDeserializeObject<Net.Data.WorldBossInfo> (listData [i].Data);
				}
				else if (nMsgId == Convert.ToInt32 (MsgId.ACK_WORLD_BOSS_RANK_CHANGE))
                {
					rankdata = MsgJson.JsonDeserializeObject<Net.Data.TWorldBossBattleRank> (listData [i].Data);
				} else if (nMsgId == Convert.ToInt32 (MsgId.ACK_ITEM)) {
					var item = MsgJson.JsonDeserializeObject<Net.Data.Item> (listData [i].Data);
					DropData dropData = new DropData ();
					dropData.Id = item.Id;
					dropData.Num = item.Changed;
					DropItems.Add (dropData);
				}
				else if (nMsgId == Convert.ToInt32 (MsgId.ACK_SOUL_COIN)) {
					var item = MsgJson.JsonDeserializeObject<Net.Data.Coin> (listData [i].Data);
					DropData dropData = new DropData ();
					// Soul coin is listed as a drop under the fixed id 100008, so it is displayed
					// with the items.
					dropData.Id = 100008;
					dropData.Num = item.Changed;
					DropItems.Add (dropData);
					
				}
			}

			// The finish panel opens only after every message is processed.
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, UI.PanelID.WorldBossFinishPanel, null, true);
		}
    }

}
