/*
 * Builds a battle from start data, loads its scene, sets up the battle systems once the scene is
 * ready, and tears the battle down and reports the result when it ends. StartBattle resets the
 * host and the object pool, stores the end callback, then sends each battle type to a PvE path, a
 * single-wave two-camp path or a fixed fake battle. Each path fills the shared currentBattleData
 * and registers LoadBattleSceneOver to run when the scene finishes loading. Exped is the
 * exception: its path calls LoadBattleSceneOver directly. LoadBattleSceneOver rebuilds the battle
 * object and initializes the scene, logic and UI. EndBattle restores play state, clears pools, UI
 * and audio, then passes battleResultData to cbBattleOver, either at once or, for skips, through
 * BattleSkipHandle and Cheer.
 */
using System;
using System.Collections.Generic;
using BattleInterface;
using DataMgr;
using UnityEngine;
using UI;
using Client;
using Client.Data;

namespace BattleClient
{
    public class BattleManageController
    {
        /// <summary>
        /// Created on the first read of Instance and kept for the rest of the run, so all fields
        /// below carry over from one battle to the next.
        /// </summary>
        static private BattleManageController instance;
        /// <summary>
        /// Scene names for each PvE wave, rebuilt by StartInstanceBattle and read by wave index in
        /// FillMonsterRoundData.
        /// </summary>
        private List<string> battleScenes = new List<string>();

        /// <summary>
        /// A single object reused for every battle; each start path calls Reset on it before
        /// filling it, and battleResultData points at it.
        /// </summary>
        public BattleData currentBattleData = new BattleData();
        /// <summary>
        /// Replaced with a fresh object on every StartBattle, then handed to cbBattleOver when the
        /// battle ends.
        /// </summary>
        public BattleResultData battleResultData;


        /// <summary>
        /// Result gathered on the client by FillBattleData, and reset at the start of a live
        /// host-checked battle and again at every EndBattle.
        /// </summary>
        private PVPBattleResultData m_pvpCurResultData = new PVPBattleResultData();
        /// <summary>
        /// Final result sent by the server with the start data, stored only for host-checked types
        /// that are not replays; BattleSkipHandle applies it when a battle is skipped.
        /// </summary>
        private PVPBattleResultData m_pvpServerResultData;


        /// <summary>
        /// Reward messages copied in by SetRewardNetData and returned as-is by GetRewardNetData.
        /// </summary>
        private List<Net.MsgData> m_listRewardNetData = new List<Net.MsgData>();

        public BattleManageController()
        {
            
        }

