using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A fight started through the screens as the Player joins them (the chapter map, the stage, the line-up, the
    /// team check), its battle scene made by the Player, the host computing it and the client playing its steps
    /// frame by frame until the end.
    /// </summary>
    public class BattleClientTests
    {
        /// <summary>From the main screen to stage 10101's fight: the chapter map, the stage, the heroes into the line-up (kept
        /// from an earlier fight), the team check; then the stage's dialogue.</summary>
        static void StartStage()
        {
            foreach (string command in new[] { "click ButtonJuQing", "wait 2", "click Mission1", "wait 2", "click StartBattle", "wait 2" })
                Player.Program.Run(command);
            foreach (int hero in new[] { 10001, 10002, 10003 })
                if (System.Array.IndexOf(GameData.Ins.m_gridTempArr, hero) < 0) Player.Program.Run("click UiGridItem_" + hero);
            foreach (string command in new[] { "wait 1", "click UIGrid(Clone)/StartBattle", "wait 2", "click UiCheckTeam1(Clone)/StartBattle", "wait 6" })
                Player.Program.Run(command);
            Dialogue();
        }

        /// <summary>The stage's dialogue shown, a tap a line.</summary>
        internal static void Dialogue()
        {
            while (Player.Program.Find("UiDialogCommon(Clone)") != null)
            {
                Player.Program.Run("press UiDialogCommon(Clone)");
                Player.Program.Run("release UiDialogCommon(Clone)");
                Player.Program.Run("wait 1");
            }
        }

        /// <summary>The login shared by the class, then the main screen alone, loaded as a fight's end loads it.</summary>
        static void MainScreen()
        {
            ScreensTests.Screens();
            PanelManage.me.HideAll();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
            Player.Program.Run("wait 3");
        }

        /// <summary>The fight on auto until its win screen, which shows its exp, coin and drops a moment after it opens.</summary>
        static void Win()
        {
            Player.Program.Run("click ButtonAuto");
            for (int frame = 0; frame < 30 * 300 && !PanelManage.me.IsVisiblePanelById(PanelID.BattleWinPanel); frame++)
            {
                FrameLoop.Step();
            }
            Player.Program.Run("wait 5");
        }

        /// <summary>The win screen after a replay is made anew: it shows its own three stars, not the last one's too.</summary>
        [Fact]
        public void TheWinScreenAfterAReplayShowsItsOwnStars()
        {
            MainScreen();
            int stars = 0;
            for (int fight = 0; fight < 2; fight++)
            {
                StartStage();
                Win();
                stars = Player.Program.Find("UiWin(Clone)/Sprite_title/Star").transform.childCount;
                Player.Program.Run("click UiWin(Clone)/ButtonRePlay");
                Player.Program.Run("wait 5");
            }
            Assert.Equal(3, stars);
        }

        /// <summary>A fight quit from its pause menu goes back to the chapter map it was started from.</summary>
        [Fact]
        public void AFightQuitFromItsPauseMenuGoesBackToTheChapterMap()
        {
            MainScreen();
            StartStage();
            foreach (string command in new[] { "click ZhanTing", "wait 1", "click UiBattlePause/TuiChuButton", "wait 3" })
                Player.Program.Run(command);
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.InstancePanel));
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.BattlePanelClient));
            Player.Program.Run("click UIInstance(Clone)/AnchorTopLeft/Button_Back");
        }

        /// <summary>A stage's win after a mine's result without coin shows its coin row again.</summary>
        [Fact]
        public void AStagesWinAfterAMineResultWithoutCoinShowsItsCoin()
        {
            MainScreen();
            foreach (EnumType.SceneTypeEnum type in new[] { EnumType.SceneTypeEnum.Battle_Result_To_Mine, EnumType.SceneTypeEnum.Battle_Result_To_Default })
            {
                GameData.Ins.SceneTypeEnum = type;
                DataMgr.DataManager.getWinData().OnFinishInstance(new System.Collections.Generic.List<Net.MsgData> {
                    new Net.MsgData(System.Convert.ToInt32(Net.MsgId.ACK_COIN), "{\"Changed\":" + (type == EnumType.SceneTypeEnum.Battle_Result_To_Mine ? 0 : 200) + "}") }, type);
                Player.Program.Run("wait 2");
            }
            UiWin win = PanelManage.me.GetPanel<UiWin>(PanelID.BattleWinPanel);
            Assert.True(PanelTools.Find(win.Root, "Atrribute/Gold").activeSelf);
            MainScreen();
        }

        /// <summary>A hero that fought and is not in the player's card list (1040) gets its head, and the drops follow.</summary>
        [Fact]
        public void AWinWithAHeroNotInTheCardListShowsItsDrops()
        {
            MainScreen();
            Assert.Null(Client.Data.CardList.me.GetSingleCard(1040));
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Default;
            DataMgr.DataManager.getWinData().OnFinishInstance(new System.Collections.Generic.List<Net.MsgData> {
                new Net.MsgData(System.Convert.ToInt32(Net.MsgId.ACK_INSTANCE), "{\"InstanceId\":10101,\"Star\":1}"),
                new Net.MsgData(System.Convert.ToInt32(Net.MsgId.ACK_LEVEL_AND_EXP), "{\"CardId\":1040,\"Level\":1,\"Exp\":10,\"AddExp\":10}"),
                new Net.MsgData(System.Convert.ToInt32(Net.MsgId.ACK_ITEM), "{\"Id\":303,\"Changed\":1}") }, EnumType.SceneTypeEnum.Battle_Result_To_Default);
            Player.Program.Run("wait 3");
            Assert.NotNull(Player.Program.Find("UiWin(Clone)/Sprite_IC/cardHead0"));
            Assert.NotNull(Player.Program.Find("UiWin(Clone)/Rewards/bagitem0"));
            MainScreen();
        }

        [Fact]
        public void AnInstanceFightStartedThroughItsScreensEndsOnItsWinScreen()
        {
            ScreensTests.Screens();
            long coin = Singleton<Client.Data.UserData>.me.player.Coin;
            StartStage();
            Win();

            // Instance 10101's row: 30 exp and 200 coin, won with three stars.
            UiWin win = PanelManage.me.GetPanel<UiWin>(PanelID.BattleWinPanel);
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.BattleWinPanel));
            Assert.Equal("30", PanelTools.Find<UILabel>(win.Root, "Atrribute/EXP/Label").text);
            Assert.Equal("200", PanelTools.Find<UILabel>(win.Root, "Atrribute/Gold/Label").text);
            Assert.Equal(coin + 200, Singleton<Client.Data.UserData>.me.player.Coin);
            Assert.Equal(3, Singleton<Client.Data.UserData>.me.player.Instance.Instances[10101]);

            // the chapter map counts its three stars of the chapter's twenty-four (eight stages); won with three stars, the stage sweeps: one fight's coin
            foreach (string command in new[] { "click UiWin(Clone)/ButtonNext", "wait 3" }) Player.Program.Run(command);
            Assert.Equal("3/24", Player.Program.Find("UIInstance(Clone)/AnchorBottomRight/StarReward/BaoXiangButton/Child3").GetComponent<UILabel>().text);
            foreach (string command in new[] { "click UIInstance(Clone)/Items/InstanceItem101(Clone)/Mission1", "wait 2",
                "click UiInstanceDesc(Clone)/SaoDang/ButtonSaoDang", "wait 3" })
            {
                Player.Program.Run(command);
            }
            Assert.Equal("200", PanelTools.Find<UILabel>(PanelManage.me.getPanelById(PanelID.InstanceSweepPanel).Root,
                "ScrollViewBody/ScrollView/Grid/UiInstanceSweepItem(Clone)/JinBiShu").text);
        }
    }
}
