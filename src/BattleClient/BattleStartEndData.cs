/*
 * Drives the network side of a battle. StartBattle joins the formation in
 * GameData.Ins.m_gridTempArr into dash-separated hero, animal and helper strings, saves the layout
 * locally for most modes, records currentBattleType and sends that mode's start request. The start
 * reply callbacks build a BattleStartData and hand it to BattleManageController. Ending takes two
 * steps: OnBattleOverRequest sends a finish request whose reply OnBattleOverCallBack caches, then
 * OnBattleClientOver dispatches on result and battle type to Finish handlers that read that cache.
 * The formation strings, currentBattleType, mFirstIndex/mSecondIndex and the cache are shared by
 * every step.
 */
using UnityEngine;
using System.Collections;
using Net;
using Net.Data;
using Client;
using Client.Data;
using System.Collections.Generic;
using BattleHost;
using UI;
using System.Text;
using DataMgr;
using System;
using EnumType;
using BattleType = BattleInterface.BattleType;
using Mathf = UnityEngine.Mathf;

namespace BattleClient
{
    /// <summary>
    /// 关卡开始结束数据类
    /// </summary>
    public class BattleStartEndData : Singleton<BattleStartEndData>
    {
        /// <summary>
        /// Dash-joined values of grid slots 0 to 5, rebuilt by StartBattle and sent as "heros" by
        /// every start request except the KOF one.
        /// </summary>
        private string herosEmbattle = string.Empty;
        /// <summary>
        /// Dash-joined values of grid slots 6 to 10, rebuilt by StartBattle and sent as "animals"
        /// alongside herosEmbattle.
        /// </summary>
        private string animalsEmbattle = string.Empty;
        /// <summary>
        /// Dash-joined values of grid slots from 11 to the end of the array, rebuilt by StartBattle
        /// and sent as "helps".
        /// </summary>
        private string helpsEmbattle = string.Empty;
        //兵阵中用到的副本编号 1-1,2-1
        public int mFirstIndex;
        /// <summary>
        /// Set together with mFirstIndex by the same StartBattle cases and sent as "index" by the
        /// matching start, finish and cheat requests.
        /// </summary>
        public int mSecondIndex;
        /// <summary>
        /// Each send method copies GameData.Ins.mCurrentGridSelectGodId into this field just before
        /// its request and sends it as "ba".
        /// </summary>
        private int m_selectEmbattleGodId;//被选中的助战神将(0为未选中,>0则为选中了助战神将)

        private PlayerPreName m_PlayerPreName;

        //缓存关卡开始后，第一批关卡结束数据的消息BattleOverData.MsgId与BattleOverData.MsgJson内容
        private List<MsgData> _battleEndDataMsgCaches;
        /// <summary>
        /// Created on first access so Clear and Add never see a null list. Only
        /// OnBattleOverCallBack adds to it. ResetStartEndData and OnBattleOverCallBack clear it,
        /// and every Finish handler that reads the cache reads it through this property.
        /// </summary>
        private List<MsgData> battleEndDataMsgCaches
        {
            get
            {
                if (_battleEndDataMsgCaches == null)
                {
                    _battleEndDataMsgCaches = new List<MsgData>();
                }
                return _battleEndDataMsgCaches;
            }
        }

        //当前关卡类型
        private BattleType currentBattleType;

        public void Init()
        {

        }

        //重置一把
        private void ResetStartEndData()
        {
            // Clearing both here stops a strength flag or a cached finish reply left by the
            // previous battle from being read by this battle's finish requests or Finish handlers.
            IsStrengthBattleOver = false;
            battleEndDataMsgCaches.Clear();

        }

