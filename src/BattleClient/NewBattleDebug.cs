/*
 * Turns editable debug battle settings into the two inputs a battle needs, then runs the battle on
 * the client, in a local server host, or by sending it to a remote server. BattleDebugData holds
 * the settings: scene, wave count, seed, manual inputs and one SingleRoleData per slot key.
 * FillInputData converts each slot into a full RoleData with table lookups and stat formulas.
 * FillClientStatData then splits those roles into the client's own side and per-wave opposing
 * rounds. The settings can be saved to and loaded from a JSON text file, and BattleOverBack copies
 * the recorded manual inputs back so the same battle can be replayed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BattleInterface;
using System;
using System.IO;
using Net;
using Client;
using Client.Data;

namespace BattleClient
{
    public class NewBattleDebug : SingletonMonoBehaviour<NewBattleDebug>
    {
        #region 基本模块
        /// <summary>
        /// Editable source of truth for every debug run; FillInputData, the server starts and
        /// WirteData all read from it, and ReadData replaces it wholesale.
        /// </summary>
        public BattleDebugData battledbugdata;

        //传入战斗的数据
        public BattleData battleclientdata;
        /// <summary>
        /// Built from battledbugdata by FillInputData; the server-start methods and BattleOverBack
        /// write into it, so it must be filled before they are called.
        /// </summary>
        public BattleInterface.InputData inputData;

        /// <summary>
        /// Fixed under Application.dataPath in Awake, and used by both WirteData and ReadData.
        /// </summary>
        private string path;
        public void Awake()
        {
            
            path= Application.dataPath+"/DebugStartData.txt";
        }

        //初始化，忽略框架中data
        public void Initial()
        {
            // Replaces any loaded or edited settings with the constructor defaults; inputData and
            // battleclientdata are left as they were until the next FillData.
            battledbugdata = new BattleDebugData();
        }
        #endregion

        #region 对接模块
        //开始debug战斗，没有换场景
        public void StartDebugClientBattle()
        {
            // Rebuilds both inputs from the current battledbugdata first, so any edits made since
            // the last run are used by the battle that starts next.
            FillData();
            BattleClientDebug.GetInstance().StartNewBattleDebug();
        }
        //本地战斗服务器计算
        public void StartDebugServerBattle_LocalHost_LocalData()
        {
            string logDir = "D:/BattleCheckLog/";
            string logFile = "Server.log";
            // The logger stays open only for this synchronous run and is closed after the result
            // is shown.
            Singleton<Logger>.me.Open(logDir + logFile);
            // inputData must already exist (for example from FillData or GetInputData); only the
            // manual inputs are refreshed here, while roles and seed keep their earlier values.
            inputData.manuals = battledbugdata.manuals;
            InitData mInitData = HostHelper.DefaultInitData(false, false);
            mInitData.hostType = HostType.Server;
            mInitData.debug = true;
            mInitData.log = true;
            // Normal, warning and error output are all routed to the same logger method, so the
            // log file does not separate them by level.
            mInitData.Log = new FunLog(Singleton<Logger>.me.Log);
            mInitData.LogWarning = new FunLogWarning(Singleton<Logger>.me.Log);
            mInitData.LogError = new FunLogError(Singleton<Logger>.me.Log);
            GetHost.Get().Init(mInitData);
            // Runs the whole battle in-process and returns when it ends; the result goes to the
            // client display before the log is closed.
            BattleResult battleResult = GetHost.Get().GetBattleResult(inputData);
            Singleton<BattleClient>.me.ShowHostResult(battleResult);
            Singleton<Logger>.me.Close();
        }

        public void StartDebugServerBattle_LocalHost_JsonData()
        {
        }

        //远程战斗服务器计算
        public void StartDebugServerBattle_Server_LocalData()
        {
            inputData.manuals = battledbugdata.manuals;
            // The whole InputData, manuals included, is sent as one JSON string.
            string json = MsgJson.JsonSerializeObject(inputData);
            StartCoroutine(CheckBattleSever(json));
        }

        public void StartDebugServerBattle_Server_JsonData()
        {
        }

        public IEnumerator CheckBattleSever(string json)
        {
            // The JSON is percent-escaped because it travels in the query string rather than in a
            // request body.
            string url = "http://192.168.1.51:2090/debug?data=" + Uri.EscapeDataString(json);
            WWW www = new WWW(url);
            // The coroutine suspends until the request completes and then ends.
            yield return www;
        }
        #endregion

        #region 数据操作
        private void FillData()
        {
            FillInputData();
            FillClientStatData();
        }

        private void FillInputData()
        {
            inputData = new InputData();
            // Plain settings are copied field by field; the int seed becomes ulong, so a negative
            // seed such as -1 wraps to 18446744073709551615.
            inputData.banchs = battledbugdata.banchs;
            inputData.startbanch = battledbugdata.startbanch;
            inputData.isAutoBattle = battledbugdata.isAutobattle;
            inputData.battleType = battledbugdata.battletype;
            inputData.manuals = battledbugdata.manuals;
            inputData.seed = (ulong)battledbugdata.seed;
            // Each slot key is kept unchanged, so the layout of keys 0–8 and 9 upward carries over
            // to FillClientStatData.
            foreach (KeyValuePair<int, SingleRoleData> entry in battledbugdata.debugroleDatas)
            {
                RoleData _roleData = GetRealRoleData(entry.Value);
                inputData.roles.Add(entry.Key, _roleData);
            }
        }

        private void FillClientStatData()
        {
            battleclientdata = new BattleData();
            battleclientdata.battleType = battledbugdata.battletype;
            // Keys 0–8 go to the player's side; keys from 9 up to (banchs + 1) * 9 − 1 go to the
            // opposing side by wave; any larger key is dropped.
            foreach (KeyValuePair<int, RoleData> entry in inputData.roles)
            {
                // In a fake battle, monsters are recast as roles; RoleData is a class, so this
                // also changes the same objects held in inputData.roles.
                if (battleclientdata.battleType == BattleInterface.BattleType.BattleType_FakeBattle && entry.Value.Type == (int)BattleCardType.BattleCardType_Monster)
                {
                    entry.Value.Type = (int)BattleCardType.BattleCardType_Role;
                }
                if (entry.Key < 9)
                {
                    battleclientdata.roles[entry.Key] = entry.Value;
                }
                else if (entry.Key < (battledbugdata.banchs + 1) * 9)
                {
                    // Wave number from the key: 9–17 give 1, 18–26 give 2, and every key from 27
                    // up gives 3. For key 20, num is 2 and the slot is 20 − 18 = 2.
                    int num = 1;
                    if (entry.Key < 9 + 9)
                    {
                        num = 1;
                    }
                    else if (entry.Key < 3 * 9)
                    {
                        num = 2;
                    }
                    else
                    {
                        num = 3;
                    }
                    // oppositeRoles is keyed by slot only, so the same slot in a later wave
                    // overwrites an earlier wave's entry there, while monsterDatas keeps each wave
                    // apart.
                    battleclientdata.oppositeRoles[entry.Key - num * 9] = entry.Value;
                    // Round entries are added up to wave num, one per wave, so index num - 1 is
                    // present whatever order the keys are visited in.
                    while (battleclientdata.monsterDatas.Count < num)
                    {
                        battleclientdata.monsterDatas.Add(new BattleMosnterRoundData());
                    }
                    battleclientdata.monsterDatas[num - 1].mosnterCardsData[entry.Key - num * 9] = entry.Value;
                }
            }
            battleclientdata.randomSeed = (ulong)battledbugdata.seed;
            battleclientdata.replay = false;
            // waveCount follows banchs, the same value that limited which keys were accepted
            // above.
            battleclientdata.waveCount = battledbugdata.banchs;
            battleclientdata.battlecameratype = BattleCameraType.CameraMain;
            battleclientdata.battleSceneForOnlyOneWave = battledbugdata.sceneName;
        }

        #region 数据转换模块
        public BattleData GetClientBattleData()
        {
            // Lazily built on first request; it reads inputData.roles, so inputData must be filled
            // before this is reached.
            if (battleclientdata==null)
            {
                FillClientStatData();
            }
            return battleclientdata;
        }

        public InputData GetInputData()
        {
            // Lazily built on first request; later calls return the same object, so edits to
            // battledbugdata after that need FillData to be seen.
            if (inputData == null)
            {
                FillInputData();
            }
            return inputData;
        }
        private RoleData GetRealRoleData(SingleRoleData inputBattleData)
        {
            RoleData mRoleData = new RoleData();
            // The card table supplies the base stats; the debug slot then overrides level, star,
            // quality and skills.
            CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(inputBattleData.id);
            mRoleData = DataConvert1.ToBattle(cardData);
            mRoleData.Level = inputBattleData.level;
            mRoleData.Start = inputBattleData.star;
            mRoleData.Quality = inputBattleData.quality;
            // Debug Skill1–Skill5 shift down to Skill0–Skill4, and Skill6/Skill7 become the two
            // pursuit skills. Skill3 and Skill4 here are then read as passive skills by
            // FillRoleProperty.
            mRoleData.Skill0 = inputBattleData.Skill1;
            mRoleData.Skill1 = inputBattleData.Skill2;
            mRoleData.Skill2 = inputBattleData.Skill3;
            mRoleData.Skill3 = inputBattleData.Skill4;
            mRoleData.Skill4 = inputBattleData.Skill5;
            mRoleData.Pursuit0 = inputBattleData.Skill6;
            mRoleData.Pursuit1 = inputBattleData.Skill7;
            Debug.Log("GetRealRoleData:" + "Id(" + mRoleData.Id + "),Level(" 
                + mRoleData.Level + "),Pursuit0(" + mRoleData.Pursuit0 + "),Pursuit1(" + mRoleData.Pursuit1 + ")");
            // Stats are computed only after level, star, quality and skills are set, because the
            // formula and the skill bonuses depend on them.
            FillRoleProperty(ref mRoleData);
            return mRoleData;
        }

        private void FillRoleProperty(ref RoleData _roleData)
        {
            // Each stat is the level-scaled base, truncated to long, plus the integer bonus from
            // the two passive and two artifact skills. The same HealthGrowth value scales every
            // stat.
            _roleData.Hp        = (long)PropertyFormula(RoleProperty.Hp, _roleData.HealthGrowth, _roleData.Hp, _roleData.Level, _roleData.Start, _roleData.Quality) + GetSkillProperty(RoleProperty.Hp, _roleData.Skill3, _roleData.Skill4, _roleData.GodSkill0, _roleData.GodSkill1);
            _roleData.Dpp   = (long)PropertyFormula(RoleProperty.Dpp, _roleData.HealthGrowth, _roleData.Dpp, _roleData.Level, _roleData.Start, _roleData.Quality) + GetSkillProperty(RoleProperty.Dpp, _roleData.Skill3, _roleData.Skill4, _roleData.GodSkill0, _roleData.GodSkill1);
            _roleData.Dmp   = (long)PropertyFormula(RoleProperty.Dmp, _roleData.HealthGrowth, _roleData.Dmp, _roleData.Level, _roleData.Start, _roleData.Quality) + GetSkillProperty(RoleProperty.Dmp, _roleData.Skill3, _roleData.Skill4, _roleData.GodSkill0, _roleData.GodSkill1);
            _roleData.Ap    = (long)PropertyFormula(RoleProperty.Ap, _roleData.HealthGrowth, _roleData.Ap, _roleData.Level, _roleData.Start, _roleData.Quality) + GetSkillProperty(RoleProperty.Ap, _roleData.Skill3, _roleData.Skill4, _roleData.GodSkill0, _roleData.GodSkill1);
            _roleData.Tp    = (long)PropertyFormula(RoleProperty.Tp, _roleData.HealthGrowth, _roleData.Tp, _roleData.Level, _roleData.Start, _roleData.Quality) + GetSkillProperty(RoleProperty.Tp, _roleData.Skill3, _roleData.Skill4, _roleData.GodSkill0, _roleData.GodSkill1);
            _roleData.Dtp   = (long)PropertyFormula(RoleProperty.Dtp, _roleData.HealthGrowth, _roleData.Dtp, _roleData.Level, _roleData.Start, _roleData.Quality) + GetSkillProperty(RoleProperty.Dtp, _roleData.Skill3, _roleData.Skill4, _roleData.GodSkill0, _roleData.GodSkill1);
            _roleData.Sp    = (long)PropertyFormula(RoleProperty.Sp, _roleData.HealthGrowth, _roleData.Sp, _roleData.Level, _roleData.Start, _roleData.Quality) + GetSkillProperty(RoleProperty.Sp, _roleData.Skill3, _roleData.Skill4, _roleData.GodSkill0, _roleData.GodSkill1);
            _roleData.Dcp   = (long)PropertyFormula(RoleProperty.Dcp, _roleData.HealthGrowth, _roleData.Dcp, _roleData.Level, _roleData.Start, _roleData.Quality) + GetSkillProperty(RoleProperty.Dcp, _roleData.Skill3, _roleData.Skill4, _roleData.GodSkill0, _roleData.GodSkill1);
            _roleData.Cp    = (long)PropertyFormula(RoleProperty.Cp, _roleData.HealthGrowth, _roleData.Cp, _roleData.Level, _roleData.Start, _roleData.Quality) + GetSkillProperty(RoleProperty.Cp, _roleData.Skill3, _roleData.Skill4, _roleData.GodSkill0, _roleData.GodSkill1);
            // MaxHp is taken after Hp includes skill bonuses, so the role starts at full health.
            _roleData.MaxHp = _roleData.Hp;
        }

        /// <summary>
        /// Indexed by star − 1 and quality − 1, both clamped into range: star 0 uses 0, and star 9
        /// uses the last entry, 2.75.
        /// </summary>
        private static float[] starParaArr = new float[]{ 0, 0.55f,1.1f,1.65f, 2.2f, 2.75f};
        private static float[] qualityParaArr = new float[] {0, 0.12f, 0.2f, 0.30f, 0.38f, 0.46f, 0.56f, 0.64f, 0.72f, 0.8f, 0.9f, 0.98f, 1.06f, 1.15f};

        private float PropertyFormula(RoleProperty propertyType, float healthGrowth, float proStart, int level, int star, int quality)
        {
            float resultValue = 0;
            // Only these six stats grow with level; Sp, Dcp and Cp keep their base value.
            if (propertyType == RoleProperty.Hp || propertyType == RoleProperty.Dpp || propertyType == RoleProperty.Dmp  
                || propertyType == RoleProperty.Ap || propertyType == RoleProperty.Tp || propertyType == RoleProperty.Dtp)
            {
                    int starpara = Mathf.Clamp(star - 1,0,starParaArr.Length-1);
                    int qualitypara =Mathf.Clamp(quality-1,0, qualityParaArr.Length-1);
                    // Example: base 100, growth 10, level 11, star 3 (0.55 × 2 = 1.1), quality 2
                    // (0.12) gives 100 + 10 × 10 × (0.4 + 1.1 + 0.12) = 262. At level 1 the result
                    // is always the base.
                    resultValue = proStart + healthGrowth * (level - 1) * (0.4f + starParaArr[starpara] + qualityParaArr[qualitypara]);
            }
            else
            {
                resultValue = proStart;
            }
            return resultValue;
           
        }
        /// <summary>
        /// Adds up the values of up to four table rows whose Property1 or Property2 matches the
        /// requested stat. An id of 0 is skipped and a missing row adds nothing. If both properties
        /// on one row match, both values count. The float sum is truncated to int at the end.
        /// </summary>
        private int GetSkillProperty(RoleProperty type, int paSkill1,int paSkill2, int godskll1, int godskll2)
        {
            float resultValue = 0;
            //先判断被动技能1
            if (paSkill1 != 0)
            {
                PassiveSkillTableData passSkilltableDataOne = Singleton<Table<PassiveSkillTableData>>.me.GetById(paSkill1);
                if (passSkilltableDataOne != null && passSkilltableDataOne.Property1 == (int)type)
                {
                    resultValue += passSkilltableDataOne.Value1;
                }
                if (passSkilltableDataOne != null && passSkilltableDataOne.Property2 == (int)type)
                {
                    resultValue += passSkilltableDataOne.Value2;
                }
            }
            //后判断被动技能2
            if(paSkill2 !=0)
            {
                PassiveSkillTableData passSkilltableDataTwo = Singleton<Table<PassiveSkillTableData>>.me.GetById(paSkill2);
                if (passSkilltableDataTwo != null && passSkilltableDataTwo.Property1 == (int)type)
                {
                    resultValue += passSkilltableDataTwo.Value1;
                }
                if (passSkilltableDataTwo != null && passSkilltableDataTwo.Property2 == (int)type)
                {
                    resultValue += passSkilltableDataTwo.Value2;
                }
            }
            //第三判定神器被动1

            if (godskll1 != 0)
            {
                ArtifactSkillTableData godSkilltableDataOne = Singleton<Table<ArtifactSkillTableData>>.me.GetById(godskll1);
                if (godSkilltableDataOne != null && godSkilltableDataOne.Property1 == (int)type)
                {
                    resultValue += godSkilltableDataOne.Value1;
                }
                if (godSkilltableDataOne != null && godSkilltableDataOne.Property2 == (int)type)
                {
                    resultValue += godSkilltableDataOne.Value2;
                }
            }
            if (godskll2 != 0)
            {
                ArtifactSkillTableData godSkilltableDataTwo = Singleton<Table<ArtifactSkillTableData>>.me.GetById(godskll2);
                if (godSkilltableDataTwo != null && godSkilltableDataTwo.Property1 == (int)type)
                {
                    resultValue += godSkilltableDataTwo.Value1;
                }
                if (godSkilltableDataTwo != null && godSkilltableDataTwo.Property2 == (int)type)
                {
                    resultValue += godSkilltableDataTwo.Value2;
                }
            }
            return (int)resultValue;

        }
        #endregion

 
        public void WirteData()
        {
            // Inside the editor nothing is written; outside it, any existing file is deleted and
            // replaced with one JSON line.
            if (Application.isEditor)
            {
                return;
            }
            string storeStr = MsgJson.JsonSerializeObject(battledbugdata);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            StreamWriter sw = new StreamWriter(path, false);
            sw.WriteLine(storeStr);
            sw.Close();
        }
        public void ReadData()
        {
            // File.ReadAllText throws if the file does not exist, and nothing here catches that.
            // The parsed data replaces battledbugdata but does not rebuild inputData.
            string sfromReadData = File.ReadAllText(path);
            Debug.LogWarning(sfromReadData);
            BattleDebugData newData  = MsgJson.JsonDeserializeObject<BattleDebugData>(sfromReadData);
            battledbugdata = newData;
        }
        public void BattleOverBack(Queue<ManualInputData> manuals,int callAnimalStep)
        {
            // Saves the inputs recorded in the finished battle into both the settings and the
            // current inputData, so a rerun or a later WirteData replays them. inputData must not
            // be null here.
            battledbugdata.manuals = manuals;
            inputData.manuals = manuals;
            battledbugdata.callAnimalStep = callAnimalStep;
            inputData.callAnimalStep = callAnimalStep;
        }
        #endregion
      
    }

    /// <summary>
    /// Settings for one debug battle, serialized to and from JSON by WirteData and ReadData.
    /// debugroleDatas is keyed by slot, with the layout FillClientStatData expects.
    /// </summary>
    public class BattleDebugData
    {
        public string sceneName;
        public int banchs;
        public bool isAutobattle;
        public int startbanch;
        public BattleType battletype;
        public int seed;
        public Dictionary<int, SingleRoleData> debugroleDatas = new Dictionary<int, SingleRoleData>();
        public Queue<ManualInputData> manuals;
        public int callAnimalStep;
        /// <summary>
        /// Defaults are one wave, auto battle, seed 0, starting at wave 1, no battle type and no
        /// recorded manual inputs.
        /// </summary>
        public BattleDebugData()
        {
            debugroleDatas.Clear();
            sceneName = "BattleScene010";
            banchs = 1;
            isAutobattle = true;
            seed = 0;
            startbanch = 1;
            battletype = BattleType.BattleType_None;
            manuals = null;
        }
    }

    /// <summary>
    /// One slot's hand-set card: the card id plus level, star, quality and seven skill ids.
    /// GetRealRoleData maps these onto RoleData.
    /// </summary>
    public class SingleRoleData
    {
        public int id;
        public string name;
        public string icon;
        public int star;
        public int quality;
        public int level;
        public int Skill1;
        public int Skill2;
        public int Skill3;
        public int Skill4;
        public int Skill5;
        public int Skill6;
        public int Skill7;
  
        public SingleRoleData()
        {
            Reset();
        }
        /// <summary>
        /// Defaults leave id 0 with level, star and quality at 1. Skill1–Skill5 are 1 and the two
        /// pursuit slots are 0.
        /// </summary>
        public void Reset()
        {
            id = 0;
            name = "无";
            icon = string.Empty;
            star = 1;
            quality = 1;
            level = 1;
            Skill1 = 1;
            Skill2 = 1;
            Skill3 = 1;
            Skill4 = 1;
            Skill5 = 1;
            Skill6 = 0;
            Skill7 = 0;
        }

        /// <summary>
        /// Fills skills from the card row in the same order GetRealRoleData expects, with both
        /// passives landing in Skill4 and Skill5. If the id has no row, Reset runs and sets id back
        /// to 0. For example, ResetDataById(999) with no row leaves id as 0.
        /// </summary>
        public void ResetDataById(int id)
        {
            this.id = id;
            CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(id);
            if (cardData != null)
            {
                this.name = cardData.CardName;
                this.icon = Singleton<UiCardData>.me.GetCardIconName(cardData.Id, cardData.Card2DFigure);
                star = 1;
                quality = 1;
                level = 1;
                Skill1 = cardData.NormalSkill;
                Skill2 = cardData.SmallSkill;
                Skill3 = cardData.BigSkill;
                Skill4 = cardData.PassSkill1;
                Skill5 = cardData.PassSkill2;
                Skill6 = 0;
                Skill7 = 0;
            }
            else
            {
                Reset();
            }
        }
    }
}
