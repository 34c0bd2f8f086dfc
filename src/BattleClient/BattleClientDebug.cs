/*
 * Drives a stand-alone debug harness for the battle client: an immediate-mode GUI offers buttons
 * that build battle data from CSV tables, load a scene and start the battle system on it. The
 * classic path runs StartDebugBattle, then LoadTable, DebugHostInit and InitBattleData, which
 * fills currentBattleData from the Inspector groups and scenes, then _LoadingScene, _LoadSceneOver
 * and _RealStartGame. The newer path, StartNewBattleDebug, takes its data from NewBattleDebug,
 * initialises the host, preloads resources and runs _LoadingSceneNew, _LoadSceneOverNew and
 * _RealStartGameNew. CheckBattle and CheckPVEResult send input data through the host between
 * opening and closing the Logger. currentBattleData is the state handed from the build step to the
 * start step, so it must be set before a scene-load coroutine begins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using BattleInterface;
using Net;
using System;
using UnityEngine.SceneManagement;
using UI;

namespace BattleClient
{
    public class BattleClientDebug : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to run Awake; later instances leave it as it is, and nothing
        /// in this class clears it. GetInstance and isEditor both read it.
        /// </summary>
        private static BattleClientDebug instance;
        //召唤大boss
        Dictionary < int, int > BossMonsterIds = new Dictionary<int, int>
        { 
            {30041, 20191},
            {30051, 20251},
            {30061, 20201},
            {30071, 20211},
            {30091, 20231},
        };
        /// <summary>
        /// Filled at runtime in Awake from the Resources asset "AtlasAll", so it is hidden from the
        /// Inspector.
        /// </summary>
        [HideInInspector]
        public AtlasAllPrefab m_atlasALlPrefab;

        public delegate void BackDelegate();
        /// <summary>
        /// InvokeFun stores the last callback it schedules here; the delayed call itself uses the
        /// delegate passed into DelayFun.
        /// </summary>
        public BackDelegate mOnCallBack;
        /// <summary>
        /// battleType here picks the battle branch in InitBattleData, the slot count in
        /// FillRoleDatas (three for KOF, seven otherwise) and the Init button label.
        /// StartKOFDebugBattle overwrites it.
        /// </summary>
        [SerializeField]
        public BattleConfig battleConfig;

        [SerializeField]
        public DebugInfo debugInfo;

        /// <summary>
        /// Built by InitBattleData, StartSingleRondomTest or StartNewBattleDebug, then read by
        /// _RealStartGame or _RealStartGameNew after the scene has loaded.
        /// </summary>
        BattleData currentBattleData;

        /// <summary>
        /// Number of monster waves for multi-wave battle types. CheckConfig needs it to be at least
        /// 1, with monsterGroups and scenNames each holding at least this many entries. The
        /// single-wave branch of InitBattleData sets it back to 1.
        /// </summary>
        public int waveCount = 1;
        /// <summary>
        /// RoleGroupData ids, where entry i is the monster group of wave i. A single-wave battle
        /// uses only entry 0.
        /// </summary>
        public List<int> monsterGroups; 
        /// <summary>
        /// Scene names, where entry i is the scene of wave i. Entry 0 is also the default scene and
        /// the scene of a single-wave battle.
        /// </summary>
        public List<string> scenNames;
        /// <summary>
        /// RoleGroupData id of the player's team, filled into battleData.roles.
        /// </summary>
        public int playerGroup;
        public int monsterGroup;

        /// <summary>
        /// Toggled by the ShowInputBox button. While it is true, OnGUI shows the text area and the
        /// CheckBattle button.
        /// </summary>
        bool showInputBox = false;
        /// <summary>
        /// JSON text typed into the text area and passed unchanged to CheckBattle.
        /// </summary>
        string inputString = String.Empty;

        // 新战斗入参
        public InputData currentInputdata;
        /// <summary>
        /// Filled by StartNewBattleDebug from NewBattleDebug and passed, together with
        /// currentBattleData, to InitBattleDebugSystem. currentInputdata above is the input that
        /// CheckPVEResult runs again.
        /// </summary>
        public InputData inputData;

        /// <summary>
        /// Set in Awake to a battleskillexp folder under a data folder beside Assets. In the
        /// editor, Application.dataPath is "&lt;project&gt;/Assets", so this becomes
        /// "&lt;project&gt;/data/battleskillexp/". It stays empty until Awake runs.
        /// </summary>
        public static string debugskillexpPath = string.Empty;



        /// <summary>
        /// Claims the static instance, then initialises the resource, actor, level and effect
        /// managers. These must be ready before Update pumps ResourceDownManager and before any
        /// scene load.
        /// </summary>
        void Awake()
        {
            Debuger.LogError(1);
            // Only the first instance becomes the static instance, but every instance still runs
            // the manager initialisation below.
            if (instance == null)
            {
                instance = this;
            }

            // Dll战斗中初始化资源模块
            Singleton<ResourceDownManager>.me.Init();
            Singleton<ActorResMgr>.me.Init();
            Singleton<LevelManage>.me.Init();
            Singleton<EffectResMgr>.me.Init();
            // Puts ResourceLoadConfig into forced-local mode before any battle resources are
            // requested.
            ResourceLoadConfig.SetIsForceLocal(true);

            m_atlasALlPrefab = Resources.Load<AtlasAllPrefab>("AtlasAll");
            // 战斗经验曲线
            debugskillexpPath = Directory.GetParent(Application.dataPath).FullName + "/data/" + "battleskillexp/";
        }

        /// <summary>
        /// Returns null until some instance has run Awake.
        /// </summary>
        public static BattleClientDebug GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Calls onCallBack once, after time seconds, through a coroutine on this object.
        /// WaitForSeconds follows scaled time, and the call is lost if this object is destroyed or
        /// disabled first.
        /// </summary>
        public void InvokeFun(BackDelegate onCallBack, float time)
        {
            mOnCallBack = onCallBack;
            StartCoroutine(DelayFun(time, onCallBack));

        }

        private IEnumerator DelayFun(float time, BackDelegate onCallBack)
        {
            yield return new WaitForSeconds(time);
            onCallBack();
        }
     
        /// <summary>
        /// Despite its name, this only reports whether a BattleClientDebug has awoken. It does not
        /// look at Application.isEditor.
        /// </summary>
        public static bool isEditor()
        {
            return instance != null;
        }

        /// <summary>
        /// Advances ResourceDownManager once per frame. Awake initialised it, and this object
        /// survives scene loads once _DonnotDestroy has run.
        /// </summary>
        void Update()
        {
            Singleton<ResourceDownManager>.me.Update();
        }

        /// <summary>
        /// Loads each CSV table once, guarded by hasLoaded, so StartDebugBattle, CheckBattle,
        /// StartSingleRondomTest and StartNewBattleDebug can each call it again safely. The Card,
        /// RoleGroup and BatterConfig tables must be loaded before GetRoleDataById, RandomGetCardId
        /// or InitBattleData look anything up.
        /// </summary>
        void LoadTable()
        {
            if (!Singleton<Table<CardTableData>>.me.hasLoaded)
            {
                Singleton<Table<CardTableData>>.me.LoadDirectly("Csv/Card");
            }
            if (!Singleton<Table<PassiveSkillTableData>>.me.hasLoaded)
            {
                Singleton<Table<PassiveSkillTableData>>.me.LoadDirectly("Csv/PassiveSkill");
            }
            if (!Singleton<Table<ArtifactSkillTableData>>.me.hasLoaded)
            {
                Singleton<Table<ArtifactSkillTableData>>.me.LoadDirectly("Csv/ArtifactSkill");
            }
            if (!Singleton<Table<SkillTableData>>.me.hasLoaded)
            {
                Singleton<Table<SkillTableData>>.me.LoadDirectly("Csv/Skill");
            }
            if (!Singleton<Table<BuffTableData>>.me.hasLoaded)
            {
                Singleton<Table<BuffTableData>>.me.LoadDirectly("Csv/Buff");
            }
            if (!Singleton<Table<RoleGroupData>>.me.hasLoaded)
            {
                Singleton<Table<RoleGroupData>>.me.LoadDirectly("Csv/rolegroup");
            }
            if (!Singleton<Table<ModelConfig>>.me.hasLoaded)
            {
                Singleton<Table<ModelConfig>>.me.LoadDirectly("Csv/ModelConfig");
            }
            if (!Singleton<Table<SceneConfigData>>.me.hasLoaded)
            {
                Singleton<Table<SceneConfigData>>.me.LoadDirectly("Csv/SceneConfig");
            }
            if (!Singleton<Table<PursuitSkillData>>.me.hasLoaded)
            {
                Singleton<Table<PursuitSkillData>>.me.LoadDirectly("Csv/PursuitSkill");
            }
            if (!Singleton<Table<FriendshipData>>.me.hasLoaded)
            {
                Singleton<Table<FriendshipData>>.me.LoadDirectly("Csv/Friendship");
            }
            if (!Singleton<Table<BatterConfigData>>.me.hasLoaded)
            {
                Singleton<Table<BatterConfigData>>.me.LoadDirectly("Csv/BatterConfig");
            }
            if (!Singleton<Table<ComboData>>.me.hasLoaded)
            {
                Singleton<Table<ComboData>>.me.LoadDirectly("Csv/Combo");
            }
        }

        /// <summary>
        /// Gathers slot ids in a fixed order: Role0 to Role2 always, then Role3 to Role5 and
        /// Animal0 unless battleConfig (not the battle data) is KOF. Slot i of roledatas gets the
        /// card at position i, or null when the id is 0. Slots past the gathered count are left
        /// untouched. For example, under KOF with Role1 = 0, slots 0 to 2 become card, null, card.
        /// roledatas must have room for every gathered slot.
        /// </summary>
        void FillRoleDatas(ref RoleData[] roledatas, RoleGroupData roleGroupData)
        {
            List<int> cardids = new List<int>();
            cardids.Add(roleGroupData.Role0);
            cardids.Add(roleGroupData.Role1);
            cardids.Add(roleGroupData.Role2);
            if (battleConfig.battleType != BattleInterface.BattleType.BattleType_KOF)
            {
                cardids.Add(roleGroupData.Role3);
                cardids.Add(roleGroupData.Role4);
                cardids.Add(roleGroupData.Role5);
                cardids.Add(roleGroupData.Animal0);
            }

            for (int i = 0; i < cardids.Count; ++i)
            {
                roledatas[i] = null;
                if (cardids[i] == 0)
                    continue;
                // BossPos is 1-based and reaches GetRoleDataById as bossindex. BossPos 2 marks
                // slot 1 as the boss, and BossPos 0 marks no boss.
                roledatas[i] = GetRoleDataById(cardids[i], i, roleGroupData.BossPos);
            }
        }

        /// <summary>
        /// Converts a card row into a RoleData and starts it with empty Mp and full Hp. It sets
        /// IsBoss only when bossindex is not 0 and roleindex equals bossindex - 1, so the default
        /// arguments never mark a boss. Level and the two pursuit skills then come from
        /// BatterConfig, keyed by the converted role's Id rather than by cardid, when a row exists.
        /// The result may be null.
        /// </summary>
        private RoleData GetRoleDataById(int cardid, int roleindex = -1, int bossindex = 0)
        {

            RoleData roleData = DataConvert1.ToBattle(Singleton<Table<CardTableData>>.me.GetById(cardid));
            if (roleData != null)
            {
                roleData.Mp = 0;
                roleData.Hp = roleData.MaxHp;
                if (bossindex != 0 && roleindex == (bossindex - 1)) // Boss位
                {
                    roleData.IsBoss = true;
                }

                BatterConfigData data = Singleton<Table<BatterConfigData>>.me.GetById(roleData.Id);
                if (data != null)
                {
                    roleData.Level = data.Level;
                    roleData.Pursuit0 = data.Skill_1;
                    roleData.Pursuit1 = data.Skill_2;
                }
            }
            return roleData;
        }

        /// <summary>
        /// A null group leaves roundData untouched. A null roundData is created before the monster
        /// slots are filled. The scene is set to BattleScene004, which both callers then overwrite
        /// with their own wave scene.
        /// </summary>
        void FillMosnterRoundData(ref BattleMosnterRoundData roundData, RoleGroupData monsterGroupData)
        {
            if (monsterGroupData == null)
                return;
            if (roundData == null)
                roundData = new BattleMosnterRoundData();
            if (monsterGroupData != null)
            {
                FillRoleDatas(ref roundData.mosnterCardsData, monsterGroupData);
                roundData.sceneName = "BattleScene004";
            }
        }

        /// <summary>
        /// Builds a fresh BattleData of battleConfig's type. scenNames[0] is read before
        /// CheckConfig, so an empty list throws here. When CheckConfig fails, currentBattleData
        /// keeps its earlier value, but the objects are still kept alive and the scene load still
        /// starts.
        /// </summary>
        void InitBattleData(bool replay = false)
        {
            BattleData battleData=new BattleData();
            battleData.battleType = battleConfig.battleType;
            string sceneName = scenNames[0];

            bool checkConfig = CheckConfig();
            if (checkConfig)
            {
               // These types use one monster round per wave. Wave i takes monsterGroups[i] and
               // scenNames[i]. A group id missing from the table is skipped, so monsterDatas can
               // end up shorter than waveCount. The first stored wave's scene becomes the scene
               // that is loaded.
               if( 
                   BattleType.BattleType_None == battleData.battleType 
                || BattleType.BattleType_Trial==battleData.battleType 
                || BattleType.BattleType_Trian==battleData.battleType 
                || BattleType.BattleType_GodAnimal == battleData.battleType
                || BattleType.BattleType_LabourIns == battleData.battleType
                || BattleType.BattleType_WorldBoss == battleData.battleType
                || BattleType.BattleType_HeroTrain == battleData.battleType
               )
               {
                   for (int i = 0; i < waveCount;++i )
                   {
                       int monsterGroupId = monsterGroups[i];
                       string sn = scenNames[i];
                       RoleGroupData monsterGroupData = Singleton<Table<RoleGroupData>>.me.GetById(monsterGroupId);
                       if (monsterGroupData != null)
                       {
                           BattleMosnterRoundData monsterRoundData = new BattleMosnterRoundData();
                           FillMosnterRoundData(ref monsterRoundData, monsterGroupData);
                           monsterRoundData.sceneName = sn;
                           battleData.monsterDatas.Add(monsterRoundData);

                       }
                   }
                   sceneName = battleData.monsterDatas[0].sceneName;

                   // For Trial, the last wave is searched slot by slot. The first monster whose Id
                   // is a key of BossMonsterIds sets callRole to the mapped card. For example, a
                   // last-wave monster with Id 30041 gives callRole built from card 20191, with no
                   // boss flag.
                   if (battleData.battleType == BattleType.BattleType_Trial)  // 试炼召唤MM
                   {
                       MonsterGroupData monsterGroupData = new MonsterGroupData();
                       monsterGroupData.Level = 70;
                       monsterGroupData.Quality = 9;
                       monsterGroupData.Star = 5;
                       monsterGroupData.Threshold = 1f;

                       int iWaveCount = battleData.monsterDatas.Count;
                       BattleMosnterRoundData monster_roundData = battleData.monsterDatas[iWaveCount - 1];
                       for (int i = 0; i < monster_roundData.mosnterCardsData.Length; ++i)
                       {
                           RoleData RD = monster_roundData.mosnterCardsData[i];
                           if (RD != null && BossMonsterIds.ContainsKey(RD.Id))
                           {
                               battleData.callRole = GetRoleDataById(BossMonsterIds[RD.Id]);
                               break;
                           }
                       }
                   }
               }
               else// 普通战斗
               {
                   // Every other type is a single wave. waveCount on the component itself is set
                   // to 1, group monsterGroups[0] fills oppositeRoles, and scenNames[0] becomes
                   // battleSceneForOnlyOneWave.
                   waveCount = 1;
                   int monsterGroupId = monsterGroups[0];
                   RoleGroupData monsterGroupData = Singleton<Table<RoleGroupData>>.me.GetById(monsterGroupId);
                   FillRoleDatas(ref battleData.oppositeRoles, monsterGroupData);
                   battleData.battleSceneForOnlyOneWave = sceneName;
               }

               // 设置战斗镜头类型
               battleData.battlecameratype = BattleCameraType.CameraMain;

               // The player's team uses the same slot rules as the monsters, including the KOF
               // three-slot limit and BossPos.
               RoleGroupData roleGroupData = Singleton<Table<RoleGroupData>>.me.GetById(playerGroup);
               FillRoleDatas(ref battleData.roles, roleGroupData);



               // Only a fully built BattleData is published here, for _RealStartGame to read once
               // the scene has loaded.
               currentBattleData = battleData;
            }

            // Must run before the scene load. Otherwise LoadSceneAsync would destroy this object,
            // and with it the _LoadingScene coroutine and the UI root.
            _DonnotDestroy();

            StartCoroutine(_LoadingScene(sceneName));
        }

        /// <summary>
        /// The order matters. Reset clears the client before replay is turned off, tables load
        /// before InitBattleData looks ids up, and the Logger opens before the battle starts
        /// writing to it.
        /// </summary>
        void StartDebugBattle()
        {
            Singleton<BattleClient>.me.Reset();
            Singleton<BattleClient>.me.replay = false;
            LoadTable();
            DebugHostInit();
            InitBattleData();
        }

        /// <summary>
        /// Creates the log folder, then opens Server.log when server is true, otherwise Client.log.
        /// It is later closed by CheckBattle's finally block, by CheckPVEResult or by
        /// BackToBattleDebug.
        /// </summary>
        public void DebugHostInit(bool server = false)
        {
            Debug.Log("DebugHostInit:");
            string filepath = "D:/BattleCheckLog/";
            string filename = server ? "Server.log" : "Client.log";
            ParameterDef.CreateDirectory(filepath);
            Singleton<Logger>.me.Open(filepath + filename);
        }

        /// <summary>
        /// Sends the JSON, URL-escaped, as the data query parameter of a GET request and waits for
        /// the reply. The response is not read.
        /// </summary>
        public IEnumerator CheckBattleSever(string json)
        {
            string url = "http://192.168.1.51:2090/pvpget?data=" + WWW.EscapeURL(json);
            WWW www = new WWW(url);
            yield return www;
        }

        /// <summary>
        /// The server request runs as its own coroutine while the local check runs at once. The
        /// JSON is deserialised, converted and run through the host, and the result is not kept.
        /// The finally block closes the Logger even when deserialising or the host throws, and the
        /// exception then reaches OnGUI.
        /// </summary>
        public void CheckBattle(string json)
        {
            StartCoroutine(CheckBattleSever(json));
            LoadTable();
            DebugHostInit();
            try
            {
                PVPServerBattleData pvpData = MsgJson.JsonDeserializeObject<PVPServerBattleData>(json);
                InputData checkInput = ConvertPVPServerBattleDataToInputData(pvpData);
                GetHost.Get().GetBattleResult(checkInput);
            }
            finally
            {
                Singleton<Logger>.me.Close();
            }
        }

        /// <summary>
        /// Self roles go to keys 0, 1, … and Target roles to keys 9, 10, …. With 2 Self and 3
        /// Target entries, the keys are 0, 1, 9, 10 and 11. A role that fails to convert leaves its
        /// key absent. With more than nine Self entries, the later ones share keys with Target
        /// entries, which then overwrite them.
        /// </summary>
        private InputData ConvertPVPServerBattleDataToInputData(PVPServerBattleData pvpObj)
        {
            InputData input = new InputData();
            input.battleType = (BattleType)pvpObj.BattleType;
            input.isAutoBattle = true;
            input.roles = new Dictionary<int, RoleData>();
            input.seed = pvpObj.Seed;
            for (int i = 0; i < pvpObj.Self.Count; ++i)
            {
                RoleData roleData = DataConvert1.ToBattle(pvpObj.Self[i]);
                if (roleData != null)
                {
                    input.roles[i] = roleData;
                }
            }
            for (int i = 0; i < pvpObj.Target.Count; ++i)
            {
                RoleData roleData = DataConvert1.ToBattle(pvpObj.Target[i]);
                if (roleData != null)
                {
                    input.roles[9 + i] = roleData;
                }
            }
            return input;
        }


        /// <summary>
        /// Builds a BattleType_None battle of three random monster waves, all in BattleScene004,
        /// plus a random player team. FillRoleDatas still reads battleConfig's type, so a KOF
        /// config fills only three slots per group. Unlike StartDebugBattle, this path does not
        /// open the Logger or change the replay flag.
        /// </summary>
        void StartSingleRondomTest()
        {
            Singleton<BattleClient>.me.Reset();
            LoadTable();

            BattleData battleData = new BattleData();
            battleData.battleType = BattleType.BattleType_None;

            for (int i = 0; i < 3; ++i)
            {
                RoleGroupData monsterGroupData = new RoleGroupData();
                RandomFillRoleGroupData(ref monsterGroupData);
                BattleMosnterRoundData monsterRoundData = new BattleMosnterRoundData();
                FillMosnterRoundData(ref monsterRoundData, monsterGroupData);
                monsterRoundData.sceneName = "BattleScene004";
                battleData.monsterDatas.Add(monsterRoundData);
            }
            RoleGroupData roleGroupData = new RoleGroupData();
            RandomFillRoleGroupData(ref roleGroupData);
            FillRoleDatas(ref battleData.roles, roleGroupData);


            currentBattleData = battleData;
            _DonnotDestroy();
            
            StartCoroutine(_LoadingScene(currentBattleData.monsterDatas[0].sceneName));
        }

        /// <summary>
        /// Fills the six role slots with random cards. Animal0 and BossPos keep whatever the passed
        /// group already holds.
        /// </summary>
        void RandomFillRoleGroupData(ref RoleGroupData roleGroupData)
        {
            roleGroupData.Role0 = RandomGetCardId();
            roleGroupData.Role1 = RandomGetCardId();
            roleGroupData.Role2 = RandomGetCardId();
            roleGroupData.Role3 = RandomGetCardId();
            roleGroupData.Role4 = RandomGetCardId();
            roleGroupData.Role5 = RandomGetCardId();
        }

        /// <summary>
        /// Draws uniformly from the loaded card rows and retries until it gets a card whose Type is
        /// not 3. Random.Range with int arguments excludes its maximum, so the index runs from 0 to
        /// count - 1. The loop only ends once a card of another type is drawn.
        /// </summary>
        int RandomGetCardId()
        {
            while (true)
            {
                int count = Singleton<Table<CardTableData>>.me.datas.Length;
                CardTableData card = Singleton<Table<CardTableData>>.me.datas[UnityEngine.Random.Range(0, count)];
                if (card.Type != 3)//防止生成神兽卡
                {
                    return card.Id;
                }
            }
        }

        /// <summary>
        /// Rebuilds the battle with InitBattleData(true) after a Reset. It calls neither LoadTable
        /// nor DebugHostInit, so the tables must already have been loaded by an earlier run.
        /// </summary>
        void ReplayDebugBattle()
        {
            Singleton<BattleClient>.me.Reset();

            InitBattleData(true);

        }

        /// <summary>
        /// While BattleClient has not initialised, this shows the start buttons: Init, Replay,
        /// RandomTest, ShowInputBox, StartKOF and LoadBattleData. After that it shows only
        /// SaveBattleData. Rects are in screen pixels from the top-left corner. The StartKOF button
        /// shares its area with the text area when the input box is open.
        /// </summary>
        void OnGUI()
        {
            if (!Singleton<BattleClient>.me.hasInit)
            {
                // The Init label names the current battleConfig type, so a tester can see which
                // branch InitBattleData will take.
                string strBtn = "Init\n" + GetBattleTypeName(battleConfig.battleType);
                if (GUI.Button(new Rect(0, 0, 100, 100), strBtn))
                {
                    StartDebugBattle();
                }

                if (GUI.Button(new Rect(100, 0, 100, 100), "Replay"))
                {
                    ReplayDebugBattle();
                }

                if (GUI.Button(new Rect(500, 0, 100, 100), "RandomTest"))
                {
                    StartSingleRondomTest();
                }

                if (GUI.Button(new Rect(600, 0, 100, 100), "ShowInputBox"))
                {
                    showInputBox = !showInputBox;
                }
                if (showInputBox)
                {
                    inputString = GUI.TextArea(new Rect(0, 100, 600, 200), inputString);
                    if (GUI.Button(new Rect(600, 100, 100, 100), "CheckBattle"))
                    {
                        CheckBattle(inputString);
                    }
                }

                if (GUI.Button(new Rect(0, 100, 100, 100), "StartKOF"))
                {
                    StartKOFDebugBattle();
                }
                if (GUI.Button(new Rect(0, 500, 150, 50), "LoadBattleData"))
                {
                    Singleton<BattleClient>.me.LoadFakeBattleData();
                }
            }


            // This is a separate check rather than an else, so it is evaluated again after the
            // buttons above have run in the same pass.
            if (Singleton<BattleClient>.me.hasInit)
            {
                if (GUI.Button(new Rect(0, 400, 150, 50), "SaveBattleData"))
                {
                    Singleton<BattleClient>.me.SaveBattleData();

                }
            }
        }

        /// <summary>
        /// Switches battleConfig to KOF for good. Later Init presses also run KOF and fill only
        /// three slots per group.
        /// </summary>
        void StartKOFDebugBattle()
        {
            battleConfig.battleType = BattleInterface.BattleType.BattleType_KOF;
            StartDebugBattle();
        }

        /// <summary>
        /// Loads the scene asynchronously in single mode and polls once per frame (yield return 0
        /// waits a frame). It then builds the system objects and starts the battle.
        /// </summary>
        IEnumerator _LoadingScene(string strName)
        {
            AsyncOperation op = SceneManager.LoadSceneAsync(strName);
            while (!op.isDone)
            {
                yield return 0;
            }

            _LoadSceneOver();

            yield return 0;
        }

        /// <summary>
        /// Any earlier BattleClientSystem object is destroyed at once rather than at frame end.
        /// Only the new object, which carries both BattleClientSystem and BattleClientScene,
        /// therefore exists when _RealStartGame runs.
        /// </summary>
        void _LoadSceneOver()
        {
            if (BattleClientSystem.GetInstance != null)
            {
                DestroyImmediate(BattleClientSystem.GetInstance.gameObject);
            }

            GameObject obj = new GameObject();
            obj.name = "BelvaVexSystemNoDestroy(Clone)";
            obj.AddComponent<BattleClientSystem>();
            obj.AddComponent<BattleClientScene>();

            _RealStartGame();
        }

        /// <summary>
        /// Keeps the UI root panel and this object alive across scene loads.
        /// </summary>
        void _DonnotDestroy()
        {
            DontDestroyOnLoad(UIUtility.GetInstance().rootPanel);
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Closes the log and hides every panel. After a two-second delay it loads the Empty scene.
        /// This object survives that load, having been marked by _DonnotDestroy.
        /// </summary>
        public void BackToBattleDebug()
        {
            Singleton<Logger>.me.Close();
            PanelManage.me.HideAll();
            StartCoroutine(_DestroyForDebug(2));

        }

        /// <summary>
        /// hasInit is set to false while the Empty scene is loading, so OnGUI shows the start
        /// buttons again.
        /// </summary>
        IEnumerator _DestroyForDebug(float fTime)
        {
            yield return new WaitForSeconds(fTime);

            AsyncOperation op = SceneManager.LoadSceneAsync("Empty");
            while (!op.isDone)
            {
                Singleton<BattleClient>.me.hasInit = false;
                yield return 0;
            }
        }

        /// <summary>
        /// The order matters: the UI panel first, then the scene of the battle type, then the
        /// battle system with currentBattleData, then the config and UI. The KOF check reads
        /// BattleClient's battleType after InitBattleSystem, so it follows the data's type rather
        /// than battleConfig's.
        /// </summary>
        void _RealStartGame()
        {
            BattleClientSystem.GetInstance.CreateUIDynamicPanel();
            BattleClientScene.GetInstance().InitBattleScene(currentBattleData.battleType);
            Singleton<BattleClient>.me.InitBattleSystem(currentBattleData);
            BattleClientSystem.GetInstance.InitBattleConfigAndUI(true);
            PanelManage.me.getPanelById(PanelID.BattlePanelClient).SetVisible(true);

            if (Singleton<BattleClient>.me.battleType == BattleInterface.BattleType.BattleType_KOF)
            {
                PanelManage.me.GetPanel<UI.UIBattleKOFClient>(PanelID.BattleKOFPanelClient).InitBattleKOF(currentBattleData);
            }
            else
            {
                PanelManage.me.GetPanel<UI.UIBelvaVexClient>(PanelID.BattlePanelClient).UpdateBelvaVexRolesIcon(currentBattleData);
            }
        }


        /// <summary>
        /// Fails on waveCount below 1, or when monsterGroups or scenNames has fewer entries than
        /// waveCount. For example, waveCount 3 with two monster groups fails. The scene check logs
        /// at normal level, while the other two log as errors.
        /// </summary>
        bool CheckConfig()
        {
            if (waveCount <= 0)
            {
                Debuger.LogError("wave count less than 0.");
                return false;
            }
            if (monsterGroups.Count < waveCount)
            {
                Debuger.LogError("monster groups count is less than waveCount.");
                return false;
            }
            if (scenNames.Count < waveCount)
            {
                Debuger.Log("scene count is less than wave count.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gives the display label used on the Init button. Any type not listed returns an empty
        /// string.
        /// </summary>
        private string GetBattleTypeName(BattleInterface.BattleType eBattleType)
        {
            string ret = string.Empty;
            switch (eBattleType)
            {
                case BattleInterface.BattleType.BattleType_None:
                    ret = "正常Pve";
                    break;
                case BattleInterface.BattleType.BattleType_Exped:
                    ret = "远征";
                    break;
                case BattleInterface.BattleType.BattleType_Arena:
                    ret = "竞技场";
                    break;
                case BattleInterface.BattleType.BattleType_ArenaOnLine:
                    ret = "跨服竞技场";
                    break;
                case BattleInterface.BattleType.BattleType_Trial:
                    ret = "试炼";
                    break;
                case BattleInterface.BattleType.BattleType_Trian:
                    ret = "修行之地";
                    break;
                case BattleInterface.BattleType.BattleType_GodAnimal:
                    ret = "神兽副本";
                    break;
                case BattleInterface.BattleType.BattleType_FakeBattle:
                    ret = "假战斗";
                    break;
                case BattleInterface.BattleType.BattleType_EscortLand:
                    ret = "伟大航路抢岛";
                    break;
                case BattleInterface.BattleType.BattleType_EscortShip:
                    ret = "伟大航路枪船";
                    break;
                case BattleInterface.BattleType.BattleType_KOF:
                    ret = "拳皇争霸";
                    break;
                case BattleInterface.BattleType.BattleType_LabourIns:
                    ret = "公会副本";
                    break;
                case BattleInterface.BattleType.BattleType_HeroTrain:
                    ret = "英雄培养";
                    break;
                case BattleInterface.BattleType.BattleType_WorldBoss:
                    ret = "世界BOSS";
                    break;
                case BattleInterface.BattleType.BattleType_Jiewel_Occupy:
                    ret = "占领无人矿";
                    break;
                case BattleInterface.BattleType.BattleType_Jiewel_Capture:
                    ret = "抢夺他人矿";
                    break;
                default:
                    break;
            }
            return ret;
        }


        #region BattleChecker

        /// <summary>
        /// Runs only when an instance exists and the battle is LabourIns. It takes the manual
        /// inputs the host recorded, attaches them to currentInputdata and runs the host again with
        /// Server.log open. It then shows that result and closes the log. currentInputdata is not
        /// assigned anywhere in this class, so it must be set from outside first.
        /// </summary>
        public  void CheckPVEResult()
        {
            if (GetInstance() != null && Singleton<BattleClient>.me.battleType == BattleType.BattleType_LabourIns)
            {
                Queue<ManualInputData> queue = GetHost.Get().GetManualQueue();
                DebugHostInit(true);
                currentInputdata.manuals = queue;
                BattleResult resultServer = GetHost.Get().GetBattleResult(currentInputdata);
                Singleton<BattleClient>.me.ShowHostResult(resultServer);
                Singleton<Logger>.me.Close();
            }

        }
        #endregion

        #region NewBattle

        /// <summary>
        /// 战斗开始trigger
        /// </summary>
        public  void StartNewBattleDebug()
        {
            // Takes both inputs from NewBattleDebug and resets the client. It then loads the
            // tables and initialises the host with debug logging and an exp-file reader, all
            // before the resource preload and the scene load start.
            Debuger.LogWarning("StartNewBattleDebug:");
            inputData = SingletonMonoBehaviour<NewBattleDebug>.me.GetInputData();
            currentBattleData = SingletonMonoBehaviour<NewBattleDebug>.me.GetClientBattleData();
            Singleton<BattleClient>.me.Reset();
            Singleton<BattleClient>.me.replay = false;

            LoadTable();

            InitData data = HostHelper.DefaultInitData();
            // Maps an exp file name to a .txt file under debugskillexpPath. For example, "abc"
            // becomes "<project>/data/battleskillexp/abc.txt".
            data.GetExpString = (string filename) =>
            {
                string path = debugskillexpPath + filename + ".txt";                
                return Singleton<ExpGroupSetMgr>.me.GetFileContent(path, filename);
            };

            data.debug = true;
            data.log = Singleton<BattleClient>.me.HostDebug;

            GetHost.Get().Init(data);

            Singleton<SceneResPreLoad>.me.StartUp(currentBattleData);

            _DonnotDestroy();//此语句在FORM上很重要

            StartCoroutine(_LoadingSceneNew(currentBattleData.battleSceneForOnlyOneWave));
        }

        /// <summary>
        /// 当战斗需要重新run时使用
        /// </summary>
        public  void ResetRunBattleDebug()
        {
            // Starts the battle again on the scene that is already loaded, reusing
            // currentBattleData, inputData and the existing system objects without preloading.
            _RealStartGameNew();
        }


        /// <summary>
        /// Polls the resource preload every 0.1 seconds, then loads the level through LevelManage
        /// and checks once per frame, at frame end, until it reports done. Only then are the system
        /// objects created.
        /// </summary>
        IEnumerator _LoadingSceneNew(string strName)
        {
            while (!Singleton<SceneResPreLoad>.me.IsEnd())
            {
                yield return new WaitForSeconds(0.1f);
            }
            LevelManage levelMgr = Singleton<LevelManage>.me;
            levelMgr.LoadLevelAsync(strName, true);
            while (!levelMgr.IsLoadLevelEnd())
            {
                yield return new WaitForEndOfFrame();
            }
            _LoadSceneOverNew();

            yield return 0;
        }

        /// <summary>
        /// Same as _LoadSceneOver, except that it ends in _RealStartGameNew.
        /// </summary>
        void _LoadSceneOverNew()
        {
            if (BattleClientSystem.GetInstance != null)
            {
                DestroyImmediate(BattleClientSystem.GetInstance.gameObject);
            }


            GameObject obj = new GameObject();
            obj.name = "BelvaVexSystemNoDestroy(Clone)";
            obj.AddComponent<BattleClientSystem>();
            obj.AddComponent<BattleClientScene>();

            _RealStartGameNew();
        }

        /// <summary>
        /// Same order as _RealStartGame, but the battle system starts through
        /// InitBattleDebugSystem, which also receives inputData.
        /// </summary>
        void _RealStartGameNew()
        {
            BattleClientSystem.GetInstance.CreateUIDynamicPanel();
            BattleClientScene.GetInstance().InitBattleScene(currentBattleData.battleType);
            Singleton<BattleClient>.me.InitBattleDebugSystem(currentBattleData, inputData);
            BattleClientSystem.GetInstance.InitBattleConfigAndUI(true);
            PanelManage.me.getPanelById(PanelID.BattlePanelClient).SetVisible(true);

            if (Singleton<BattleClient>.me.battleType == BattleInterface.BattleType.BattleType_KOF)
            {
                PanelManage.me.GetPanel<UI.UIBattleKOFClient>(PanelID.BattleKOFPanelClient).InitBattleKOF(currentBattleData);
            }
            else
            {
                PanelManage.me.GetPanel<UI.UIBelvaVexClient>(PanelID.BattlePanelClient).UpdateBelvaVexRolesIcon(currentBattleData);
            }
        }
        #endregion NewBattle

    }

}