        //开始
        public void StartBattle(GridType gridType)
        {
            // Zeroed for every battle. Only the PVE start reply sets it again, so battles whose
            // reply goes through the PVP or KOF callback keep 0.
            GameData.Ins.mBuffDefeat = 0;
            ResetStartEndData();


            // Slots map by index: 0 to 5 go into herosEmbattle, 6 to 10 into animalsEmbattle, and
            // 11 onward into helpsEmbattle. The first index of each range replaces the string and
            // each later index appends "-value". For example, an array starting 3,0,5,0,0,1 gives
            // herosEmbattle "3-0-5-0-0-1".
            for (int i = 0; i < GameData.Ins.m_gridTempArr.Length; i++)
            {
                //人神站位
                if (i < 6)
                {
                    if (i == 0)
                    {
                        herosEmbattle = GameData.Ins.m_gridTempArr[i].ToString();

                    }
                    else
                    {
                        herosEmbattle += "-" + GameData.Ins.m_gridTempArr[i];
                    }
                    //兽神站位
                } else if (i < 11)
                {
                    if (i == 6)
                    {
                        animalsEmbattle = GameData.Ins.m_gridTempArr[i].ToString();
                    }
                    else
                    {
                        animalsEmbattle += "-" + GameData.Ins.m_gridTempArr[i];
                    }
                    //助战神将站位
                } else
                {
                    if (i == 11)
                    {
                        helpsEmbattle = GameData.Ins.m_gridTempArr[i].ToString();
                    }
                    else
                    {
                        helpsEmbattle += "-" + GameData.Ins.m_gridTempArr[i];
                    }
                }
            }

            // Most cases save the grid array and the selected helper god id under their own pair
            // of local keys, then set currentBattleType, then call the send method. The order
            // matters because every send method reads currentBattleType as "battletype". Crusade
            // and HeroTrain save nothing locally, and a type without a case only rebuilds the
            // formation strings.
            switch (gridType)
            {
                //基础副本玩法
                case GridType.InstanceGrid:
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridInstancePutongLast, GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridInstancePutongLast1, GameData.Ins.mCurrentGridSelectGodId);
                    // The basic instance mode uses BattleType_None. The end-of-battle switches map
                    // that value to the instance finish request and the instance Finish handler.
                    currentBattleType = BattleType.BattleType_None;
                    StartInstanceBattle();
                    break;
              //竞技-挑战
                case GridType.ArenaChallengeGrid:
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridArenaLast, GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridArenaLast1, GameData.Ins.mCurrentGridSelectGodId);
                    currentBattleType = BattleType.BattleType_Arena;
                    SendChallengeMsg();
                    break;
                //竞技场-在线
                case GridType.ArenaOnlineGridAttack:
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridArenaOnlineLast, GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridArenaOnlineGridLast1, GameData.Ins.mCurrentGridSelectGodId);
                    currentBattleType = BattleType.BattleType_ArenaOnLine;
                    SendChallengeOnLineMsg();
                    break;
                //远征
                case GridType.CrusadeGrid:
                    currentBattleType = BattleType.BattleType_Exped;
                    SendExpedBattleMsg();
                    break;
                //试炼副本
                case GridType.TrialGrid:
                    // Trial, train and god-animal battles copy the chapter and stage indices from
                    // the activity data here, before their send methods read mFirstIndex and
                    // mSecondIndex.
                    mFirstIndex = DataMgr.DataManager.getActivityData().mFirstIndex;
                    mSecondIndex = DataMgr.DataManager.getActivityData().mSecondIndex;
                    // mFirstIndex picks the save slot. 1 and 2 have their own key pairs, and every
                    // other value shares the third pair. For example, mFirstIndex 4 saves under
                    // GridTrailLast3 and GridTrailLast31.
                    if (mFirstIndex == 1)
                    {
                        PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridTrailLast1, GameData.Ins.m_gridTempArr);
                        PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridTrailLast11, GameData.Ins.mCurrentGridSelectGodId);
                    }
                    else if(mFirstIndex == 2)
                    {
                        PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridTrailLast2, GameData.Ins.m_gridTempArr);
                        PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridTrailLast21, GameData.Ins.mCurrentGridSelectGodId);
                    }
                    else
                    {
                        PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridTrailLast3, GameData.Ins.m_gridTempArr);
                        PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridTrailLast31, GameData.Ins.mCurrentGridSelectGodId);
                    }
                    currentBattleType = BattleType.BattleType_Trial;
                    TrialStart();
                    break;
                //修炼副本
                case GridType.TrainGrid:
                    mFirstIndex = DataMgr.DataManager.getActivityData().mFirstIndex;
                    mSecondIndex = DataMgr.DataManager.getActivityData().mSecondIndex;
                    // Train has only two save slots: mFirstIndex 1 uses the first pair and any
                    // other value uses the second.
                    if(mFirstIndex == 1)
                    {
                        PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridTrainLast1, GameData.Ins.m_gridTempArr);
                        PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridTrainLast11, GameData.Ins.mCurrentGridSelectGodId);
                    }
                    else
                    {
                        PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridTrainLast2, GameData.Ins.m_gridTempArr);
                        PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridTrainLast21, GameData.Ins.mCurrentGridSelectGodId);
                    }
                    currentBattleType = BattleType.BattleType_Trian;
                    TrianStart();
                    break;
                //神兽副本
                case GridType.GodAnimalGrid:
                    mFirstIndex = DataMgr.DataManager.getActivityData().mFirstIndex;
                    mSecondIndex = DataMgr.DataManager.getActivityData().mSecondIndex;
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridGodAnimalLast, GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridGodAnimalLast1, GameData.Ins.mCurrentGridSelectGodId);
                    currentBattleType = BattleType.BattleType_GodAnimal;
                    SendGodAnimalStart();
                    break;
                //抢夺岛屿
                case GridType.EscortLandGrid:
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridEscortLand, GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridEscortLand1, GameData.Ins.mCurrentGridSelectGodId);
                    currentBattleType = BattleType.BattleType_EscortLand;
                    SendEscortSnatchLand();
                    break;
                //抢夺商船
                case GridType.EscortShipGrid:
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridEscortShip, GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridEscortShip1, GameData.Ins.mCurrentGridSelectGodId);
                    currentBattleType = BattleType.BattleType_EscortShip;
                    SendEscortSnatchShip();
                    break;
                //斗王争霸
                case GridType.KOFGrid:
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridFightKing, GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridFightKing1, GameData.Ins.mCurrentGridSelectGodId);
                    currentBattleType = BattleType.BattleType_KOF;
                    this.SendKOFBattleStart();
                    break;
                //经典副本
                case GridType.LabourIns:
                    // Worked example: mOpenId 302 gives mFirstIndex 2. The boss id becomes
                    // mSecondIndex, and both go out as cid and index in the start and finish
                    // requests.
                    mFirstIndex = DataMgr.DataManager.getLabourData().mOpenId - 300;
                    mSecondIndex = DataMgr.DataManager.getLabourData().mBossId;
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridLabourInstance, GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridLabourInstance1, GameData.Ins.mCurrentGridSelectGodId);
                    currentBattleType = BattleType.BattleType_LabourIns;
                    this.SendLabourInsBattleStart();
                    break;
                //武将历练
                case GridType.HeroTrain:
                    currentBattleType = BattleType.BattleType_HeroTrain;
                    StartHeroTrainBattle();
                    break;
                //世界BOSS挑战
                case GridType.WorldBossGrid:
                    // This overload takes the current boss ID as a string between the key and the
                    // array. The chain dereferences m_WorldBossInfo.WorldBoss, so the boss info
                    // has to be loaded before a world boss battle starts.
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridWorldBossAttack, DataMgr.DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.BossID + "", GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridWorldBossAttack1, GameData.Ins.mCurrentGridSelectGodId);
                    currentBattleType = BattleType.BattleType_WorldBoss;

                    StartWorldBossBattle();
                    break;
                //千层塔
                case GridType.ThousandLayersTower:
                    // The tower keeps its own copy of the grid instead of a local-prefs entry.
                    // Clone yields a separate int array, so later edits to
                    // GameData.Ins.m_gridTempArr do not change the stored copy.
                    DataMgr.DataManager.getQCTdata().m_gridTempArr = (int[])GameData.Ins.m_gridTempArr.Clone();
                    
                    currentBattleType = BattleType.BattleType_ThousandLayersTower;
                    StartThousandLayersTowerBattle();
                    break;
                //挖矿
                case GridType.MineAttackGrid:
                    PlayerPrefabManager.me.SetToLocalIntArray(PlayerPreName.GridMineAttack, GameData.Ins.m_gridTempArr);
                    PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.GridMineAttack11, GameData.Ins.mCurrentGridSelectGodId);
                    // m_bIsPvp picks between Capture and Occupy, and SendMineMsg then uses that
                    // type to choose the PVP or PVE start callback.
                    bool isPvp = DataMgr.DataManager.getMineData().m_bIsPvp;
                    if (isPvp)
                    {
                        currentBattleType = BattleType.BattleType_Jiewel_Capture;
                    }
                    else
                    {
                        currentBattleType = BattleType.BattleType_Jiewel_Occupy;
                    }
                    SendMineMsg();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends the world boss start request. "assist" is 1 when the grid data's IsUpDamage is set
        /// and 0 otherwise. The reply goes through the PVE start callback, which only starts a
        /// battle if ACK_START_INSTANCE is present.
        /// </summary>
        public void StartWorldBossBattle()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            HttpMgr.me.SendMsg("worldboss/start", OnPVEBattleStartBackClient, false,
                 UrlParam.GenParams("battletype", (int)currentBattleType),
                 UrlParam.GenParams("heros", herosEmbattle),
                 UrlParam.GenParams("animals", animalsEmbattle),
                 UrlParam.GenParams("ba", m_selectEmbattleGodId),
                 UrlParam.GenParams("assist", DataMgr.DataManager.getGridData().IsUpDamage ? 1 : 0),
                 UrlParam.GenParams("helps", helpsEmbattle));
        }

        /// <summary>
        /// Starts a hero-train battle with literal type, cid and index values and the challenge
        /// data's card id. ReqFinishHeroTrainBattleClient repeats the same literals and card id, so
        /// a change to one has to be made in both.
        /// </summary>
        public void StartHeroTrainBattle()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            int type = 4;
            int cid = 4;
            int index = 1;
            int cardId;
            cardId = DataMgr.DataManager.getChallengeData().cardData.card.Id;
            HttpMgr.me.SendMsg("break/start", OnPVEBattleStartBackClient, false,
                UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("type", type),
                UrlParam.GenParams("cid", cid),
                UrlParam.GenParams("index", index),
                UrlParam.GenParams("card", cardId),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        /// <summary>
        /// Starts a tower floor whose id is the player's Tower.OneceProgress, with the reply read
        /// by the PVP callback. mode is EnemyIndex except that 3 is sent as 2: EnemyIndex 1 sends
        /// 1, and EnemyIndex 3 sends 2.
        /// </summary>
        public void StartThousandLayersTowerBattle()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            Tower towerData = UserData.me.player.Tower;
            int id = towerData.OneceProgress;
            uint mode = (uint)(DataMgr.DataManager.getQCTdata().EnemyIndex == 3 ? 2 : DataMgr.DataManager.getQCTdata().EnemyIndex);
            HttpMgr.me.SendMsg("tower/startfight", OnPVPBattleClientStartBack, false, 
                UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("id", id),
                UrlParam.GenParams("mode", mode),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        /// <summary>
        /// Sends the labour instance start with cid and index taken from mFirstIndex and
        /// mSecondIndex, which StartBattle sets from the labour data just before calling this.
        /// </summary>
        public void SendLabourInsBattleStart()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            HttpMgr.me.SendMsg("labour/ifight", OnPVEBattleStartBackClient, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("type", 3),
                UrlParam.GenParams("cid", mFirstIndex),
                UrlParam.GenParams("index", mSecondIndex),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        /// <summary>
        /// Sends only the battle type and the first three ReadyCards entries, so ReadyCards needs
        /// at least three items. No formation strings or helper god id go with this request.
        /// </summary>
        public void SendKOFBattleStart()
        {
            HttpMgr.me.SendMsg("kof/fight", OnKofBattleStartBack, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("id1", DataMgr.DataManager.getKofData().GetKofData.ReadyCards[0]),
                UrlParam.GenParams("id2", DataMgr.DataManager.getKofData().GetKofData.ReadyCards[1]),
                UrlParam.GenParams("id3", DataMgr.DataManager.getKofData().GetKofData.ReadyCards[2]));
        }

        /// <summary>
        /// Builds the KOF start data from the ACK_KOF_FIGHT message when it is present, and then
        /// stores the whole reply as reward data. The battle starts even if that message is
        /// missing. The end callback is the KOF data's OnBattleBreak rather than
        /// OnBattleClientOver, so KOF battles skip this class's end dispatch.
        /// </summary>
        void OnKofBattleStartBack(List<MsgData> listData)
        {
            PanelManage.me.HideAll();
            BattleStartData battleStartData = new BattleStartData();
            battleStartData.battleType = currentBattleType;
            MsgData tempDataMsg = Tools.me.GetSingleData(Net.Convert.MsgId2Int(MsgId.ACK_KOF_FIGHT), listData);
            if (tempDataMsg != null)
            {
                KofFight kofFight = MsgJson.JsonDeserializeObject<KofFight>(tempDataMsg.Data);
                battleStartData.pvpData = kofFight.PvpStruct;
                battleStartData.pvpResultData = kofFight.Result;
                BattleManageController.Instance.SetRewardNetData(listData);
            }

            BattleManageController.Instance.StartBattle(battleStartData, DataMgr.DataManager.getKofData().OnBattleBreak);
        }

        //发送副本开始
        public void StartInstanceBattle()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            // Set to -2 when the player's Instances dictionary already holds the current instance
            // id, and to 0 otherwise.
            GameData.Ins.m_UnlockAnimalIndex = UserData.me.player.Instance.Instances.ContainsKey(GameData.Ins.currentInsanceId) ? -2 : 0;
            // The zero-based instance type, chapter and step are sent one-based. For example,
            // chapter 0 and step 2 give cid 1 and index 3. ReqFinishInstanceBattleClient applies
            // the same +1 so both requests name the same stage.
            HttpMgr.me.SendMsg("instance/start", OnPVEBattleStartBackClient, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("type", GameData.Ins.mCurrentInstanceType + 1),
                UrlParam.GenParams("cid", GameData.Ins.currentInsanceChapter + 1),
                UrlParam.GenParams("index", GameData.Ins.currentInstanceStep + 1),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        //修炼开始
        public void TrianStart()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            // Train is sent with the literal type 7, trial with 6 and god animal with 8. Each
            // finish request repeats its mode's literal along with mFirstIndex and mSecondIndex.
            HttpMgr.me.SendMsg("activity/start", OnPVEBattleStartBackClient, false,
                UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("type", 7),
                UrlParam.GenParams("cid", mFirstIndex),
                UrlParam.GenParams("index", mSecondIndex),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        //试炼开始
        public void TrialStart()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            HttpMgr.me.SendMsg("trial/start", OnPVEBattleStartBackClient, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("type", 6),
                UrlParam.GenParams("cid", mFirstIndex),
                UrlParam.GenParams("index", mSecondIndex),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        public void SendGodAnimalStart()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            HttpMgr.me.SendMsg("animal/start", OnPVEBattleStartBackClient, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("type", 8),
                UrlParam.GenParams("cid", mFirstIndex),
                UrlParam.GenParams("index", mSecondIndex),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        //发送远征战斗消息
        public void SendExpedBattleMsg()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            // The local expedition Embattle is rebuilt from the current grid before the request is
            // sent. The literal 99999 is passed to UtilsGrid.CreateBattleGrid as its second
            // argument.
            UserData.me.player.Expd.Embattle = UtilsGrid.CreateBattleGrid(GameData.Ins.m_gridTempArr, 99999);
            // id and flag come from the crusade data. The reply goes through the PVP callback,
            // whose ACK_EXPD_START branch fills only pvpData and leaves pvpResultData unset.
            HttpMgr.me.SendMsg("expd/start", OnPVPBattleClientStartBack, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("id", DataMgr.DataManager.getCrusadeData().mId),
                UrlParam.GenParams("flag", DataMgr.DataManager.getCrusadeData().mFlag),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }
        //发送科技馆挑战消息
        public void SendChallengeMsg()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            // pid and pos come from the arena data's mId and mRankPos. The reply goes through the
            // PVP callback, which stores reward data for ACK_ARENA_START whether the fight was won
            // or lost.
            HttpMgr.me.SendMsg("arena/start", OnPVPBattleClientStartBack, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                         UrlParam.GenParams("pid", DataMgr.DataManager.getArenaData().mId),
                         UrlParam.GenParams("pos", DataMgr.DataManager.getArenaData().mRankPos),
                         UrlParam.GenParams("heros", herosEmbattle),
                         UrlParam.GenParams("animals", animalsEmbattle),
                         UrlParam.GenParams("ba", m_selectEmbattleGodId),
                         UrlParam.GenParams("helps", helpsEmbattle));
        }
        //发送竞技场-在线挑战消息
        public void SendChallengeOnLineMsg()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            // Same shape as the arena request but sent to cross/start with the online arena data's
            // mId and mRankPos. The PVP callback handles both ACK_CROSS_ARENA_VALUE and
            // ACK_CROSS_ARENA_START for this reply.
            HttpMgr.me.SendMsg("cross/start", OnPVPBattleClientStartBack, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("pid", DataMgr.DataManager.getArenaOnlineData().mId),
                UrlParam.GenParams("pos", DataMgr.DataManager.getArenaOnlineData().mRankPos),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }
        //发送抢夺岛屿消息
        private void SendEscortSnatchLand()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            // force carries the seaway data's robType. The PVP callback stores reward data only
            // when the reply's result says the battle was won, and FinishEscortLandBattleClient
            // later shows those stored rewards.
            HttpMgr.me.SendMsg("seaway/attackislandstart", OnPVPBattleClientStartBack, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("id", DataMgr.DataManager.getSeawayData().seawayIslandDefendmsg.Island.ID),
                UrlParam.GenParams("force", DataMgr.DataManager.getSeawayData().robType),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        private void SendRobIsland()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            HttpMgr.me.SendMsg("seaway/attackislandstart", OnPVPBattleClientStartBack, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("id", DataMgr.DataManager.getSeawayData().seawayIslandDefendmsg.Island.ID),
                UrlParam.GenParams("force", 2),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        //发送抢夺商船消息
        private void SendEscortSnatchShip()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            // pid is the PID of the boat in the seaway ship defence message. A won reply also
            // increments TotalRobBoatTimes in the PVP callback.
            HttpMgr.me.SendMsg("seaway/robboatstart", OnPVPBattleClientStartBack, false, UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("pid", DataMgr.DataManager.getSeawayData().seawayShipDefendmsg.Boat.PID),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle));
        }

        //发送挖矿请求
        public void SendMineMsg()
        {
            m_selectEmbattleGodId = GameData.Ins.mCurrentGridSelectGodId;
            // The parameter array is built once and shared by both sends. Only the callback
            // differs: Occupy is treated as PVE and Capture as PVP.
            UrlParam[] urlParam =
            {
                UrlParam.GenParams("battletype", (int)currentBattleType),
                UrlParam.GenParams("id", DataMgr.DataManager.getMineData().m_iBattleMineId),
                UrlParam.GenParams("heros", herosEmbattle),
                UrlParam.GenParams("animals", animalsEmbattle),
                UrlParam.GenParams("ba", m_selectEmbattleGodId),
                UrlParam.GenParams("helps", helpsEmbattle)
            };
            if (currentBattleType == BattleType.BattleType_Jiewel_Occupy)
            {
                HttpMgr.me.SendMsg("minecave/start", OnPVEBattleStartBackClient, false, urlParam);
            }
            else
            {
                HttpMgr.me.SendMsg("minecave/start", OnPVPBattleClientStartBack, false, urlParam);
            }
        }

        //后端返回PVE相关的战斗数据,可以进行战斗了
        private void OnPVEBattleStartBackClient(List<MsgData> listData)
        {
            // Panels are hidden first. If the reply lacks ACK_START_INSTANCE, the method ends
            // there and no battle starts.
            PanelManage.me.HideAll();
            int msgId = System.Convert.ToInt32(MsgId.ACK_START_INSTANCE);
            MsgData instData = Tools.me.GetSingleData(msgId, listData);
            if (instData != null)
            {
                PVEBattleClientStartMsg pveBattleStartMsg = MsgJson.JsonDeserializeObject<PVEBattleClientStartMsg>(instData.Data);
                // The defeat buff, drop packs, instance id and PVE struct are taken from the
                // reply. currentBattleType is copied into battleData so OnBattleClientOver can
                // later dispatch on battleData.battleType.
                GameData.Ins.mBuffDefeat = pveBattleStartMsg.PveStruct.DefeatBuff;
                BattleStartData battleData = new BattleStartData();
                battleData.battleType = currentBattleType;
                battleData.DropPacks = pveBattleStartMsg.DropPacks;
                battleData.instanceId = pveBattleStartMsg.InstanceId;
                battleData.pveData = pveBattleStartMsg.PveStruct;
                BattleManageController.Instance.StartBattle(battleData, OnBattleClientOver);
            }
        }

        //后端返回PVP相关的战斗数据,可以进行战斗了
        private void OnPVPBattleClientStartBack(List<MsgData> listData)
        {
Debug.Log("OnPVPBattleClientStartBack:"+listData.Count);
            PanelManage.me.HideAll();
            BattleStartData battleData = new BattleStartData();
            battleData.battleType = currentBattleType;

            //跨服竟技场-挑战数据
            for (int i = 0; i < listData.Count; i++)
            {
                // This first pass looks only for ACK_CROSS_ARENA_VALUE. It updates the player's
                // cross-arena value, daily times and glory before the start data is read in the
                // second pass.
                int msgId = listData[i].MsgId;
                if (msgId == System.Convert.ToInt32(MsgId.ACK_CROSS_ARENA_VALUE))
                {
                    MsgData pvpData = Tools.me.GetSingleData(msgId, listData);
                    if (pvpData != null)
                    {
                        ArenaOnLineBattleStartBack arenaOnLineBattleStartBack = MsgJson.JsonDeserializeObject<ArenaOnLineBattleStartBack>(pvpData.Data);
                        UserData.me.player.CrossArena.Value = arenaOnLineBattleStartBack.Value;
                        UserData.me.player.CrossArena.DailyTimes = arenaOnLineBattleStartBack.DailyTimes;
                        DataManager.getArenaOnlineData().battleStartData = arenaOnLineBattleStartBack;
                        // gloryChanged has to be computed before GloryCoin is overwritten on the
                        // next line. An old value of 120 and a new value of 150 give 30, and a
                        // drop from 150 to 120 also gives 30 because of Mathf.Abs.
                        DataManager.getArenaOnlineData().gloryChanged = Mathf.Abs(arenaOnLineBattleStartBack.Glory - UserData.me.player.GloryCoin);
                        UserData.me.player.GloryCoin = arenaOnLineBattleStartBack.Glory;
                    }
                }
              
            }
            // The second pass stops at the first arena, seaway, cross-arena or tower start
            // message. An ACK_EXPD_START match does not break, so the scan carries on after it.
            for (int i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                if (msgId == System.Convert.ToInt32(MsgId.ACK_ARENA_START) || msgId == System.Convert.ToInt32(MsgId.ACK_SEAWAY_ATTACK_ISLAND_START) || msgId == System.Convert.ToInt32(MsgId.ACK_SEAWAY_ROB_BOAT_START)|| msgId == System.Convert.ToInt32(MsgId.ACK_CROSS_ARENA_START) || msgId == System.Convert.ToInt32(MsgId.ACK_TOWER_START))
                {
                    // GetSingleData looks the message up again by id across the whole list instead
                    // of using listData[i] directly.
                    MsgData pvpData = Tools.me.GetSingleData(msgId, listData);
                    if (pvpData != null)
                    {
                        PVPBattleClientStartMsg pvpBattleClientStartMsg = MsgJson.JsonDeserializeObject<PVPBattleClientStartMsg>(pvpData.Data);
                        battleData.pvpData = pvpBattleClientStartMsg.PvpStruct;
                        battleData.pvpResultData = pvpBattleClientStartMsg.Result;
                        Debuger.Log(pvpData.Data);
                        // Seaway rewards are stored only on a win, and only a won boat robbery
                        // increments TotalRobBoatTimes.
                        if(msgId == System.Convert.ToInt32(MsgId.ACK_SEAWAY_ATTACK_ISLAND_START) ||msgId == System.Convert.ToInt32(MsgId.ACK_SEAWAY_ROB_BOAT_START)) {
                            if (battleData.pvpResultData.WinBattle)
                            {
                                if (msgId == System.Convert.ToInt32(MsgId.ACK_SEAWAY_ROB_BOAT_START))
                                    UserData.me.player.Seaway.TotalRobBoatTimes++;
                                BattleManageController.Instance.SetRewardNetData(listData);
                            }
                        }
                        // Arena and cross-arena replies store reward data whether or not the
                        // battle was won. When the current type is mine Capture, the result's win
                        // flag is also written to m_bIsBattleWin, which OnFinishMineBattleHandle
                        // reads later.
                        if (msgId == System.Convert.ToInt32(MsgId.ACK_ARENA_START) || msgId == System.Convert.ToInt32(MsgId.ACK_CROSS_ARENA_START))
                        {
                            BattleManageController.Instance.SetRewardNetData(listData);
                            if (battleData.battleType == BattleType.BattleType_Jiewel_Capture)
                            {
                                DataManager.getMineData().m_bIsBattleWin = pvpBattleClientStartMsg.Result.WinBattle;
                            }
                        }
                        if (msgId == System.Convert.ToInt32(MsgId.ACK_TOWER_START))
                        {
                            // isInitSceneCs is reset, and the same JSON is deserialized a second
                            // time as PVPBattleClientTower to read HardMode into the player's
                            // tower data.
                            DataMgr.DataManager.getQCTdata().isInitSceneCs = false;
                            PVPBattleClientTower tower = MsgJson.JsonDeserializeObject<PVPBattleClientTower>(pvpData.Data);
                            UserData.me.player.Tower.HardMode = tower.HardMode;
                        }
                    }
                    break;
                }
                else if(msgId == System.Convert.ToInt32(MsgId.ACK_EXPD_START))
                {
                    MsgData pvpData = Tools.me.GetSingleData(msgId, listData);
                    if(pvpData != null)
                    {
                        PVPBattleClientStartMsg pvpBattleClientStartMsg = MsgJson.JsonDeserializeObject<PVPBattleClientStartMsg>(pvpData.Data);
                        battleData.pvpData = pvpBattleClientStartMsg.PvpStruct;
                        Debuger.Log(pvpData.Data);
                    }
                }
            }
            // StartBattle runs even when no known start message was found. In that case battleData
            // carries only the battle type.
            BattleManageController.Instance.StartBattle(battleData, OnBattleClientOver);
        }

        //关卡结束回调
        public void OnBattleClientOver(BattleResultData battleResult)
        {
            Debuger.LogWarning("OnBattleClientOver:"+battleResult.battleResultType);
            // There are three branches. BattleBreak returns to the mode's panel without a server
            // call. BattleSkip finishes the few skippable PVP modes at once. Any other result
            // counts as a win only when it equals BattleSucceed.
            if (battleResult.battleResultType == BattleResultType.BattleBreak)
            {
                // On a break, the instance-like modes pop one panel and hide. Arena reopens
                // ArenaPanel and pops two, and online arena only pops two. The seaway modes reload
                // the sea route scene, and expedition goes back through ExpedBeforeBattle. Types
                // with no case here, such as KOF, do nothing.
                switch (battleResult.battleData.battleType)
                {
                    case BattleType.BattleType_None:
                        PanelManage.me.BackPrevPanelDel(1);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel);
                        break;
                    //科技馆
                    case BattleType.BattleType_Arena:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaPanel,null,true);
                        PanelManage.me.BackPrevPanelDel(2);
                        break;
                    //科技馆-在线
                    case BattleType.BattleType_ArenaOnLine:
                        PanelManage.me.BackPrevPanelDel(2);
                        break;
                    //领地—占领
                    case BattleType.BattleType_EscortLand:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.GreatRoute, GameData.SeaWaySceneName,true);
                        PanelManage.me.BackPrevPanelDel(1);
                        break;
                    //领地—抢夺
                    case BattleType.BattleType_EscortShip:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.GreatRoute, GameData.SeaWaySceneName, true);
                        PanelManage.me.BackPrevPanelDel(1);
                        break;
                    case BattleType.BattleType_Trial:
                        PanelManage.me.BackPrevPanelDel(1);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel);
                        break;
                    case BattleType.BattleType_Trian:
                        PanelManage.me.BackPrevPanelDel(1);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel);
                        break;
                    case BattleType.BattleType_GodAnimal:
                        PanelManage.me.BackPrevPanelDel(1);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel);
                        break;
                    case BattleType.BattleType_Exped:
                        PanelManage.me.BackPrevPanelDel(1);
                        Singleton<ExpedBeforeBattle>.me.ReturnExpedBefore();
                        break;
                    case BattleType.BattleType_LabourIns:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel);
                        break;
                    case BattleType.BattleType_HeroTrain:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel);
                        break;
                    case BattleType.BattleType_WorldBoss:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel);
                        break;
                    case BattleType.BattleType_ThousandLayersTower:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel);
                        break;
                    case BattleType.BattleType_Jiewel_Occupy:
                    case BattleType.BattleType_Jiewel_Capture:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel);
                        break;
                }
            }
            else if (battleResult.battleResultType == BattleResultType.BattleSkip)
            {
                // A skip finishes arena, cross arena and mine Capture with callback true, so their
                // finish reply goes straight to the handler instead of into the cache. The seaway
                // modes send nothing and use the reward data stored at start. Other types do
                // nothing on a skip.
                switch (battleResult.battleData.battleType)
                {
                    //竞技场
                    case BattleType.BattleType_Arena:
                        ReqFinishArenaBattleClient(true, true);
                        break;
                    //竞技场-在线
                    case BattleType.BattleType_ArenaOnLine:
                        ReqFinishArenaOnLineBattleClient(true, true);
                        break;
                    //领地异族-占领
                    case BattleType.BattleType_EscortLand:
                        FinishEscortLandBattleClient(false);
                        break;
                    //领地异族-抢夺
                    case BattleType.BattleType_EscortShip:
                        FinishEscortShipBattleClient(false);
                        break;
                    //矿场-占领
                    case BattleType.BattleType_Jiewel_Capture:
                        ReqFinishMineBattleClient(true, true);
                        break;
                }
            }
            else
            {
                // For example, BattleSucceed gives iswin true and any other result gives false.
                // The seaway, trial, train, god-animal, expedition, arena, tower, labour, world
                // boss and mine handlers ignore iswin and take the outcome from server data
                // instead.
                bool iswin = (battleResult.battleResultType == BattleResultType.BattleSucceed);
                switch (battleResult.battleData.battleType)
                {
                    case BattleType.BattleType_None:
                        FinishInstanceBattleClient(iswin);
                        break;
                    case BattleType.BattleType_Arena:
                        FinishArenaBattleClient(iswin);
                        break;
                    case BattleType.BattleType_ArenaOnLine:
                        FinishArenaOnLineBattleClient(iswin);
                        break;
                    case BattleType.BattleType_EscortLand:
                        FinishEscortLandBattleClient(iswin);
                        break;
                    case BattleType.BattleType_EscortShip:
                        FinishEscortShipBattleClient(iswin);
                        break;
                    case BattleType.BattleType_Trial:
                        FinishTrialBattleClient(iswin);
                        break;
                    case BattleType.BattleType_Trian:
                        FinishTrianBattleClient(iswin);
                        break;
                    case BattleType.BattleType_GodAnimal:
                        FinishGodAnimalBattleClient(iswin);
                        break;
                    case BattleType.BattleType_Exped:
                        FinishExpedBattleClient(iswin);
                        break;
                    case BattleType.BattleType_LabourIns:
                        FinishLabpurInsBattleClient(iswin);
                        break;
                    case BattleType.BattleType_HeroTrain:
                        FinishHeroTrainBattleClient(iswin);
                        break;
                    case BattleType.BattleType_WorldBoss:
                        FinishWorldBossBattleClient(iswin);
                        break;
                    case BattleType.BattleType_ThousandLayersTower:
                        FinishThousandLayersTowerBattleClient(iswin);
                        break;
                    case BattleType.BattleType_Jiewel_Occupy:
                    case BattleType.BattleType_Jiewel_Capture:
                        FinishMineBattleClient(iswin);
                        break;
                }
            }
        }
        //关卡结束请求,返回第一批关卡战斗结束数据
        public void OnBattleOverRequest(bool isSucceed,BattleType battleType)
        {
            // Sends the finish request for the battle's type. Its reply fills
            // battleEndDataMsgCaches through OnBattleOverCallBack, and OnBattleClientOver's Finish
            // handlers read that cache, so this reply has to arrive before the result is
            // dispatched. EscortLand, EscortShip and KOF have no case here and send nothing.
            switch (battleType)
            {
                case BattleType.BattleType_None:
                    ReqFinishInstanceBattleClient(isSucceed);
                    break;
                //竞技场
                case BattleType.BattleType_Arena:
                    ReqFinishArenaBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_ArenaOnLine:
                    ReqFinishArenaOnLineBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_Trial:
                    ReqFinishTrialBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_Trian:
                    ReqFinishTrianBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_GodAnimal:
                    ReqFinishGodAnimalBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_Exped:
                    ReqFinishExpedBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_LabourIns:
                    ReqFinishLabpurInsBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_HeroTrain:
                    ReqFinishHeroTrainBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_WorldBoss:
                    ReqFinishWorldBossBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_ThousandLayersTower:
                    ReqFinishThousandLayersTowerBattleClient(isSucceed);
                    break;
                case BattleType.BattleType_Jiewel_Occupy:
                case BattleType.BattleType_Jiewel_Capture:
                    ReqFinishMineBattleClient(isSucceed);
                    break;
            }
        }

        /// <summary>
        /// StartBattle resets this to false. The expedition and tower finish requests read it to
        /// build the result from FillFakeBattleResult instead of the controller's data. Nothing in
        /// this class sets it to true.
        /// </summary>
        public bool IsStrengthBattleOver;
        //缓存第一批结束数据
        void OnBattleOverCallBack(List<MsgData> msgDatas)
        {
            // A null reply leaves the cache as it was. Otherwise the cache is cleared and refilled
            // with new MsgData objects built from each message's id and data, in the reply's
            // order.
            if (null == msgDatas)
            {
                return;
            }
           
            battleEndDataMsgCaches.Clear();
            for (int i = 0; i < msgDatas.Count; i++)
            {
                MsgData msgData = new MsgData(msgDatas[i].MsgId, msgDatas[i].Data);
                battleEndDataMsgCaches.Add(msgData);
            }
        }

        //副本-第一批关卡结束请求
        public void ReqFinishInstanceBattleClient(bool iswin = false)
        {
            // Only a win sends the star count, call-animal step and manual-input queue, and routes
            // the reply into the cache. A loss sends star 0 and queue 0 with no callback, so the
            // cache stays as StartBattle left it. FinishInstanceBattleClient never reads the cache
            // on a loss.
            if (iswin)
            {
                string queueString = GetManualsString();
                int instanceCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
                HttpMgr.me.SendMsg("instance/finish", OnBattleOverCallBack, false, UrlParam.GenParams("star", BattleManageController.Instance.GetPVEResultData().star),
                    UrlParam.GenParams("type", GameData.Ins.mCurrentInstanceType + 1),
                    UrlParam.GenParams("cid", GameData.Ins.currentInsanceChapter + 1),
                    UrlParam.GenParams("index", GameData.Ins.currentInstanceStep + 1),
                    UrlParam.GenParams("callAnimalStep", instanceCallAnimalStep),
                    UrlParam.GenParams("queue", queueString));
            }
            else
            {
                HttpMgr.me.SendMsg("instance/finish", null, false, UrlParam.GenParams("star", 0),
                    UrlParam.GenParams("type", GameData.Ins.mCurrentInstanceType + 1),
                    UrlParam.GenParams("cid", GameData.Ins.currentInsanceChapter + 1),
                    UrlParam.GenParams("index", GameData.Ins.currentInstanceStep + 1),
                    UrlParam.GenParams("queue", 0));
            }
        }
        //副本-第二批关卡结束
        public void FinishInstanceBattleClient(bool iswin = false)
        {
            if (iswin)
            {
                // On a win, the cached first-batch reply goes to the win data as a
                // Battle_Result_To_Default result.
                OnInstanceBattleSuc(battleEndDataMsgCaches);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
            }
        }


        void OnInstanceBattleSuc(List<MsgData> jsonList)
        {
            DataManager.getWinData().OnFinishInstance(jsonList, EnumType.SceneTypeEnum.Battle_Result_To_Default);
        }

        #region 远征战斗结束
        public void ReqFinishExpedBattleClient(bool iswin = false)
        {
            // Builds the expedition result, logs it, copies each side's HP and MP into the
            // player's expedition records, and then sends the serialized result as "hp" together
            // with the manual queue and call-animal step.
            PVPBattleResultData result = new PVPBattleResultData();
            result.Reset();
            // In the strength path the result is faked and only WinBattle comes from iswin.
            // Otherwise the controller's PVP result replaces the freshly reset object.
            if(IsStrengthBattleOver)
            {
                BattleClient.me.FillFakeBattleResult(ref result);
                result.WinBattle = iswin;
            }
            else
            {
                result = BattleManageController.Instance.GetPVPBattleResultData();
            }
            
            string resultStr = MsgJson.JsonSerializeObject<PVPBattleResultData>(result);
            Debuger.LogWarning(resultStr);
            //临时保存双方的血量和蓝

            //己方信息
            for(int i = 0;i<result.Self.Count;i++)
            {
                // HP and MP are stored only for cards that CardList.GetSingleGodCard does not
                // find. A missing CardsInfo entry is created first so the two assignments below
                // have a target.
                if(Singleton<CardList>.me.GetSingleGodCard(result.Self[i].Id) == null)
                {
                    if(!UserData.me.player.Expd.CardsInfo.ContainsKey(result.Self[i].Id))
                    {
                       UserData.me.player.Expd.CardsInfo[result.Self[i].Id] = new ExpdCardsInfo();
                    }
                    UserData.me.player.Expd.CardsInfo[result.Self[i].Id].Hp = result.Self[i].Hp;
                    UserData.me.player.Expd.CardsInfo[result.Self[i].Id].Mp = result.Self[i].Mp;
                }
            }
            //别人的信息
            for(int i = 0;i<result.Target.Count;i++)
            {
                // Enemy records are indexed first by the crusade id and then by the card id. A
                // target at 0 HP has its MP set to 0 before the MP is stored.
                UserData.me.player.Expd.EnemyCardsInfo[DataManager.getCrusadeData().mId][result.Target[i].Id].Hp = result.Target[i].Hp;
                if(result.Target[i].Hp == 0)
                {
                    result.Target[i].Mp =0;
                }
                UserData.me.player.Expd.EnemyCardsInfo[DataManager.getCrusadeData().mId][result.Target[i].Id].Mp = result.Target[i].Mp;
            }
            string queueString = GetManualsString();
            int instanceCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
            HttpMgr.me.SendMsg("expd/finish", OnBattleOverCallBack, false, 
                UrlParam.GenParams("hp",resultStr),
                UrlParam.GenParams("callAnimalStep",instanceCallAnimalStep),
                UrlParam.GenParams("queue",queueString));
            
        }
        public void FinishExpedBattleClient(bool iswin = false)
        {
            // The outcome comes from the cached ACK_EXPD_STOP message, not from iswin.
            OnFinishBattleHandle(battleEndDataMsgCaches);
        }

        void OnFinishBattleHandle(List<MsgData> listData)
        {
            for (var i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                // Only the first ACK_EXPD_STOP is handled. It updates Progress. A win then
                // increments WinCount and passes the whole list to the crusade treasure handler,
                // and a loss opens the fail panel.
                if (msgId == System.Convert.ToInt32(MsgId.ACK_EXPD_STOP))
                {
                    PanelManage.me.HideAll();
                    Net.Data.ExpdBattleFinishMsg winData = MsgJson.JsonDeserializeObject<Net.Data.ExpdBattleFinishMsg>(listData[i].Data);
                    UserData.me.player.Expd.Progress = winData.Progress;
                    if(winData.Winbattle)
                    {
                        UserData.me.player.Expd.WinCount++;
                        DataManager.getCrusadeData().OnTreasureHandle(listData);
                    }
                    else
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
                        
                    }
                    break;
                }
            }
        }
        #endregion

        #region 竞技场战斗结束
        public void ReqFinishArenaBattleClient(bool iswin = false, bool callback = false)
        {
            // The server-side PVP result is serialized and sent as "hp" in both branches, along
            // with the manual queue.
            PVPBattleResultData result = BattleManageController.Instance.GetPVPServerResultData();
            string resultStr = MsgJson.JsonSerializeObject<PVPBattleResultData>(result);
            string queueStr = GetManualsString();
            string check = string.Empty;
           
            // mIsTop is cleared before sending, so only an ACK_ARENA_HISTORY_TOP in the reply can
            // set it again. With callback true, as on the skip path, the reply goes straight to
            // OnChallengeFinishHandle. Otherwise it is cached for FinishArenaBattleClient.
            DataManager.getArenaData().mIsTop = false;
            if (callback)
            {
                 HttpMgr.me.SendMsg("arena/finish", OnChallengeFinishHandle, false,
                    UrlParam.GenParams("pid", DataManager.getArenaData().mId),
                    UrlParam.GenParams("queue", queueStr),
                    UrlParam.GenParams("checking", check),
                    UrlParam.GenParams("hp", resultStr));
            }
            else
            {
                HttpMgr.me.SendMsg("arena/finish", OnBattleOverCallBack, false,
                    UrlParam.GenParams("pid", DataManager.getArenaData().mId),
                    UrlParam.GenParams("queue", queueStr),
                    UrlParam.GenParams("checking", check),
                    UrlParam.GenParams("hp", resultStr));
            }
        }

        public void FinishArenaBattleClient(bool iswin = false)
        {
            OnChallengeFinishHandle(battleEndDataMsgCaches);
        }
        #endregion

        #region 竞技场-在线 战斗结束
        public void ReqFinishArenaOnLineBattleClient(bool iswin = false, bool callback = false)
        {
            PVPBattleResultData result = BattleManageController.Instance.GetPVPServerResultData();
            string resultStr = MsgJson.JsonSerializeObject<PVPBattleResultData>(result);
            string queueStr = GetManualsString();
            string check = string.Empty;

            // Same shape as the arena request but sent to cross/finish with the online arena's
            // mId. It still clears mIsTop on the regular arena data, and a skip routes the reply
            // to OnOnLineChallengeFinishHandle.
            DataManager.getArenaData().mIsTop = false;
            if (callback)
            {
                HttpMgr.me.SendMsg("cross/finish", OnOnLineChallengeFinishHandle, false,
                   UrlParam.GenParams("pid", DataManager.getArenaOnlineData().mId),
                   UrlParam.GenParams("queue", queueStr),
                   UrlParam.GenParams("checking", check),
                   UrlParam.GenParams("hp", resultStr));
            }
            else
            {
                HttpMgr.me.SendMsg("cross/finish", OnBattleOverCallBack, false,
                    UrlParam.GenParams("pid", DataManager.getArenaOnlineData().mId),
                    UrlParam.GenParams("queue", queueStr),
                    UrlParam.GenParams("checking", check),
                    UrlParam.GenParams("hp", resultStr));
            }
        }

        public void FinishArenaOnLineBattleClient(bool iswin = false)
        {
            OnOnLineChallengeFinishHandle(battleEndDataMsgCaches);
        }
        #endregion

        //竞技场挑战成功数据
        
        void OnChallengeFinishHandle(List<MsgData> listData)
        {
            // Every message is scanned. The finish message sets the scene type and opens the win
            // or fail panel. A history-top message fills the arena data's mIsTop and mHisTopData.
            // A cross-arena history-top message updates HistoryTop, and also updates TopData when
            // it exists.
            Debuger.Log("OnChallengeFinishHandle:");            
            for (var i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                if (msgId == System.Convert.ToInt32(MsgId.ACK_ARENA_FINISH))
                {
                    PanelManage.me.HideAll();
                    Net.Data.ArenaBattleFinish arenaResult = MsgJson.JsonDeserializeObject<Net.Data.ArenaBattleFinish>(listData[i].Data);
                    GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Arena;
                    if (arenaResult.BattleWin)
                    {
                        // On a win, the player's arena position becomes the target's position
                        // before the win data shows the result.
                        UserData.me.player.Arena.TopData.Position = arenaResult.TargetPos;
                        DataManager.getWinData().OnFinishInstance(listData, EnumType.SceneTypeEnum.Battle_Result_To_Arena);
                    }
                    else
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
                    }
                }
                else if (msgId == System.Convert.ToInt32(MsgId.ACK_ARENA_HISTORY_TOP))
                {
                    UiArenaData arenaData = DataManager.getArenaData();
                    arenaData.mIsTop = true;
                    arenaData.mHisTopData = MsgJson.JsonDeserializeObject<ArenaHistoryTop>(listData[i].Data);
                    Debug.LogWarning("ArenaHistoryTop:mIsTop(" + arenaData.mIsTop + "),CurPos(" + arenaData.mHisTopData.CurPos + "),Diff("+arenaData.mHisTopData.Diff+"),Diamond("+arenaData.mHisTopData.Diamond+")");
                }
                //跨服竟技场结束
                else if(msgId == System.Convert.ToInt32(MsgId.ACK_CROSS_ARENA_HISTORY_TOP))
                {
                    ArenaHistoryTop arenaData = MsgJson.JsonDeserializeObject<ArenaHistoryTop>(listData[i].Data);
                    if (UserData.me.player.CrossArena.TopData != null)
                    {
                        UserData.me.player.CrossArena.TopData.HistoryTop = arenaData.CurPos;
                    }
                    UserData.me.player.CrossArena.HistoryTop = arenaData.CurPos;
                }
            } 
        }

        void OnOnLineChallengeFinishHandle(List<MsgData> listData)
        {
            Debuger.Log("OnChallengeFinishHandle:");
            for (var i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                Debug.LogWarning("OnChallengeFinishHandle:"+msgId);
                // Only ACK_CROSS_ARENA_FINISH is acted on. A win records the target position,
                // keeps the finish data on the online arena data and shows the
                // Battle_Result_To_ArenaOnline result.
                if (msgId == System.Convert.ToInt32(MsgId.ACK_CROSS_ARENA_FINISH))
                {
                    PanelManage.me.HideAll();
                    Net.Data.ArenaBattleFinish arenaResult = MsgJson.JsonDeserializeObject<Net.Data.ArenaBattleFinish>(listData[i].Data);
                    GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_ArenaOnline;
                    if (arenaResult.BattleWin)
                    {
                        UserData.me.player.CrossArena.TopData.Position = arenaResult.TargetPos;
                        DataManager.getArenaOnlineData().battleFinishData = arenaResult;
                        DataManager.getWinData().OnFinishInstance(listData, EnumType.SceneTypeEnum.Battle_Result_To_ArenaOnline);
                    }
                    else
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
                    }
                    
                }
            }
        }

        //发送军团战战斗成功的消息
        public void FinishEscortLandBattleClient(bool iswin = false)
        {
            // Win or loss comes from the server result's WinBattle, not from iswin. The rewards
            // are the reward data that the PVP start callback stored on a win, so no finish
            // request is needed here.
            PVPBattleResultData result = BattleManageController.Instance.GetPVPServerResultData();
            Debuger.Log("FinishEscortShipBattleClient:WinBattle(" + result.WinBattle + ")");
            PanelManage.me.HideAll();
            if (result.WinBattle)
            {
                DataManager.getWinData().OnFinishInstance(BattleManageController.Instance.GetRewardNetData(), EnumType.SceneTypeEnum.Battle_Result_To_SeawayLand);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
            }
        }
        //发送抢夺商船守卫战斗成功消息
        public void FinishEscortShipBattleClient(bool iswin = false)
        {
            // Mirrors the land handler, using the Battle_Result_To_SeawayShip scene type for the
            // win screen.
            PVPBattleResultData result = BattleManageController.Instance.GetPVPServerResultData();
            Debuger.Log("FinishEscortShipBattleClient:WinBattle(" + result.WinBattle + ")");
            PanelManage.me.HideAll();
            if (result.WinBattle)
            {
                DataManager.getWinData().OnFinishInstance(BattleManageController.Instance.GetRewardNetData(), EnumType.SceneTypeEnum.Battle_Result_To_SeawayShip);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
            }
        }

    

        //试炼-关卡结束请求
        public void ReqFinishTrialBattleClient(bool iswin = false)
        {
            // The star count comes from the controller's PVE result. Type 6 and
            // mFirstIndex/mSecondIndex repeat the values from the trial start request.
            string queueStr = GetManualsString();
            int trialCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
            HttpMgr.me.SendMsg("trial/finish", OnBattleOverCallBack, false, UrlParam.GenParams("type", 6),
                UrlParam.GenParams("cid", mFirstIndex),
                UrlParam.GenParams("index", mSecondIndex),
                UrlParam.GenParams("star", BattleManageController.Instance.GetPVEResultData().star),
                UrlParam.GenParams("queue", queueStr),
                UrlParam.GenParams("callAnimalStep", trialCallAnimalStep));
        }
        //试炼-关卡结束
        public void FinishTrialBattleClient(bool iswin = false)
        {
            onTrialFinishHandle(battleEndDataMsgCaches);
        }

        void onTrialFinishHandle(List<MsgData> listData)
        {
            PanelManage.me.HideAll();
            // A win is inferred from any ACK_REFTIME_CHANGE message in the cache. A list holding
            // one opens the trial win screen. A list without one, including an empty cache, opens
            // the fail panel.
            bool isWin = false;
            for (var i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == System.Convert.ToInt32(MsgId.ACK_REFTIME_CHANGE))
                {
                    isWin = true;
                }
            }
            if (isWin)
            {
                DataManager.getWinData().OnFinishInstance(listData, EnumType.SceneTypeEnum.Battle_Result_To_Trial);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
            }
        }

        //修炼-关卡结束请求
        public void ReqFinishTrianBattleClient(bool iswin = false)
        {
            string queueStr = GetManualsString();
            int trianCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
            HttpMgr.me.SendMsg("activity/finish", OnBattleOverCallBack, false, UrlParam.GenParams("star", BattleManageController.Instance.GetPVEResultData().star),
                UrlParam.GenParams("type", 7),
                UrlParam.GenParams("cid", mFirstIndex),
                UrlParam.GenParams("index", mSecondIndex),
                UrlParam.GenParams("queue", queueStr),
                UrlParam.GenParams("callAnimalStep", trianCallAnimalStep));
        }
        //修炼-关卡结束
        public void FinishTrianBattleClient(bool iswin = false)
        {
            onTrianFinishHandle(battleEndDataMsgCaches);
        }

        void onTrianFinishHandle(List<MsgData> listData)
        {
            PanelManage.me.HideAll();
            // Uses the same ACK_REFTIME_CHANGE test as the trial handler, with the
            // Battle_Result_To_Trian scene type.
            bool isWin = false;
            for (var i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == System.Convert.ToInt32(MsgId.ACK_REFTIME_CHANGE))
                {
                    isWin = true;
                }
            }
            if (isWin)
            {
                DataManager.getWinData().OnFinishInstance(listData, EnumType.SceneTypeEnum.Battle_Result_To_Trian);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
            }
        }

        //无名神兽-关卡结束请求
        public void ReqFinishGodAnimalBattleClient(bool iswin = false)
        {
            string queueStr = GetManualsString();
            int godAnimalCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
            HttpMgr.me.SendMsg("animal/finish", OnBattleOverCallBack, false, UrlParam.GenParams("star", BattleManageController.Instance.GetPVEResultData().star),
                UrlParam.GenParams("type", 8),
                UrlParam.GenParams("cid", mFirstIndex),
                UrlParam.GenParams("index", mSecondIndex),
                UrlParam.GenParams("queue", queueStr),
                UrlParam.GenParams("callAnimalStep", godAnimalCallAnimalStep));
        }
        //无名神兽-关卡结束
        public void FinishGodAnimalBattleClient(bool iswin = false)
        {
            onGodAnimalFinishHandle(battleEndDataMsgCaches);
        }

        void onGodAnimalFinishHandle(List<MsgData> listData)
        {
            PanelManage.me.HideAll();
            // Uses the same ACK_REFTIME_CHANGE test again, with the Battle_Result_To_GodAnimal
            // scene type.
            bool isWin = false;
            for (var i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == System.Convert.ToInt32(MsgId.ACK_REFTIME_CHANGE))
                {
                    isWin = true;
                }
            }
            if (isWin)
            {
                DataManager.getWinData().OnFinishInstance(listData, EnumType.SceneTypeEnum.Battle_Result_To_GodAnimal);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
            }
        }

        //经典副本-军团boss结束请求
        public void ReqFinishLabpurInsBattleClient(bool iswin = false)
        {
            string queueStr = GetManualsString();
            int labourInsCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
            PVEBattleResultData pveBattleResultData = new PVEBattleResultData();
            Singleton<BattleClient>.me.FillPVEBattleResult(ref pveBattleResultData);
            // Damage is summed from the locally filled PVE statistics, counting only entries whose
            // RoleIndex is below 9. For example, entries (RoleIndex 2, DamageHp 100), (5, 50) and
            // (10, 900) give 150. The sum is a long so that large totals do not overflow.
            long damage = 0;
            for (int i = 0; i < pveBattleResultData.Statistics.StatsHpList.Count; i++)
            {
                if (pveBattleResultData.Statistics.StatsHpList[i].RoleIndex < 9)
                {
                    damage += pveBattleResultData.Statistics.StatsHpList[i].DamageHp;
                }
            }
            HttpMgr.me.SendMsg("labour/ifinish", OnBattleOverCallBack, false, UrlParam.GenParams("damage", damage),
                UrlParam.GenParams("type", 3),
                UrlParam.GenParams("cid", mFirstIndex),
                UrlParam.GenParams("index", mSecondIndex),
                UrlParam.GenParams("queue", queueStr),
                UrlParam.GenParams("callAnimalStep", labourInsCallAnimalStep));
            Logger.me.Close();
        }
        //经典副本-军团boss结束
        public void FinishLabpurInsBattleClient(bool iswin = false)
        {
            onLabourInsFinishHandle(battleEndDataMsgCaches);
        }

        void onLabourInsFinishHandle(List<MsgData> listData)
        {
            PanelManage.me.HideAll();
            // The labour finish data handles the whole cached list, win or loss, so this method
            // makes no win check of its own.
            DataManager.getLabourInsFinishData().OnFinishLabourIns(listData);
        }

        //武将历练-关卡结束请求
        public void ReqFinishHeroTrainBattleClient(bool iswin = false)
        {
            // star stays 0 on a loss. A win reads the PVE star count and caches the reply. A loss
            // sends with no callback, which matches FinishHeroTrainBattleClient opening the fail
            // panel without reading the cache.
            int star = 0;
            int type = 4;
            int cid = 4;
            int index = 1;
            int cardId;
            cardId = DataMgr.DataManager.getChallengeData().cardData.card.Id;
            int trianCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();

            if (iswin)
            {
                star = BattleManageController.Instance.GetPVEResultData().star;
                HttpMgr.me.SendMsg("break/finish", OnBattleOverCallBack, false, UrlParam.GenParams("star", star),
                UrlParam.GenParams("type", type),
                UrlParam.GenParams("cid", cid),
                UrlParam.GenParams("index", index),
                UrlParam.GenParams("card", cardId),
                UrlParam.GenParams("callAnimalStep", trianCallAnimalStep));
            }else
            {
                HttpMgr.me.SendMsg("break/finish", null, false, UrlParam.GenParams("star", star),
                UrlParam.GenParams("type", type),
                UrlParam.GenParams("cid", cid),
                UrlParam.GenParams("index", index),
                UrlParam.GenParams("card", cardId),
                UrlParam.GenParams("callAnimalStep", trianCallAnimalStep));
            }
        }
        //武将历练-关卡结束
        public void FinishHeroTrainBattleClient(bool iswin = false)
        {
            if (iswin)
            {
                // A win reuses the instance success path, so hero-train rewards are shown with the
                // Battle_Result_To_Default scene type.
                OnInstanceBattleSuc(battleEndDataMsgCaches);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
            }
        }


        // 世界BOSS挑战-关卡结束请求
        public  void ReqFinishWorldBossBattleClient(bool iswin = false)
        {
            string queueStr = GetManualsString();
            int worldBossCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
            PVEBattleResultData result = new PVEBattleResultData();
            Singleton<BattleClient>.me.FillPVEBattleResult(ref result);
            // Uses the same RoleIndex-below-9 sum as the labour request. For example, DamageHp 300
            // at RoleIndex 0 and 700 at RoleIndex 12 send damage 300.
            long wlBossHurt = 0;
            for (int i = 0; i < result.Statistics.StatsHpList.Count; i++)
            {
                if (result.Statistics.StatsHpList[i].RoleIndex < 9)
                {
                    wlBossHurt += result.Statistics.StatsHpList[i].DamageHp;
                }
            }
            HttpMgr.me.SendMsg("worldboss/finish", OnBattleOverCallBack, false, UrlParam.GenParams("damage", wlBossHurt),
                UrlParam.GenParams("queue", queueStr),
                UrlParam.GenParams("callAnimalStep", worldBossCallAnimalStep));
        }

        //世界BOSS挑战-关卡结束
        public void FinishWorldBossBattleClient(bool iswin = false)
        {
            onWorldBossFinishHandle(battleEndDataMsgCaches);
        }

        void onWorldBossFinishHandle(List<MsgData> listData)
        {

            PanelManage.me.HideAll();
            // For each ACK_WORLD_BOSS_INSTANCE_FINISH, curdamage is reset to 0 and rebuilt from
            // the server's statistics with the same RoleIndex-below-9 rule. The shown damage
            // therefore follows the server's numbers rather than the total this client sent.
            for (int i = 0;i<listData.Count;i++)
            {
                if(listData[i].MsgId == System.Convert.ToInt32(MsgId.ACK_WORLD_BOSS_INSTANCE_FINISH))
                {
                    PVEBattleClientFinishMsg winData = MsgJson.JsonDeserializeObject<PVEBattleClientFinishMsg>(listData[i].Data);
                    PVEBattleResultData result = new PVEBattleResultData();
                    Singleton<BattleClient>.me.FillPVEBattleResult(ref result);
                    
                    DataManager.getWordBossData().curdamage = 0;
                    for (int ii = 0; ii < winData.Result.Statistics.StatsHpList.Count; ii++)
                    {
                        if (winData.Result.Statistics.StatsHpList[ii].RoleIndex < 9)
                        {
                            DataManager.getWordBossData().curdamage += winData.Result.Statistics.StatsHpList[ii].DamageHp;
                        }
                    }
                }
            }
            
            // OnFinishWorldBoss receives the list whether or not that finish message was present.
            DataManager.getWordBossData().OnFinishWorldBoss(listData);
        }



        //千层塔-关卡结束请求
        public void ReqFinishThousandLayersTowerBattleClient(bool iswin = false)
        {

            PVPBattleResultData result = new PVPBattleResultData();
            result.Reset();
            // In the strength path the fake result takes WinBattle from iswin and gets Star 3 for
            // a win or 0 for a loss. Otherwise the controller's PVP result is used as it is.
            if (IsStrengthBattleOver)
            {
                BattleClient.me.FillFakeBattleResult(ref result);
                result.WinBattle = iswin;
                if (iswin)
                {
                    result.Star = 3;
                }
                else
                {
                    result.Star = 0;
                }
            }
            else
            {
                result = BattleManageController.Instance.GetPVPBattleResultData();
            }

            string resultStr = MsgJson.JsonSerializeObject<PVPBattleResultData>(result);
            Debuger.LogWarning(resultStr);

            
            Tower towerData = UserData.me.player.Tower;
            // The floor id is read again from OneceProgress, the same source the start request
            // used.
            int id = towerData.OneceProgress;

            string queueString = GetManualsString();
            int instanceCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
            HttpMgr.me.SendMsg("tower/finishfight", OnBattleOverCallBack, false,
                UrlParam.GenParams("id", id),
                UrlParam.GenParams("hp", resultStr),
                UrlParam.GenParams("queue", queueString),
                UrlParam.GenParams("callAnimalStep", instanceCallAnimalStep));
        }

        //千层塔-关卡结束
        public void FinishThousandLayersTowerBattleClient(bool iswin = false)
        {
            OnFinishThousandLayersTowerBattleHandle(battleEndDataMsgCaches);
        }
        #region 千层塔结束
        void OnFinishThousandLayersTowerBattleHandle(List<MsgData> listData)
        {
            for (var i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                // Only the first ACK_TOWER_STOP is handled. Its Win flag picks the win or fail
                // panel, and UpdatePanelState(false) runs in both cases.
                if (msgId == System.Convert.ToInt32(MsgId.ACK_TOWER_STOP))
                {
                    PanelManage.me.HideAll();
                    Net.Data.TowerStop resultData = MsgJson.JsonDeserializeObject<Net.Data.TowerStop>(listData[i].Data);
                    if (resultData.Win)
                    {
                        DataManager.getWinData().OnFinishInstance(listData, EnumType.SceneTypeEnum.Battle_Result_To_ThousandLayersTower);
                    }
                    else
                    {

                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);

                    }
                    DataManager.getQCTdata().UpdatePanelState(false);
                    break;
                }
            }
        }
        #endregion

        //挖矿-关卡结束请求
        public void ReqFinishMineBattleClient(bool isWin = false, bool callback=false)
        {
            // For Occupy the win flag is stored here from isWin. For Capture it was stored from
            // the server result at start. result goes out as 1 or 0. With callback true the reply
            // goes straight to OnFinishMineBattleHandle, and otherwise it is cached.
            if (currentBattleType == BattleType.BattleType_Jiewel_Occupy)
            {
                DataManager.getMineData().m_bIsBattleWin = isWin;
            }
                int result = isWin ? 1 : 0;
            if (callback)
            {
                string queueString = GetManualsString();
                int instanceCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
                HttpMgr.me.SendMsg("minecave/finish", OnFinishMineBattleHandle, false,
                    UrlParam.GenParams("queue", queueString),
                    UrlParam.GenParams("callAnimalStep", instanceCallAnimalStep),
                    UrlParam.GenParams("star", BattleManageController.Instance.GetPVEResultData().star),
                    UrlParam.GenParams("type", 9),
                    UrlParam.GenParams("result", result));
            }
            else
            {
                string queueString = GetManualsString();
                int instanceCallAnimalStep = BattleManageController.Instance.GetCallAnimalStep();
                HttpMgr.me.SendMsg("minecave/finish", OnBattleOverCallBack, false,
                    UrlParam.GenParams("queue", queueString),
                    UrlParam.GenParams("callAnimalStep", instanceCallAnimalStep),
                    UrlParam.GenParams("star", BattleManageController.Instance.GetPVEResultData().star),
                    UrlParam.GenParams("type", 9),
                    UrlParam.GenParams("result", result));
            }
        }

        //挖矿-关卡结束
        public void FinishMineBattleClient(bool isWin = false)
        {
            OnFinishMineBattleHandle(battleEndDataMsgCaches);
        }

        #region 挖矿系统结束
        void OnFinishMineBattleHandle(List<MsgData> listData)
        {
            // Win or loss is read from m_bIsBattleWin, not from the list. The list only feeds the
            // win screen.
            bool isWin = DataManager.getMineData().m_bIsBattleWin;
            if (isWin)
            {
                DataManager.getWinData().OnFinishInstance(listData, EnumType.SceneTypeEnum.Battle_Result_To_Mine);
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BattleFailPanel, null, true);
            }
        }

        #endregion


        #region 大招序列数据
        public string GetBigSkillProcessString()
        {
            Queue<BigSkillProcess> bigSkillProcesses = new Queue<BigSkillProcess>();
            StringBuilder bigSkillStr = new StringBuilder();
            foreach (BigSkillProcess bigSkillProcess in bigSkillProcesses)
            {
                bigSkillStr.Append(bigSkillProcess.GetStringValue());
            }
            if (bigSkillStr.ToString().Length > 0)
            {
                bigSkillStr.Remove(0, 1);
            }
            return bigSkillStr.ToString();
        }
        #endregion

        //操作队列
        public string GetManualsString()
        {
            // Serializes BattleHostImpl's manual-input queue. A zero-length result is replaced by
            // "[]", so a "queue" built here is JSON array text. It is used by every finish request
            // that sends "queue", except the instance loss branch, which sends 0.
            Queue<BattleInterface.ManualInputData> manuals = BattleHostImpl.me.GetManualQueue ();
            string retStr = MsgJson.JsonSerializeObject<Queue<BattleInterface.ManualInputData>> (manuals);
            return (retStr.Length == 0)?"[]":retStr;
        }

        #region GM作弊，发送自动结束PVE关卡消息
		public void SendPVEBattleCheat(BattleType eBattleType)
        {
            // bIsHighType is true when mCurrentInstanceType is 1 or more, and it only changes the
            // result for BattleType_None. cid and index stay 0 for types without a case, and
            // expedition sends only the crusade id as cid.
            bool bIsHighType = ((GameData.Ins.mCurrentInstanceType >= 1) ? true : false);
            BattlePveType iBattlePveType = GetNetPVETypeFromBattleType(eBattleType, bIsHighType);
            int cid = 0;
            int index = 0;
            switch (eBattleType)
            {
                case BattleType.BattleType_None:
                    {//战役关卡
                        cid = GameData.Ins.currentInsanceChapter + 1;
                        index = GameData.Ins.currentInstanceStep + 1;
                    }
                    break;
                case BattleType.BattleType_Trial:
                case BattleType.BattleType_Trian:
                case BattleType.BattleType_GodAnimal:
                    {
                        cid = mFirstIndex;
                        index = mSecondIndex;
                    }
                    break;
                case BattleType.BattleType_Exped:
                    {
                        cid = DataManager.getCrusadeData().mId;
                    }
                    break;
            }
            HttpMgr.me.SendMsg("battle/cheat", null, false,
                UrlParam.GenParams("type", (int)iBattlePveType),
                UrlParam.GenParams("cid", cid),
                UrlParam.GenParams("index", index));
        }

        //根据前端BattleType得到后端PVE类型
        private BattlePveType GetNetPVETypeFromBattleType(BattleType eBattleType, bool bIsHighType)
        {
            // Types without a case fall back to InstanceType. For example, BattleType_None with
            // bIsHighType true gives InstanceHighType, and BattleType_Arena gives InstanceType.
            BattlePveType iBattlePveType = BattlePveType.InstanceType;
            switch (eBattleType)
            {
                case BattleType.BattleType_None:
                    { //战役
                        iBattlePveType = BattlePveType.InstanceType;
                        if (bIsHighType)
                        {
                            iBattlePveType = BattlePveType.InstanceHighType;
                        }
                    }
                    break;
                case BattleType.BattleType_Trial:
                    { //试炼
                        iBattlePveType = BattlePveType.TrialType;
                    }
                    break;
                case BattleType.BattleType_Trian:
                    { //修炼
                        iBattlePveType = BattlePveType.CoinAndExpType;
                    }
                    break;
                case BattleType.BattleType_GodAnimal:
                    { //无名神兽
                        iBattlePveType = BattlePveType.GodAnimalType;
                    }
                    break;
                case BattleType.BattleType_Exped:
                    { //远征副本
                        iBattlePveType = BattlePveType.CrusadeType;
                    }
                    break;
            }
            return iBattlePveType;
        }
        #endregion
    }
}
