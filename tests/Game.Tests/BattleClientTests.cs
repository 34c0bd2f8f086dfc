using System.Collections.Generic;
using BattleClient;
using BattleInterface;
using UI;
using UnityEngine;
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

        [Fact]
        public void AnArenaBattleEndsWithTheResultTheHostComputed()
        {
            // The first scene, as the start (stubs/Player) makes it.
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            GameObject uiRoot = new GameObject("UI Root");
            uiRoot.AddComponent<UIRoot>();
            GameObject uiCamera = new GameObject("Camera");
            uiCamera.transform.parent = uiRoot.transform;
            uiCamera.AddComponent<Camera>();
            uiCamera.AddComponent<UICamera>();
            GameObject go = new GameObject("Game");
            go.SetActive(false);
            // The test namespace Game hides the Game class from this file, so it is named by reflection.
            System.Type gameType = typeof(GameData).Assembly.GetType("Game");
            Component game = go.AddComponent(gameType);
            gameType.GetField("isSkipGuid").SetValue(game, true);
            gameType.GetField("mUIRoot").SetValue(game, uiRoot.GetComponent<UIRoot>());
            go.AddComponent<DataMgr.DataManager>();
            go.SetActive(true);
            FrameLoop.Step();
            FrameLoop.Step();
            PanelManage.me.AddPanelFactory(PanelID.MainPanel, new PanelFactory<MainScreen>());
            // The tables the battle reads, from their rows under Assets/Resources/Table.
            Singleton<Table<CardTableData>>.me.LoadDirectly("Table/Card", true);
            Singleton<Table<SkillTableData>>.me.LoadDirectly("Table/Skill", true);
            Singleton<Table<PassiveSkillTableData>>.me.LoadDirectly("Table/PassiveSkill", true);
            Singleton<Table<ArtifactSkillTableData>>.me.LoadDirectly("Table/ArtifactSkill", true);
            Singleton<Table<PursuitSkillData>>.me.LoadDirectly("Table/PursuitSkill", true);
            Singleton<Table<BuffTableData>>.me.LoadDirectly("Table/Buff", true);
            Singleton<Table<InstanceData>>.me.LoadDirectly("Table/Instance", true);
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
            BattleResultData ended = null;
            BattleManageController.Instance.StartBattle(start, result => ended = result);
            for (int frame = 0; frame < 30 * 600 && ended == null; frame++)
            {
                FrameLoop.Step();
            }

            Assert.NotNull(ended);
            BattleResult host = Singleton<BattleClient.BattleClient>.me.GetHostBattleResult();
            Assert.Equal(ErrorCode.Succeed, host.errorCode);
            Assert.True(host.winlose);
            Assert.Equal(host.winlose ? BattleResultType.BattleSucceed : BattleResultType.BattleFailed, ended.battleResultType);
            Assert.Equal(0, host.roles[(int)Stations.MonsterIndex0].Hp);
        }
    }
}
