using System.Collections.Generic;
using UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The instances, trial, training, world boss, arena, KOF, crusade, tower and rankings jobs, each
    /// opened from the main screen or the activity hall after the start and a login, as a player opens them.
    /// </summary>
    public class ActivitiesTests
    {
        /// <summary>The main screen alone, as a test leaves it.</summary>
        static void Home()
        {
            PanelManage.me.HideAll();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
        }

        /// <summary>The logged-in main screen alone, then the commands.</summary>
        static void FromMain(params string[] commands)
        {
            ScreensTests.Screens();
            Home();
            Run(commands);
        }

        /// <summary>The main screen, then the activity hall's entry of that index opened by its go button.</summary>
        static void Hall(int item)
        {
            FromMain("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 1", "click UiActivityMain4(Clone)/Grid/Item" + item,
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

        /// <summary>The commands run, then the screen's label at path reads text.</summary>
        static void Expect(string text, PanelID id, string path, params string[] commands)
        {
            Run(commands);
            Assert.Equal(text, Text(id, path));
        }

        /// <summary>The shown line-up screen's start (a prompt for the empty aid slots), its check screen's start, the
        /// fight on auto to its result screen, and that screen's next button.</summary>
        static void Fight()
        {
            Run("click UI Root/UIGrid(Clone)#1/StartBattle", "wait 2", "click UiDiamondToVigour(Clone)/Button1", "wait 2", "click UiCheckTeam1(Clone)/StartBattle", "wait 5");
            if (!Singleton<BattleClient.BattleClient>.me.IsAutoBattle) Run("click ButtonAuto");
            Run("wait 60", "click UiArenaWin(Clone)/ButtonNext", "wait 5");
        }

        /// <summary>The shown line-up screen holds these heroes alone (a hero's click puts it in or takes it out).</summary>
        static void LineUp(params string[] heroes)
        {
            foreach (string hero in new[] { "10001", "10002", "10003" })
            {
                if (System.Array.IndexOf(GameData.Ins.m_gridTempArr, int.Parse(hero)) >= 0 != System.Array.IndexOf(heroes, hero) >= 0)
                    Run("click UiGridItem_" + hero);
            }
        }

        /// <summary>Other accounts of the server stand-in, made by their own logins (they join the arena below the player).</summary>
        static void Rivals(params string[] uids)
        {
            GameServer.Server server = ScreensTests.Start();
            foreach (string uid in uids)
                if (server.Store.Find(uid) == null) server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = uid });
        }

        /// <summary>The hall asks for the arena's rivals: the three slots show the other accounts and their places (the
        /// server's zero-based place plus one), a rival's power its defence line-up's (10003 alone); the ranking lists the accounts
        /// from the top down; a rival's won challenge of the player shows the player's new place as the arena opens again.</summary>
        [Fact]
        public void TheArenaShowsItsRivalsAndRanking()
        {
            ScreensTests.Screens();
            Rivals("arena1", "arena2", "arena3");
            GameServer.Server server = ScreensTests.Start();
            GameServer.Account me = server.Store.Find("screens"), rival = server.Store.Find("arena1");
            rival.Player["Arena"]["DefenseEmbattle"]["Heros"][0] = 10003;
            Hall(3);
            rival.Player["Arena"]["DefenseEmbattle"]["Heros"][0] = 0;
            Assert.Equal((int)rival.Player["Cards"]["10003"]["Fp"], DataMgr.DataManager.getArenaData().GetFb((int)rival.Pid));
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

            Newtonsoft.Json.Linq.JToken used = me.Player["Arena"]["DailyTimes"];
            Challenge(server, rival, me);
            Hall(3);
            Assert.Equal(me.ArenaPos - 1, Client.Data.UserData.me.player.Arena.TopData.Position);
            Assert.NotEqual(0, Client.Data.UserData.me.player.Arena.TopData.Position);
            Challenge(server, me, rival);
            me.Player["Arena"]["DailyTimes"] = used;
            Home();
        }

        /// <summary>A won arena challenge of one account by another, as the server stand-in takes it.</summary>
        static void Challenge(GameServer.Server server, GameServer.Account by, GameServer.Account of)
        {
            foreach (string path in new[] { "arena/start", "arena/finish" })
                server.Store.Handle(path, new Dictionary<string, string> { ["sid"] = by.Sid, ["pid"] = of.Pid.ToString(), ["hp"] = "{\"WinBattle\":true}" });
        }

        /// <summary>An arena win's next button goes back to the arena (the result screen, shown alone, closes to the
        /// screen before the fight) with a try used; its record names the rival's level, and its replay ends on the
        /// result the fight computes, whose next button goes back to the record with no try used; a rank
        /// reward is claimed once.</summary>
        [Fact]
        public void TheArenaReturnsFromAWinToItsRecordReplayAndRewards()
        {
            ScreensTests.Screens();
            Rivals("arena1", "arena2", "arena3");
            Hall(3);
            int used = Client.Data.UserData.me.player.Arena.DailyTimes;
            Run("click UiArenaMain(Clone)/DuiZhanXinXi/WanJiaXinXi/WanJiaXinXi1/TiaoZhan", "wait 2");
            LineUp("10001", "10002", "10003");
            Fight();
            string tries = 4 - used + "/5";
            Assert.Equal(tries, Text(PanelID.ArenaPanel, "DuiZhanXinXi/TiaoZhanCiShu/CiShu"));
            Run("click UiArenaMain(Clone)/PaiMingTiao/DuiZhanJiLu", "wait 2");
            string record = "ScrollViewBody/ScrollView/Grid/UiArenaRecordItem(Clone)#" + DataMgr.DataManager.getArenaData().mArenaLog.Logs.Count;
            Assert.Equal("50", Player.Program.Find("UiArenaRecord(Clone)/" + record + "/DengJi/DengJi").GetComponent<UILabel>().text);
            Run("click UiArenaRecord(Clone)/" + record + "/Bofang");
            for (int i = 0; i < 90 && !PanelManage.me.IsVisiblePanelById(PanelID.ArenaWinPanel) && !PanelManage.me.IsVisiblePanelById(PanelID.BattleFailPanel); i++)
                Run("wait 1");
            bool won = Singleton<BattleClient.BattleClient>.me.GetHostBattleResult().winlose;
            Assert.True(PanelManage.me.IsVisiblePanelById(won ? PanelID.ArenaWinPanel : PanelID.BattleFailPanel));
            Run("click " + (won ? "UiArenaWin" : "UiBattleFail") + "(Clone)/ButtonNext", "wait 2");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.ArenaRecordPanel));
            Assert.Equal(tries, Text(PanelID.ArenaPanel, "DuiZhanXinXi/TiaoZhanCiShu/CiShu"));
            string reward = "UiArenaRankAward(Clone)/ScrollViewList/Grid/ArenaRewardTaskItem(Clone)#3/";
            Run("click UiArenaRecord(Clone)/ButtonClose", "click UiArenaMain(Clone)/PaiMingTiao/PaiMingJiangLi", "wait 2", "click " + reward + "ButtonLingQu", "wait 2");
            Assert.NotNull(Player.Program.Find(reward + "YiLingQu"));
            Assert.Null(Player.Program.Find(reward + "ButtonLingQu"));
            Home();
        }

        /// <summary>An arena fight with one hero against a rival's three is lost (the server stand-in decides it for the
        /// stronger line-up, as the client plays it): the fail screen with the lost fight's 10 arena points, a try used, both places kept.</summary>
        [Fact]
        public void TheArenaKeepsBothPlacesOnALostFight()
        {
            ScreensTests.Screens();
            Rivals("arena1", "arena2", "arena3");
            Hall(3);
            string rival = "DuiZhanXinXi/WanJiaXinXi/WanJiaXinXi1/PaiMing", place = Text(PanelID.ArenaPanel, rival);
            int position = Client.Data.UserData.me.player.Arena.TopData.Position, used = Client.Data.UserData.me.player.Arena.DailyTimes;
            int points = Client.Data.UserData.me.player.Arena.Value;
            Run("click UiArenaMain(Clone)/DuiZhanXinXi/WanJiaXinXi/WanJiaXinXi1/TiaoZhan", "wait 2");
            LineUp("10001");
            Run("click UI Root/UIGrid(Clone)#1/StartBattle", "wait 2", "click UiDiamondToVigour(Clone)/Button1", "wait 2", "click UiCheckTeam1(Clone)/StartBattle", "wait 65");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.BattleFailPanel), Player.Program.Show());
            Assert.Equal("10", Player.Program.Find("UiBattleFail(Clone)/GetJiFen/shuliang").GetComponent<UILabel>().text);
            Run("click UiBattleFail(Clone)/ButtonNext", "wait 3");
            Assert.Equal(points + 10, Client.Data.UserData.me.player.Arena.Value);
            Assert.Equal(place, Text(PanelID.ArenaPanel, rival));
            Assert.Equal(position, Client.Data.UserData.me.player.Arena.TopData.Position);
            Assert.Equal(used + 1, Client.Data.UserData.me.player.Arena.DailyTimes);
            Home();
        }

        /// <summary>The arena shop's good bought is sold out (a click on it opens nothing); the expedition shop opens on
        /// its win rewards, one not won yet refused, and its good costs expedition points, whose sprite its buy and
        /// refresh screens show.</summary>
        [Fact]
        public void TheArenaAndExpeditionShopsSell()
        {
            string good = "UiShopClass(Clone)/ScrollView/Grid/UiShopItem3(Clone)";
            Hall(3);
            Run("click UiArenaMain(Clone)/PaiMingTiao/DuiHuanJiangLi", "wait 2", "click " + good, "wait 1", "click UiShopBuy(Clone)/Button", "wait 1", "click " + good, "wait 1");
            Assert.Equal("0", Player.Program.Find(good + "/lblNum").GetComponent<UILabel>().text);
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.NewShopBuyPanel));
            Hall(1);
            Run("wait 5", "click UiCursadeMain2(Clone)/AnNiuQu/DuiHuanJiangLi", "wait 4", "click UiShopClass(Clone)/ScrollView/Grid/UiShopItem4(Clone)");
            Assert.Equal("You cannot get this yet.", Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
            long points = Client.Data.UserData.me.player.ExpdScore;
            Run("click UiShopClass(Clone)/ChengJiu", "wait 1", "click " + good, "wait 1");
            Assert.Equal("ZhanZhengJiFen01", Player.Program.Find("UiShopBuy(Clone)/WuPinTu/JiaGe/JinQianBiao").GetComponent<UISprite>().spriteName);
            Run("click UiShopBuy(Clone)/Button", "wait 1", "click UiShopClass(Clone)/ShuaXin/Button", "wait 1");
            Assert.Equal(points - 10, Client.Data.UserData.me.player.ExpdScore);
            Assert.Equal("ZhanZhengJiFen01", Player.Program.Find("UiShopRefresh(Clone)/Bg/TuBiao").GetComponent<UISprite>().spriteName);
            Home();
        }

        /// <summary>The arena's tries bought with its add button and the prompt's confirm are bought once: a notice
        /// confirmed later buys none.</summary>
        [Fact]
        public void TheArenaTriesBuyIsConfirmedOnce()
        {
            ScreensTests.Screens();
            int tries = GameData.m_ArenaTimes + Client.Data.UserData.me.GetRelationExtTimes(4);
            ScreensTests.Start().Store.Find("screens").Player["Arena"]["DailyTimes"] = tries;
            Client.Data.UserData.me.player.Arena.DailyTimes = tries;
            Hall(3);
            int bought = Client.Data.UserData.me.player.Arena.BuyTimes;
            Run("click UiArenaMain(Clone)/DuiZhanXinXi/TiaoZhanCiShu/ZengJiaButton", "wait 1", "click UiPromopt2(Clone)/Sprite/ButtonConfirm", "wait 1");
            Assert.Equal(bought + 1, Client.Data.UserData.me.player.Arena.BuyTimes);
            PanelManage.me.ShowCommonTips_2("notice");
            Run("click UiPromopt2(Clone)/Sprite/ButtonConfirm", "wait 1");
            Assert.Equal(bought + 1, Client.Data.UserData.me.player.Arena.BuyTimes);
            Home();
        }

        /// <summary>The arena shop's refresh takes its price (SystemRefreshCost 11) in arena points, the shop's currency: the first
        /// 20 of the 20 held, the diamonds kept; the next, 50, is refused.</summary>
        [Fact]
        public void TheArenaShopRefreshTakesArenaPoints()
        {
            ScreensTests.Screens();
            ScreensTests.Start().Store.Find("screens").Player["Arena"]["Value"] = 20;
            Hall(3);
            long diamond = Client.Data.UserData.me.player.Diamond;
            Run("click UiArenaMain(Clone)/PaiMingTiao/DuiHuanJiangLi", "wait 2", "click UiShopClass(Clone)/ShuaXin/Button", "wait 1", "click UiShopRefresh(Clone)/Button", "wait 1");
            Assert.Equal("0", Player.Program.Find("UiShopClass(Clone)/Coin/Label").GetComponent<UILabel>().text);
            Assert.Equal(diamond, Client.Data.UserData.me.player.Diamond);
            Run("click UiShopClass(Clone)/ShuaXin/Button", "wait 1", "click UiShopRefresh(Clone)/Button", "wait 0.3");
            Assert.Equal("Not enough arena points.", Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
            Home();
        }

        /// <summary>The three-round arena starts the player at the first grade of KofReward, the next grade's score (100)
        /// shown; its ranking lists the accounts with their grades; its rewards are the grade's; its shop opens.</summary>
        [Fact]
        public void TheKofScreenShowsTheGradeRankingRewardsAndShop()
        {
            ScreensTests.Screens();
            Rivals("kof1");
            Hall(6);
            Assert.Equal("100", Text(PanelID.KOFMainPanel, "JinJiJiFen/JiFen"));
            Run("click UiKOFMian(Clone)/PaiHangButton", "wait 1");
            Assert.Equal(Text(PanelID.KOFMainPanel, "DuanWei"), Text(PanelID.KOFRankPanel, "ScrollViewBody/ScrollView/Grid/000/DuanWei"));
            Run("click UiKOFRank(Clone)/AnchorTopLeft/ButtonBack", "click UiKOFMian(Clone)/JiangLiButton", "wait 1");
            Assert.Equal("Bronze III\u00a0daily reward", Text(PanelID.KOFRewardPanel, "JinRiJiangLi"));
            Run("click UiKOFReward(Clone)/HeiDi", "click UiKOFMian(Clone)/Shop", "wait 2");
            Assert.Equal("Division shop", Player.Program.Find("UiShopClass(Clone)/ShopName").GetComponent<UILabel>().text);
            Home();
        }

        /// <summary>A won three-round fight gives its points and KOF coin (KofWinPoints, KofWinCoin); each fight takes one of
        /// the day's tries, which the screen counts down. The rival is fought with its own picks in their order. One win short of Bronze II (as set on the server stand-in and the
        /// player), the win promotes with the grade's frame, which the frames screen wears on the head.</summary>
        [Fact]
        public void TheKofWinGivesItsPointsAndTheTriesCountDown()
        {
            ScreensTests.Screens();
            Rivals("kof1");
            Hall(6);
            Newtonsoft.Json.Linq.JToken top = ScreensTests.Start().Store.Find("screens").Player["Kof"]["Top"], score = top["Score"];
            int points = 100 - GameServer.Routes.KofWinPoints, tries = int.Parse(Text(PanelID.KOFMainPanel, "TiaoZhanCiShu/CiShu"));
            top["Score"] = Client.Data.UserData.me.player.Kof.Top.Score = points;
            KofReady();
            GameServer.Account rival = ScreensTests.Start().Store.Find("screens").KofRival;
            ScreensTests.Start().Store.Handle("kof/rand", new Dictionary<string, string> { ["sid"] = rival.Sid, ["id1"] = "10001", ["id2"] = "10002", ["id3"] = "10003" });
            // the rival's fight after a drag on its prepare screen: its picks in the order sent
            ScreensTests.Start().Store.Handle("kof/fight", new Dictionary<string, string> { ["sid"] = rival.Sid, ["id1"] = "10002", ["id2"] = "10001", ["id3"] = "10003" });
            ((Newtonsoft.Json.Linq.JObject)rival.Player["Kof"]).Remove("Top");
            Run("wait 3", "click UiKOFReady(Clone)/KaiShiButton");
            for (int i = 0; i < 30 && PanelManage.me.IsVisiblePanelById(PanelID.KOFReadyPanel); i++) Run("wait 1");
            // the fight takes the picks in their order (KofReady's), the rival's its own
            Assert.Equal(new[] { 10003, 10002, 10001 }, BattleClient.BattleManageController.Instance.GetPVPServerResultData().Self.ConvertAll(card => card.Id));
            string heads = "UiKOFBattle(Clone)/Content/AnchorTopRight/ShouFang/TouXiang/";
            for (int i = 0; i < 10 && Player.Program.Find(heads + "1/Icon") == null; i++) Run("wait 1");
            Assert.Equal(new[] { "Figure10002", "Figure10001", "Figure10003" },
                System.Array.ConvertAll(new[] { 1, 2, 3 }, i => Player.Program.Find(heads + i + "/Icon").GetComponent<UISprite>().spriteName));
            Run("wait 150");
            Assert.Equal(GameServer.Routes.KofWinCoin.ToString(), Player.Program.Find("UiKOFWin(Clone)/Gold/Label").GetComponent<UILabel>().text);
            Run("click UiKOFWin(Clone)/ButtonNext", "wait 3");
            Assert.Equal((points + GameServer.Routes.KofWinPoints).ToString(), Text(PanelID.KOFMainPanel, "DangQianJiFen/JiFen"));
            Assert.Equal((tries - 1).ToString(), Text(PanelID.KOFMainPanel, "TiaoZhanCiShu/CiShu"));
            Assert.Equal("You earned the frame\u00a0Bronze II.", Text(PanelID.KOFPromotionPanel, "ChengHao"));
            UnityEngine.GameObject redPoint = PanelManage.me.getPanelById(PanelID.MainPanel).Root.transform.Find("AnchorTopLeft/HeadCover/RedPoint").gameObject;
            FromMain();
            Assert.True(redPoint.activeSelf);
            Run("click UiMain2(Clone)/AnchorTopLeft/HeadCover/HeadSprite", "wait 2", "click UiTeamInfo(Clone)/TeamInfoButtons/Button3", "wait 2",
                "click UiTeamFrameItem(Clone)#3/Button", "wait 2");
            Assert.Equal("Team/Frame1001", Player.Program.Find("UiMain2(Clone)/AnchorTopLeft/HeadCover/Kuang").GetComponent<UISprite>().spriteName);
            Home();
            Assert.False(redPoint.activeSelf);
            top["Score"] = score;
            top["DPos"] = 1;
            Client.Data.UserData.me.player.Kof.Top = null;
            Home();
        }

        /// <summary>With none of the day's tries left (spent, as set on the server stand-in), a three-round match's ready is
        /// refused: the ready screen stays shut.</summary>
        [Fact]
        public void TheKofReadyIsRefusedWithNoTriesLeft()
        {
            ScreensTests.Screens();
            Rivals("kof1");
            Newtonsoft.Json.Linq.JToken kof = ScreensTests.Start().Store.Find("screens").Player["Kof"], tries = kof["TodayTimes"];
            kof["TodayTimes"] = 0;
            Hall(6);
            KofReady();
            Run("wait 3");
            kof["TodayTimes"] = tries;

            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.KOFReadyPanel));
            Home();
        }

        /// <summary>With none of the day's tries left (spent, as set on the server stand-in and the player), the three-round arena's buy
        /// button asks to spend SystemRefreshCost 8's first price for more tries.</summary>
        [Fact]
        public void TheKofTriesBuySaysWhatItsPriceBuys()
        {
            ScreensTests.Screens();
            Newtonsoft.Json.Linq.JToken kof = ScreensTests.Start().Store.Find("screens").Player["Kof"], tries = kof["TodayTimes"];
            kof["TodayTimes"] = Client.Data.UserData.me.player.Kof.TodayTimes = 0;
            Hall(6);
            Run("click UiKOFMian(Clone)/TiaoZhanCiShu/BuyButton", "wait 1");
            Assert.Equal("Spend\u00a050\u00a0diamonds to buy more tries?", Text(PanelID.PromptPanel3, "ShowLbl"));
            Run("click UiDiamondToVigour(Clone)/Button1", "wait 1");
            Assert.Equal(GameServer.Routes.KofTries.ToString(), Text(PanelID.KOFMainPanel, "TiaoZhanCiShu/CiShu"));
            // a second buy in the session (the client counts its buys at login) is refused past VIP 0's one
            kof["TodayTimes"] = Client.Data.UserData.me.player.Kof.TodayTimes = 0;
            Hall(6);
            Run("click UiKOFMian(Clone)/TiaoZhanCiShu/BuyButton", "wait 1", "click UiDiamondToVigour(Clone)/Button1", "wait 1");
            Assert.Equal("No purchases left today.", Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
            Assert.Equal("0", Text(PanelID.KOFMainPanel, "TiaoZhanCiShu/CiShu"));
            kof["TodayTimes"] = Client.Data.UserData.me.player.Kof.TodayTimes = (int)tries;
            kof["BuyTimes"] = 0;
            Home();
        }

        /// <summary>The three-round arena's match (the line-up put in first while it is empty), then its ready button.</summary>
        static void KofReady()
        {
            Run("click UiKOFMian(Clone)/PiPeiButton", "wait 2");
            if (PanelManage.me.IsVisiblePanelById(PanelID.GridKofGrid))
                Run("click UiGridItem_10003", "click UiGridItem_10002", "click UiGridItem_10001", "click UiKOFZhenRong(Clone)/QueDingButton", "wait 2",
                    "click UiKOFMian(Clone)/PiPeiButton");
            Run("wait 10", "click UiKOFMatch(Clone)/ZhaoDaoDuiShou/JiuWeiButton");
        }

        /// <summary>The online arena: a challenge without a defence line-up is refused; with one saved, a won challenge
        /// (its heroes put in on the heroes' tab, the aid hint having left the first aid tab open) goes back to the online
        /// arena with a try used, and its ranking puts the player where its list does; logged in again, the best place
        /// reached claims the glory shop's reward row of place 100, priced in glory coin. The won challenge gives the glory of
        /// the player's place (GloryInt: place 1, 30) and 10 points, which claim the first points reward (its 10 glory coins); the
        /// rules list the places' week rewards (GloryInt: place 1's 100000 coin first). The glory label shows the glory held, on
        /// opening and after the challenge.</summary>
        [Fact]
        public void TheOnlineArenaChallengeNeedsADefenceAndRanks()
        {
            ScreensTests.Screens();
            Rivals("arena1", "arena2", "arena3");
            GameServer.Account other = ScreensTests.Start().Store.Find("arena1");
            other.Player["CrossArena"]["DefenseEmbattle"]["Heros"][0] = 10003;
            Hall(8);
            other.Player["CrossArena"]["DefenseEmbattle"]["Heros"][0] = 0;
            Newtonsoft.Json.Linq.JObject me = ScreensTests.Start().Store.Find("screens").Player;
            Assert.Equal(me["GloryCoin"].ToString(), Text(PanelID.ArenaOnline, "Glory/Label"));
            Assert.Equal((int)other.Player["Cards"]["10003"]["Fp"], DataMgr.DataManager.getArenaOnlineData().GetFb((int)other.Pid));
            string rival = "UiGloryPeakMain(Clone)/Grid/UiGloryPeakMainItem(Clone)/TiaoZhan";
            Run("click " + rival);
            Assert.Equal("Set your defence line-up first.", Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
            Run("click UiGloryPeakMain(Clone)/FangShou", "wait 2", "click UiGridItem_10001", "wait 1", "click UI Root/UIGrid(Clone)#1/StartBattle", "wait 2",
                "click UiDiamondToVigour(Clone)/Button1", "wait 2", "click UiCheckTeam1(Clone)/StartBattle", "wait 3");
            Run("click " + rival, "wait 4", "click GuidePanel(Clone)/bg", "click GuidePanel(Clone)/Btn", "wait 3", "click GuidePanel(Clone)/bg",
                "click UI Root/UIGrid(Clone)#1/Tab/YingXiong");
            LineUp("10001", "10002", "10003");
            Fight();
            Assert.Equal("8/9", Text(PanelID.ArenaOnline, "Times/Label"));
            Assert.Equal(30, DataMgr.DataManager.getArenaOnlineData().gloryChanged);
            Assert.Equal(me["GloryCoin"].ToString(), Text(PanelID.ArenaOnline, "Glory/Label"));
            Run("click UiGloryPeakMain(Clone)/JiFen", "wait 2", "click UiGloryPeakIntegral(Clone)/ScrollView/Grid/UiGloryPeakIntegralItem(Clone)/LingQu", "wait 2");
            Assert.Equal("10", Text(PanelID.ArenaOnlineJifen, "JiFen/Label"));
            Assert.Equal("10", Player.Program.Find("UiMailReward(Clone)/gridPos/Scroll View/Grid/UiBagItem(Clone)#3/Num").GetComponent<UILabel>().text);
            Assert.Equal(me["GloryCoin"].ToString(), Text(PanelID.ArenaOnline, "Glory/Label"));
            Run("click UiMailReward(Clone)/bgClick", "click UiGloryPeakIntegral(Clone)/ButtonClose", "wait 1");
            Run("click UiGloryPeakMain(Clone)/PaiHang", "wait 2");
            Assert.Equal(Text(PanelID.ArenaOnlineRanking, "MyRank/Label"), PanelTools.Find<UILabel>(PanelManage.me.getPanelById(PanelID.ArenaOnlineRanking).Root,
                "ScrollView/Grid/UiGloryPeakRankingItem(Clone)/PaiMing").text);
            Run("click UiGloryPeakMain(Clone)/GuiZe", "wait 2");
            Assert.Equal("100000", Player.Program.Find("UiGloryPeakRule(Clone)/ScrollViewBody/ScrollView/QuanQu/Rankings(Clone)/Item1/Num").GetComponent<UILabel>().text);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginPanel, null, true);
            Run("type Login Input screens", "click loginBtn", "wait 5", "click UiMain2(Clone)/AnchorBottomLeft/ButtonShop", "wait 1");
            string shop = "UiShopMain2(Clone)/ScrollView/Grid/UiShopMain2Item(Clone)#", row = "UiShopClass(Clone)/ScrollView/Grid/UiShopItem4(Clone)";
            int n = 1;
            while (Player.Program.Find(shop + n + "/Title/Label").GetComponent<UILabel>().text != "Glory shop") n++;
            Run("click " + shop + n, "wait 2", "click " + row, "wait 1");
            Assert.Equal("RongYaoBi01", Player.Program.Find("UiShopBuy(Clone)/WuPinTu/JiaGe/JinQianBiao").GetComponent<UISprite>().spriteName);
            Run("click UiShopBuy(Clone)/Button", "wait 1");
            Assert.NotNull(Player.Program.Find(row + "/SellTag"));
            Home();
        }

        /// <summary>A free island tapped at sea (island 5, a diamond island) asks to be occupied, with what it costs.</summary>
        [Fact]
        public void TheSeaAsksToOccupyAFreeIsland()
        {
            Hall(0);
            Run("wait 2", "click daoyu1/HD002_dahanghai_daoyu_5", "wait 0.3");
            Assert.Equal("Occupy this island\u00a0(costs diamonds)?", Text(PanelID.PromptPanel3, "ShowLbl"));
            Home();
        }

        /// <summary>The tower opens in its scene at floor 1; its rules, no floor cleared, show the player unranked with the
        /// last band's reward; its enemy opens the floor's three rivals; its ranking lists the accounts.</summary>
        [Fact]
        public void TheTowerClimbsFromItsFirstFloor()
        {
            Hall(7);
            Assert.Equal("Floor 1", Text(PanelID.QianCengTaPanel, "JinDu/Label1"));
            Run("click AnNiuQu/ChaKanGuiZe", "wait 1");
            Assert.Equal("Not ranked.", Text(PanelID.QCTRule, "PaiMingJiangLi"));
            Assert.Equal("X200", Text(PanelID.QCTRule, "Item1/Num"));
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
            FromMain("click UiMain2(Clone)/AnchorTopRight/ButtonRank", "wait 2");
            Expect("1", PanelID.RankingPanel, "List/Scroll View/Grid/000/MySelf/Rank");
            Expect("screens", PanelID.RankingPanel, "List/Scroll View/Grid/000/MySelf/Name", "click UiMainRankingClassItem(Clone)#4/Toggle", "wait 2");
        }

        /// <summary>The rankings' tabs switch each other off: picked in turn (power, mine, then team level again, on at the start), each
        /// shows its list.</summary>
        [Fact]
        public void TheRankingTabsShowEachListInTurn()
        {
            FromMain("click UiMain2(Clone)/AnchorTopRight/ButtonRank", "wait 2");
            foreach (string[] tab in new[] { new[] { "2", "Power" }, new[] { "5", "Mine level" }, new[] { "1", "Team level" } })
                Expect(tab[1], PanelID.RankingPanel, "HengTiao/Class/ZhanDouLi", "click UiMainRankingClassItem(Clone)#" + tab[0] + "/Toggle", "wait 2");
        }

        /// <summary>The rankings' power tab lists the accounts by their line-up's power, highest first: an account made after the
        /// player tops it once its first hero is a level up.</summary>
        [Fact]
        public void ThePowerRankingListsTheStrongestFirst()
        {
            ScreensTests.Screens();
            Rivals("strong");
            GameServer.Store store = ScreensTests.Start().Store;
            store.Handle("card/uplevel", new Dictionary<string, string> { ["sid"] = store.Find("strong").Sid, ["id"] = "10001" });
            FromMain("click UiMain2(Clone)/AnchorTopRight/ButtonRank", "wait 2", "click UiMainRankingClassItem(Clone)#2/Toggle", "wait 2");
            Assert.Equal("strong", Text(PanelID.RankingPanel, "List/Scroll View/Grid/000/MySelf/Name"));
        }

        /// <summary>The world boss screen lists its reward bands (WorldBossReward).</summary>
        [Fact]
        public void TheWorldBossScreenListsItsRewards()
        {
            Hall(9);
            Assert.Equal("Bandit Chief", Text(PanelID.WorldBossMain, "Title/Label_Name"));
            Assert.Equal("Rank 1", Text(PanelID.WorldBossMain, "PaiMing/JiangLi/ScrollViewBody/Scroll View/UiWorldBossItem(Clone)/MingCi"));
        }

        /// <summary>The instances' elite tab opens the elite chapter; its stage counts its three tries a day.</summary>
        [Fact]
        public void TheEliteChapterOpensWithItsDailyTries()
        {
            FromMain("click UiMain2(Clone)/AnchorBottomRight/ButtonJuQing", "wait 2", "click UIInstance(Clone)/BtnGroup/Button_jingYing", "wait 1");
            Expect("Elite chapter 1 Elite Bandit Forest", PanelID.InstancePanel, "PanelTitle/TitleLbl");
            Expect("3/3", PanelID.InstanceDescPanel, "JingYing/CiShu", "click UIInstance(Clone)/Items/InstanceItem201(Clone)/Mission1", "wait 1");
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
