using System.Collections.Generic;
using System.Threading;
using BattleClient;
using BattleInterface;
using Client.Data;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A battle started through BattleClient's own entry (BattleManageController.StartBattle), with the
    /// host computing it and the client playing its output steps frame by frame until the end.
    /// </summary>
    public class BattleClientTests
    {
        // Card 10001 of Table/Card with its normal attack (Table/Skill); its script just releases it.
        const int CardId = 10001;
        const string Attack = "attack//\nReleaseSkill,0,0\n";

        static BattleServerCard Card(int ap, int hp, int sp)
        {
            return new BattleServerCard
            {
                Id = CardId,
                Type = 1,
                Level = 30,
                Quality = 2,
                Star = 3,
                Skills = new List<int> { 100011001, 0, 0 },
                PassSkills = new List<int> { 0, 0 },
                ArtifactSkills = new List<int> { 0, 0 },
                PursuitSkills = new List<int> { 0, 0 },
                Ap = ap,
                Hp = hp,
                MaxHp = hp,
                Sp = sp,
                Dpp = 100,
                Dmp = 100,
                Tp = 10000,
            };
        }

        /// <summary>The main screen the battle hides when it starts; the real one needs a signed-in player.</summary>
        public class MainScreen : PanelBase
        {
            public override string GetResPath() { return "UiMain2.prefab"; }
            public override PanelID GetPanelID() { return PanelID.MainPanel; }
            protected override void Initimp(List<GameObject> prefabs) { }
        }

        /// <summary>What the battle scene holds that the client finds by name: its camera and the stations.</summary>
        static void BattleScene(Scene scene, LoadSceneMode mode)
        {
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            new GameObject("CameraAnchor1");
            GameObject stations = new GameObject("BattleInformations");
            foreach (string name in new[] { "BeginPos", "EndPos", "MonsterPos", "RolePos" })
            {
                new GameObject(name).transform.parent = stations.transform;
            }
        }

        [Fact]
        public void AnArenaBattleEndsWithTheResultTheHostComputed()
        {
            // The first scene, as the start makes it, with the server stand-in on loopback and the tables loaded.
            ScreensTests.Start();
            PanelManage.me.AddPanelFactory(PanelID.MainPanel, new PanelFactory<MainScreen>());
            Singleton<ExpGroupSetMgr>.me.m_mapSkillTextGroupContents["skill_10001"] =
                new Dictionary<SkillExpGroupUseage, string> { { SkillExpGroupUseage.attack, Attack } };

            var start = new BattleStartData
            {
                battleType = BattleType.BattleType_Arena,
                pvpData = new PVPServerBattleData
                {
                    Seed = 7,
                    BattleType = (int)BattleType.BattleType_Arena,
                    Self = new List<BattleServerCard> { Card(3000, 20000, 200), Card(3000, 20000, 200) },
                    Target = new List<BattleServerCard> { Card(300, 3000, 100) },
                },
            };
            // A signed-in player (the battle keeps its speed setting per account).
            typeof(UserData).GetProperty("player").SetValue(Singleton<UserData>.me, new Net.Data.Player { User = new Net.Data.User(), Instance = new Net.Data.Instance { Instances = new Dictionary<int, int>() } });
            // The stations of the formation prefabs (art that is not shipped: blank placeholders that make a
            // child when it is asked for by name).
            for (int i = 0; i < 6; i++)
            {
                ((GameObject)Resources.Load("BattleSystem/RolePosDefine")).transform.Find("PlayerIndex" + i);
                ((GameObject)Resources.Load("BattleSystem/MosterPosDefine")).transform.Find("MonsterIndex" + i);
            }
            BattleResultData ended = null;
            SceneManager.sceneLoaded += BattleScene;
            BattleManageController.Instance.StartBattle(start, result => ended = result);
            for (int frame = 0; frame < 30 * 600 && ended == null; frame++)
            {
                FrameLoop.Step();
            }
            SceneManager.sceneLoaded -= BattleScene;

            Assert.NotNull(ended);
            BattleResult host = Singleton<BattleClient.BattleClient>.me.GetHostBattleResult();
            Assert.Equal(ErrorCode.Succeed, host.errorCode);
            Assert.True(host.winlose);
            Assert.Equal(host.winlose ? BattleResultType.BattleSucceed : BattleResultType.BattleFailed, ended.battleResultType);
            Assert.Equal(0, host.roles[(int)Stations.MonsterIndex0].Hp);
        }
    }
}