        public static BattleManageController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BattleManageController();
                }
                return instance;
            }
        }

        /// <summary>
        /// Steps run in a fixed order: the host is reinitialized and pooled objects are dropped
        /// before any battle data is built, and a new result object is linked to currentBattleData
        /// so later fills show up in the result passed to the callback.
        /// </summary>
        public void StartBattle(BattleStartData battleStartData, OnBattleOver cb)
        {
            Debuger.Log("BattleManageController.StartBattle:battleType(" + battleStartData.battleType + ")");

            InitData initData = HostHelper.DefaultInitData(false, false);

            //初始化Host
            GetHost.Get().Init(initData);

            Singleton<ObjectsPoolMgr>.me.RemoveAll();

            battleResultData = new BattleResultData();
            currentBattleData.battleType = battleStartData.battleType;
            battleResultData.battleData = currentBattleData;

            // For a live (non-replay) host-checked battle, keep the server's result for a possible
            // skip and clear the client result, so nothing from the previous battle leaks in.
            if (Singleton<BattleClient>.me.IsHostCheckBattleType(battleStartData.battleType))
            {
                if (!battleStartData.replay)
                {
                    m_pvpServerResultData = battleStartData.pvpResultData;
                    m_pvpCurResultData.Reset();
                }
            }

            // The callback is only stored here; it is invoked later from EndBattle,
            // BattleSkipHandle or Cheer.
            cbBattleOver = cb;
            ReadyStartBattle(battleStartData);
        }

        /// <summary>
        /// Play state and a time scale of 1 are restored before teardown, so that when a skip
        /// animates roles and waits before cheering, it runs unpaused at normal speed.
        /// </summary>
        public void EndBattle(BattleResultType resultType)
        {
            Singleton<BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
            Time.timeScale = 1;//固定速度1

            // Cleared here for every result type; for a success or failure, FillBattleData refills
            // it below.
            m_pvpCurResultData.Reset();
            battleResultData.battleResultType = resultType;

            Singleton<BattleClient>.me.bullets.Reset();
            Singleton<ObjectsPoolMgr>.me.RemoveAll();

            PanelManage.me.HideAll();

            AudioManager.me.RemoveAll();

            // BattleBreak leaves for the default scene, BattleSkip applies the server outcome, and
            // BattleSucceed or BattleFailed record the client result; any other value only falls
            // through to the callback.
            switch (resultType)
            {
                case BattleResultType.BattleBreak:
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.Null, GameData.DefSceneName, true);
                        // Leaving a thousand-layers tower battle resets the tower state index to
                        // 0, flags the return as coming from the activity, and goes back one
                        // panel.
                        if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_ThousandLayersTower)
                        {
                            DataManager.getQCTdata().stateIndex = 0;
                            DataManager.getQCTdata().IsFromActivity = true;
                            PanelManage.me.BackPrevPanelDel(1);
                        }
                        BattleClientSystem.GetInstance.OnEventBattleExit();
                        AudioManager.me.StopChannel(AudioManager.ChannelName.Dialogue);
                        AudioManager.me.StopChannel(AudioManager.ChannelName.SkillSound);
                        AudioManager.me.StopChannel(AudioManager.ChannelName.Sound);
                        Singleton<BattleClient>.me.QuitBattle();
                        break;
                    }
                // For a host-checked type, the battle is quit and BattleSkipHandle calls
                // cbBattleOver itself, immediately or after the win animation; for other types
                // this case does nothing, and the check below also skips the callback.
                case BattleResultType.BattleSkip:
                    {
                        if (Singleton<BattleClient>.me.IsHostCheckBattleType(currentBattleData.battleType))
                        {
                            BattleClientSystem.GetInstance.OnEventBattleExit();
                            AudioManager.me.StopChannel(AudioManager.ChannelName.Dialogue);
                            AudioManager.me.StopChannel(AudioManager.ChannelName.SkillSound);
                            AudioManager.me.StopChannel(AudioManager.ChannelName.Sound);
                            Singleton<BattleClient>.me.QuitBattle();
                            BattleSkipHandle();
                            break;
                        }
                        break;
                    }
                case BattleResultType.BattleSucceed:
                case BattleResultType.BattleFailed:
                    {

                        FillBattleData();
                        break;
                    }
            }


            // A skip's callback comes from BattleSkipHandle or Cheer, so calling it here too would
            // report the battle twice.
            if (resultType != BattleResultType.BattleSkip)
            {
                cbBattleOver(battleResultData);//战斗内部关闭回调
            }
        }
        /// <summary>
        /// A live host-checked battle is always recorded from BattleClient. Otherwise only Exped
        /// and thousand-layers tower battles are recorded, and only while IsStrengthBattleOver is
        /// false. In every other case the result stays reset.
        /// </summary>
        public void FillBattleData()
        {
            m_pvpCurResultData.Reset();
            if (!Singleton<BattleClient>.me.replay && Singleton<BattleClient>.me.IsHostCheckBattleType(currentBattleData.battleType))
            {
                Singleton<BattleClient>.me.FillPVPBattleResult(ref m_pvpCurResultData);
            }
            else
            {
                //经验副本和千层塔记录战绩数据
                if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_Exped ||
                    Singleton<BattleClient>.me.battleType == BattleType.BattleType_ThousandLayersTower)
                {
                    if (!Singleton<BattleStartEndData>.me.IsStrengthBattleOver)
                    {
                        Singleton<BattleClient>.me.FillPVPBattleResult(ref m_pvpCurResultData);
                    }
                }
            }
        }

        /// <summary>
        /// PvE-style types go through the instance table. Arena, online arena, escort and KOF look
        /// up a fixed instance row for their scene and keep "BattleScene010" if the row is missing.
        /// Exped, tower and jewel capture use hard-coded scenes. Types not listed start nothing.
        /// </summary>
        private void ReadyStartBattle(BattleStartData startdata)
        {
            switch (startdata.battleType)
            {
                case BattleType.BattleType_None:
                case BattleType.BattleType_Trial:
                case BattleType.BattleType_Trian:
                case BattleType.BattleType_GodAnimal:
                case BattleType.BattleType_LabourIns:
                case BattleType.BattleType_HeroTrain:
                case BattleType.BattleType_WorldBoss:
                case BattleType.BattleType_Jiewel_Occupy:
                    {
                        StartInstanceBattle(startdata);
                        break;
                    }
                case BattleType.BattleType_Arena:
                    {
                        string sceneName = "BattleScene010";
                        var instanceData = Singleton<Table<InstanceData>>.me.GetById(40101);
                        if (instanceData != null)
                            sceneName = instanceData.SceneId1;
                        RealStartBattle(startdata.battleType, startdata.pvpData, sceneName, startdata.replay);
                        break;
                    }
                case BattleType.BattleType_ArenaOnLine:
                    {
                        string sceneName = "BattleScene010";
                        var instanceData = Singleton<Table<InstanceData>>.me.GetById(40102);
                        if (instanceData != null) 
                            sceneName = instanceData.SceneId1;
                        RealStartBattle(startdata.battleType, startdata.pvpData, sceneName, startdata.replay);
                        break;
                    }
                case BattleType.BattleType_Exped:
                    {
                        string sceneName = "shengbeizhanzheng02";
                        // No replay flag is passed, so Exped always starts as live;
                        // RealStartBattle also skips scene loading for this type.
                        RealStartBattle(startdata.battleType, startdata.pvpData, sceneName);
                        break;
                    }
                case BattleType.BattleType_EscortLand:
                    {
                        string sceneName = "BattleScene010";
                        var instanceData = Singleton<Table<InstanceData>>.me.GetById(40301);
                        if (instanceData != null)
                            sceneName = instanceData.SceneId1;

                        RealStartBattle(startdata.battleType, startdata.pvpData, sceneName, startdata.replay);
                        break;
                    }
                case BattleType.BattleType_EscortShip:
                    {
                        string sceneName = "BattleScene010";
                        var instanceData = Singleton<Table<InstanceData>>.me.GetById(40302);
                        if (instanceData != null)
                            sceneName = instanceData.SceneId1;
                        RealStartBattle(startdata.battleType, startdata.pvpData, sceneName, startdata.replay);
                        break;
                    }
                case BattleType.BattleType_FakeBattle:
                    {
                        StartFakeBattle();
                        break;
                    }
                case BattleType.BattleType_KOF:
                    {
                        string sceneName = "BattleScene010";//默认场景
                        var instanceData = Singleton<Table<InstanceData>>.me.GetById(40201);
                        if (instanceData != null)
                            sceneName = instanceData.SceneId1;

                        // KOF, like the tower and jewel capture cases below, omits the replay
                        // flag, so the battle data is marked as not a replay.
                        RealStartBattle(startdata.battleType, startdata.pvpData, sceneName);
                        break;
                    }
                case BattleType.BattleType_ThousandLayersTower:
                    {
                        string sceneName = "qiancengta";
                        RealStartBattle(startdata.battleType, startdata.pvpData, sceneName);
                        break;
                    }
                case BattleType.BattleType_Jiewel_Capture:
                    {
                        var sceneName = "BattleScene022";
                        RealStartBattle(startdata.battleType, startdata.pvpData, sceneName);
                        break;
                    }
                default:
                    break;
            }// switchcase
        }

        /// <summary>
        /// 战斗数据写死 工会副本
        /// </summary>
        private void StartFakeBattle()
        {
            currentBattleData.Reset();
            // Seven slots because FillRolesByRoleGroup writes indices 0 to 6.
            currentBattleData.roles = new RoleData[7];
            currentBattleData.battleType = BattleType.BattleType_FakeBattle;
            currentBattleData.waveCount = 2;
            currentBattleData.battleSceneForOnlyOneWave = "shengbeizhanzheng02";

            Singleton<Table<FakeBattleConfigData>>.me.LoadDirectly("Csv/FakeBattleConfig", true);

            FillRolesByRoleGroup(ref currentBattleData.roles, Singleton<Table<FakeBattleConfigData>>.me.GetById(1));

            BattleMosnterRoundData data1 = new BattleMosnterRoundData();
            BattleMosnterRoundData data2 = new BattleMosnterRoundData();
            data1.sceneName = "shengbeizhanzheng02";
            FillRolesByRoleGroup(ref data1.mosnterCardsData, Singleton<Table<FakeBattleConfigData>>.me.GetById(3));
            FillRolesByRoleGroup(ref data2.mosnterCardsData, Singleton<Table<FakeBattleConfigData>>.me.GetById(4));
            currentBattleData.monsterDatas.Add(data1);
            currentBattleData.monsterDatas.Add(data2);

            // 关闭底部操作栏  
            Game.Ins.ScreenBottomBg.SetActive(false);
            // The load-complete handler is registered and resources are preloaded before the scene
            // load starts, so LoadBattleSceneOver runs once the scene is in place.
            Game.Ins.DontDestroyOnloadObject();
            Game.Ins.RegisterSceneLoadOver(LoadBattleSceneOver);
            Singleton<SceneResPreLoad>.me.StartUp(currentBattleData);
            Game.Ins.LoadSceneByName(currentBattleData.battleSceneForOnlyOneWave, true);
        }

        /// <summary>
        /// 根据配置表组填充数据
        /// </summary>
        /// <param name="roles">战斗角色信息</param>
        /// <param name="idGroup">ID组</param>
        /// <param name="starGroup">星级组</param>
        /// <param name="levelGroup">等级组</param>
        /// <param name="qualityGroup">品质组</param>
        public static void FillRolesByRoleGroup(ref RoleData[] roles,
                                         RoleGroupData idGroup,
                                         RoleGroupData starGroup = null,
                                         RoleGroupData levelGroup = null,
                                         RoleGroupData qualityGroup = null)
        {
            roles[0] = idGroup.Role0 != 0 ? DataConvert1.ToBattle(Singleton<Table<CardTableData>>.me.GetById(idGroup.Role0)) : null;
            roles[1] = idGroup.Role1 != 0 ? DataConvert1.ToBattle(Singleton<Table<CardTableData>>.me.GetById(idGroup.Role1)) : null;
            roles[2] = idGroup.Role2 != 0 ? DataConvert1.ToBattle(Singleton<Table<CardTableData>>.me.GetById(idGroup.Role2)) : null;
            roles[3] = idGroup.Role3 != 0 ? DataConvert1.ToBattle(Singleton<Table<CardTableData>>.me.GetById(idGroup.Role3)) : null;
            roles[4] = idGroup.Role4 != 0 ? DataConvert1.ToBattle(Singleton<Table<CardTableData>>.me.GetById(idGroup.Role4)) : null;
            roles[5] = idGroup.Role5 != 0 ? DataConvert1.ToBattle(Singleton<Table<CardTableData>>.me.GetById(idGroup.Role5)) : null;
            roles[6] = idGroup.Animal0 != 0 ? DataConvert1.ToBattle(Singleton<Table<CardTableData>>.me.GetById(idGroup.Animal0)) : null;
            // Each filled slot gets quality 7, and slots 0 to 5 also get Type 1 while slot 6 keeps
            // its converted Type. For example, Role2 = 0 leaves roles[2] null, so the loop skips
            // it.
            for (int iIndex = 0; iIndex < 7; iIndex++)
            {
                if (roles[iIndex] != null)
                {
                    roles[iIndex].Quality = 7;
                    if (iIndex != 6)
                    {
                        roles[iIndex].Type = 1;
                    }
                }
            }
        }

        /// <summary>
        /// 开始pve战斗
        /// </summary>
        /// <param name="serverData"></param>
        /// <returns></returns>
        private void StartInstanceBattle(BattleStartData serverData)
        {
            currentBattleData.Reset();
            // The server seed goes into the battle data, presumably so the client simulation can
            // follow the same random sequence.
            currentBattleData.randomSeed = serverData.pveData.Seed;
            currentBattleData.battleType = serverData.battleType;
            InstanceData instanceData = Singleton<Table<InstanceData>>.me.GetById(serverData.instanceId);
            Debuger.Log("StartPVEBattle:battleType(" + serverData.battleType + "),StepCount(" + instanceData.StepCount + "),instanceId(" + serverData.instanceId + ")");
            battleScenes.Clear();

            // Up to three scene names are collected: with StepCount 2, battleScenes becomes
            // SceneId1, SceneId2.
            int iScenecCount = instanceData.StepCount;
            if (iScenecCount > 0)
                battleScenes.Add(instanceData.SceneId1);

            if (iScenecCount > 1)
                battleScenes.Add(instanceData.SceneId2);

            if (iScenecCount > 2)
                battleScenes.Add(instanceData.SceneId3);

            currentBattleData.waveCount = instanceData.StepCount;
            
            // Keys follow the layout FillMonsterRoundData reads: wave w (0-based) starts at key
            // (w+1)*9, so wave 0 uses keys 9 upwards and wave 1 uses 18 upwards.
            var monsterRoleData = GetHost.Get().GetBattleHostHelper().GetBanchesMoster(serverData.pveData.MonsterGroup, serverData.pveData.TargetFPBuff);
            if (currentBattleData.battleType == BattleType.BattleType_LabourIns)
            {
                InsteadMonstersData(ref monsterRoleData, serverData.pveData.Monsters);
            }
            else if (currentBattleData.battleType == BattleType.BattleType_ThousandLayersTower)
            {
                InsteadMonstersDtpData(ref monsterRoleData, serverData.instanceId);
            }

            FillMonsterRoundData(ref currentBattleData, monsterRoleData, battleScenes);

            currentBattleData.callRole = GetHost.Get().GetBattleHostHelper().GetPveCallMonster();

            // The player's cards are scaled by SelfFPBuff and DefeatBuff; see GetRoleData for the
            // arithmetic.
            GetCampCardRoleDatas(ref currentBattleData,
                                 serverData.pveData.Self,
                                 serverData.pveData.SelfFPBuff,
                                 serverData.pveData.DefeatBuff, 
                                 true);

            currentBattleData.dropPacks = serverData.DropPacks;

            currentBattleData.battlecameratype = (BattleCameraType)instanceData.ViewType;

            Game.Ins.RegisterSceneLoadOver(LoadBattleSceneOver);
            Singleton<SceneResPreLoad>.me.StartUp(currentBattleData);//预加载 战斗场景里的模型、战斗数据中的动作技能(传入数据后返回battleSkillsConfig存储)，buff数值,BattleManageController的战斗数据eff
            // Only the first wave's scene is loaded here, which needs waveCount to be at least 1.
            Game.Ins.LoadSceneByName(currentBattleData.monsterDatas[0].sceneName, true);
        }
        /// <summary>
        /// For every monster key of 9 or more, Hp is taken from the server list at that same index,
        /// e.g. key 9 reads monsters[9], so the list is indexed by slot key rather than packed. A
        /// null list leaves all Hp unchanged. An Hp of 0 later drops the monster from its wave.
        /// </summary>
        private void InsteadMonstersData(ref Dictionary<int, RoleData> monsterRoledatas, List<BattleInterface.CardResultData> monsters)
        {
            foreach (var monster in monsterRoledatas)
            {
                if (monster.Key >= 9 && monsters != null)//服务端都是9波
                {
                    monster.Value.Hp = monsters[monster.Key].Hp;
                }
            }
        }
        /// <summary>
        /// Runs only for instance ids whose integer division by 100 is 101, i.e. 10100 to 10199
        /// (10157 / 100 = 101). In those instances, Dtp is set to 0 on every monster key of 9 or
        /// more.
        /// </summary>
        private void InsteadMonstersDtpData(ref Dictionary<int, RoleData> monsterRoledatas, int insId)
        {
            if (insId / 100 == 101)
            {
                foreach (var monster in monsterRoledatas)
                {
                    if (monster.Key >= 9)
                    {
                        monster.Value.Dtp = 0;
                    }
                }
            }
        }
        /// <summary>
        /// For wave index i, slot j takes key j + (i+1)*9 when that key exists with nonzero Hp, and
        /// is null otherwise. Example: wave index 1, slot 2 reads key 20. The parameters shadow the
        /// fields of the same name, so whatever the caller passes is what gets filled.
        /// </summary>
        private void FillMonsterRoundData(ref BattleData currentBattleData, Dictionary<int, RoleData> monsterRoledatas, List<string> battleScenes)
        {
            for (int i = currentBattleData.waveCount,index = 0; index < i; index++)
            {
                BattleMosnterRoundData data = new BattleMosnterRoundData();
                for (int j = 0; j < data.mosnterCardsData.Length; j++)
                {
                    if (monsterRoledatas.ContainsKey(j + (index+1)*9) && monsterRoledatas[j + (index + 1) * 9].Hp != 0)
                    {
                        data.mosnterCardsData[j] = monsterRoledatas[j + (index + 1) * 9];
                    }
                    else
                    {
                        data.mosnterCardsData[j] = null;
                    }
                }
                // Needs battleScenes to hold an entry for every wave index below waveCount.
                data.sceneName = battleScenes[index];
                currentBattleData.monsterDatas.Add(data);
            }
        }
        /// <summary>
        /// Single-wave two-camp setup. Self cards fill roles and Target cards fill oppositeRoles,
        /// both with no buff, and any main-scene UI still showing is hidden first.
        /// </summary>
        private void RealStartBattle(BattleType battleType, PVPServerBattleData serverPvpData, string sceneName, bool isreplay = false)
        {
            currentBattleData.Reset();
            currentBattleData.battleType = battleType;
            currentBattleData.randomSeed = serverPvpData.Seed;


            //战斗中切回，可能还显示的主场景UI
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.MainPanel, null, true);

            GetCampCardRoleDatas(ref currentBattleData, serverPvpData.Self, 0, 0, true);
            GetCampCardRoleDatas(ref currentBattleData, serverPvpData.Target, 0, 0, false);

            currentBattleData.battleSceneForOnlyOneWave = sceneName;
            currentBattleData.waveCount = 1;
            currentBattleData.replay = isreplay;

            // Exped builds its battle in the current scene without loading or preloading, so
            // LoadBattleSceneOver runs synchronously here.
            if (battleType == BattleType.BattleType_Exped)
            {
                LoadBattleSceneOver();
            }
            else
            {
                Game.Ins.RegisterSceneLoadOver(LoadBattleSceneOver);
                Singleton<SceneResPreLoad>.me.StartUp(currentBattleData);
                Game.Ins.LoadSceneByName(currentBattleData.battleSceneForOnlyOneWave, true);
            }
        }

        /// <summary>
        /// Unregistering first means later scene loads do not rebuild the battle again. Order
        /// matters: the UI panel is created, then the scene is initialized for the battle type,
        /// then BattleClient parses currentBattleData, then configs and UI are loaded, and only
        /// then are role icons pushed to the KOF or normal panel.
        /// </summary>
        private void LoadBattleSceneOver()
        {
            Game.Ins.UnRegisterSceneLoadOver(LoadBattleSceneOver);
            if( BattleClientSystem.GetInstance != null )
            {
                // DestroyImmediate removes the previous battle object right away rather than at
                // the end of the frame, before the replacement is created.
                GameObject.DestroyImmediate(BattleClientSystem.GetInstance.gameObject);
            }

            GameObject go = new GameObject();
            go.name = "BelvaVexSystemNoDestroy(Clone)";
            go.AddComponent<BattleClientSystem>();
            go.AddComponent<BattleClientScene>();
            go.AddComponent<BattleDropManager>();

            BattleClientSystem.GetInstance.CreateUIDynamicPanel();//战斗UI预加载(升幕阶段)

            //初始化战斗中的场景
            BattleClientScene.GetInstance().InitBattleScene(currentBattleData.battleType);//场景中的光、中远景背景、近景UI、云雾、  //逻辑处理类型

            Singleton<BattleClient>.me.InitBattleSystem(currentBattleData);//解析战斗数值数据， 技能数据，战斗角色属性、

            BattleClientSystem.GetInstance.InitBattleConfigAndUI(true);//预加载战斗音效、、战斗UI图标

            // The check reads the battle type from BattleClient, which InitBattleSystem has just
            // set up from currentBattleData.
            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_KOF)
            {
                PanelManage.me.GetPanel<UIBattleKOFClient>(PanelID.BattleKOFPanelClient).InitBattleKOF(currentBattleData);
            }
            else
            {
                UIBelvaVexClient panel = PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient);

                panel.UpdateBelvaVexRolesIcon(currentBattleData);
            }

        }

        /// <summary>
        /// Card index i goes to slot i of roles (self) or oppositeRoles (opponent). Null cards
        /// leave the slot as Reset left it, while a card with Id 0 writes null through GetRoleData.
        /// </summary>
        private void GetCampCardRoleDatas(ref BattleData battleData, List<BattleServerCard> cards, int selfBuff, int defeatBuff, bool isSelf)
        {
            for (int index = 0; index < cards.Count; index++)
            {
                if (cards[index] != null)
                {
                    RoleData roleData = GetRoleData(cards[index], selfBuff, defeatBuff);
                    if (isSelf)
                    {
                        battleData.roles[index] = roleData;
                    }
                    else
                    {
                        battleData.oppositeRoles[index] = roleData;
                    }
                }
            }
        }

        /// <summary>
        /// Starts from a deep copy of the table card converted to battle data and overwrites its
        /// stats with server values. Hp, MaxHp and Ap are scaled by (10000+buff)/10000 for each
        /// buff. Example: Hp 1000, selfBuff 2000, defeatBuff -1000 gives 1000 × 1.2 × 0.9 = 1080.
        /// Convert.ToInt32 rounds the float to the nearest integer, with halves going to even.
        /// </summary>
        private RoleData GetRoleData(BattleServerCard serverRoleData, int selfBuff, int defeatBuff)
        {
            if (serverRoleData.Id == 0)
                return null;
            var tableRoleData = Singleton<Table<CardTableData>>.me.GetById(serverRoleData.Id);
            var initRoleData = DataConvert1.ToBattle(tableRoleData);

            RoleData roleData = (RoleData)Utils.DeepCopy(initRoleData);

            roleData.Start = serverRoleData.Star;
            roleData.Quality = serverRoleData.Quality;
            roleData.Hp = System.Convert.ToInt32(serverRoleData.Hp * ((10000 + selfBuff) / 10000f) * ((10000 + defeatBuff) / 10000f));
            roleData.MaxHp = System.Convert.ToInt32(serverRoleData.MaxHp * ((10000 + selfBuff) / 10000f) * ((10000 + defeatBuff) / 10000f));
            roleData.Mp = serverRoleData.Mp;
            roleData.Ap = System.Convert.ToInt32(serverRoleData.Ap * ((10000 + selfBuff) / 10000f) *((10000 + defeatBuff) / 10000f));
            roleData.Dpp = serverRoleData.Dpp;
            roleData.Dmp = serverRoleData.Dmp;
            roleData.Cp = serverRoleData.Cp;
            roleData.Dcp = serverRoleData.Dcp;
            roleData.Tp = serverRoleData.Tp;
            roleData.Dtp = serverRoleData.Dtp;
            roleData.Sp = serverRoleData.Sp;

            // The server card must carry at least three active skills and two each of passive,
            // artifact and pursuit skills, or these reads throw.
            roleData.Skill0 = serverRoleData.Skills[0];
            roleData.Skill1 = serverRoleData.Skills[1];
            roleData.Skill2 = serverRoleData.Skills[2];
            roleData.Skill3 = serverRoleData.PassSkills[0];
            roleData.Skill4 = serverRoleData.PassSkills[1];

            roleData.GodSkill0 = serverRoleData.ArtifactSkills[0];
            roleData.GodSkill1 = serverRoleData.ArtifactSkills[1];
            roleData.Pursuit0 = serverRoleData.PursuitSkills[0];
            roleData.Pursuit1 = serverRoleData.PursuitSkills[1];
            roleData.Rep = serverRoleData.Rep;
            roleData.Rhp = serverRoleData.Rhp;

            roleData.Level = serverRoleData.Level;
            roleData.Break = serverRoleData.Break;
            Debuger.LogWarning("GetRoleData:Id(" + roleData.Id + "),Level("+ roleData.Level + "),Break("+ roleData.Break + ")");
            // A broken-through card swaps in its alternate model list, its FosterSkillScript list
            // and its icon. The arrays are copied into new arrays, so the role does not share them
            // with the table.
            if (roleData.Break)
            {
                string[] models = Singleton<UiCardData>.me.GetCardModelName(tableRoleData.Id, tableRoleData.ModelName);
                if (models != null)
                {
                    roleData.Model = new string[models.Length];
                    for (int i = 0; i < models.Length; i++)
                    {
                        roleData.Model[i] = models[i];
                    }
                }

                string[] skillscrpts = tableRoleData.FosterSkillScript;
                if (skillscrpts != null)
                {
                    roleData.SkillScript = new string[skillscrpts.Length];
                    for (int i = 0; i < skillscrpts.Length; i++)
                    {
                        roleData.SkillScript[i] = skillscrpts[i];
                    }
                   
                }

                roleData.Icon = Singleton<UiCardData>.me.GetCardIconName(tableRoleData.Id, tableRoleData.Card2DFigure);
            }
            return roleData;
        }

        /// <summary>
        /// Returns the live object, which EndBattle and the next StartBattle reset in place.
        /// </summary>
        public PVPBattleResultData GetPVPBattleResultData()
        {
            return m_pvpCurResultData;
        }

        /// <summary>
        /// Null until the first live host-checked battle has started.
        /// </summary>
        public PVPBattleResultData GetPVPServerResultData()
        {
            return m_pvpServerResultData;
        }

        public BattleResult GetPVEResultData()
        {
            return Singleton<BattleClient>.me.GetHostBattleResult();
        }

        public Queue<ManualInputData> GetPVEManualQueue()
        {
            return Singleton<BattleClient>.me.GetHostPVEManualQueue();
        }

        public int GetCallAnimalStep()
        {
            return Singleton<BattleClient>.me.callAnimalStep;
        }

        /// <summary>
        /// Copies the entries into the owned list, so later changes to the caller's list have no
        /// effect; null just leaves the list empty.
        /// </summary>
        public void SetRewardNetData(List<Net.MsgData> listNetData)
        {
            m_listRewardNetData.Clear();
            if (listNetData != null)
            {
                for (int i = 0; i < listNetData.Count; i++)
                {
                    m_listRewardNetData.Add(listNetData[i]);
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself, so callers that change it change the stored rewards.
        /// </summary>
        public List<Net.MsgData> GetRewardNetData()
        {
            return m_listRewardNetData;
        }

        /// <summary>
        /// Slots of the player's roles left alive by a skip, filled in BattleSkipHandle and read
        /// again by Cheer after the delay.
        /// </summary>
        private List<int> SelfLiveRoleIds = new List<int>();
        /// <summary>
        /// Applies the stored server result to the live roles. Self entry i maps to roles[i] and
        /// Target entry i to roles[i + 9]. Hp 0 kills the role; otherwise a role still in battle
        /// loses all buffs, and surviving player roles are recorded. On a win, survivors run to
        /// their victory spots and Cheer follows; on a loss the callback fires at once.
        /// </summary>
        private void BattleSkipHandle()
        {
            SelfLiveRoleIds.Clear();
            float fLastTime = 0;
            // Ranking damage data is loaded from the server statistics before roles are changed.
            DataManager.getDamagePaiHangData().GetDamageData(m_pvpServerResultData.Statistics);

            for (int i = 0; i < m_pvpServerResultData.Self.Count; i++)
            {
                //1.血量检查
                if (m_pvpServerResultData.Self[i] != null)
                {
                    if (m_pvpServerResultData.Self[i].Hp == 0)
                    {
                        Singleton<BattleClient>.me.roles[i].ExpdBattleToDeath();
                    }
                    else
                    {
                        if (Singleton<BattleClient>.me.roles[i].isInBattle)
                        {
                            Singleton<BattleClient>.me.roles[i].ClearAllBuff();
                            SelfLiveRoleIds.Add(i);
                        }
                    }
                }
            }
            for (int i = 0; i < m_pvpServerResultData.Target.Count; i++)
            {
                //1.血量检查
                if (m_pvpServerResultData.Target[i] != null)
                {
                    if (m_pvpServerResultData.Target[i].Hp == 0)
                    {
                        Singleton<BattleClient>.me.roles[i + 9].ExpdBattleToDeath();
                    }
                    else
                    {
                        if (Singleton<BattleClient>.me.roles[i + 9].isInBattle)
                        {
                            Singleton<BattleClient>.me.roles[i + 9].ClearAllBuff();
                        }
                    }
                }
            }
            
            if (m_pvpServerResultData.WinBattle)
            {
                for (int i = 0; i < SelfLiveRoleIds.Count; i++)
                {
                    ClientRole role = Singleton<BattleClient>.me.roles[SelfLiveRoleIds[i]];
                    // Each victory spot depends on the survivor's order and on how many survived,
                    // so positions spread by count.
                    Transform transform = BattleClientScene.GetInstance().GetRoleWinBattleTransform(i, SelfLiveRoleIds.Count);
                    float fDistance = (transform.position - role.model.transform.position).magnitude;
                    // Movement runs at 4 units per second, e.g. a 10-unit distance takes 2.5
                    // seconds.
                    float fNeedTime = fDistance / 4f;//拟定距离 4=s
                    mTweenPosition.TweenPosition(role.model, fNeedTime, role.model.transform.position, transform.position, null);
                    role.AddPlayAnim("run", fNeedTime, 0f);
                    if (fLastTime < fNeedTime)
                        fLastTime = fNeedTime;
                }
                // Waits for the longest run to finish before cheering; with no survivors the delay
                // is 0.
                Game.Ins.InvokeFun(Cheer, fLastTime);
            }
            else
            {
                cbBattleOver(battleResultData);//战斗内部关闭回调
            }
        }
        //播放胜利时口号以及播放角色的胜利动作
        private void Cheer()
        {
            if (SelfLiveRoleIds.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, SelfLiveRoleIds.Count);
                ClientRole role = Singleton<BattleClient>.me.roles[SelfLiveRoleIds[index]];
                if (role.data.Id == 1)
                {
                    AudioManager.me.Play("Audios/duibai/choukaduibai/" + role.data.Id.ToString() + "_0", AudioManager.ChannelName.Dialogue, false, false);

                }
            }
            else
            {
                Debuger.LogWarning("Error PlayRolesSound:roles is 0 !");
            }
            for (int i = 0; i < SelfLiveRoleIds.Count; i++)
            {
                ClientRole role = Singleton<BattleClient>.me.roles[SelfLiveRoleIds[i]];
                role.AddPlayAnim("win", 1, 0f);
            }
            cbBattleOver(battleResultData);//战斗内部关闭回调
        }

        /// <summary>
        /// Signature of the end-of-battle callback, which receives battleResultData.
        /// </summary>
        public delegate void OnBattleOver(BattleResultData result);
        public OnBattleOver cbBattleOver;
    }
}
