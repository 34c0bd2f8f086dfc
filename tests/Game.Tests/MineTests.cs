using System;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The mines (occupy, attack, defence line-up, collect), guild mining and the guild dungeon's fight, from the main
    /// screen through the Player's typed commands; each test goes back to the main screen.
    /// </summary>
    public class MineTests
    {
        const string Cave = "UiMineMain1(Clone)/Kuang/";

        /// <summary>The start, logged in, on the main screen; the cave's mine screen open from the activity hall.</summary>
        static void InCave()
        {
            ScreensTests.Screens();
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 1", "click Grid/Item10", "click GoTo", "wait 1",
                "click UiMineItem(Clone)", "wait 2");
        }

        /// <summary>The attack on the cave's mine in slot N: its confirmations (outside the open hours, a mine already held),
        /// the fight with the three heroes, its win screen, back in the cave.</summary>
        static void Attack(int slot)
        {
            Run("click " + Cave + slot + "/UiMineItem1(Clone)", "wait 1", "click Unoccupied/Button", "click UiDiamondToVigour(Clone)/Button1",
                "click UiDiamondToVigour(Clone)/Button1", "wait 2");
            Fight();
        }

        static void Fight()
        {
            Run("click OneNum", "click UIGrid(Clone)/StartBattle", "wait 1", "click UiCheckTeam1(Clone)/StartBattle");
            for (int i = 0; i < 40 && Player.Program.Find("UiWin(Clone)/ButtonNext") == null; i++) Run("wait 5");
            Run("click UiWin(Clone)/ButtonNext", "wait 10");
        }

        /// <summary>Closes the mine screens back to the main screen.</summary>
        static void ToMain()
        {
            Run("click UiMineMain1(Clone)/BackButton", "wait 1", "click UiMineMain(Clone)/BackButton",
                "wait 1", "click UiActivityMain4(Clone)/AnchorTopLeft/Button_Back", "wait 2");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.MainPanel), Player.Program.Show());
            Assert.Null(Player.Program.Find("UiMineMain1(Clone)"));
        }

        static string Nick { get { return Singleton<UserData>.me.player.User.Nick; } }

        /// <summary>A free mine is fought for its guard (MineConfig's instance) and held for the eight hours the screen counts down.</summary>
        [Fact]
        public void AFreeMineWonIsHeldForEightHours()
        {
            InCave();
            Assert.Equal("Copper Vein 4 guard", Label(Cave + "4/UiMineItem1(Clone)/UnInfor/PlayName"));
            Attack(4);
            Assert.Equal(Nick, Label(Cave + "4/UiMineItem1(Clone)/Infor/PlayName"));
            Assert.StartsWith("7:5", Label("UiMineMain1(Clone)/NewOccupy/YiZhanLing/Time"));
            ToMain();
        }

        /// <summary>
        /// With the day's three attacks made, an attack offers to buy one (1 of 1 left at VIP 0); bought, it goes on to
        /// the fight with the rival who holds the mine (its defence one hero against the player's three, its power the list's and the
        /// check screen's), and the mine becomes the player's; the rival's fight back with one hero, lost at its start, leaves it the
        /// player's though its finish sends a win; the fights are listed in the area log (the power the heroes fought with) and in the player's own.
        /// </summary>
        [Fact]
        public void NoAttacksLeftOffersABuyThenARivalsMineIsTaken()
        {
            ScreensTests.Screens();
            GameServer.Server server = ScreensTests.Start();
            if (server.Store.Find("rival") == null) server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "rival" });
            As(server, "rival", "minecave/start", "100102");
            As(server, "rival", "minecave/finish", "1");
            server.Store.Find("rival").Player["playMine"]["DefenseEmbattle"]["Heros"][0] = 10001;
            for (int i = 0; i < 3; i++) As(server, "screens", "minecave/start", "100103");
            InCave();
            DataManager.getMineData().SendGetMineData();
            Run("wait 1");
            Assert.Equal("Power:\u00a0" + server.Store.Find("rival").Player["Cards"]["10001"]["Fp"], Label(Cave + "2/UiMineItem1(Clone)/Infor/ZhanLi/Num"));
            Run("click " + Cave + "2/UiMineItem1(Clone)", "wait 1", "click Unoccupied/Button", "wait 1");
            Assert.Equal("Buys left: 1/1", Label("UiPromopt2(Clone)/Sprite/BuyTimesLabel"));
            Run("click UiPromopt2(Clone)/Sprite/ButtonConfirm", "wait 1", "click UiDiamondToVigour(Clone)/Button1",
                "click UiDiamondToVigour(Clone)/Button1", "wait 2");
            Fight();
            Assert.Equal(10001, Assert.Single(DataManager.getMineData().m_PvpEnemyData.Cards).Id);
            Assert.Equal(Nick, Label(Cave + "2/UiMineItem1(Clone)/Infor/PlayName"));
            // the rival's 10003 alone, lost at its start, though its finish sends a win
            server.Store.Handle("minecave/start", new Dictionary<string, string> { ["sid"] = server.Store.Find("rival").Sid, ["id"] = "100102", ["heros"] = "10003" });
            As(server, "rival", "minecave/finish", "1");
            DataManager.getMineData().SendGetMineData();
            Run("wait 1");
            Assert.Equal(Nick, Label(Cave + "2/UiMineItem1(Clone)/Infor/PlayName"));
            Run("click UiMineMain1(Clone)/BackButton", "wait 1", "click ButtonRegion/ChapterReset", "wait 1", "click Button/KuangQu", "wait 1");
            Assert.Matches(@"rival \(power " + server.Store.Find("rival").Player["Cards"]["10003"]["Fp"] + @"\) fought " + Nick + " ",
                Label("UiMineReward(Clone)/Log/Scroll View/UiMineRewardItem2(Clone)/Label"));
            Assert.Matches(Nick + @" \(power \d+\) fought rival ", Label("UiMineReward(Clone)/Log/Scroll View/UiMineRewardItem2(Clone)#2/Label"));
            Run("click UiMineReward(Clone)/Button/GeRen", "wait 1");
            Assert.Equal("rival", Label("UiMineReward(Clone)/Log/Scroll View/UiMineRewardItem3(Clone)/DengJi/MingZi"));
            Run("click UiMineReward(Clone)/ButtonClose", "click UiMineItem(Clone)", "wait 2");
            ToMain();
        }

        /// <summary>Two heroes put in the mine's defence line-up are saved; the line-up opens again holding them. The cave's
        /// next arrow goes on to the next cave; the mines' normal tab lists the normal region's caves, and the rewards' area
        /// tab opens on the area log.</summary>
        [Fact]
        public void TheDefenceLineUpKeepsTwoHeroes()
        {
            InCave();
            Run("click FangShouZhenRong/TiaoZheng", "wait 2", "click UiGridItem_10001", "click UiGridItem_10002", "wait 1",
                "click UIGrid(Clone)/StartBattle", "click UiDiamondToVigour(Clone)/Button1", "wait 1", "click UiCheckTeam1(Clone)/StartBattle",
                "wait 3", "click FangShouZhenRong/TiaoZheng", "wait 2");
            Assert.Equal("Figure10002", Player.Program.Find("UIGrid(Clone)/ContentList/herocard1/ItemHead").GetComponent<UISprite>().spriteName);
            Assert.Equal(new[] { 10001, 10002, 0, 0, 0, 0 }, DataManager.getMineData().GetDefendGrid().Heros);
            Run("click UIGrid(Clone)/AnchorTopLeft/Button_Back", "wait 2", "click UiMineMain1(Clone)/HuaDong/You", "wait 1");
            Assert.Equal("Copper Cave 2", Label("UiMineMain1(Clone)/MineName/Name"));
            Run("click UiMineMain1(Clone)/BackButton", "wait 1", "click BottonLeft/PuTong", "wait 1", "click ButtonRegion/ChapterReset", "wait 1",
                "click Button/KuangQu", "wait 1");
            Assert.Equal("Stone Cave 1  (0/5)", Label("UiMineMain(Clone)/Kuang/Scroll View/UiMineItem(Clone)/CaveName"));
            Assert.NotNull(Player.Program.Find("UiMineReward(Clone)/Button/KuangQu/1"));
            Run("click UiMineReward(Clone)/ButtonClose", "click BottonLeft/GaoJi", "wait 1", "click UiMineItem(Clone)", "wait 2");
            ToMain();
        }

        /// <summary>A mine held ten minutes gives its output of ten minutes raised by the mine level (3600 + 1%), as its
        /// screen shows; collected, the mine is free again, and its ten minutes' 10 mine exp raise the mine level to 2
        /// (MineCaveLevel 2's CaveExp), which the cave list shows, and its CaveMoney (10) in cave coin.</summary>
        [Fact]
        public void CollectingGivesTheOutputOfTheTimeHeld()
        {
            ScreensTests.Screens();
            GameServer.Server server = ScreensTests.Start();
            As(server, "screens", "minecave/start", "100105");
            As(server, "screens", "minecave/finish", "1");
            server.Store.Find("screens").Player["playMine"]["MineStartTime"] = DateTime.UtcNow.AddMinutes(-10);
            InCave();
            DataManager.getMineData().SendGetMineData();
            Run("wait 1", "click " + Cave + "5/UiMineItem1(Clone)", "wait 1");
            Assert.Equal("3636", Label("UiMineInfomation(Clone)/Info/Output/TenMin/Coin/Label"));
            long coin = Singleton<UserData>.me.player.Coin, caveCoin = Singleton<UserData>.me.player.GemCoin;
            Run("click Occupied/Button/RewardSettle", "wait 1", "click UiDiamondToVigour(Clone)/Button1", "wait 2");
            Assert.Equal(coin + 3636, Singleton<UserData>.me.player.Coin);
            Assert.Equal(caveCoin + 10, Singleton<UserData>.me.player.GemCoin);
            Assert.Equal("Copper Vein 5 guard", Label(Cave + "5/UiMineItem1(Clone)/UnInfor/PlayName"));
            Run("click UiMineMain1(Clone)/BackButton", "wait 1");
            Assert.Equal("Lv.2", Label("UiMineMain(Clone)/BattleGroundTips/Lv/Lv"));
            Run("click UiMineItem(Clone)", "wait 2");
            ToMain();
        }

        /// <summary>F8 opens guild mining with its mines (the client makes them while no list has come); a mine's view
        /// opens its screen; the back button on the player's own guild's mines keeps the screen open.</summary>
        [Fact]
        public void GuildMiningOpensOnF8AndStaysOnItsOwnMines()
        {
            ScreensTests.Screens();
            Run("key F8", "wait 2", "click MineItemParent/Mine0/UiHomeFightMainItem(Clone)/XinXi/ChaKan", "wait 1");
            Assert.NotNull(Player.Program.Find("UiHomeFightNormal(Clone)/ShouHuoZiYuan/Button"));
            Run("click UiHomeFightNormal(Clone)/CloseButton", "click UiHomeFightMain(Clone)/AnchorTopLeft/ButtonBack", "wait 1");
            Assert.NotNull(Player.Program.Find("UiHomeFightMain(Clone)/MineItemParent/Mine0"));
            PanelManage.me.HideAll();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel);
            Run("wait 2");
            Assert.Null(Player.Program.Find("UiHomeFightMain(Clone)"));
        }

        /// <summary>A fight with the guild dungeon's first boss plays to its result; the rank lists the damage the server
        /// totals; back on the main screen, no fight screen is left.</summary>
        [Fact]
        public void GuildDungeonFightEndsAndRanksTheDamage()
        {
            GuildTests.InGuild();
            Run("click InstanceButton", "wait 1", "click ScrollViewBody/ScrollView/Grid/301/TiaoZhanButton", "wait 1", "click UiLabourInstanceMain(Clone)/1",
                "wait 1", "click ZhanDouButton", "wait 1", "click UiGridItem_10001", "click UiGridItem_10002", "click UiGridItem_10003",
                "click UIGrid(Clone)/StartBattle", "wait 1",
                "click UiCheckTeam1(Clone)/StartBattle");
            for (int i = 0; i < 40 && Player.Program.Find("UiLabourInstanceWin(Clone)") == null; i++) Run("wait 5");
            Assert.NotEqual("0", Label("UiLabourInstanceWin(Clone)/DanCiShangHai"));
            string total = Label("UiLabourInstanceWin(Clone)/LeiJiShangHai");
            Run("click UiLabourInstanceWin(Clone)/AnchorTopLeft/ButtonBack", "wait 5", "click ShangHaiButton", "wait 2");
            Assert.Equal(total, Label("UiLabourInstanceRank(Clone)/ScrollViewBody/ScrollView/Grid/000/mDamageLab"));
            Run("click UiLabourInstanceRank(Clone)/ButtonClose", "wait 1", "click UiLabourInstanceMain(Clone)/AnchorTopLeft/ButtonBack",
                "wait 1", "click UiLabourInstanceChapter(Clone)/AnchorTopLeft/ButtonBack", "wait 1", "click UiLabourMain2(Clone)/AnchorTopLeft/ButtonBack", "wait 2");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.MainPanel), Player.Program.Show());
            Assert.Null(Player.Program.Find("UiLabourInstanceWin(Clone)"));
            Assert.Null(Player.Program.Find("UiLabourMain2(Clone)"));
        }

        static void As(GameServer.Server server, string uid, string path, string value)
        {
            server.Store.Handle(path, new Dictionary<string, string> { ["sid"] = server.Store.Find(uid).Sid, ["id"] = value, ["result"] = value });
        }

        static string Label(string path)
        {
            return Player.Program.Find(path).GetComponent<UILabel>().text;
        }

        static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }
    }
}
