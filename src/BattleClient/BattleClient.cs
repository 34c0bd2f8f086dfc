/*
 * Drives the client side of a battle: it builds the role and camp arrays from BattleData, starts
 * the battle on the host returned by BattleInterface.GetHost, and replays the host's per-step
 * output on screen. Each OutStepData passed to ProcessHostStepData is split into a timed list, a
 * step-over list and several held lists for animal entry, KOF rounds and wave starts; the public
 * Process* methods later play the held lists. Ticker is the per-frame entry point: it plays timed
 * entries whose time has come, ticks bullets and roles, and advances the BattleState machine. Wave
 * changes go through InitForBattleWhenLoadSceneOver, and the final OutBattleResult stores the host
 * result and can send the end-of-battle request.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BattleInterface;

namespace BattleClient
{
    /// <summary>
    /// Several methods reach their own fields through Singleton&lt;BattleClient&gt;.me instead of
    /// this, so they assume the singleton instance is the one being driven.
    /// </summary>
    public class BattleClient : Singleton<BattleClient>
    {
        public BattleData currentBattleData;
        /// <summary>
        /// Indexed by station number cast from Stations and sized Stations.RoleCount by
        /// InitBattleRoles; empty stations hold null, and the loops over it skip nulls.
        /// </summary>
        public ClientRole[] roles;
        /// <summary>
        /// Two entries built by InitCamps; station i belongs to camps[i * 2 / 18], so stations 0–8
        /// give 0 and 9–17 give 1 (9 * 2 / 18 = 1, 8 * 2 / 18 = 0).
        /// </summary>
        public ClientCamp[] camps;
        public bool hasInit;

        /// <summary>
        /// Once true, Ticker stops reading step data and stops running the state machine, while
        /// effects, bullets and roles keep ticking.
        /// </summary>
        public bool isExitBattle = false; //客户端离开战斗标记

        /// <summary>
        /// Taken from the shared singleton manager when this object is built, and ticked every
        /// frame in Ticker.
        /// </summary>
        public SingletonManager<ClientBullet> bullets = Singleton<SingletonManager<ClientBullet>>.me;
        public bool replay = false;
        private bool m_bIsAutoBattle = false;
        /// <summary>
        /// Every assignment, even of the same value, forwards the flag to the host through
        /// HostSwitchAutoBattle. InitBattleSystem writes m_bIsAutoBattle directly instead, because
        /// no host battle exists yet at that point and HostStartBattle copies the field into its
        /// input data.
        /// </summary>
        public bool IsAutoBattle {
            get { return m_bIsAutoBattle; }
            set { 
                m_bIsAutoBattle = value;
                HostSwitchAutoBattle();
            }
        }
        BattleModeType _battleModeType;

        public BattleModeType battleModeType
        {
            get { return _battleModeType; }
            set { _battleModeType = value; }
        }

        /// <summary>
        /// False for arena, online arena, both escort types and Jiewel capture. This list differs
        /// from IsHostCheckBattleType, which also includes KOF.
        /// </summary>
        public bool CanClickAuto
        {
            get
            {
                if (battleType == BattleType.BattleType_Arena ||
                    battleType == BattleType.BattleType_ArenaOnLine ||
                    battleType == BattleType.BattleType_EscortShip ||
                    battleType == BattleType.BattleType_EscortLand ||
                    battleType == BattleType.BattleType_Jiewel_Capture)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Copied from BattleData in both init paths and tested throughout to choose type-specific
        /// behavior.
        /// </summary>
        public BattleInterface.BattleType battleType;

        public BattleAccelerate currentAccelerate;

        public BattlePlayPause playpause;

        public float timescale;

        /// <summary>
        /// Indexed by (int)currentAccelerate, so the accelerate value must be 0, 1 or 2; the chosen
        /// entry is one factor of Time.timeScale.
        /// </summary>
        public float[] accelerateArray = new float[3] { 1.5f, 2.2f, 2.5f };
        /// <summary>
        /// Divided by the matching accelerateArray entry in SetAccelerate to form the idle
        /// animation speed factor.
        /// </summary>
        public float[] RoleIdleaccelerateArray = new float[3] { 1.2f,1.2f,1.2f };//角色播放idle动作的倍率

        public int step;
        public int banchStartStep;
        public int roundStartStep;
        public int buffStep;
        public int round;
        /// <summary>
        /// Reset to 0 for every new step and for held entries; ResumeStateTimer and the KOF
        /// round-over timing add to it.
        /// </summary>
        public float stateTimer;
        /// <summary>
        /// 1-based wave number, so monsterDatas[banch - 1] is the current wave and banch - 1 is its
        /// key in dropItemsDic.
        /// </summary>
        public int banch;
        /// <summary>
        /// Kept between 1 and 3 by InitBattleSystem; IsLastWave compares banch against it and
        /// HostStartBattle sends it to the host as the wave count.
        /// </summary>
        public int totalWaveCount;
        /// <summary>
        /// Flow switch type of the latest step; SwitchBanchOver and SwitchKofRound change how
        /// ProcessHostStepData treats that step.
        /// </summary>
        public BattleInterface.BattleFlowSwitchType m_eFlowSwitchType;
        public int nAnimalRound = 0;
        /// <summary>
        /// Maps a 0-based wave index to the item ids InitDropItems chose for that wave; a negative
        /// id carries the coin amount.
        /// </summary>
        private Dictionary<int, List<int>> dropItemsDic = new Dictionary<int, List<int>>();
        /// <summary>
        /// Maps a station index to whether the role there starts on the field. It is filled from
        /// the host's StartBattle infos or by HostBanchSwitch, and read by IsRoleInBattle when
        /// ClientRole objects are created.
        /// </summary>
        private Dictionary<int, bool> m_mapRoleGroup = new Dictionary<int, bool>();
        public string currentSceneName = string.Empty;
        /// <summary>
        /// Turned off by ClearWhenQuitSmallBattle and back on by the init paths; OnInput rejects
        /// every tap while it is false.
        /// </summary>
        public bool isValidOnInput = true;
        public bool hasFinishGuide1 = true;
        public bool hasFinishGuide2 = true;
        public bool hasFinishGuide3 = true;
        public bool hasFinishGuide4 = true;

        /// <summary>
        /// Set to the step's kofround plus one, so a host value of 0 shows as round 1.
        /// </summary>
        public int m_iKOFRound = 1;

        /// <summary>
        /// The jeering buff currently applied for camp 0 and for the other camp; JeeringBuffCampAdd
        /// and JeeringBuffCampRemove decide which buff is held.
        /// </summary>
        private ClientBuff m_JeeringBuffSelf;
        private ClientBuff m_JeeringBuffEnemy;

        /// <summary>
        /// nextState is only a request: Ticker swaps it in on the next frame, calling Exit on the
        /// old state and Enter on the new one.
        /// </summary>
        public BattleState currentState;
        public BattleState nextState;

        /// <summary>
        /// Receives every event passed to ProcessEvent before any other handler.
        /// </summary>
        private BattleClientController controllerEffect = new BattleClientController();
        /// <summary>
        /// Initialized in both init paths and updated first in every Ticker call.
        /// </summary>
        private BelvaVexEffectManager m_EffectManager = new BelvaVexEffectManager();
        public StoryOperaManage m_StoryOperaManager = new StoryOperaManage();

        /// <summary>
        /// Used when the host adds a role mid-battle. Camps must already exist, because every
        /// non-null role has camp and foeCamp reassigned by the same i * 2 / 18 split as InitCamps.
        /// The "chuchang" clip is queued only if the role's animation set contains it.
        /// </summary>
        public void AddRole(Stations station, ClientRole role)
        {
            roles[(int)station] = role;
            role.LoadModel();
            for (int i = 0; i < (int)Stations.RoleCount; i++)
            {
                ClientRole tempRole = roles[i];
                if (tempRole == null) continue;
                roles[i].camp = camps[i * 2 / 18];
                roles[i].foeCamp = camps[1 - (i * 2 / 18)];
            }

            string idleAnimName = "chuchang";
            if (role.updateRoleAnim.IsExistAnim(idleAnimName))
            {
                role.AddPlayAnim(idleAnimName, 0, 0);
            }
        }

        /// <summary>
        /// isRemoved is set before the model is unloaded and the slot cleared, so anything still
        /// holding the ClientRole can tell it is gone. An empty station changes nothing except the
        /// camp loop, which only touches the remaining roles.
        /// </summary>
        public void RemoveRole(Stations station)
        {
            if (roles[(int)station] != null)
            {
                roles[(int)station].isRemoved = true;
                roles[(int)station].UnloadModel();
                roles[(int)station] = null;
            }

            for (int i = 0; i < (int)Stations.RoleCount; i++)
            {
                ClientRole tempRole = roles[i];
                if (tempRole == null) continue;
                roles[i].camp = camps[i * 2 / 18];
                roles[i].foeCamp = camps[1 - (i * 2 / 18)];
            }
        }

        /// <summary>
        /// Clears only the fields listed; step, roundStartStep, the host lists and the drop
        /// dictionary keep their values until the next InitBattleSystem, InitHostLogic or
        /// InitDropItems.
        /// </summary>
        public void Reset()
        {
            currentBattleData = null;
            roles = null;
            camps = null;
            hasInit = false;
            isExitBattle = false;
            banchStartStep = 0;
            round = 0;
            stateTimer = 0;
            banch = 0;
            totalWaveCount = 0;
            currentSceneName = string.Empty;
        }

        /// <summary>
        /// Order matters here: the seed is set before any setup, totalWaveCount is computed before
        /// HostStartBattle sends it as the wave count, HostStartBattle fills m_mapRoleGroup before
        /// InitBattleRoles asks IsRoleInBattle, camps come after roles, and drops are spread only
        /// once roles exist. It ends by entering BattleState_BattleStart and setting hasInit.
        /// </summary>
        public void InitBattleSystem(BattleData battleData)
        {
            Debug.LogWarning("BattleClient.InitBattleSystem:battleType(" + battleData.battleType + ")," + "randomSeed(" + battleData.randomSeed + ")");
            // Seeds RandomHelper from the battle data before any role, effect or host setup runs.
            RandomHelper.Instance.InitRandomValue(battleData.randomSeed);
            isExitBattle = false;
            currentBattleData = battleData;
            battleModeType = BattleModeType.NormalBattle;
            hasFinishGuide1 = false;
            hasFinishGuide2 = false;
            hasFinishGuide3 = false;
            hasFinishGuide4 = false;
            isValidOnInput = true;
            banch = 1;
            // banch is 1 here, so the count is held within 1..3: five monster waves give 3, two
            // give 2 and an empty list gives 1.
            totalWaveCount = Mathf.Clamp(battleData.monsterDatas.Count, banch, 3);
            round = 0;
            step = 0;
            battleType = battleData.battleType;
            replay = battleData.replay;
            // Replays and the types in IsHostCheckBattleType start in auto battle, others start
            // manual; the field is written directly so the host is not notified before it has a
            // battle.
            if (replay || IsHostCheckBattleType())
            {
                m_bIsAutoBattle = true;
            }
            else
            {
                m_bIsAutoBattle = false;
            }
           
            // A non-empty battleSceneForOnlyOneWave overrides the first wave's scene; otherwise
            // monsterDatas needs at least one entry.
            if (string.IsNullOrEmpty(battleData.battleSceneForOnlyOneWave))
            {
                currentSceneName = battleData.monsterDatas[0].sceneName;
            }
            else
            {
                currentSceneName = battleData.battleSceneForOnlyOneWave;
            }
			ParameterDef.s_bIsBattleCheat = false;
            // Live battles reset the step recorder and start on the host; BattleType_FakeBattle
            // loads recorded step data instead and never calls StartBattle.
            if (IsFakeBattle() == false)
            {
                m_BattleFakeManage.Init();
                HostStartBattle(battleData, ref m_mapRoleGroup);
            }
            else
            {
                LoadFakeBattleData();
            }
            
            BattleClientScene.GetInstance().ChangeKOFStationsTranform();
            InitBattleRoles(battleData);
            InitCamps();
            InitRoleModels();
            InitSkillEffects();
            InitGodAnimal();
            m_EffectManager.Init();
            // Drops are distributed only when ShouldDropItems allows, and the first wave's share
            // goes to its monsters at once.
            if (ShouldDropItems())
            {
                InitDropItems(battleData.dropPacks);
                DropItemsWaveInit(banch - 1);
            }
            // Clears every per-step list and flag before the start state is entered.
            InitHostLogic();

            SetCurrentState(BattleState_BattleStart.GetInstance());
            currentState.Enter();
            hasInit = true;

            // Forgets any tracked jeering buff; JeeringBuffAdd fills these again as buffs arrive.
            m_JeeringBuffSelf = null;
            m_JeeringBuffEnemy = null;
        }

        /// <summary>
        /// Variant of InitBattleSystem that hands a prepared InputData straight to the host. It
        /// leaves totalWaveCount, replay, auto battle and the third and fourth guide flags
        /// untouched, skips drops, and enters no start state.
        /// </summary>
        public void InitBattleDebugSystem(BattleData battleData, BattleInterface.InputData curInputData)
        {
            RandomHelper.Instance.InitRandomValue(battleData.randomSeed);
            isExitBattle = false;
            currentBattleData = battleData;
            battleModeType = BattleModeType.NormalBattle;
            hasFinishGuide1 = false;
            hasFinishGuide2 = false;
            isValidOnInput = true;
            banch = 1;
            round = 0;
            step = 0;
            battleType = battleData.battleType;
            if (IsFakeBattle() == false)
            {
                m_BattleFakeManage.Init();
                HostStartBattle(curInputData, ref m_mapRoleGroup);
            }
            else
            {
                LoadFakeBattleData();
            }

            if (string.IsNullOrEmpty(battleData.battleSceneForOnlyOneWave))
            {
                currentSceneName = battleData.monsterDatas[0].sceneName;
            }
            else
            {
                currentSceneName = battleData.battleSceneForOnlyOneWave;
            }
            BattleClientScene.GetInstance().ChangeKOFStationsTranform();
            InitBattleRoles(battleData);

            InitCamps();
            InitRoleModels();
            InitSkillEffects();
            InitGodAnimal();
            m_EffectManager.Init();
            InitHostLogic();
            hasInit = true;
        }

        public void InitGodAnimal()
        {
            Singleton<Battle_GodAnimal>.me.Init();
        }

        /// <summary>
        /// Reads the camp through the singleton rather than this; campIndex must be 0 or 1 because
        /// camps has two entries.
        /// </summary>
        public bool CheckGodAnimalInBattle(int campIndex)
        {
            
            if (Singleton<BattleClient>.me.camps[campIndex].GetCampAnimal() != null)
            {
                return true;
            }
            return false;
        }
     
        /// <summary>
        /// Creates a fresh role array and places the player cards, then fills the enemy side: the
        /// listed wave-based types take the current wave's monsters from monsterDatas[banch - 1],
        /// and every other type uses oppositeRoles.
        /// </summary>
        public void InitBattleRoles(BattleData battleData)
        {
            roles = new ClientRole[(int)Stations.RoleCount];
            _InitCardRoles(battleData.roles);
            if (battleData.battleType == BattleInterface.BattleType.BattleType_None ||
                battleData.battleType == BattleInterface.BattleType.BattleType_Trial ||
                battleData.battleType == BattleInterface.BattleType.BattleType_Trian ||
                battleData.battleType == BattleInterface.BattleType.BattleType_GodAnimal ||
                battleData.battleType == BattleInterface.BattleType.BattleType_LabourIns ||
                battleData.battleType == BattleInterface.BattleType.BattleType_HeroTrain||
                battleData.battleType == BattleInterface.BattleType.BattleType_WorldBoss||
                battleData.battleType == BattleType.BattleType_FakeBattle)
            {
                _InitMonsteDatas(battleData.monsterDatas[banch - 1]);
            }
            else
            {
                _InitOppositeRoles(battleData.oppositeRoles);
            }
            if (battleData.battleType == BattleInterface.BattleType.BattleType_WorldBoss)
            {
                // The boss bar's icon (UIBelvaVexClient.ShowBossHpBarWorld) reads the boss's station.
                for (int i = (int)Stations.MonsterIndex0; i <= (int)Stations.MonsterIndex5; i++)
                {
                    // The loop keeps the last boss found among monster stations 0–5; if none is a
                    // boss, WorldBossIndex keeps its earlier value.
                    if (roles[i] != null && roles[i].data.IsBoss) WorldBossIndex = i;
                }
            }
            Debuger.Log("Initializing Battle Roles.");
        }

        #region 
        /// <summary>
        /// 初始化卡牌角色
        /// </summary>
        /// <param name="datas"></param>
        private void _InitCardRoles(BattleInterface.RoleData[] datas)
        {
            _InitCampRoleByRoleDatas(datas, false);
        }

        /// <summary>
        /// 根据monster数据确定战斗怪物
        /// </summary>
        /// <param name="roundData"></param>
        private void _InitMonsteDatas(BattleMosnterRoundData roundData)
        {
            _InitCampRoleByRoleDatas(roundData.mosnterCardsData, true);
        }

        /// <summary>
        /// 初始化敌对阵营角色现在改为初始怪物
        /// </summary>
        private void _InitOppositeRoles(RoleData[] roleDatas)
        {
            _InitCampRoleByRoleDatas(roleDatas, true);
        }

        /// <summary>
        /// 初始化阵营角色
        /// </summary>
        /// <param name="roleDatas">设置的角色数据</param>
        /// <param name="isOpposite">是否敌对阵营</param>
        private void _InitCampRoleByRoleDatas(RoleData[] roleDatas, bool isOpposite)
        {
            // Walks seven slots: 0–5 are fighters and slot 6 is the animal. The player side maps
            // slot i to station i, the opposite side to MonsterIndex0 + i. Slots beyond
            // roleDatas.Length are not written, so on a reused array they keep their previous
            // role, while a null entry inside the array clears the station through
            // AddNewRoleToBattle.
            for (int i = 0; i < 7; i++)
            {
                int roleIndex = -1;
                RoleType roleType = RoleType.None;
                if (isOpposite == false)
                {
                    roleIndex = i;
                    roleType = RoleType.Card;
                    if (i >= 6)
                    {
                        roleType = RoleType.CardAnimal;
                    }
                }
                else
                {
                    roleIndex = (int)Stations.MonsterIndex0 + i;
                    roleType = RoleType.Monster;
                    if (i >= 6)
                    {
                        roleType = RoleType.MonsterAniaml;
                    }
                }
                if (roleDatas.Length > i)
                {
                    RoleData roleData = roleDatas[i];
                    AddNewRoleToBattle(roleData, roleIndex, roleType);
                }
            }
        }

        /// <summary>
        /// 添加新的角色到战场
        /// </summary>
        /// <param name="roleData">角色战斗属性数据</param>
        /// <param name="roleIndex">角色位置</param>
        /// <param name="roleType">战场类型</param>
        private void AddNewRoleToBattle(RoleData roleData, int roleIndex, RoleType roleType)
        {
            // The new ClientRole is told whether it starts on the field from the host's role
            // group, so m_mapRoleGroup must be filled before this runs.
            if (roleData != null)
            {
                ClientRole role = new ClientRole(roleData, (Stations)roleIndex, roleType, IsRoleInBattle(roleIndex));
                roles[roleIndex] = role;
            }
            else
            {
                roles[roleIndex] = null;
            }
        }

        /// <summary>
        /// 判断当前位置上的角色是否在场上
        /// </summary>
        /// <param name="iRoleIndex"></param>
        /// <returns></returns>
        private bool IsRoleInBattle(int iRoleIndex)
        {
            // Stations the host did not report count as off the field.
            if (m_mapRoleGroup.ContainsKey(iRoleIndex))
            {
                return m_mapRoleGroup[iRoleIndex];
            }
            return false;
        }

        /// <summary>
        /// Checks monster stations 0–5 only, so the animal slot is never treated as a boss here.
        /// </summary>
        public bool HasBossInBattle()
        {
            bool isBoss = false;
            for (int i = (int)Stations.MonsterIndex0; i <= (int)Stations.MonsterIndex5; i++)
            {
                if (roles[i] != null && roles[i].data.IsBoss)
                {
                    isBoss = true;
                    break;
                }
            }
            return isBoss;
        }

        #endregion

        /// <summary>
        /// 初始化阵营
        /// </summary>
        public void InitCamps()
        {
            // Both camps receive the whole roles array with their index. Each role then gets its
            // own camp and the other one as foe from i * 2 / 18: station 4 gets camps[0] with foe
            // camps[1], station 12 gets camps[1] with foe camps[0].
            camps = new ClientCamp[2];
            camps[0] = new ClientCamp(roles, 0);
            camps[1] = new ClientCamp(roles, 1);
            for (int i = 0; i < (int)Stations.RoleCount; i++)
            {
                ClientRole tempRole = roles[i];
                if (tempRole == null) continue;
                roles[i].camp = camps[i * 2 / 18];
                roles[i].foeCamp = camps[1 - (i * 2 / 18)];
            }
            Debuger.Log("Initializing Battle Camps.");
        }

        #region
        /// <summary>
        /// 初始化角色模型
        /// </summary>
        public void InitRoleModels()
        {
            // Loads a model for every non-null role; in the start path this runs after InitCamps.
            for (int i = 0; i < (int)Stations.RoleCount; i++)
            {
                ClientRole clientRole = roles[i];
                if (clientRole == null) continue;
                clientRole.LoadModel();
            }
        }

        #endregion

        #region 技能

        /// <summary>
        /// 初始化技能特效
        /// </summary>
        public void InitSkillEffects()
        {
            // Collects effect paths from skills 0–2 of every role and pre-creates one pooled
            // instance per list entry, by file name only. Duplicates are not removed, so a path
            // shared by several skills is requested once per occurrence.
            List<string> effectLists = new List<string>();
            for (int i = 0; i < roles.Length; i++)
            {
                ClientRole clientRole = roles[i];
                if (clientRole != null)
                {
                    FillEffectList(ref effectLists, clientRole.GetSkillFromIndex(0));
                    FillEffectList(ref effectLists, clientRole.GetSkillFromIndex(1));
                    FillEffectList(ref effectLists, clientRole.GetSkillFromIndex(2));
                }
            }
            foreach (var item in effectLists)
            {
                string effectName = GetEffectName(item);
                int count = 1; //预先生一个

                Singleton<ObjectsPoolMgr>.me.PreCreatePoolObjects(count, "Effects/", effectName);
            }
            // A fixed set of prefabs is pooled for every battle whatever roles are present.
            Singleton<ObjectsPoolMgr>.me.PreCreatePoolObjects(3, "Effects/s_buff/", "s_guai_chusheng");
            Singleton<ObjectsPoolMgr>.me.PreCreatePoolObjects(3, "UIPrefab/", "UiFloatEffectClient", false);
            Singleton<ObjectsPoolMgr>.me.PreCreatePoolObjects(2, "Model/", "g001_baoxiang");
            Singleton<ObjectsPoolMgr>.me.PreCreatePoolObjects(2, "Model/", "g001_jinbi");
            Singleton<ObjectsPoolMgr>.me.PreCreatePoolObjects(2, "UIPrefab/Effect/UI_Effect/", "UI_Effect_wuti_diaoluo");
            IninPreLoadSounds();
        }
        private void IninPreLoadSounds()
        {
            // Sounds are preloaded only when resources do not come from bundles; the path list is
            // de-duplicated before AudioManager.GetClip is called for each entry.
            if (ResourceLoadConfig.IsUseBundle() == false)
            {
                List<string> listSounds = new List<string>();
                for (int i = 0; i < roles.Length; i++)
                {
                    ClientRole r = roles[i];
                    if (r != null)
                    {
                        FillSkillSoundList(listSounds, r.GetSkillFromIndex(0));
                        FillSkillSoundList(listSounds, r.GetSkillFromIndex(1));
                        FillSkillSoundList(listSounds, r.GetSkillFromIndex(2));
                        FillSkillBigSoundList(listSounds, r);
                    }
                }
                // One fixed UI sound is added after all role sounds.
                listSounds.Add("Audios/ui/U_0019");
                Debuger.Log("IninPreLoadSounds:sound(" + listSounds.Count + ")");
                for (int i = 0; i < listSounds.Count; ++i)
                {
                    SingletonMonoBehaviour<AudioManager>.me.GetClip(listSounds[i], false);
                }
            }
        }
        /// <summary>
        /// Adds every effect the skill's expression group reports; a null skill slot adds nothing.
        /// </summary>
        private void FillEffectList(ref List<string> effectLists, Skill skill)
        {
            if (skill != null)
            {
                List<string> skillEffects = skill.expParserGroup.GetEffects();

                effectLists.AddRange(skillEffects);
            }
        }
        /// <summary>
        /// Prefixes each sound name with Audios/skill/ and skips paths already in the list.
        /// </summary>
        private void FillSkillSoundList(List<string> listSounds, Skill skill)
        {
            if (skill != null)
            {
                string path = "Audios/skill/";
                List<string> sounds = skill.expParserGroup.GetSounds();
                for (int i = 0; i < sounds.Count; ++i)
                {
                    string strPath = path + sounds[i];
                    if (listSounds.Contains(strPath) == false)
                    {
                        listSounds.Add(strPath);
                    }
                }
            }
        }
        /// <summary>
        /// Animal roles are skipped; for others the skill at index 2 yields three cut-in paths, so
        /// CutInMic "m" gives Audios/cutin/m_1, m_2 and m_3.
        /// </summary>
        private void FillSkillBigSoundList(List<string> listSounds, ClientRole r)
        {
            if (r.type != RoleType.CardAnimal && r.type != RoleType.MonsterAniaml)
            {
                Skill skill = r.GetSkillFromIndex(2);
                if (skill != null)
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        string strPath = "Audios/cutin/" + skill.data.CutInMic + "_" + i.ToString();
                        if (listSounds.Contains(strPath) == false)
                        {
                            listSounds.Add(strPath);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Keeps the text after the last slash: "Effects/a/b" becomes "b", and a name without a
        /// slash is returned unchanged.
        /// </summary>
        private static string GetEffectName(string effect)
        {
            string effectName = string.Empty;
            if (effect.Contains("/"))
            {
                int index = effect.LastIndexOf("/");
                effectName = effect.Substring(index + 1);
            }
            else
            {
                effectName = effect;
            }
            return effectName;
        }
        /// <summary>
        /// 复位怪物
        /// </summary>
        private void ResetMonsterModel()
        {
            // Reloads models for the seven enemy stations from MonsterIndex0, the animal slot
            // included, after a wave switch has placed new monster roles there.
            for (int i = 0; i < 7; i++)
            {
                int roleIndex = (int)Stations.MonsterIndex0 + i;
                ClientRole role = roles[roleIndex];
                if (role != null)
                {
                    role.LoadModel();
                }
            }
        }
        #endregion

        #region Visible Properties

        /// <summary>
        /// Sets the state without calling Enter; callers such as InitBattleSystem call Enter
        /// themselves.
        /// </summary>
        public void SetCurrentState(BattleState state)
        {
            currentState = state;
        }

        /// <summary>
        /// Only queues the state and Ticker performs the switch; currentState must already be set
        /// because its name is logged.
        /// </summary>
        public void SetNextState(BattleState state)
        {
            Debuger.Log("SetNextState:nextState(" + state.stateName + "),currentState(" + this.currentState.stateName + ")_" + Time.time);
            nextState = state;
        }

        /// <summary>
        /// Time.timeScale is the product of the speed entry, the int value of playpause and the
        /// extra timescale: index 1 with a play value of 1 and timescale 1 gives 2.2. The idle
        /// factor is the idle rate over the speed entry, 1.2 / 2.2 ≈ 0.55, and 0.55 times 2.2 comes
        /// back to 1.2. Audio pitch follows timeScale / 1.2, about 1.83 here.
        /// </summary>
        public void SetAccelerate(BattleAccelerate accelerate)
        {
            currentAccelerate = accelerate;
            Time.timeScale = accelerateArray[(int)currentAccelerate] * (int)playpause * timescale;
            BattleEvent_RoleAnimationSpeed speed = new BattleEvent_RoleAnimationSpeed("idle", RoleIdleaccelerateArray[(int)currentAccelerate]/ accelerateArray[(int)currentAccelerate]);
            for (int i = 0; i < (int)Stations.RoleCount; i++)
            {
                ClientRole role = roles[i];
                if (role != null)
                {
                    role.updateRoleAnim.onEvent(speed);
                }
            }
            SingletonMonoBehaviour<AudioManager>.me.SetPitch(Time.timeScale / 1.2f);
        }

        /// <summary>
        /// Uses the same product as SetAccelerate, so pausing works through the int value of
        /// BattlePlayPause; pitch is updated but the idle animation factor is not.
        /// </summary>
        public void SetPlayPause(BattlePlayPause playpause)
        {
            this.playpause = playpause;
            Time.timeScale = accelerateArray[(int)currentAccelerate] * (int)playpause * timescale;
            SingletonMonoBehaviour<AudioManager>.me.SetPitch(Time.timeScale / 1.2f);
        }

        /// <summary>
        /// Recomputes timeScale with the new factor but leaves audio pitch as it was.
        /// </summary>
        public void SetTimeScale(float timescale)
        {
            this.timescale = timescale;
            Time.timeScale = accelerateArray[(int)currentAccelerate] * (int)playpause * timescale;
        }

        /// <summary>
        /// Only answers whether the tap may fire; nothing is sent to the host. Skill index 1 checks
        /// the small skill and any other index the big skill. An animal first skill bypasses the
        /// state check and the big-skill check, but isValidOnInput still blocks it, and an empty
        /// station returns false.
        /// </summary>
        public bool OnInput(int iRoleIdx, int iSkillIdx, bool isAnimalFristSkill = false)
        {
            if (CanReceiveInput() == false && isAnimalFristSkill == false) { return false; }

            if (isValidOnInput == false) { return false; }

            ClientRole roleClient = roles[iRoleIdx];
            if (roleClient != null)
            {
                if (iSkillIdx == 1)
                {
                    if (roleClient.CanUseSmallSkill())
                    {
                        return true;
                    }
                }
                else
                {
                    if (roleClient.CanUseBigSkill() || isAnimalFristSkill)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Input is accepted only while the current state is StepStart or StepOver; any other
        /// state, null included, rejects it.
        /// </summary>
        public bool CanReceiveInput()
        {
            if (currentState is BattleState_StepStart || currentState is BattleState_StepOver)
            {
                return true; //添加了StepOver为了让抓怪后出现时口袋兽不会挤掉小怪大怪
            }
            return false;
        }

        /// <summary>
        /// Per-frame order: effects update, due step entries play, bullets and roles tick, then a
        /// queued state switch happens before the current state's Update. Pausing skips only the
        /// Update call, so queued transitions still happen.
        /// </summary>
        public void Ticker()
        {
            m_EffectManager.OnUpdate();
            if (isExitBattle == false)
            {
                UpdateProcessOutStepData();
            }
            bullets.Ticker();
            foreach (var role in roles)
            {
                if (role != null)
                    role.Ticker();
            }
            if (isExitBattle == false)
            {
                if (nextState != null)
                {
                    if (this.currentState != null)
                    {
                        currentState.Exit();
                    }
                    // Exit runs on the old state before it is replaced and Enter on the new one
                    // after; nextState is cleared so the request is applied once.
                    currentState = nextState;
                    nextState = null;
                    currentState.Enter();
                }
                if (playpause != BattlePlayPause.Pause)
                {
                    if (currentState != null)
                    {
                        currentState.Update();
                    }
                }
            }
        }

        /// <summary>
        /// 玩家主动中断战斗
        /// </summary>
        public void LeaveBattleShutDown()
        {
            ClearWhenQuitSmallBattle();
        }

        /// <summary>
        /// banch is 1-based: with 3 waves banch 3 is the last, and a banch above the count also
        /// counts as last.
        /// </summary>
        public bool IsLastWave()
        {
            return banch >= totalWaveCount;
        }

        /// <summary>
        /// 退出关卡战斗，清理部分环境；在客户端显示胜利页面时执行
        /// </summary>
        public void ClearWhenQuitSmallBattle()
        {
            // 清除角色大招排队标记
            for (int i = 0; i < roles.Length; i++)
            {
                // Clears each role's queued big-skill mark, then blocks OnInput by turning
                // isValidOnInput off; InitForBattleWhenLoadSceneOver turns it back on for the next
                // wave.
                ClientRole role = roles[i];
                if (role != null)
                {
                    role.ClearMask(RoleMask.BigSkillInQueue);
                    if (role.type == RoleType.Monster || role.type == RoleType.MonsterAniaml)
                    {
                        role = null;
                    }
                }
            }
            // 屏蔽输入事件
            this.isValidOnInput = false;
        }

        /// <summary>
        /// 当正场战斗在副战场的时候调用！
        /// </summary>
        public void InitForBattleWhenLoadSceneOver()
        {
            // HostBanchSwitch runs first: it advances banch and refills m_mapRoleGroup, both
            // needed before _InitMonsteDatas builds the new wave from monsterDatas[banch - 1].
            // Models, camps, pooled effects and drops follow; InitHostLogic then clears the step
            // lists but not m_listBanchReserveOutDatas, which keeps the wave-start entries for
            // ProcessBanchReserveOutDatas.
            HostBanchSwitch(ref m_mapRoleGroup);
            isValidOnInput = true;
            round = 0;
            _InitMonsteDatas(currentBattleData.monsterDatas[banch - 1]);
            ResetMonsterModel();
            InitCamps();
            InitSkillEffects();
            DropItemsWaveInit(banch - 1);
            InitHostLogic();
            m_JeeringBuffSelf = null;
            m_JeeringBuffEnemy = null;
        }

        //战斗掉落初始化，包括boss掉落池
        private void InitDropItems(BattleDropPacks packs)
        {
            // Only the keys of each pack become item ids; the values are ignored. Existing wave
            // lists are emptied but kept, then every id goes to a wave picked by
            // UnityEngine.Random.Range(0, totalWaveCount), whose upper bound is exclusive, so with
            // 3 waves each lands in wave 0, 1 or 2. This uses Unity's generator, not the seeded
            // RandomHelper.
            List<int> itemList = new List<int>();
            _FillItems(ref itemList, packs.DropPack1);
            _FillItems(ref itemList, packs.DropPack2);
            _FillItems(ref itemList, packs.DropPack3);
            _FillItems(ref itemList, packs.DropPack4);
            _FillItems(ref itemList, packs.DropPack5);
            _FillItems(ref itemList, packs.DropPackBoss);

            foreach (var kv in dropItemsDic)
            {
                if (kv.Value != null)
                {
                    kv.Value.Clear();
                }
            }

            if (packs.DropCoin > 0)
            {
                // DropCoin 40 is stored as -40, which keeps it apart from the positive item ids.
                itemList.Add(-packs.DropCoin); //使用负数表示碎片
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                int waveIndex = UnityEngine.Random.Range(0, totalWaveCount);
                if (!dropItemsDic.ContainsKey(waveIndex))
                {
                    dropItemsDic[waveIndex] = new List<int>();
                }
                dropItemsDic[waveIndex].Add(itemList[i]);
                Debuger.Log(("InitDropItems：random index is " + waveIndex));
            }
        }

        //将小怪掉落池转换为list
        //-1表示金币
        private void _FillItems(ref List<int> itemList, Dictionary<int, int> dic)
        {
            // A null pack contributes nothing.
            if (dic == null)//这一句是为天梯赛站位一个临时解决方案
            {
                return;
            }

            foreach (var kv in dic)
            {
                itemList.Add(kv.Key);
            }
        }

        /// <summary>
        /// 掉落物各个波次初始化
        /// </summary>
        /// <param name="waveIndex"></param>
        private void DropItemsWaveInit(int waveIndex)
        {
            // BattleType_Trian does not use the drop lists: every monster at stations 0–5 gets
            // bedamageExpCoinValue from the current instance's row, Exp when non-zero and Coin
            // otherwise (Exp 0 and Coin 30 give 30). Other types hand each item of the wave to a
            // monster picked at random.
            if (!ShouldDropItems())
                return;
            if (battleType == BattleType.BattleType_Trian)
            {
                for (int i = (int)Stations.MonsterIndex0; i <= (int)Stations.MonsterIndex5; i++)
                {
                    if (roles[i] != null)
                    {
                        // The same row is looked up again for each monster; a missing row leaves
                        // the value unchanged.
                        InstanceData iData = Singleton<Table<InstanceData>>.me.GetById(DataMgr.DataManager.getInstaceDescData().curretInstanceId);
                        if (iData != null)
                        {
                            roles[i].bedamageExpCoinValue = iData.Exp == 0 ? iData.Coin : iData.Exp;
                        }
                    }
                }
            }
            else
            {
                List<ClientRole> rs = new List<ClientRole>();
                for (int i = (int)Stations.MonsterIndex0; i <= (int)Stations.MonsterIndex5; i++)
                {
                    if (roles[i] != null)
                    {
                        rs.Add(roles[i]);
                    }
                }
                if (dropItemsDic.ContainsKey(waveIndex))
                {
                    List<int> items = dropItemsDic[waveIndex];
                    for (int i = 0; i < items.Count; i++)
                    {
                        // Random.Range(0, 0) returns 0, so the Count check below is what keeps an
                        // empty monster list from being indexed; with no monsters the wave's items
                        // are skipped.
                        int random = UnityEngine.Random.Range(0, rs.Count);
                        if (rs.Count > 0)
                        {
                            rs[random].dropItems.Add(items[i]);
                        }
                    }
                }
            }
        }

        //是否要掉落物品
        public bool ShouldDropItems()
        {
            //编辑器测试情况下不生成掉落物
            if (BattleClientDebug.GetInstance() != null)
            {
                return false;
            }

            // Editor debug battles, the listed PvP types and battles without drop packs produce no
            // drops; currentBattleData must be set before this runs.
            if (battleType == BattleType.BattleType_Arena ||//竞技场猎魔
                battleType == BattleType.BattleType_Exped ||//远征
                battleType == BattleType.BattleType_KOF ||//争霸赛
                battleType == BattleType.BattleType_ArenaOnLine ||//天梯赛
                battleType == BattleType.BattleType_Jiewel_Capture)//夺宝赛
            {
                return false;
            }
            if (currentBattleData.dropPacks == null)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region BattleManager

        /// <summary>
        /// 事件处理分发
        /// </summary>
        /// <param name="curEvent"></param>
        public void ProcessEvent(BattleEvent curEvent)
        {
            // Every event goes to the effect controller first. BattleOver also reaches each role's
            // shader updater and, outside KOF, the battle panel; StepOver goes only to the panel.
            controllerEffect.onEvent(curEvent);
            if (curEvent.eventType == BattleEventType.BattleOver)
            {
                for (int i = 0; i < roles.Length; i++)
                {
                    ClientRole role = roles[i];
                    if (role != null)
                    {
                        role.updateRoleShader.onEvent(curEvent);
                    }
                }
                if (Singleton<BattleClient>.me.battleType != BattleType.BattleType_KOF)
                {
                    UI.UIBelvaVexClient panel = UI.PanelManage.me.GetPanel<UI.UIBelvaVexClient>(UI.PanelID.BattlePanelClient);
                    panel.onEvent(curEvent);
                }             
            }
            else if (curEvent.eventType == BattleEventType.StepOver)
            {
                UI.UIBelvaVexClient panel = UI.PanelManage.me.GetPanel<UI.UIBelvaVexClient>(UI.PanelID.BattlePanelClient);
                panel.onEvent(curEvent);
            }   
        }

        #endregion

        #region 调试工具函数

        /// <summary>
        /// 测试专用函数：由(战斗场景中)调试UI界面，点击胜利和失败而调用到的方法
        /// </summary>
        /// <param name="isWin"></param>
        public void TestSetGameState(bool isWin)
        {  
            // Marks the battle over, skips any remaining timed entries by moving the index to the
            // end of the list, and enters the success or failure state directly with a new result
            // of 3 or 0 stars.
            Singleton<BattleStartEndData>.me.IsStrengthBattleOver = true;
            m_iOutDataIndex = m_listOutDatas.Count;
            if (isWin == true)
            {
                SetCurrentState(BattleState_BattleSucceed.GetInstance());
                currentState.Enter();
                m_BattleResult = new BattleResult();
                m_BattleResult.star = 3;
            }
            else
            {
                SetCurrentState(BattleState_BattleFailed.GetInstance());
                currentState.Enter();
                m_BattleResult = new BattleResult();
                m_BattleResult.star = 0;
            }        
        }

        public void QuitBattle()
        {
            // Only raises the flag; Ticker decides what stops.
            isExitBattle = true;
        }

        /// <summary>
        /// Static, so it applies to every battle started while it is set; HostStartBattle weakens
        /// the enemy roles when it is true.
        /// </summary>
        public static bool bCheating = false;

        #endregion

        #region Host数据处理

        BattleInterface.OutStepData m_curStepData = null;
        /// <summary>
        /// Seconds since the step began, summed from Time.deltaTime and compared with each entry's
        /// time / 10000.
        /// </summary>
        private float m_fStepElapseTime = 0;
        /// <summary>
        /// Input sent to the host at start; null until StartBattle returns, then reused to carry
        /// the call-animal step and manual queue back after the result.
        /// </summary>
        BattleInterface.InputData m_curDataInput = null;
        /// <summary>
        /// Next entry to play in m_listOutDatas; a value equal to Count means the step is finished.
        /// </summary>
        private int m_iOutDataIndex = 0;
        private bool m_bIsBanchOver = false;
        private bool m_bIsBattleOver = false;
        private bool m_bIsAnimalEnter = false;
        private bool m_bIsAnimalQuit = false;
        private BattleInterface.BattleResult m_BattleResult = null;
        private Queue<BattleInterface.ManualInputData> queueManual = null;
        public int callAnimalStep;
        /// <summary>
        /// Role from the latest animal enter or leave output, exposed through GetAnimalRole.
        /// </summary>
        private ClientRole m_AnimalRole;
        bool m_bHostDebug = false;
        public bool HostDebug
        {
            get { return m_bHostDebug; }
            set
            {
                m_bHostDebug = value;
            }
        }
        bool m_bHostLog = false;
        public bool HostLog
        {
            get { return m_bHostLog; }
            set
            {
                m_bHostLog = value;
            }
        }
        bool m_bHostLogToFile = false;
        public bool HostLogToFile
        {
            get { return m_bHostLogToFile; }
            set
            {
                m_bHostLogToFile = value;
            }
        }

        public int WorldBossIndex;

        /// <summary>
        /// Records live steps in the editor and hands recorded steps back in fake battles.
        /// </summary>
        private BattleFakeManage m_BattleFakeManage = new BattleFakeManage();
        /// <summary>
        /// Entries of the current step, played in list order by UpdateProcessOutStepData once their
        /// time is reached.
        /// </summary>
        private List<BattleInterface.OutBase> m_listOutDatas = new List<BattleInterface.OutBase>();
        /// <summary>
        /// Entries tagged MatchingTime.StepOver, played together by ProcessStepOverOutDatas.
        /// </summary>
        private List<BattleInterface.OutBase> m_listStepOverOutDatas = new List<BattleInterface.OutBase>();
        /// <summary>
        /// Entries after an animal entry, held until ProcessReserveOutDatas.
        /// </summary>
        private List<BattleInterface.OutBase> m_listReserveOutDatas = new List<BattleInterface.OutBase>();
        /// <summary>
        /// Role enter and leave entries around an animal entry or exit, played by
        /// ProcessAnimalRoleInBattleDatas.
        /// </summary>
        private List<BattleInterface.OutBase> m_listAnimalRoleInBattleDatas = new List<BattleInterface.OutBase>();
        /// <summary>
        /// KOF entries from the start of a round change onward, played by ProcessKOFRoundDatas.
        /// </summary>
        private List<BattleInterface.OutBase> m_listKOFReserveOutDatas = new List<BattleInterface.OutBase>();
        /// <summary>
        /// Non-enter/leave entries of a wave-start step, played by ProcessBanchReserveOutDatas;
        /// InitHostLogic does not clear this list.
        /// </summary>
        private List<BattleInterface.OutBase> m_listBanchReserveOutDatas = new List<BattleInterface.OutBase>();

        #region 步骤数据
        /// <summary>
        /// 初始化单次一轮的逻辑处理数据
        /// </summary>
        private void InitHostLogic()
        {
            // Empties every per-step list except the wave-start one and resets the over and animal
            // flags, but leaves m_iOutDataIndex and the elapsed time to ProcessHostStepData.
            m_listOutDatas.Clear();
            m_listStepOverOutDatas.Clear();
            m_listReserveOutDatas.Clear();
            m_listAnimalRoleInBattleDatas.Clear();
            m_listKOFReserveOutDatas.Clear();

            m_bIsBanchOver = false;
            m_bIsBattleOver = false;
            m_bIsAnimalEnter = false;
            m_bIsAnimalQuit = false;
            m_AnimalRole = null;
        }


        /// <summary>
        /// 处理Host给予的步骤数据
        /// </summary>
        /// <param name="dataStep"></param>
        public void ProcessHostStepData(BattleInterface.OutStepData dataStep)
        {
            // Entry point for each host step. It copies round, step and flow type, resets timers,
            // index and lists, sorts the queue into them, plays entries already due (a time of 0
            // plays before this returns) and updates the round display. A SwitchBanchOver step
            // sets m_bIsBanchOver, which only InitHostLogic resets.
            m_curStepData = dataStep;
            // In the editor, live steps are recorded so SaveBattleData can store them; steps of a
            // fake battle are not recorded again.
            if (UnityEngine.Application.isEditor && IsFakeBattle() == false)
            {
                m_BattleFakeManage.AddOutStepData(m_curStepData);
            }

            round = m_curStepData.round;
            step = m_curStepData.step;
            m_iKOFRound = m_curStepData.kofround + 1;
            m_eFlowSwitchType = dataStep.flowSwitchType;
            stateTimer = 0.0f;
            m_fStepElapseTime = 0;
            m_listOutDatas.Clear();
            m_listStepOverOutDatas.Clear();
            m_listReserveOutDatas.Clear();
            m_listAnimalRoleInBattleDatas.Clear();
            m_listKOFReserveOutDatas.Clear();
            m_iOutDataIndex = 0;
            if (m_eFlowSwitchType == BattleFlowSwitchType.SwitchBanchOver)
            {
                m_bIsBanchOver = true;
            }
            List<BattleInterface.OutBase> outqueue = m_curStepData.outqueue;
            // A KofRound step goes through the KOF splitter, which only acts in BattleType_KOF; in
            // any other type such a queue adds nothing.
            if (m_eFlowSwitchType == BattleFlowSwitchType.SwitchKofRound)
            {
                ProcessHostStepDataKOFRound(outqueue);
            }
            else
            {
                ProcessHostStepDataNormal(outqueue);
            }
            UpdateProcessOutStepData();

            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_KOF)
            {
                UI.UIBattleKOFClient panel = UI.PanelManage.me.GetPanel<UI.UIBattleKOFClient>(UI.PanelID.BattleKOFPanelClient);
                // KOF shows 10 - round, so round 3 shows 7; other modes show the round itself.
                panel.SetStepCount(10 - round);
            }
            else
            {
                UI.UIBelvaVexClient panel= UI.PanelManage.me.GetPanel<UI.UIBelvaVexClient>(UI.PanelID.BattlePanelClient);
                panel.SetBattleRound(round);
            }
        }

        /// <summary>
        /// Entries before the first role enter or leave stay in normal time order. From that entry
        /// on, only property changes of a role in battle and alive stay timed; everything else, the
        /// enter and leave entries included, waits in m_listKOFReserveOutDatas. The side flags note
        /// whether any left or right station entered or left, and the time the panel returns
        /// through RoundOverTimer is added to stateTimer.
        /// </summary>
        public void ProcessHostStepDataKOFRound(List<BattleInterface.OutBase> outqueue)
        {
            if (Singleton<BattleClient>.me.battleType == BattleType.BattleType_KOF)//争霸赛模式
            {
                bool bIsEnterLeftRole = false;
                bool bIsEnterRightRole = false;
                bool bIsLeaveLeftRole = false;
                bool bIsLeaveRightRole = false;
                bool isRoundOverStart = false;
                for (int i = 0; i < outqueue.Count; i++)
                {
                    BattleInterface.OutBase dataOut = outqueue[i];

                    if(isRoundOverStart == false)
                    {
                        if (dataOut.outType == BattleInterface.OutType.OutRoleEnterBattle ||
                        dataOut.outType == BattleInterface.OutType.OutRoleLeaveBattle)
                        {
                            isRoundOverStart = true;
                        }
                    }
                    if (isRoundOverStart)
                    {
                        if (dataOut.outType == BattleInterface.OutType.OutRoleEnterBattle)//进场
                        {
                            // Stations below MonsterIndex0 count as the left side, all others as
                            // the right.
                            if (dataOut.roleIndex < (int)Stations.MonsterIndex0)
                            {
                                bIsEnterLeftRole = true;
                            }
                            else
                            {
                                bIsEnterRightRole = true;
                            }
                        }
                        else if (dataOut.outType == BattleInterface.OutType.OutRoleLeaveBattle)//离场
                        {
                            if (dataOut.roleIndex < (int)Stations.MonsterIndex0)
                            {
                                bIsLeaveLeftRole = true;
                            }
                            else
                            {
                                bIsLeaveRightRole = true;
                            }
                        }
                        bool isCalc = false;
                        switch (dataOut.outType)
                        {
                            case BattleInterface.OutType.OutRolePropertityChanged:
                                {
                                    // GetRoleFromIndex logs an error for an empty station, and
                                    // such entries are held back like any other.
                                    ClientRole role = GetRoleFromIndex(dataOut.roleIndex);
                                    if (role != null && role.isInBattle && role.isAlive)
                                    {
                                        isCalc = true;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        if (isCalc)
                        {
                            m_listOutDatas.Add(dataOut);
                        }
                        else
                        {
							m_listKOFReserveOutDatas.Add(dataOut);
                        }        
                    }
                    else
                    {
                        m_listOutDatas.Add(dataOut);
                    }                  
                }
                float RoundOverTimer = 0.0f;
                UI.UIBattleKOFClient panel = UI.PanelManage.me.GetPanel<UI.UIBattleKOFClient>(UI.PanelID.BattleKOFPanelClient);
                panel.OnEventKOFRoundOverStart(bIsEnterLeftRole, bIsEnterRightRole, bIsLeaveLeftRole, bIsLeaveRightRole,ref RoundOverTimer);
                stateTimer += RoundOverTimer;
            }
        }

        /// <summary>
        /// With no animal entry or exit, entries split by matchingTime into the timed and step-over
        /// lists, and any other matchingTime is dropped. For an animal entry at index k, entries
        /// 0..k are timed except role enter and leave, which go to the animal list, and later
        /// entries are held in reserve. An animal exit splits the whole queue that way with nothing
        /// held; matchingTime is not read in either animal case.
        /// </summary>
        public void ProcessHostStepDataNormal(List<BattleInterface.OutBase> outqueue)
        {
            int iAnimalStep = 0;
            int iAnimalType = HostStepDataIsAnimalEnterOrLeave(outqueue, ref iAnimalStep);
            for (int i = 0; i < outqueue.Count; i++)
            {
                BattleInterface.OutBase dataOut = outqueue[i];

                if (iAnimalType > 0)
                {
                    if (iAnimalType == 1)//进场
                    {
                        if (i <= iAnimalStep)
                        {
                            if (dataOut.outType == BattleInterface.OutType.OutRoleEnterBattle ||
                            dataOut.outType == BattleInterface.OutType.OutRoleLeaveBattle)
                            {
                                m_listAnimalRoleInBattleDatas.Add(dataOut);
                            }
                            else
                            {
                                m_listOutDatas.Add(dataOut);
                            }            
                        }
                        else
                        {
                            m_listReserveOutDatas.Add(dataOut);
                        }
                    }
                    else
                    {
                        if (dataOut.outType == BattleInterface.OutType.OutRoleEnterBattle ||
                            dataOut.outType == BattleInterface.OutType.OutRoleLeaveBattle)
                        {
                            m_listAnimalRoleInBattleDatas.Add(dataOut);
                        }
                        else
                        {
                            m_listOutDatas.Add(dataOut);
                        }            
                    }
                }
                else
                {
                    if (dataOut.matchingTime == BattleInterface.MatchingTime.OutTime)
                    {
                        m_listOutDatas.Add(dataOut);
                    }
                    else if (dataOut.matchingTime == BattleInterface.MatchingTime.StepOver)
                    {
                        m_listStepOverOutDatas.Add(dataOut);
                    }         
                }   
            }
        }

        /// <summary>
        /// 判断当前归属数据是否存在神兽进场或退场
        /// </summary>
        /// <param name="outqueue"></param>
        /// <param name="iAnimalStep"></param>
        /// <returns>返回值: 0-无神兽战斗，1-神兽进场，2-神兽退场</returns>
        private int HostStepDataIsAnimalEnterOrLeave(List<BattleInterface.OutBase> outqueue, ref int iAnimalStep)
        {
            // Stops at the first animal enter or leave, so only that one decides the split;
            // iAnimalStep gets its index and is untouched when 0 is returned.
            int iAnimalType = 0;
            for (int i = 0; i < outqueue.Count; i++)
            {
                BattleInterface.OutBase dataOut = outqueue[i];
                if (dataOut.outType == BattleInterface.OutType.OutAnimalEnter ||
                    dataOut.outType == BattleInterface.OutType.OutAnimalLeave)
                {
                    if (dataOut.outType == BattleInterface.OutType.OutAnimalEnter)
                    {
                        iAnimalType = 1;
                    }
                    else
                    {
                        iAnimalType = 2;
                    }
                    iAnimalStep = i;
                    break;
                }
            }
            return iAnimalType;
        }

        /// <summary>
        /// 处理步骤数据
        /// </summary>
        private void UpdateProcessOutStepData()
        {
            // Adds the frame time, then plays entries in list order while each one's time / 10000
            // has been reached: time 15000 plays once 1.5 s have passed. It stops at the first
            // entry not yet due, so an entry behind it waits even if its own time is smaller, and
            // several entries can play in one frame.
            if (IsProcessDataEnd() == false)
            {
                m_fStepElapseTime += Time.deltaTime;
                bool isProcess = true;
                do 
                {
                    if (m_iOutDataIndex >= m_listOutDatas.Count)
                    {
                        isProcess = false;
                    }
                    else
                    {
                        BattleInterface.OutBase baseOut = m_listOutDatas[m_iOutDataIndex];
                        if (baseOut.time / 10000.0f <= m_fStepElapseTime)
                        {
                            ProcessOutBaseData(baseOut);
                            ++m_iOutDataIndex;
                        }
                        else
                        {
                            isProcess = false;
                        }
                    }
                }while(isProcess);
            }
        }

        /// <summary>
        /// 处理基本步骤的基础数据
        /// </summary>
        /// <param name="baseOut"></param>
        private void ProcessOutBaseData(BattleInterface.OutBase baseOut)
        {
            // Battle-level outputs are handled here; any other type goes to the role at
            // baseOut.roleIndex, with animal entry and exit first recorded in the flags and
            // m_AnimalRole.
            switch (baseOut.outType)
            {
                case BattleInterface.OutType.OutBattleResult:
                    ProcessOutBattleResult(baseOut as BattleInterface.OutBattleResult);
                    break;
                case BattleInterface.OutType.OutAddRole:
                    {
                        BattleInterface.OutAddRole outAddRole = baseOut as BattleInterface.OutAddRole;
                        // An add for an occupied station is ignored; the new role starts off the
                        // field, with its type taken from the station number.
                        if (roles[outAddRole.roleIndex] == null)
                        {
                            Debuger.Log("ProcessOutBaseData:outType(" + outAddRole.outType + "),roleIndex(" + outAddRole.roleIndex + "),Id(" + outAddRole.roleData.Id + ")");
                            Stations station = (Stations)outAddRole.roleIndex;
                            ClientRole roleNew = new ClientRole(outAddRole.roleData, station, GetRoleTypeFromRoleIndex(outAddRole.roleIndex), false);
                            AddRole(station, roleNew);   
                        }               
                    }    
                    break;
                case BattleInterface.OutType.OutRemoveRole:
                    {
                        BattleInterface.OutRemoveRole outRemoveRole = baseOut as BattleInterface.OutRemoveRole;
                        Debuger.Log("ProcessOutBaseData:outType(" + outRemoveRole.outType + "),roleIndex(" + outRemoveRole.roleIndex + ")");
                        if (roles[outRemoveRole.roleIndex] != null)
                        {
                            RemoveRole((Stations)outRemoveRole.roleIndex);
                        }              
                    }      
                    break;
                case BattleInterface.OutType.OutShowDanger:
                    {
                        BattleInterface.OutShowDanger dataShowDanger = baseOut as BattleInterface.OutShowDanger;
                        Debuger.Log("ProcessOutBaseData:outType(" + dataShowDanger.outType + ")");
                        string strText = string.Empty;
                        // The danger text comes from the enemy camp's special boss; with none it
                        // stays empty but the event is still shown.
                        ClientRole bossRole = camps[1].GetSpecialBoss();
                        if (bossRole != null)
                        {
                            strText = Utils.GetShowDangerString(bossRole.data.Id);
                        }              
                        BattleEvent_ShowDanger dangerEvent = new BattleEvent_ShowDanger(strText);
                        UI.UIBelvaVexClient panel = UI.PanelManage.me.GetPanel<UI.UIBelvaVexClient>(UI.PanelID.BattlePanelClient);
                        panel.onEvent(dangerEvent);
                    }          
                    break;
                case BattleInterface.OutType.OutAddSkill:
                    {
                        Debuger.Log("ProcessOutBaseData:outType(" + baseOut.outType + "),roleIndex(" + baseOut.roleIndex + ")");
                    }
                    break;
                case BattleInterface.OutType.OutSpecialMessage:
                    {
                        BattleInterface.OutBattleMessage outMessage = baseOut as BattleInterface.OutBattleMessage;
                        if (outMessage.messageType == BattleInterface.SpecialMessageType.MianKongTrigger)
                        {
                            ClientRole role = GetRoleFromIndex(baseOut.roleIndex);
                            if (role != null)
                            {
                                UiFloatEffect.Begin(role, FloatEffectType.MianKong, 0);
                            }
                        }
                        Debuger.Log("ProcessOutBaseData:outType(" + baseOut.outType + "),roleIndex(" + baseOut.roleIndex + ")");
                    }
                    break;
                case BattleInterface.OutType.OutBattleTired:
                    {
                        BattleInterface.OutBattleTired outBattleTired = baseOut as BattleInterface.OutBattleTired;
                        Debuger.Log("ProcessOutBaseData:outType(" + outBattleTired.outType + ")");
                        string strTexTired = string.Empty;
                        // KOF and other modes read different tiredness texts for the same level.
                        if (battleType == BattleType.BattleType_KOF)
                        {
                            strTexTired = Utils.GetBattleTiredStringForKof((int)outBattleTired.tiredlevel);
                        }
                        else
                        {
                            strTexTired = Utils.GetBattleTiredString((int)outBattleTired.tiredlevel);
                        }
                        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0003", AudioManager.ChannelName.TiShi, false, false);
                        UI.UiPromoptTired uiTired = UI.PanelManage.me.GetPanel<UI.UiPromoptTired>(UI.PanelID.PromptPanelTired);
                        uiTired.SetVisible(true);
                        // Playback is paused while the tiredness prompt is up, and the callback
                        // given to the prompt resumes it.
                        SetPlayPause(BattlePlayPause.Pause);
                        uiTired.SetPromopt(strTexTired, () =>
                        {
                            SetPlayPause(BattlePlayPause.Play);
                        },0.5f);                    
                    }
                    break;
                default:
                    {   
                        ClientRole roleCur = GetRoleFromIndex(baseOut.roleIndex);
                        if (roleCur != null)
                        {
                            if (baseOut.outType == BattleInterface.OutType.OutAnimalEnter)
                            {
                                m_bIsAnimalEnter = true;
                                m_AnimalRole = roleCur;
                                // The guide check is skipped while the editor debug battle is
                                // running.
                                if (BattleClientDebug.GetInstance() == null)
                                {
                                    Singleton<GuideManager>.me.CheckBattleGuide3();
                                }
                            }
                            else if (baseOut.outType == BattleInterface.OutType.OutAnimalLeave)
                            {
                                m_bIsAnimalQuit = true;
                                m_AnimalRole = roleCur;
                            }         
                            roleCur.ProcessOutBaseData(baseOut);     
                        }
                        else
                        {
                            Debuger.LogWarning("Error ProcessOutBaseData:roleCur == null ! outType(" + baseOut.outType + "),roleIndex(" + baseOut.roleIndex + ")");
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 处理战斗结局数据
        /// </summary>
        /// <param name="outResult"></param>
        private void ProcessOutBattleResult(BattleInterface.OutBattleResult outResult)
        {
            // Replaces the stored result with the host's, marks the battle over and logs it. For
            // LabourIns, WorldBoss and ThousandLayersTower, and for the PVE types in the second
            // list, it copies the host's call-animal step and manual queue into m_curDataInput, so
            // that input must exist for those types; the second list also sets bIsPVELocalCheck.
            // The logger is closed at the end in every case.
            if (m_BattleResult != null && m_BattleResult.roles != null)
            {
                m_BattleResult.roles.Clear();
            }
            if (queueManual != null)
            {
                queueManual.Clear();
            }
            m_BattleResult = outResult.result;

            if (!BattleClientDebug.isEditor())// 为编辑器与服务器对比处理伤害统计数据
            {
                DataMgr.DataManager.getDamagePaiHangData().GetDamageData(outResult.result.battlestats);
            }
            m_bIsBattleOver = true;
            ShowHostResult(m_BattleResult);
            if (battleType == BattleType.BattleType_LabourIns || battleType == BattleType.BattleType_WorldBoss || battleType == BattleType.BattleType_ThousandLayersTower)//海底捞战斗
            {
                m_curDataInput.callAnimalStep = BattleInterface.GetHost.Get().GetCallAnimalStep();
                m_curDataInput.manuals = BattleInterface.GetHost.Get().GetManualQueue();
                callAnimalStep = m_curDataInput.callAnimalStep;
                // In the editor debug tool the manual inputs and call-animal step are handed back
                // to NewBattleDebug.
                if (BattleClientDebug.isEditor())
                {
                    SingletonMonoBehaviour<NewBattleDebug>.me.BattleOverBack(m_curDataInput.manuals, m_curDataInput.callAnimalStep);
                }
            }
            else if(battleType == BattleType.BattleType_None ||
                    battleType == BattleType.BattleType_Trian ||
                    battleType == BattleType.BattleType_Trial ||
                    battleType == BattleType.BattleType_GodAnimal ||
                    battleType == BattleType.BattleType_Exped)
            {
                Singleton<Logger>.me.Close();
                m_curDataInput.callAnimalStep = BattleInterface.GetHost.Get().GetCallAnimalStep();
                m_curDataInput.manuals = BattleInterface.GetHost.Get().GetManualQueue();
                callAnimalStep = m_curDataInput.callAnimalStep;
                ShowHostQueueManual(m_curDataInput.manuals, m_curDataInput.callAnimalStep);

                m_curDataInput.bIsPVELocalCheck = true; //通知Host进行本地二次对比
            }
            BattleManageController.Instance.FillBattleData();
            if (BattleClientDebug.isEditor() == false)
            {
                // The end-of-battle request is sent only when the result carries
                // ErrorCode.Succeed, and never in editor debug mode.
                if (m_BattleResult.errorCode == BattleInterface.ErrorCode.Succeed)
                {
                    Singleton<BattleStartEndData>.me.OnBattleOverRequest(m_BattleResult.winlose, battleType); //注意 这玩意只能在服务器正确的情况下才能调用
                }
            }
            Singleton<Logger>.me.Close();
        }

        /// <summary>
        /// 当前步骤数据处理是否结束
        /// </summary>
        /// <returns></returns>
        public bool IsProcessDataEnd()
        {
            // An empty list counts as finished, so a step without timed entries ends at once.
            int count = m_listOutDatas.Count;
            if (count == 0 || m_iOutDataIndex >= count)
            {
                return true;
            }
            return false;
        }

        public bool IsBattleOver()
        {
            return m_bIsBattleOver;
        }

        /// <summary>
        /// 该轮次是否结束了
        /// </summary>
        /// <returns></returns>
        public bool IsBanchOver()
        {
            return m_bIsBanchOver;
        }

        /// <summary>
        /// 该轮次是否赢了
        /// </summary>
        /// <returns></returns>
        public bool IsBanchWin()
        {
            // False until a result has arrived.
            bool bIsWin = false;
            if (m_BattleResult != null)
            {
                bIsWin = m_BattleResult.winlose;
            }
            return bIsWin;
        }

        /// <summary>
        /// 神兽是否进入
        /// </summary>
        /// <returns></returns>
        public bool IsAnimalEnter()
        {
            return m_bIsAnimalEnter;
        }

        /// <summary>
        /// 神兽是否退出
        /// </summary>
        /// <returns></returns>
        public bool IsAnimalQuit()
        {
            return m_bIsAnimalQuit;
        }

        /// <summary>
        /// 根据下标获取角色
        /// </summary>
        /// <param name="iRoleIndex"></param>
        /// <returns></returns>
        public ClientRole GetRoleFromIndex(int iRoleIndex)
        {
            // Returns null and logs an error for an empty station or an index at or beyond
            // roles.Length, so callers check for null.
            ClientRole roleCur = null;
            if (iRoleIndex < roles.Length)
            {
                roleCur = roles[iRoleIndex];
                if (roleCur == null)
                {
                    UnityEngine.Debug.LogError("Error.ProcessOutBaseData:roleCur is null!"
                                             + "_roleIndex(" + iRoleIndex + ")");
                }
            }
            else
            {
                UnityEngine.Debug.LogError("Error.ProcessOutBaseData:roleIndex(" + iRoleIndex + ")");
            }
            return roleCur;
        }

        /// <summary>
        /// 根据下标获取角色类型
        /// </summary>
        /// <param name="iRoleIndex"></param>
        /// <returns></returns>
        public RoleType GetRoleTypeFromRoleIndex(int iRoleIndex)
        {
            // 0–5 give cards, 6–7 card animals, 9–14 monsters and 15–16 monster animals; 8, 17 and
            // any other value give RoleType.None.
            RoleType roleType = RoleType.None;
            if (iRoleIndex >= 0 && iRoleIndex <= 5)
            {
                roleType = RoleType.Card;
            }
            else if (iRoleIndex >= 6 && iRoleIndex <= 7)
            {
                roleType = RoleType.CardAnimal;
            }
            else if (iRoleIndex >= 9 && iRoleIndex <= 14)
            {
                roleType = RoleType.Monster;
            }
            else if (iRoleIndex >= 15 && iRoleIndex <= 16)
            {
                roleType = RoleType.MonsterAniaml;
            }
            return roleType;
        }

        /// <summary>
        /// 恢复轮次计时器
        /// </summary>
        /// <param name="skillFire"></param>
        public void ResumeStateTimer(Skill skillFire)
        {
            // Skills with index 7 or more raise stateTimer to at least their duration plus 0.5 s;
            // others add that amount. With a 2.0 s skill and stateTimer 1.0, index 7 gives 2.5 and
            // index 2 gives 3.5.
            float fAddValue = 0.5f;
            float fTotalDuration = skillFire.GetTotalDuration();
            if (skillFire.index >= 7)
            {
                if (this.stateTimer < fTotalDuration + fAddValue)
                {
                    Singleton<BattleClient>.me.stateTimer = fTotalDuration + fAddValue;
                }
            }
            else
            {
                this.stateTimer += fAddValue + fTotalDuration;
            }
            Debuger.Log("ResumeStateTimer:fTotalDuation(" + fTotalDuration + "),stateTimer(" + this.stateTimer + "),skill.index(" + skillFire.index + ")");
        }

        public BelvaVexEffectManager GetEffectManager()
        {
            return m_EffectManager;
        }

        /// <summary>
        /// 依赖StepOverOutDatas的动画播放
        /// </summary>
        public void ProcessStepOverOutDatas()
        {
            // Plays every step-over entry at once, in order; the list is not cleared here but when
            // the next step or the held entries are loaded.
            for (int i = 0; i < m_listStepOverOutDatas.Count; i++)
            {
                BattleInterface.OutBase baseOut = m_listStepOverOutDatas[i];
                ProcessOutBaseData(baseOut);
            }
        }

        /// <summary>
        /// 获得关联神兽角色
        /// </summary>
        /// <returns></returns>
        public ClientRole GetAnimalRole()
        {
            return m_AnimalRole;
        }

        /// <summary>
        /// 重置神兽状态数据
        /// </summary>
        public void ResetAnimalState()
        {
            // Resets only the flags; m_AnimalRole stays until the next animal output or
            // InitHostLogic.
            m_bIsAnimalEnter = false;
            m_bIsAnimalQuit = false;
        }

        /// <summary>
        /// 是否存在预处理数据
        /// </summary>
        /// <returns></returns>
        public bool IsExistReserveOutDatas()
        {
            if (m_listReserveOutDatas.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 在播放神兽进场的情况下处理保留数据
        /// </summary>
        public void ProcessReserveOutDatas()
        {
            // Starts the held entries as if they were a new step: timers and index return to zero,
            // the reserve is re-split by matchingTime into the timed and step-over lists, and
            // entries already due play at once.
            stateTimer = 0.0f;
            m_fStepElapseTime = 0;
            m_listOutDatas.Clear();
            m_listStepOverOutDatas.Clear();
            m_iOutDataIndex = 0;
            for (int i = 0; i < m_listReserveOutDatas.Count; i++)
            {
                BattleInterface.OutBase dataOut = m_listReserveOutDatas[i];
                if (dataOut.matchingTime == BattleInterface.MatchingTime.OutTime)
                {
                    m_listOutDatas.Add(dataOut);
                }
                else if (dataOut.matchingTime == BattleInterface.MatchingTime.StepOver)
                {
                    m_listStepOverOutDatas.Add(dataOut);
                }
            }
            m_listReserveOutDatas.Clear();
            UpdateProcessOutStepData();
        }

        /// <summary>
        /// 打印Host对战斗结果数据
        /// </summary>
        /// <param name="battleResult"></param>
        public string ShowHostResult(BattleInterface.BattleResult battleResult)
        {
            // Builds one line of totals plus one line per result role, logs it as a warning and
            // returns it; battleResult.roles must not be null.
            string strShow = "winlose(" + battleResult.winlose + "),roles(" + battleResult.roles.Count + "),"
                            +"star(" + battleResult.star+ "),round(" + battleResult.totalRounds+ "),step(" + battleResult.totalSteps + ")";
            foreach (var item in battleResult.roles)
            {
                BattleInterface.RoleData roleData = item.Value;
                string strRole = "Key(" + item.Key + "):Name(" + roleData.Name + "),Id(" + roleData.Id 
                                + "),Type(" + roleData.Type + "),Hp(" + roleData.Hp + "),Mp(" + roleData.Mp + ")";
                strShow += "\r\n" + strRole;
            }
            Debuger.LogWarning("ShowHostResult:" + strShow);
            return strShow;
        }

        public string ShowPVPResultData(PVPBattleResultData pvpResultData)
        {
            // Lists Self then Target entries, skipping null cards.
            string strShow = "WinBattle(" + pvpResultData.WinBattle + "),Self(" + pvpResultData.Self.Count 
                            + "),Target(" + pvpResultData.Target.Count + 
                            "),Star(" + pvpResultData.Star + "),TotalRounds(" + pvpResultData.TotalRounds + "),step(" + pvpResultData.TotalSteps + ")";
            for (int i = 0; i < pvpResultData.Self.Count; i++)
            {
                CardResultData cardData = pvpResultData.Self[i];
                if (cardData != null)
                {
                    string strCard = "Key(" + i + "):Id(" + cardData.Id + "),Hp(" + cardData.Hp + "),Mp(" + cardData.Mp + ")";
                    strShow += "\r\n" + strCard;
                }          
            }
            for (int i = 0; i < pvpResultData.Target.Count; i++)
            {
                CardResultData cardData = pvpResultData.Target[i];
                if (cardData != null)
                {
                    string strCard = "Key(" + i + "):Id(" + cardData.Id + "),Hp(" + cardData.Hp + "),Mp(" + cardData.Mp + ")";
                    strShow += "\r\n" + strCard;
                }      
            }
            return strShow;
        }

        public string ShowPVEResultData(PVEBattleResultData pveResultData)
        {
            string strShow = "Winlose(" + pveResultData.Winlose + "),Star(" + pveResultData.Star + "),TotalRounds(" + pveResultData.TotalRounds 
                            + "),TotalSteps(" + pveResultData.TotalSteps + "),TotalExecSteps(" + pveResultData.TotalExecSteps + ")";
            for (int i = 0; i < pveResultData.Roles.Count; i++)
            {
                CardResultData cardData = pveResultData.Roles[i];
                if (cardData != null)
                {
                    string strCard = "Key(" + i + "):Id(" + cardData.Id + "),Hp(" + cardData.Hp + "),Mp(" + cardData.Mp + ")";
                    strShow += "\r\n" + strCard;
                }                  
            }
            return strShow;
        }

        /// <summary>
        /// 显示精灵队列
        /// </summary>
        /// <param name="queueManualShow"></param>
        /// <param name="iCallAnimalStep"></param>
        public void ShowHostQueueManual(Queue<BattleInterface.ManualInputData> queueManualShow, int iCallAnimalStep)
        {
            // Copies the queue to an array, so logging leaves its contents and order as they were.
            Debuger.Log("ShowHostQueueManual:iCallAnimalStep(" + iCallAnimalStep + ")");
            if (queueManualShow != null)
            {
                Debuger.LogWarning("ShowHostQueueManual:queueManualShow(" + queueManualShow.Count+ ")");
                if (queueManualShow.Count > 0)
                {
                    ManualInputData[] inputDatas = queueManualShow.ToArray();
                    for (int i = 0; i < inputDatas.Length; i++)
                    {
                        ManualInputData curData = inputDatas[i];
                        Debuger.Log("dataManualInput(" + i + "):Step(" + curData.Step + "),Roleidx(" + curData.Roleidx 
                                    + "),Skillidx(" + curData.Skillidx + ")");
                    }
                }
            }
            else
            {
                Debuger.LogWarning("ShowHostQueueManual:queueManualShow is null!");
            }
        }

        /// <summary>
        /// Builds the host input from currentBattleData: seed, auto flag, type and a role map keyed
        /// by station. Player cards take keys 0–6. Wave-based types add every wave's monsters with
        /// a per-wave offset and send totalWaveCount as banchs, so that count must be computed
        /// first; other types add oppositeRoles once. m_curDataInput is set only after StartBattle
        /// returns.
        /// </summary>
        public void HostStartBattle(BattleData battleData, ref Dictionary<int, bool> infos)
        {
            m_curDataInput = null;
            BattleInterface.InputData dataInput = new BattleInterface.InputData();
            dataInput.seed = currentBattleData.randomSeed;
            dataInput.isAutoBattle = true;
			dataInput.isAutoBattle = m_bIsAutoBattle;
            dataInput.battleType = currentBattleData.battleType;
            dataInput.roles.Clear();
            HostInitCampRoleByRoleDatas(currentBattleData.roles, false, ref dataInput.roles);
            if (battleData.battleType == BattleInterface.BattleType.BattleType_None ||
                battleData.battleType == BattleInterface.BattleType.BattleType_Trial ||
                battleData.battleType == BattleInterface.BattleType.BattleType_Trian ||
                battleData.battleType == BattleInterface.BattleType.BattleType_GodAnimal ||
                battleData.battleType == BattleInterface.BattleType.BattleType_LabourIns||
                battleData.battleType == BattleInterface.BattleType.BattleType_HeroTrain ||
                battleData.battleType == BattleInterface.BattleType.BattleType_WorldBoss ||
                battleData.battleType == BattleInterface.BattleType.BattleType_Jiewel_Occupy)
            {
                dataInput.banchs = totalWaveCount;
                for (int i = 0; i < totalWaveCount; ++i)
                {
                    RoleData[] curBanchRoles = battleData.monsterDatas[i].mosnterCardsData;
                    HostInitCampRoleByRoleDatas(curBanchRoles, true, ref dataInput.roles, i);
                }
                dataInput.callRole = battleData.callRole;
            }
            else
            {
                RoleData[] arrRoleData = battleData.oppositeRoles;
                HostInitCampRoleByRoleDatas(arrRoleData, true, ref dataInput.roles);
            }

            Debuger.Log("HostStartBattle:battleType(" + dataInput.battleType + "),seed(" + dataInput.seed + "),roles(" + dataInput.roles.Count + "),banchs(" + dataInput.banchs + ")");
            foreach (var item in dataInput.roles)
            {
                // Each logged role needs at least one SkillScript entry.
                Debuger.Log("Key(" + item.Key + "),ID(" + item.Value.Id + "),SkillScript("+item.Value.SkillScript[0]+")");
            }

            // With bCheating set, every enemy role gets 1 HP and zeroed stats before the input is
            // sent.
            if (bCheating)
            {
                foreach (var item in dataInput.roles)
                {
                    if (item.Value != null && item.Key >= (int)Stations.MonsterIndex0)
                    {
                        item.Value.MaxHp = item.Value.Hp = 1;
                        item.Value.Dtp = item.Value.Dpp = item.Value.Dmp = item.Value.Dcp = 0;
                        item.Value.Tp = item.Value.Sp = item.Value.Ap = 0;
                    }
                }
            }
            if (infos != null)
            {
                // The old dictionary is cleared and then the reference is replaced by the host's,
                // so another holder of the old object sees it empty.
                infos.Clear();
            }
            infos = BattleInterface.GetHost.Get().StartBattle(dataInput).infos;
            m_curDataInput = dataInput;
        }

        public void HostStartBattle(BattleInterface.InputData curInputData,ref Dictionary<int, bool> infos)
        {
            m_curDataInput = null;
            // Sends a prepared input as it is; InitBattleDebugSystem uses this overload.
            BattleInterface.InputData dataInput = curInputData;
            Debug.Log("HostStartBattle:battleType(" + dataInput.battleType + "),seed(" + dataInput.seed + "),roles(" + dataInput.roles.Count + "),banchs(" + dataInput.banchs + ")");
            foreach (var item in dataInput.roles)
            {
                Debuger.Log("Key(" + item.Key + "),ID(" + item.Value.Id + "),SkillScript(" + item.Value.SkillScript[0] + ")");
            }

            if (infos != null)
            {
                infos.Clear();
            }
            infos = BattleInterface.GetHost.Get().StartBattle(dataInput).infos;
            m_curDataInput = dataInput;
        }

        /// <summary>
        /// 主动切换轮次
        /// </summary>
        /// <param name="infos"></param>
        private void HostBanchSwitch(ref Dictionary<int, bool> infos)
        {
            // Fetches the next step, from the recording in fake battles or from the host
            // otherwise, and expects it to start a wave. Role enter and leave entries rebuild
            // infos (enter true, leave false, last one per station wins); in fake battles the
            // player-side ones also play at once. Other entries wait for
            // ProcessBanchReserveOutDatas. banch becomes dataOut.banch + 1: host banch 1 gives
            // banch 2 and monsterDatas[1]. Any other flow type logs an error and leaves banch as
            // it was.
            infos.Clear();
            m_listBanchReserveOutDatas.Clear();
            BattleInterface.OutStepData dataOut;
            if (IsFakeBattle())
            {
                dataOut = m_BattleFakeManage.GetNextStepData();
            }
            else
            {
                dataOut = GetHostNextOutStep();
                if (UnityEngine.Application.isEditor)
                {
                    m_BattleFakeManage.AddOutStepData(dataOut);
                }
            }
            if (dataOut.flowSwitchType == BattleInterface.BattleFlowSwitchType.SwitchBanchStart)
            {
                for (int j = 0; j < dataOut.outqueue.Count; j++)
                {
                    BattleInterface.OutBase dataOutBase = dataOut.outqueue[j];
                    if (dataOutBase.outType == BattleInterface.OutType.OutRoleEnterBattle
                        || dataOutBase.outType == BattleInterface.OutType.OutRoleLeaveBattle)
                    {
                        if (dataOutBase.outType == BattleInterface.OutType.OutRoleEnterBattle)
                        {
                            infos[dataOutBase.roleIndex] = true;
                        }
                        else if (dataOutBase.outType == BattleInterface.OutType.OutRoleLeaveBattle)
                        {
                            infos[dataOutBase.roleIndex] = false;
                        }
                        if(IsFakeBattle() && dataOutBase.roleIndex < (int)Stations.MonsterIndex0)
                        {
                            ProcessOutBaseData(dataOutBase);   
                        }
                    }
                    else
                    {
                        m_listBanchReserveOutDatas.Add(dataOutBase);
                    }
                }
                this.banch = dataOut.banch + 1;
            }
            else
            {
                Debuger.LogError("Error HostBanchSwitch:flowSwitchType(" + dataOut.flowSwitchType + ")");
            }
        }

        /// <summary>
        /// 获得Host下一步的数据
        /// </summary>
        /// <returns></returns>
        public BattleInterface.OutStepData GetHostNextOutStep()
        {
            // Pulls the next step from the host, logs missing data as errors and then logs the
            // step summary.
            BattleInterface.OutStepData dataOut = BattleInterface.GetHost.Get().GetNextOutStep();
            if (dataOut == null)
            {
                UnityEngine.Debug.LogError("Error GetHostNextOutStep:dataOut == null!");
            }
            else if (dataOut.outqueue == null)
            {
                UnityEngine.Debug.LogError("Error GetHostNextOutStep:dataOut.outqueue == null!");
            }
            Debuger.LogWarning("GetHostNextOutStep:step(" + dataOut.step + "),round(" + dataOut.round + "),outqueue(" + dataOut.outqueue.Count 
                              + "),flowSwitchType(" + dataOut.flowSwitchType + "),banch(" + dataOut.banch + ")_" + Time.time);
            return dataOut;
        }

        /// <summary>
        /// 初始化主客第类型的战场角色数据
        /// </summary>
        /// <param name="roleDatas"></param>
        /// <param name="isOpposite"></param>
        /// <param name="roles"></param>
        private void HostInitCampRoleByRoleDatas(BattleInterface.RoleData[] roleDatas, bool isOpposite, ref Dictionary<int, BattleInterface.RoleData> roles, int iCurBanch = 0)
        {
            // Maps slot i to a key in the host role map: the player side uses i, the enemy side
            // MonsterIndex0 + i + iCurBanch * 9 (iCurBanch * 18 / 2), so wave 1 slot 2 lands at
            // MonsterIndex0 + 11. Null entries and slots past the array are skipped.
            // Dictionary.Add throws on a repeated key, so two calls must not map to the same
            // station.
            int roleIndex = -1;
            int iBanchOffect = iCurBanch * 18 / 2;
            for (int i = 0; i < 7; ++i)
            {
                roleIndex = -1;
                if (isOpposite == false)
                {
                    roleIndex = i;
                }
                else
                {
                    roleIndex = (int)Stations.MonsterIndex0 + i + iBanchOffect;
                }
                if (i < roleDatas.Length)
                {
                    if (roleDatas[i] != null)
                    {
                        roles.Add(roleIndex, roleDatas[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 获得HOst战斗结果
        /// </summary>
        /// <param name="inputData"></param>
        private void HostGetBattleResult(BattleInterface.InputData inputData)
        {
            // Asks the host for a complete result from an input and only logs its roles and
            // totals.
            Debug.LogWarning("HostGetBattleResult:seed(" + inputData.seed + "),battleType(" + inputData.battleType + "),roles(" + inputData.roles.Count + ")_" + Time.realtimeSinceStartup);
            BattleInterface.BattleResult curResult = BattleInterface.GetHost.Get().GetBattleResult(inputData);
            foreach (var item in curResult.roles)
            {
                BattleInterface.RoleData roleData = item.Value;
                Debug.Log("Key(" + item.Key + "):Name(" + roleData.Name + "),Id(" + roleData.Id + "),Hp(" + roleData.Hp + "),Mp(" + roleData.Mp + ")");
            }
            Debug.LogWarning("HostGetBattleResult:winlose(" + curResult.winlose + "),star(" + curResult.star + "),totalRounds(" + curResult.totalRounds + "),totalSteps(" + curResult.totalSteps + ")_" + Time.realtimeSinceStartup);
        }

        public void FillPVPBattleResult(ref PVPBattleResultData resultData)
        {
            // Needs m_BattleResult from ProcessOutBattleResult; Hp and Mp go through explicit
            // Int32 casts, and cards are appended to the lists the caller passed in.
            foreach (var item in m_BattleResult.roles)
            {
                BattleInterface.RoleData roleData = item.Value;
                CardResultData card = new CardResultData();
                card.Hp = (System.Int32)roleData.Hp;
                card.Mp = (System.Int32)roleData.Mp;
                card.Id = roleData.Id;
                Stations station = (Stations)item.Key;
                // Stations from PlayerIndex0 to PlayerReserve (the player side) go to Self, and all others go to Target.
                if (station >= Stations.PlayerIndex0 && station <= Stations.PlayerReserve)
                {
                    resultData.Self.Add(card);
                }
                else
                {
                    resultData.Target.Add(card);
                }
            }
            resultData.WinBattle = m_BattleResult.winlose;
            resultData.Star = m_BattleResult.star;
            resultData.TotalRounds = m_BattleResult.totalRounds;
            resultData.TotalSteps = m_BattleResult.totalSteps;
            resultData.Statistics = m_BattleResult.battlestats;
        }

        public void FillPVEBattleResult(ref PVEBattleResultData resultData)
        {
            // Like the PVP fill, but every role goes to one list in dictionary enumeration order,
            // and totalExecSteps is copied as well.
            foreach (var item in m_BattleResult.roles)
            {
                BattleInterface.RoleData roleData = item.Value;
                CardResultData card = new CardResultData();
                card.Hp = (System.Int32)roleData.Hp;
                card.Mp = (System.Int32)roleData.Mp;
                card.Id = roleData.Id;
                resultData.Roles.Add(card);
            }
            resultData.Winlose = m_BattleResult.winlose;
            resultData.Star = m_BattleResult.star;
            resultData.TotalRounds = m_BattleResult.totalRounds;
            resultData.TotalSteps = m_BattleResult.totalSteps;
            resultData.TotalExecSteps = m_BattleResult.totalExecSteps;
            resultData.Statistics = m_BattleResult.battlestats;
        }

        public void FillFakeBattleResult(ref PVPBattleResultData resultData)
        {
            // Uses the live client roles instead of a host result and fills only Self and Target;
            // win flag and totals are left as the caller set them.
            for (int i = 0; i < roles.Length; i++)
            {
                ClientRole role = roles[i];
                if (role != null)
                {
                    CardResultData card = new CardResultData();
                    card.Hp = (System.Int32)role.data.Hp;
                    card.Mp = (System.Int32)role.data.Mp;
                    card.Id = role.data.Id;
                    if (role.statioin >= Stations.PlayerIndex0 && role.statioin <= Stations.PlayerReserve)
                    {
                        resultData.Self.Add(card);
                    }
                    else
                    {
                        resultData.Target.Add(card);
                    }
                }
            }
        }

        /// <summary>
        /// 判断是否属于需要本地判断的战斗类型
        /// </summary>
        /// <returns></returns>
        public bool IsHostCheckBattleType()
        {
            return IsHostCheckBattleType(battleType);
        }

        /// <summary>
        /// 判断是否属于需要本地判断的战斗类型
        /// </summary>
        /// <param name="inputBattleType"></param>
        /// <returns></returns>
        public bool IsHostCheckBattleType(BattleInterface.BattleType inputBattleType)
        {
            // The types that start in auto battle in InitBattleSystem.
            if (inputBattleType == BattleInterface.BattleType.BattleType_Arena ||  //竞技场
                 inputBattleType == BattleInterface.BattleType.BattleType_ArenaOnLine ||
                inputBattleType == BattleInterface.BattleType.BattleType_EscortLand ||
                inputBattleType == BattleInterface.BattleType.BattleType_EscortShip ||
                inputBattleType == BattleInterface.BattleType.BattleType_KOF||
                inputBattleType == BattleInterface.BattleType.BattleType_Jiewel_Capture)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否属于需要本地判断的战斗类型
        /// </summary>
        /// <param name="inputBattleType"></param>
        /// <returns></returns>
        public bool IsPVEHostCheckBattleType(BattleInterface.BattleType inputBattleType)
        {
            // The same types InitBattleRoles builds from monster waves, without FakeBattle.
            if (inputBattleType == BattleInterface.BattleType.BattleType_Trial ||
                inputBattleType == BattleInterface.BattleType.BattleType_Trian||
                inputBattleType == BattleInterface.BattleType.BattleType_GodAnimal ||
                inputBattleType == BattleInterface.BattleType.BattleType_None ||
                inputBattleType == BattleInterface.BattleType.BattleType_LabourIns||
                inputBattleType == BattleInterface.BattleType.BattleType_HeroTrain||
                inputBattleType == BattleInterface.BattleType.BattleType_WorldBoss)
            {
                return true;
            }
            return false;
        }

        public bool IsFakeBattle()
        {
            return this.battleType == BattleType.BattleType_FakeBattle;
        }

        /// <summary>
        /// 处理神兽队列角色的数据
        /// </summary>
        public void ProcessAnimalRoleInBattleDatas()
        {
            // Plays the held enter and leave entries in order, then empties the list so they run
            // once.
            for (int i = 0; i < m_listAnimalRoleInBattleDatas.Count; i++)
            {
                BattleInterface.OutBase dataOut = m_listAnimalRoleInBattleDatas[i];
                ProcessOutBaseData(dataOut);
            }
            m_listAnimalRoleInBattleDatas.Clear();
        }

        /// <summary>
        /// 处理争霸赛回合制的数据
        /// </summary>
        public void ProcessKOFRoundDatas()
        {
            // Turns on ShowBuffEffect for every role in battle before replaying the held KOF
            // entries, then empties the list.
            for (int i = 0; i < roles.Length; ++i)
            {
                ClientRole roleCur = Singleton<BattleClient>.me.roles[i];
                if (roleCur != null && roleCur.isInBattle)
                {
                    roles[i].SetMask(RoleMask.ShowBuffEffect);
                }
            }
            for (int i = 0; i < m_listKOFReserveOutDatas.Count; i++)
            {
                BattleInterface.OutBase dataOut = m_listKOFReserveOutDatas[i];
                ProcessOutBaseData(dataOut);
            }
            m_listKOFReserveOutDatas.Clear();
        }

        /// <summary>
        /// 处理轮次保存的数据
        /// </summary>
        public void ProcessBanchReserveOutDatas()
        {
            for (int j = 0; j < m_listBanchReserveOutDatas.Count; j++)
            {
                BattleInterface.OutBase dataOutBase = m_listBanchReserveOutDatas[j];
                ProcessOutBaseData(dataOutBase);
            }
            m_listBanchReserveOutDatas.Clear();
        }
        #endregion
        #endregion

        #region KOF特有战斗更新函数

        /// <summary>
        /// KOF多轮回的伙伴回去函数
        /// </summary>
        /// <param name="isCanLeftAdd"></param>
        /// <param name="isCanRightAdd"></param>
        public void KOBack(bool isCanLeftAdd, bool isCanRightAdd)
        {
            // Acts only when exactly one side may add a role: if only the left may, in-battle
            // roles at stations 9–17 clear ShowBuffEffect and play "win"; if only the right may,
            // stations 0–8 do. Both true or both false does nothing.
            if (isCanLeftAdd == true && isCanRightAdd == false)
            {
                for (int i = 9; i < 18; i++)
                {
                    ClientRole role = roles[i];
                    if (role != null && role.isInBattle)
                    {
                        role.ClearMask(RoleMask.ShowBuffEffect);
                        role.AddPlayAnim("win", 2.0f, 0.0f);
                    }
                }
            }
            else if (isCanLeftAdd == false && isCanRightAdd == true)
            {
                for (int i = 0; i < 9; i++)
                {
                    ClientRole role = roles[i];
                    if (role != null && role.isInBattle)
                    {
                        role.ClearMask(RoleMask.ShowBuffEffect);
                        role.AddPlayAnim("win", 2.0f, 0.0f);
                    }
                }
            }
        }
        #endregion

        #region 战斗面板交互函数
        //面板按下技能按钮时调用
        public void ManualFireSkill(int iRoleIndex,int iSkillIndex = 2)
        {
            Debuger.Log("ManualFireSkill:iRoleIndex(" + iRoleIndex + "),iSkillIndex(" + iSkillIndex + ")");
            BattleInterface.GetHost.Get().ManualFireSkill(iRoleIndex, iSkillIndex); //服务器会对该指令进行判断,但输出数据的处理和本地还是分开的
        }

        //面板按下召唤神兽按钮时调用
        public void ManualCallAnimal()
        {          
            Debuger.Log("ManualCallAnimal:");
            // A fake battle has no host battle, so the call goes nowhere.
            if (IsFakeBattle() == false)
            {
                BattleInterface.GetHost.Get().ManualCallAnimal();
            }
        }
        #endregion

        #region 战斗面板主客结局数据
        public void HostSwitchAutoBattle()
        {
            Debuger.Log("HostSwitchAutoBattle:" + IsAutoBattle);
            // Runs from the IsAutoBattle setter; in a fake battle the flag changes only on the
            // client.
            if (IsFakeBattle() == false)
            {
                BattleInterface.GetHost.Get().SwitchAutoBattle(IsAutoBattle);
            }
        }
        public BattleInterface.BattleResult GetHostBattleResult()
        {
            return m_BattleResult;
        }
        public Queue<BattleInterface.ManualInputData> GetHostPVEManualQueue()
        {      
            return queueManual;
        }

        #endregion
        #region 战斗内部处理函数

        /// <summary>
        /// 保存战斗场景
        /// </summary>
        public void SaveBattleData()
        {
            // Stores the steps recorded during a live editor battle; a fake battle saves nothing.
            if (IsFakeBattle())
            {
                return;
            }
            m_BattleFakeManage.SaveBattleData();
        }

        public void LoadFakeBattleData()
        {
            m_BattleFakeManage.LoadFakeBattleData();
        }

        public void ProcessFakeBattleData()
        {
            // Feeds the next recorded step through ProcessHostStepData, the same path a live host
            // step takes; running out of steps only logs a warning.
            BattleInterface.OutStepData dataOut = m_BattleFakeManage.GetNextStepData();
            if (dataOut != null)
            {
                ProcessHostStepData(dataOut);
            }
            else
            {
                Debuger.LogWarning("Warning ProcessFakeBattleData:stepData is null!");
            }
        }

        public Dictionary<int, bool> GetRoleGroup()
        {
            return m_mapRoleGroup;
        }

        public void SetRoleGroup(Dictionary<int, bool> mapRoleGroup)
        {   
            // Replaces the reference, so later IsRoleInBattle calls read the caller's dictionary.
            m_mapRoleGroup = mapRoleGroup;
        }

        private bool HostBattleResultCompare(BattleInterface.BattleResult curResult, BattleInterface.BattleResult checkResult,out string strError)
        {
            strError = string.Empty;
            // Compares fields in a fixed order and reports only the first mismatch in strError:
            // win flag, star, rounds, steps, executed steps, error code, then the roles.
            if (curResult.winlose != checkResult.winlose)
            {
                strError = "curResult.winlose(" + curResult.winlose + "),checkResult.winlose(" + checkResult.winlose + ")";
                return false;
            }
            else if (curResult.star != checkResult.star)
            {
                strError = "curResult.star(" + curResult.star + "),checkResult.star(" + checkResult.star + ")";
                return false;
            }
            else if (curResult.totalRounds != checkResult.totalRounds)
            {
                strError = "curResult.totalRounds(" + curResult.totalRounds + "),checkResult.totalRounds(" + checkResult.totalRounds + ")";
                return false;
            }
            else if (curResult.totalSteps != checkResult.totalSteps)
            {
                strError = "curResult.totalSteps(" + curResult.totalSteps + "),checkResult.totalSteps(" + checkResult.totalSteps + ")";
                return false;
            }
            else if (curResult.totalExecSteps != checkResult.totalExecSteps)
            {
                strError = "curResult.totalExecSteps(" + curResult.totalExecSteps + "),checkResult.totalExecSteps(" + checkResult.totalExecSteps + ")";
                return false;
            }
            else if (curResult.errorCode != checkResult.errorCode)
            {
                strError = "curResult.errorCode(" + curResult.errorCode + "),checkResult.errorCode(" + checkResult.errorCode + ")";
                return false;
            }
            else if (!HostBattleResultRolesCompare(curResult.roles, checkResult.roles, out strError))
            {
                return false;
            }
            return true;
        }

        private bool HostBattleResultRolesCompare(Dictionary<int, BattleInterface.RoleData> curResultRoles, Dictionary<int, BattleInterface.RoleData> checkResultRoles,out string strError)
        {
            strError = string.Empty;
            // Requires equal counts, every key present in both maps, and equal Id, Hp and Mp per
            // station; strError names the first difference.
            if (curResultRoles.Count != checkResultRoles.Count)
            {
                strError = "curResultRoles(" + curResultRoles.Count + "),checkResultRoles(" + checkResultRoles.Count + ")";
                return false;
            }
            foreach (var item in curResultRoles)
            {
                if(!checkResultRoles.ContainsKey(item.Key))
                {
                    strError = "!checkResultRoles.ContainsKey(" + item.Key + ")";
                    return false;
                }
                BattleInterface.RoleData curRoleData = item.Value;
                BattleInterface.RoleData checkRoleData = checkResultRoles[item.Key];
                if (curRoleData.Id != checkRoleData.Id)
                {
                    strError = "curRoleData.Id(" + curRoleData.Id + "),checkRoleData.Id(" + checkRoleData.Id + ")";
                    return false;
                }
                else if (curRoleData.Hp != checkRoleData.Hp)
                {
                    strError = "Id(" + curRoleData.Id + "),curRoleData.Hp(" + curRoleData.Hp + "),checkRoleData.Hp(" + checkRoleData.Hp + ")";
                    return false;
                }
                else if (curRoleData.Mp != checkRoleData.Mp)
                {
                    strError = "Id(" + curRoleData.Id + "),curRoleData.Mp(" + curRoleData.Mp + "),checkRoleData.Mp(" + checkRoleData.Mp + ")";
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 调试
        public void ShowOutDataIndex()
        {
        }
        #endregion

        #region 临时逻辑函数
        
        public void ResetRolePos()
        {
            // Only living roles on the field have their position reset.
            for (int i = 0; i < (int)Stations.RoleCount; i++)
            {
                ClientRole role = roles[i];
                if (role != null && role.isAlive && role.isInBattle)
                {
                    role.ResetAidMovePos();
                }
            }
        }
        #endregion
        #region 助威buff
        public void JeeringBuffAdd(ClientBuff buff)
        {
            // Camp 0 is tracked in m_JeeringBuffSelf and any other camp index in
            // m_JeeringBuffEnemy; the buff's suffer must have a camp.
            if (buff.suffer.camp.campIndex == 0)
            {
                JeeringBuffCampAdd(buff, ref m_JeeringBuffSelf);
            }
            else
            {
                JeeringBuffCampAdd(buff, ref m_JeeringBuffEnemy);
            }
        }
        private void JeeringBuffCampAdd(ClientBuff buff, ref ClientBuff curBuffCamp)
        {
            // Each camp shows one jeering buff, the one with the highest m_iUID. With none tracked
            // the buff is applied; a higher UID switches the old one off and the new one on; an
            // equal or lower UID is ignored. With 5 tracked, adding 8 switches to 8 and adding 3
            // changes nothing.
            if (curBuffCamp == null)
            {
                curBuffCamp = buff;
                curBuffCamp.suffer.RefreshRoleState(buff, true);
            }  
            else
            {
                if (buff.m_iUID > curBuffCamp.m_iUID)
                {
                    curBuffCamp.suffer.RefreshRoleState(curBuffCamp, false);
                    curBuffCamp = buff;
                    curBuffCamp.suffer.RefreshRoleState(curBuffCamp, true);
                }
            }
        }
        public void JeeringBuffRemove(ClientBuff buff)
        {
            if (buff.suffer.camp.campIndex == 0)
            {
                JeeringBuffCampRemove(buff, ref m_JeeringBuffSelf);
            }
            else
            {
                JeeringBuffCampRemove(buff, ref m_JeeringBuffEnemy);
            }
        }
        private void JeeringBuffCampRemove(ClientBuff buff, ref ClientBuff curBuffCamp)
        {
            // Only removing the tracked buff or one with a higher UID changes anything: the
            // tracked one is switched off and the camp's in-battle roles are searched again for
            // the highest-UID jeering buff, which is switched on if found. With 7 tracked,
            // removing 5 does nothing and removing 7 starts the search.
            if (curBuffCamp != null)
            {
                if (buff.m_iUID >= curBuffCamp.m_iUID)
                {
                    curBuffCamp.suffer.RefreshRoleState(curBuffCamp, false);
                    curBuffCamp = JeeringBuffGetFromRoles(buff.suffer.camp);
                    if (curBuffCamp != null)
                    {
                        curBuffCamp.suffer.RefreshRoleState(curBuffCamp, true);
                    }
                }
            }
        }
        private ClientBuff JeeringBuffGetFromRoles(ClientCamp camp)
        {
            ClientBuff buff = null;
            // Starts at -1, so any buff with a UID of 0 or more can win; the result is null when
            // no in-battle role of the camp has a jeering buff.
            int iMaxUID = -1;
            foreach (ClientRole role in camp.InBattle())
            {
                if (role.HasBuffOfType(BuffStatusType.Jeering))
                {
                    List<ClientBuff> listBuff = role.FindBuffsByType(BuffStatusType.Jeering);
                    for (int i = 0; i < listBuff.Count; ++i)
                    {
                        ClientBuff job = listBuff[i];
                        if (job.m_iUID > iMaxUID)
                        {
                            iMaxUID = job.m_iUID;
                            buff = job;
                        }
                    }
                }
            }
            return buff;
        }
        #endregion
    }
}
