using System.Collections.Generic;
using UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 29: the instances, trial, training, world boss, arena, KOF, crusade, tower and rankings jobs, each
    /// opened from the main screen or the activity hall after the start and a login, as a player opens them.
    /// </summary>
    public class ActivitiesTests
    {
        /// <summary>The main screen, then the activity hall's entry of that index opened by its go button.</summary>
        static void Hall(int item)
        {
            ScreensTests.Screens();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 1", "click UiActivityMain4(Clone)/Grid/Item" + item,
                "click UiActivityMain4(Clone)/GoTo", "wait 3");
        }

        static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }

        static string Text(PanelID id, string path)
        {
            return PanelTools.Find<UILabel>(PanelManage.me.getPanelById(id).Root, path).text;
        }

        /// <summary>Other accounts of the server stand-in, made by their own logins (they join the arena below the player).</summary>
        static void Rivals(params string[] uids)
        {
            GameServer.Server server = ScreensTests.Start();
            foreach (string uid in uids)
                if (server.Store.Find(uid) == null) server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = uid });
        }

        /// <summary>The hall asks for the arena's rivals: the three slots show the other accounts and their places (the
        /// server's zero-based place plus one); the ranking lists the accounts from the top down.</summary>
        [Fact]
        public void TheArenaShowsItsRivalsAndRanking()
        {
            ScreensTests.Screens();
            Rivals("arena1", "arena2", "arena3");
            Hall(3);
            string[] names = new string[3], places = new string[3];
            for (int i = 0; i < 3; i++)
            {
                names[i] = Text(PanelID.ArenaPanel, "DuiZhanXinXi/WanJiaXinXi/WanJiaXinXi" + (i + 1) + "/WanJiaMingZi");
                places[i] = Text(PanelID.ArenaPanel, "DuiZhanXinXi/WanJiaXinXi/WanJiaXinXi" + (i + 1) + "/PaiMing");
            }
            Assert.Subset(new HashSet<string> { "arena1", "arena2", "arena3", "rival", "kof1" }, new HashSet<string>(names));
            Assert.DoesNotContain("1", places);

            Run("click UiArenaMain(Clone)/PaiMingTiao/PaiHangBang", "wait 1");
            Assert.Equal(1, DataMgr.DataManager.getArenaData().mArenaTopData.Top[0].Position + 1);
            Assert.Equal("screens", DataMgr.DataManager.getArenaData().mArenaTopData.Top[0].Nick);
        }

        /// <summary>The three-round arena starts the player at the first grade of KofReward; its ranking lists the
        /// accounts with their grades.</summary>
        [Fact]
        public void TheKofScreenShowsTheGradeAndTheRanking()
        {
            ScreensTests.Screens();
            Rivals("kof1");
            Hall(6);
            Assert.Equal("Bronze", Text(PanelID.KOFMainPanel, "DuanWei"));
            Run("click UiKOFMian(Clone)/PaiHangButton", "wait 1");
            Assert.Equal("Bronze", Text(PanelID.KOFRankPanel, "ScrollViewBody/ScrollView/Grid/000/DuanWei"));
        }

        /// <summary>The tower opens in its scene at floor 1; its enemy opens the floor's three rivals; its ranking lists
        /// the accounts.</summary>
        [Fact]
        public void TheTowerClimbsFromItsFirstFloor()
        {
            Hall(7);
            Assert.Equal("Floor 1", Text(PanelID.QianCengTaPanel, "JinDu/Label1"));
            Run("click UiQianCengTaMain(Clone)/Enemy", "wait 1");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.QianCengTaListPanel));
            Assert.Equal("Figure50001", PanelTools.Find<UISprite>(PanelManage.me.getPanelById(PanelID.QianCengTaListPanel).Root,
                "Easy/JianDan/RenWu/Touxiang1/UiGrid1Item/ItemHead").spriteName);
        }

        /// <summary>The hall starts the expedition in its scene: its first stage's rival (another account) shows with
        /// the stage count.</summary>
        [Fact]
        public void TheCrusadeShowsItsFirstStage()
        {
            ScreensTests.Screens();
            Rivals("arena1");
            Hall(1);
            Run("wait 5");
            Assert.Equal("1/10", Text(PanelID.CrusadeListPanel, "GuanKaJinDu/GuanKa"));
            Assert.NotEqual("screens", Text(PanelID.CrusadeListPanel, "ZhanDuiXinXi/MingCheng"));
        }

        /// <summary>The rankings' tabs: the team level tab lists the accounts, the arena tab the arena's places.</summary>
        [Fact]
        public void TheRankingsListTheAccountsByTab()
        {
            ScreensTests.Screens();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            Run("click UiMain2(Clone)/AnchorTopRight/ButtonRank", "wait 2");
            Assert.Equal("1", Text(PanelID.RankingPanel, "List/Scroll View/Grid/000/MySelf/Rank"));
            Run("click UiMainRankingClassItem(Clone)#4/Toggle", "wait 2");
            Assert.Equal("screens", Text(PanelID.RankingPanel, "List/Scroll View/Grid/000/MySelf/Name"));
        }

        /// <summary>The world boss screen lists its reward bands (WorldBossReward).</summary>
        [Fact]
        public void TheWorldBossScreenListsItsRewards()
        {
            Hall(9);
            Assert.Equal("Bandit Chief", Text(PanelID.WorldBossMain, "Title/Label_Name"));
            Assert.Equal("Rank 1-10", Text(PanelID.WorldBossMain, "PaiMing/JiangLi/ScrollViewBody/Scroll View/UiWorldBossItem(Clone)/MingCi"));
        }

        /// <summary>The instances' elite tab opens the elite chapter; its stage counts its three tries a day.</summary>
        [Fact]
        public void TheEliteChapterOpensWithItsDailyTries()
        {
            ScreensTests.Screens();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonJuQing", "wait 2", "click UIInstance(Clone)/BtnGroup/Button_jingYing", "wait 1");
            Assert.Equal("Elite chapter 1 Elite Bandit Forest", Text(PanelID.InstancePanel, "PanelTitle/TitleLbl"));
            Run("click UIInstance(Clone)/Items/InstanceItem201(Clone)/Mission1", "wait 1");
            Assert.Equal("3/3", Text(PanelID.InstanceDescPanel, "JingYing/CiShu"));
        }

        /// <summary>The trial's first dungeon lists its four stages of the difficulty chosen; the training's first
        /// branch lists its stages.</summary>
        [Fact]
        public void TheTrialAndTrainingListTheirStages()
        {
            Hall(2);
            Run("click UiYongZheShiLianMain(Clone)/SiWangMuDi/YiJi/Tu", "wait 1");
            Assert.Equal("Level 55(required)", Text(PanelID.ActivityTrialPanel, "UiShiLianItem1(Clone)/NanDu4/DengJi"));
            Hall(4);
            Run("click UiXiuXingZhiDi(Clone)/HaiZeiBaoZang/YiJi/Tu", "wait 1");
            Assert.True(PanelTools.Find(PanelManage.me.getPanelById(PanelID.ActivityTrainPanel).Root, "HaiZeiBaoZang/ErJi").activeSelf);
        }
    }
}
