using System.Linq;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The instances', training's, tower's and world boss's jobs typed into the Player after the start and a
    /// login, each fight played by the client to the result that it computes; each test ends on the main screen.
    /// </summary>
    public class InstanceJobsTests
    {
        static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }

        static string Text(string path)
        {
            GameObject label = Player.Program.Find(path);
            Assert.True(label != null, path + " is not shown:\n" + Player.Program.Show());
            return label.GetComponent<UILabel>().text;
        }

        /// <summary>The main screen alone, as each test starts and ends.</summary>
        static void MainScreen()
        {
            ScreensTests.Screens();
            PanelManage.me.HideAll();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            Run("wait 1");
        }

        /// <summary>The activity hall's item N opened from the main screen, its screen given three seconds.</summary>
        static void Hall(int item)
        {
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 1", "click UiActivityMain4(Clone)/Grid/Item" + item,
                "click UiActivityMain4(Clone)/GoTo", "wait 3");
        }

        /// <summary>A fight from its stage's start button: the three heroes put in an empty line-up (of the line-up screen
        /// shown: each kind of fight has its own), the team check, the stage's dialogue, then the fight on auto, frame by
        /// frame, until the result screen opens.</summary>
        static void Fight(string start, PanelID result)
        {
            const string grid = "UI Root/UIGrid(Clone)#1/";
            Run("click " + start, "wait 2");
            if (Player.Program.Find(grid + "ContentList/herocard0/Sprite") == null)
                foreach (string hero in new[] { "10001", "10002", "10003" })
                    Run("click " + grid + "ContentList/ScrollViewList/Scroll View/grid/UiGridItem_" + hero);
            Run("wait 1", "click " + grid + "StartBattle", "wait 2", "click UiCheckTeam1(Clone)/StartBattle", "wait 6");
            BattleClientTests.Dialogue();
            Run("click ButtonAuto");
            for (int frame = 0; frame < 30 * 300 && !PanelManage.me.IsVisiblePanelById(result); frame++) FrameLoop.Step();
            Assert.True(PanelManage.me.IsVisiblePanelById(result), Player.Program.Show());
            // the result screen shows its rewards a moment after it opens
            Run("wait 5");
        }

        /// <summary>The elite chapter's second stage after its first: a chest not yet earned only shows what it holds
        /// while pressed; the two stages' six stars open the second chest (StarPrize 201: 2000 coin, 30 diamonds). The win
        /// screen shows the heroes that fought with the stage's exp.</summary>
        [Fact]
        public void TheSecondEliteStageOpensTheSecondStarChest()
        {
            MainScreen();
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonJuQing", "wait 2", "click UIInstance(Clone)/BtnGroup/Button_jingYing", "wait 1");
            const string chests = "UIInstance(Clone)/AnchorBottomRight/StarReward/";
            Run("click UIInstance(Clone)/Items/InstanceItem201(Clone)/Mission1", "wait 1");
            Fight("UiInstanceDesc(Clone)/StartBattle", PanelID.BattleWinPanel);
            // a hero that fought, with the stage's exp (Instance 20101: 30)
            Assert.Equal("30", Text("UiWin(Clone)/Sprite_IC/cardHead0/EXP"));
            Run("click UiWin(Clone)/ButtonNext", "wait 3", "press " + chests + "Yin/Close", "wait 1");
            Assert.Null(Player.Program.Find(chests + "Yin/Open"));
            Assert.Equal("2000", Text("InstanceBaoXiangTips(Clone)/Grid/UiBagItem(Clone)/Num"));
            Run("release " + chests + "Yin/Close", "wait 1");

            Run("click UIInstance(Clone)/Items/InstanceItem201(Clone)/Mission2", "wait 1");
            Fight("UiInstanceDesc(Clone)/StartBattle", PanelID.BattleWinPanel);
            Assert.Equal("Small EXP Potion", Text("UiWin(Clone)/Rewards/bagitem0/MyNameLabel"));
            Assert.Equal("Swordsman Soul", Text("UiWin(Clone)/Rewards/bagitem1/MyNameLabel"));
            long diamond = Singleton<Client.Data.UserData>.me.player.Diamond;
            Run("click UiWin(Clone)/ButtonNext", "wait 3", "click " + chests + "Yin/Open", "wait 2");
            Assert.Equal("2000", Text("UI Root/UiMailReward(Clone)#1/gridPos/Scroll View/Grid/UiBagItem(Clone)/Num"));
            Assert.Equal(diamond + 30, Singleton<Client.Data.UserData>.me.player.Diamond);
            Run("click UI Root/UiMailReward(Clone)#1/bgClick", "wait 1");
            MainScreen();
        }

        /// <summary>The training's first stage, its coin among its rewards: its stars are the share of the boss's health taken (TrianBattleController);
        /// the chief falls, so 100% and three stars, which sweep; the day's five tries spent, the stage's sweep is refused.</summary>
        [Fact]
        public void TheTrainingWinsOnItsBossAndSweepsItsTries()
        {
            MainScreen();
            Hall(4);
            Run("click UiXiuXingZhiDi(Clone)/HaiZeiBaoZang/YiJi/Tu", "wait 1");
            const string stage = "UiXiuXingZhiDi(Clone)/HaiZeiBaoZang/ErJi/ScrollViewBody/ScrollView/Grid/NanDu1";
            Run("click " + stage, "wait 2");
            Assert.Equal("JinBi01", Player.Program.Find("UiInstanceDesc(Clone)/UiRewards/grid/UiBagItem(Clone)/Icon").GetComponent<UISprite>().spriteName);
            Fight("UiInstanceDesc(Clone)/StartBattle", PanelID.TrainWinPanel);
            Assert.Equal("100%", Text("UiTrianWin(Clone)/Atrribute/WanChengJinDu/Label"));
            Assert.Equal(3, Singleton<Client.Data.UserData>.me.player.Instance.Instances[70101]);

            Run("click UiTrianWin(Clone)/ButtonNext", "wait 4", "click " + stage + "/Button", "wait 2");
            Assert.Equal("500", Text("UiInstanceSweep(Clone)/ScrollViewBody/ScrollView/Grid/UiInstanceSweepItem(Clone)/JinBiShu"));
            Run("click UiInstanceSweep(Clone)/ReSweepBtn", "wait 2", "click UiInstanceSweep(Clone)/ReSweepBtn", "wait 2",
                "click UiInstanceSweep(Clone)/ReSweepBtn", "wait 2");
            Assert.Equal("Attempts left:\u00a00", Text("UiXiuXingZhiDi(Clone)/HaiZeiBaoZang/XinXi/CiShu"));
            Run("click UiInstanceSweep(Clone)/ButtonClose", "wait 1", "click " + stage + "/Button", "wait 1");
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.InstanceSweepPanel));
            Assert.Equal(5, Singleton<Client.Data.UserData>.me.GetRelationRefTimes(70100));
            MainScreen();
        }

        /// <summary>Warlord Keep (10104), 10101-10103 cleared: its guard beats a line-up with no hero (the fail screen) and
        /// falls to the new player's three at level 1; won, the chapter map goes on to its next
        /// stage (10105) open, its stage screen with its name and vigour. The stages cleared and the heroes' levels are set in the server stand-in and put back after.</summary>
        [Fact]
        public void WarlordKeepBeatsNoHeroAndFallsToTheThreeAtLevelOne()
        {
            MainScreen();
            GameServer.Account me = ScreensTests.Start().Store.Find("screens");
            Client.Data.UserData user = Singleton<Client.Data.UserData>.me;
            Newtonsoft.Json.Linq.JToken kept = me.Player["Instance"].DeepClone(), levels = me.Player["Cards"].DeepClone();
            var instances = new System.Collections.Generic.Dictionary<int, int>(user.player.Instance.Instances);
            int[] chapter = (int[])user.player.Instance.Chapter.Clone();
            for (int stage = 10101; stage <= 10103; stage++) me.Player["Instance"]["Instances"][stage.ToString()] = user.player.Instance.Instances[stage] = 3;
            // the speed button's guides gone through (each holds the fight until tapped; the second, the class's later fights once 10105 is opened)
            Utils.setGuideValue(23);
            Utils.setGuideValue(24);
            const string keep = "click UIInstance(Clone)/Items/InstanceItem101(Clone)/Mission4";
            // a new player's three at level 1 (the class's won stages before this one raise them); the map on the normal chapters
            // (an elite stage's test leaves it on the elite ones)
            foreach (string hero in new[] { "10001", "10002", "10003" }) me.Player["Cards"][hero]["Level"] = 1;
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonJuQing", "wait 2", "click UIInstance(Clone)/BtnGroup/Button_Normal", "wait 1", keep, "wait 1");
            // a line-up with no hero (each taken out, the empty slots' question answered on) loses
            Run("click UiInstanceDesc(Clone)/StartBattle", "wait 2");
            foreach (string hero in new[] { "10001", "10002", "10003" })
                if (System.Array.IndexOf(GameData.Ins.m_gridTempArr, int.Parse(hero)) >= 0) Run("click UI Root/UIGrid(Clone)#1/ContentList/ScrollViewList/Scroll View/grid/UiGridItem_" + hero);
            Run("wait 1", "click UI Root/UIGrid(Clone)#1/StartBattle", "wait 1", "click UiDiamondToVigour(Clone)/Button1", "wait 2", "click UiCheckTeam1(Clone)/StartBattle", "wait 6");
            Run("click ButtonAuto");
            for (int frame = 0; frame < 30 * 60 && !PanelManage.me.IsVisiblePanelById(PanelID.BattleFailPanel); frame++) FrameLoop.Step();
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.BattleFailPanel), Player.Program.Show());
            Run("wait 5", "click UiBattleFail(Clone)/ButtonNext", "wait 3", keep, "wait 1");
            Fight("UiInstanceDesc(Clone)/StartBattle", PanelID.BattleWinPanel);
            Run("click UiWin(Clone)/ButtonNext", "wait 3");
            Assert.NotNull(Player.Program.Find("UIInstance(Clone)/Items/InstanceItem101(Clone)/Mission5/UiHandTip(Clone)"));
            // its stage screen: the name and the vigour it takes (its count of fights divides the vigour held by it)
            Run("click UIInstance(Clone)/Items/InstanceItem101(Clone)/Mission5", "wait 1");
            Assert.Equal(Table<BattleClient.InstanceData>.me.GetById(10105).Name + " 1", Text("UiInstanceDesc(Clone)/Title") + " " + Text("UiInstanceDesc(Clone)/VigourLbl"));
            // 10104's again, the stage the class's later fights find last opened (its speed guide gone through)
            Run("click UiInstanceDesc(Clone)/AnchorTopLeft/Button_Back", "wait 2", keep, "wait 1");

            foreach (string hero in new[] { "10001", "10002", "10003" }) me.Player["Cards"][hero]["Level"] = levels[hero]["Level"];
            me.Player["Instance"]["Instances"] = kept["Instances"];
            me.Player["Instance"]["Chapter"] = kept["Chapter"];
            user.player.Instance.Instances = instances;
            user.player.Instance.Chapter = chapter;
            MainScreen();
        }

        /// <summary>Vigour: 10101's fight takes its ConsumeVigour (6), and so does its sweep.</summary>
        [Fact]
        public void AFightAndASweepTakeTheStagesVigour()
        {
            System.Func<int> vigour = () => Singleton<Client.Data.UserData>.me.player.Vigour.Value;
            MainScreen();
            int held = vigour();
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonJuQing", "wait 2", "click UIInstance(Clone)/BtnGroup/Button_Normal", "wait 1", "click Mission1", "wait 1");
            Fight("UiInstanceDesc(Clone)/StartBattle", PanelID.BattleWinPanel);
            // a point may come back during the fight (one each 360 s below the bar's top)
            Assert.InRange(vigour(), held - 6, held - 5);
            Run("click UiWin(Clone)/ButtonNext", "wait 3", "click Mission1", "wait 1");
            held = vigour();
            Run("click UiInstanceDesc(Clone)/SaoDang/ButtonSaoDang", "wait 2");

            Assert.Equal(held - 6, vigour());
            Run("click UiInstanceSweep(Clone)/ButtonClose", "wait 1");
            MainScreen();
        }

        /// <summary>Vigour goods: with vigour spent below 10101's 6 and potions held, its start opens the vigour goods screen
        /// with the counts held; its use with none picked shows its tip; the Grand Vigour Potion picked and used gives its
        /// 120 vigour, and the start opens the line-up.</summary>
        [Fact]
        public void AStageShortOfVigourOffersThePotionsHeld()
        {
            MainScreen();
            ScreensTests.Start().Store.Find("screens").Player["Vigour"]["Value"] = 4;
            Singleton<Client.Data.UserData>.me.player.Vigour.Value = 4;
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonJuQing", "wait 2", "click UIInstance(Clone)/BtnGroup/Button_Normal", "wait 1", "click Mission1", "wait 1",
                "click UiInstanceDesc(Clone)/StartBattle", "wait 1");
            Assert.Equal("1", Text("UiVigourGoodsBuy(Clone)/6003/Label"));
            Assert.Equal("2", Text("UiVigourGoodsBuy(Clone)/6002/Label"));
            Run("click UiVigourGoodsBuy(Clone)/ShiYongButton");
            Assert.Equal(Singleton<StringManager>.me.GetById(StringIndex.Name710), CardJobsTests.Tip());
            Run("wait 2", "click UiVigourGoodsBuy(Clone)/6003", "click UiVigourGoodsBuy(Clone)/ShiYongButton", "wait 1", "click UiVigourGoodsUse(Clone)/ShiYongBtn", "wait 2");
            Assert.InRange(Singleton<Client.Data.UserData>.me.player.Vigour.Value, 124, 125);

            Run("click UiInstanceDesc(Clone)/StartBattle", "wait 2");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.GridInstancePanel), Player.Program.Show());
            MainScreen();
        }

        /// <summary>The world boss: a fight takes the day's one try and ranks the player by its damage; with no try left
        /// the start is refused; a bought try fights again and the rank shows the two fights' damage. Its hours ended
        /// (set back on the server stand-in), a start is refused and rank 1's reward (WorldBossReward 1: two EXP potions,
        /// a vigour potion, 100 soul coin) comes by mail.</summary>
        [Fact]
        public void TheWorldBossRanksTheDamageOfEachTryAndPaysTheRankByMail()
        {
            MainScreen();
            Hall(9);
            Fight("UiWorldBossMain(Clone)/KaiShiTiaoZhan", PanelID.WorldBossFinishPanel);
            // the fight's boss bar read the boss's station (the group's Boss1, M1), not the player's first slot
            Assert.Equal((int)BattleInterface.Stations.MonsterIndex0, Singleton<BattleClient.BattleClient>.me.WorldBossIndex);
            long first = DataMgr.DataManager.getWordBossData().curdamage;
            Assert.Equal("Damage:\u00a0" + first, Text("UiWorldBossWin(Clone)/Damage/Label"));
            Run("click UiWorldBossWin(Clone)/ButtonNext", "wait 4");
            Assert.Equal("Tries left:\u00a00", Text("UiWorldBossMain(Clone)/ShengYuCiShu"));
            Assert.Equal("1", Text("UiWorldBossMain(Clone)/PaiMing/Bottom/PaiMingLabel"));

            Run("click UiWorldBossMain(Clone)/KaiShiTiaoZhan", "wait 1");
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.GridWorldBoss));
            Run("click UiWorldBossMain(Clone)/GouMaiCiShu", "wait 2");
            Fight("UiWorldBossMain(Clone)/KaiShiTiaoZhan", PanelID.WorldBossFinishPanel);
            Run("click UiWorldBossWin(Clone)/ButtonNext", "wait 4");
            Assert.Equal((first + DataMgr.DataManager.getWordBossData().curdamage).ToString(), Text("UiWorldBossMain(Clone)/PaiMing/Bottom/ShuChuLabel"));

            var boss = ScreensTests.Start().Store.Find("screens").WorldBoss;
            // its hour set back to the hour before the account was made (the client keeps a clock of its own from its login)
            boss["CloseTime"] = (long)boss["OpenTime"] - 1;
            boss["OpenTime"] = (long)boss["OpenTime"] - 3601;
            MainScreen();
            Hall(9);
            Run("click UiWorldBossMain(Clone)/KaiShiTiaoZhan", "wait 0.2");
            Assert.Equal("The world boss is not open now.", Text("UiPromopt(Clone)/Sprite/TipsLabel"));
            int soul = Singleton<Client.Data.UserData>.me.player.SoulCoin;
            MainScreen();
            Run("click UiMain2(Clone)/AnchorTopRight/ButtonEmail", "wait 1", "click UiEmailMain(Clone)/ScrollViewBody/ScrollView/Grid/UiEmailMainItem(Clone)/LingQu", "wait 1");
            Assert.Equal("2", Text("UI Root/UiMailReward(Clone)#1/gridPos/Scroll View/Grid/UiBagItem(Clone)/Num"));
            Assert.Equal(soul + 100, Singleton<Client.Data.UserData>.me.player.SoulCoin);
            MainScreen();
        }

        /// <summary>The crusade's first two stages, its rivals (the other accounts) defending with one hero against the
        /// player's three: each won stage's chest holds its Expd row (101: 1000 coin and 10 points; 102: 1200 coin and 12 points); the line-up
        /// and the heroes' hp and energy are kept from stage to stage; a reset counts the day's try and starts them whole.</summary>
        [Fact]
        public void TheCrusadeGivesEachStagesReward()
        {
            MainScreen();
            GameServer.Server server = ScreensTests.Start();
            if (server.Store.Find("crusader") == null) server.Store.Handle("login", new System.Collections.Generic.Dictionary<string, string> { ["uid"] = "crusader" });
            foreach (GameServer.Account a in server.Store.Accounts)
                if (a.Uid != "screens") a.Player["Embattle"]["Heros"] = new Newtonsoft.Json.Linq.JArray(10001, 0, 0, 0, 0, 0);
            server.Store.Find("screens").Player["Expd"]["EnemyCards"] = new Newtonsoft.Json.Linq.JArray();
            server.Store.Find("screens").Player["Expd"]["Embattle"]["Heros"] = new Newtonsoft.Json.Linq.JArray(0, 0, 0, 0, 0, 0);
            int score = Singleton<Client.Data.UserData>.me.player.ExpdScore;
            Hall(1);
            Run("wait 9");
            foreach (string coin in new[] { "1000", "1200" })
            {
                Fight("UICrusadeList(Clone)/XiaYiBu", PanelID.CrusadeWinPanel);
                Run("click UiCrusadeWin(Clone)/BaoXiang/BaoXiangWuPin", "wait 2");
                Assert.Equal(coin, Text("UI Root/UiMailReward(Clone)#1/gridPos/Scroll View/Grid/UiBagItem(Clone)/Num"));
                Run("click UI Root/UiMailReward(Clone)#1/bgClick", "wait 1", "click UiCrusadeWin(Clone)/ButtonNext", "wait 12");
            }
            Assert.Equal("3/10", Text("UICrusadeList(Clone)/GuanKaJinDu/GuanKa"));
            Assert.Equal(score + 22, Singleton<Client.Data.UserData>.me.player.ExpdScore);
            // the line-up and each hero's hp and energy are kept from stage to stage (the stand-in's record, with its full hp): the line-up shows them
            Newtonsoft.Json.Linq.JObject kept = (Newtonsoft.Json.Linq.JObject)server.Store.Find("screens").Player["Expd"]["CardsInfo"];
            Run("click UICrusadeList(Clone)/XiaYiBu", "wait 2");
            foreach (string hero in new[] { "10001", "10002", "10003" })
            {
                string item = "UI Root/UIGrid(Clone)#1/ContentList/ScrollViewList/Scroll View/grid/UiGridItem_" + hero;
                string head = "UI Root/UIGrid(Clone)#1/ContentList/herocard" + (int.Parse(hero) - 10001) + "/ItemHead";
                Assert.Equal("Figure" + hero, Player.Program.Find(head)?.GetComponent<UISprite>().spriteName);
                Assert.Equal((float)kept[hero]["Hp"] / (int)kept[hero]["MaxHp"], Player.Program.Find(item + "/Hp").GetComponent<UISlider>().value, 3);
                Assert.Equal((int)kept[hero]["Mp"] / 1000f, Player.Program.Find(item + "/Mp").GetComponent<UISlider>().value, 3);
            }
            Assert.Contains(kept.Properties(), hero => (int)hero.Value["Mp"] > 0);
            Run("click UI Root/UIGrid(Clone)#1/AnchorTopLeft/Button_Back", "wait 12");
            // the day's one reset starts the crusade again and counts; a second is refused
            const string tries = "UiCursadeMain2(Clone)/AnNiuQu/ShenYuCiShu", reset = "click UiCursadeMain2(Clone)/AnNiuQu/ChongXinKaiShi";
            Assert.Equal("Times left today:\u00a01", Text(tries));
            Run(reset, "wait 1", "click UiPromopt2(Clone)/Sprite/ButtonConfirm", "wait 12");
            Assert.Equal("Times left today:\u00a00", Text(tries));
            Assert.Equal("1/10", Text("UICrusadeList(Clone)/GuanKaJinDu/GuanKa"));
            Assert.Empty(Singleton<Client.Data.UserData>.me.player.Expd.CardsInfo);
            Run(reset, "wait 1", "click UiPromopt2(Clone)/Sprite/ButtonConfirm", "wait 0.3");
            Assert.Equal("No attempts left today.", Text("UiPromopt(Clone)/Sprite/TipsLabel"));
            Assert.Equal("Times left today:\u00a00", Text(tries));
            Run("click UiCursadeMain2(Clone)/AnNiuQu/AnchorTopLeft/ButtonBack", "wait 2");
            MainScreen();
        }

        /// <summary>A crusade hero fallen in a stage before (hp 0, some energy left) shows its fallen mark in the crusade's line-up,
        /// and neither its hp nor its energy bar.</summary>
        [Fact]
        public void AFallenCrusadeHeroShowsNoBars()
        {
            MainScreen();
            GameServer.Server server = ScreensTests.Start();
            GameServer.Account me = server.Store.Find("screens");
            server.Store.Handle("expd/open", new System.Collections.Generic.Dictionary<string, string> { ["sid"] = me.Sid });
            me.Player["Expd"]["CardsInfo"]["10001"] = new Newtonsoft.Json.Linq.JObject { ["Hp"] = 0, ["Mp"] = 620 };
            Hall(1);
            Run("wait 9", "click UICrusadeList(Clone)/XiaYiBu", "wait 2");
            Transform item = Player.Program.Find("UI Root/UIGrid(Clone)#1/ContentList/ScrollViewList/Scroll View/grid/UiGridItem_10001").transform;
            Assert.True(item.Find("ZhenWang").gameObject.activeSelf);
            Assert.False(item.Find("Hp").gameObject.activeSelf);
            Assert.False(item.Find("Mp").gameObject.activeSelf);
            Run("click UI Root/UIGrid(Clone)#1/AnchorTopLeft/Button_Back", "wait 12", "click UiCursadeMain2(Clone)/AnNiuQu/AnchorTopLeft/ButtonBack", "wait 2");
            // entered again from the hall, its scene still loaded, the crusade shows
            Hall(1);
            Run("wait 9");
            Assert.EndsWith("/10", Text("UICrusadeList(Clone)/GuanKaJinDu/GuanKa"));
            Run("click UiCursadeMain2(Clone)/AnNiuQu/AnchorTopLeft/ButtonBack", "wait 2");
            MainScreen();
        }

        /// <summary>A lone player's crusade rival is itself: an empty line-up (no card on its side) meets its own line-up (the three
        /// heroes, as the rival list shows them) and loses, the finish keeping no hero of its side.</summary>
        [Fact]
        public void ALonePlayersCrusadeRivalFightsWithItsOwnLineUp()
        {
            MainScreen();
            GameServer.Account me = ScreensTests.Start().Store.Find("screens");
            me.Player["Expd"]["EnemyCards"] = new Newtonsoft.Json.Linq.JArray();
            me.Player["Expd"]["Embattle"]["Heros"] = new Newtonsoft.Json.Linq.JArray(0, 0, 0, 0, 0, 0);
            Hall(1);
            Run("wait 9");
            // the first stage's rival is the player itself, as with no other account
            me.Player["Expd"]["EnemyCards"][0]["Pid"] = me.Pid;
            Run("click UICrusadeList(Clone)/XiaYiBu", "wait 2", "click UI Root/UIGrid(Clone)#1/StartBattle", "wait 2",
                "click UiDiamondToVigour(Clone)/Button1", "wait 2", "click UiCheckTeam1(Clone)/StartBattle", "wait 6");
            for (int frame = 0; frame < 30 * 300 && !PanelManage.me.IsVisiblePanelById(PanelID.BattleFailPanel); frame++) FrameLoop.Step();
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.BattleFailPanel), Player.Program.Show());
            Run("wait 5", "click UiBattleFail(Clone)/ButtonNext", "wait 12", "click UiCursadeMain2(Clone)/AnNiuQu/AnchorTopLeft/ButtonBack", "wait 2");
            // the finish kept no hero's hp: none fought on the player's side
            Assert.Empty((Newtonsoft.Json.Linq.JObject)me.Player["Expd"]["CardsInfo"]);
            MainScreen();
        }

        /// <summary>The main screen with the main scene loaded, as a fight's end loads it.</summary>
        static void MainScene()
        {
            MainScreen();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
            Run("wait 3");
        }

        /// <summary>The tower's first three floors, each won on its easy rival for a star (30 more given by the stand-in), the
        /// line-up and the heroes' hp kept from floor to floor, open the buff shop: the third buff (30 stars) goes to a hero the fights hurt, its
        /// hp kept; the second buff needs 15 stars and is refused; the first (3 stars) gives the team attack +5%. The step rewards of the floors
        /// reached are claimed. Floors 4 and the boss floor 5 won, the tower (in its scene) opens floor 5's box, then boxes for diamonds,
        /// each giving its reward once, up to ten; step 1 stays claimed, a second claim refused. The back button goes to the activity hall
        /// in one press, the buff shop's visit past.</summary>
        [Fact]
        public void TheTowersThirdFloorSellsABuffForItsStars()
        {
            MainScreen();
            Hall(7);
            ScreensTests.Start().Store.Find("screens").Player["Tower"]["OneceGetStar"] = 30;
            for (int floor = 1; floor <= 3; floor++)
            {
                Run("click UiQianCengTaMain(Clone)/Enemy", "wait 1");
                // the second floor's line-up opens with the heroes the first was won with
                if (floor == 2)
                {
                    Run("click UIQianCengTaList(Clone)/Easy/JianDan/XiaYiBu", "wait 2");
                    Assert.Equal("Figure10001", Player.Program.Find("UI Root/UIGrid(Clone)#1/ContentList/herocard0/ItemHead")?.GetComponent<UISprite>().spriteName);
                    Run("click UI Root/UIGrid(Clone)#1/AnchorTopLeft/Button_Back", "wait 1");
                }
                Fight("UIQianCengTaList(Clone)/Easy/JianDan/XiaYiBu", PanelID.BattleWinPanel);
                Run("click UiWin(Clone)/ButtonNext", "wait 9");
            }
            // the hero list shows each hero's hp left; a hurt one takes the buff, its hp kept
            Run("click UiQianCengTaBuff(Clone)/Button3", "wait 1");
            Transform hurt = null;
            foreach (Transform row in Player.Program.Find("SelectHero(Clone)/ScrollView/Grid").transform)
                if (row.Find("UiHeadItemGird/Hp").GetComponent<UISlider>().value < 0.98f) hurt = row;
            Assert.True(hurt != null, Player.Program.Show());
            Net.Data.Tower tower = Singleton<Client.Data.UserData>.me.player.Tower;
            int hp = tower.CardsInfo.Values.Min(info => info.Hp);
            Player.Program.Click(hurt.Find("XuanZeiButton").gameObject);
            Run("wait 2");
            Assert.True(tower.Buff[3]);
            Assert.Equal(hp, tower.CardsInfo.Values.Min(info => info.Hp));
            Run("click UiQianCengTaBuff(Clone)/Button2", "wait 1");
            Assert.Null(Player.Program.Find("UiQianCengTaBuff(Clone)/Button2/Item/SellTag"));
            Run("click UiQianCengTaBuff(Clone)/Button1", "wait 2");
            Assert.NotNull(Player.Program.Find("UiQianCengTaBuff(Clone)/Button1/Item/SellTag"));
            Run("click UiQianCengTaBuff(Clone)/Button", "wait 10");
            Assert.Equal("Attack+5.0%", Text("UiQianCengTaMain(Clone)/MoShi/ShuXingNum0"));

            // the step rewards of floors 1 and 3 are claimed (10 and 20 diamonds); floor 5's is not reached: no claim button
            long diamond = Singleton<Client.Data.UserData>.me.player.Diamond;
            Run("click UiQianCengTaMain(Clone)/AnNiuQu/ChengJiuJiangLi", "wait 2");
            foreach (string step in new[] { "1", "3", "5" })
                foreach (Transform row in Player.Program.Find("UiQianCengTaRankMain(Clone)/ScrollViewList/Grid").transform)
                    if (row.Find("Bg/Label").GetComponent<UILabel>().text == step)
                    {
                        Assert.Equal(step != "5", row.Find("ButtonLingQu").gameObject.activeSelf);
                        if (step == "5") break;
                        Player.Program.Click(row.Find("ButtonLingQu").gameObject);
                        Run("wait 2", "click UI Root/UiMailReward(Clone)#1/bgClick", "wait 1");
                        break;
                    }
            Assert.Equal(diamond + 30, Singleton<Client.Data.UserData>.me.player.Diamond);
            Run("click UiQianCengTaRankMain(Clone)/CloseButton", "wait 1");

            // the boss floor 5 won, Next goes back to the tower, where its box opens to its reward; the heroes fight these
            // floors whole
            for (int floor = 4; floor <= 5; floor++)
            {
                ScreensTests.Start().Store.Find("screens").Player["Tower"]["CardsInfo"] = new Newtonsoft.Json.Linq.JObject();
                Singleton<Client.Data.UserData>.me.player.Tower.CardsInfo.Clear();
                Run("click UiQianCengTaMain(Clone)/Enemy", "wait 1");
                Fight("UIQianCengTaList(Clone)/" + (floor == 5 ? "Boss/KunNan" : "Easy/JianDan") + "/XiaYiBu", PanelID.BattleWinPanel);
                Run("click UiWin(Clone)/ButtonNext", "wait 9");
            }
            Net.Data.Player player = Singleton<Client.Data.UserData>.me.player;
            long coin = player.Coin;
            Run("click UiQianCengTaMain(Clone)/Enemy", "wait 2");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.QianCengTaGetReward), Player.Program.Show());
            Assert.True(player.Tower.FreeBox);
            // the free box closed, the next are bought: each counted against ten, priced by SystemRefreshCost 22 (20, 40 ...),
            // each giving TowerReward 1's 1000 coin once; past the ten (nine counted by the server) a box is refused
            foreach (string opened in new[] { "0/10 20", "1/10 40", "2/10 80", "10/10 80" })
            {
                Assert.Equal(coin += 1000, player.Coin);
                if (opened == "2/10 80") ScreensTests.Start().Store.Find("screens").Player["Tower"]["DiamondBox"] = 9;
                Run("click UI Root/UiMailReward(Clone)#1/bgClick", "wait 2");
                Assert.Equal(opened, Text("UiBaoXiang(Clone)/OpenCount/OpenCount") + " " + Text("UiBaoXiang(Clone)/Diamond/JiaGe"));
                Run("click UiBaoXiang(Clone)/KaiQi", opened == "10/10 80" ? "wait 0.3" : "wait 2");
            }
            Assert.Equal("No attempts left today.", Text("UiPromopt(Clone)/Sprite/TipsLabel"));
            Assert.Equal(coin, player.Coin);

            // the tower's news of floors 4 and 5 keeps step 1 claimed; claimed again (a session that still offers it) it is refused
            Transform stepOne()
            {
                foreach (Transform row in Player.Program.Find("UiQianCengTaRankMain(Clone)/ScrollViewList/Grid").transform)
                    if (row.Find("Bg/Label").GetComponent<UILabel>().text == "1") return row;
                return null;
            }
            Run("click UiQianCengTaMain(Clone)/AnNiuQu/ChengJiuJiangLi", "wait 2");
            Assert.True(stepOne().Find("YiLingQu").gameObject.activeSelf && !stepOne().Find("ButtonLingQu").gameObject.activeSelf);
            player.Tower.stepLog = new Bit.BitSet(512);
            Run("click UiQianCengTaRankMain(Clone)/CloseButton", "wait 1", "click UiQianCengTaMain(Clone)/AnNiuQu/ChengJiuJiangLi", "wait 2");
            diamond = player.Diamond;
            Player.Program.Click(stepOne().Find("ButtonLingQu").gameObject);
            Run("wait 0.3");
            Assert.Equal("Already claimed.", Text("UiPromopt(Clone)/Sprite/TipsLabel"));
            Assert.Equal(diamond, player.Diamond);
            Run("click UiQianCengTaRankMain(Clone)/CloseButton", "wait 1", "click UiQianCengTaMain(Clone)/AnNiuQu/AnchorTopLeft/ButtonBack", "wait 2");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.ActivityMainScenePanel), Player.Program.Show());
            MainScreen();
        }

        /// <summary>The tower's sweep, on floor 1 of a new day once five floors were passed: the client's clock request
        /// carries the day's tower, the sweep to floor 5 gives its stars (three a floor) and TowerReward 1; of its buffs
        /// the first (3 stars) is bought, the second (15) refused for the stars left; floor 5's box opened twice takes
        /// 20 and 40 diamonds, then the eight left of its ten the 640 shown, one more refused; the tower goes on from floor 6. The tower is left as the test found it.</summary>
        [Fact]
        public void TheTowersSweepOnANewDayClearsTheBestFloors()
        {
            MainScreen();
            // as the day's first session finds the client: the main screen in its scene, the tower's state not yet worked out
            Game.Ins.RestPanel();
            DataMgr.DataManager.getQCTdata().IsFromActivity = false;
            GameServer.Account account = ScreensTests.Start().Store.Find("screens");
            Newtonsoft.Json.Linq.JToken stored = account.Player["Tower"].DeepClone();
            Net.Data.Tower client = Singleton<Client.Data.UserData>.me.player.Tower;
            // five floors passed on an earlier day, and the day turned since
            account.Player["Tower"]["HardProgress"] = 5;
            account.Day = account.Day.AddDays(-1);
            GameData.Ins.PreTime = Time.unscaledTime - 60;
            Run("wait 1");
            Hall(7);
            Assert.Equal("Your best is floor 5. Sweep up to it?", Text("UiDiamondToVigour(Clone)/ShowLbl"));
            Run("click UiDiamondToVigour(Clone)/Button1", "wait 2");
            const string sweep = "UiQianCengTaWanCheng(Clone)/Container/";
            Assert.Equal("1000", Text(sweep + "JiangLi/grid/itemObj(Clone)/Num"));
            Run("click " + sweep + "JiangLi/nextBtn", "wait 2");
            Assert.Equal("15", Text(sweep + "Buff/leftStars"));
            Run("click " + sweep + "Buff/Button1", "wait 2", "click " + sweep + "Buff/Button2");
            Assert.Equal("Not enough stars.", Text("UiPromopt(Clone)/Sprite/TipsLabel"));
            Assert.Equal("12", Text(sweep + "Buff/leftStars"));
            long diamond = Singleton<Client.Data.UserData>.me.player.Diamond;
            Run("click " + sweep + "Buff/btn", "wait 2", "click " + sweep + "BaoXiangTip/openTwo", "wait 2");
            Assert.Equal("2000", Text("UI Root/UiMailReward(Clone)#1/gridPos/Scroll View/Grid/UiBagItem(Clone)/Num"));
            Assert.Equal(diamond - 60, Singleton<Client.Data.UserData>.me.player.Diamond);
            // at 2/10 "open ten" opens the eight left, for the 640 it shows; past the ten an open is refused
            Assert.Equal("640", Text(sweep + "BaoXiangTip/tenLabel"));
            Run("click UI Root/UiMailReward(Clone)#1/bgClick", "wait 1", "click " + sweep + "BaoXiangTip/openTen", "wait 2");
            Assert.Equal(diamond - 700, Singleton<Client.Data.UserData>.me.player.Diamond);
            Assert.Equal("10/10", Text(sweep + "BaoXiangTip/grid/itemObj(Clone)/Item/WuPinTu/HuiFu/JiaGe"));
            Run("click UI Root/UiMailReward(Clone)#1/bgClick", "wait 1", "click " + sweep + "BaoXiangTip/openOne", "wait 1");
            Assert.Equal("No attempts left today.", Text("UiPromopt(Clone)/Sprite/TipsLabel"));
            Assert.Equal(diamond - 700, Singleton<Client.Data.UserData>.me.player.Diamond);
            Run("click " + sweep + "BaoXiangTip/overObj", "wait 6");
            Assert.Equal("Floor 5 cleared, 15 stars won, 12 stars left", Text("UiQianCengTaMain(Clone)/JinDu/Sprite/Label"));

            account.Player["Tower"] = stored;
            Singleton<Client.Data.UserData>.me.player.Tower = client;
            Run("click UiQianCengTaMain(Clone)/AnNiuQu/AnchorTopLeft/ButtonBack", "wait 2");
            MainScreen();
        }

        /// <summary>The tower's three rivals are all open: floor 2 won on its hard rival gives three stars (its rules then name the
        /// player's rank), and floor 3 opens its medium and hard rivals too. The tower is left as the test found it.</summary>
        [Fact]
        public void TheTowersHardRivalGivesThreeStars()
        {
            // the main screen in its scene, the tower's state worked out when its scene opens
            MainScene();
            DataMgr.DataManager.getQCTdata().IsFromActivity = false;
            GameServer.Account account = ScreensTests.Start().Store.Find("screens");
            Newtonsoft.Json.Linq.JToken stored = account.Player["Tower"].DeepClone();
            Net.Data.Tower client = Singleton<Client.Data.UserData>.me.player.Tower;
            // floor 2 of the run, no stars, the heroes whole
            Newtonsoft.Json.Linq.JObject tower = (Newtonsoft.Json.Linq.JObject)account.Player["Tower"];
            tower["OneceProgress"] = 2;
            tower["OneceGetStar"] = tower["ConsumStar"] = tower["HardProgress"] = 0;
            tower["PreviousResult"] = false;
            tower["CardsInfo"] = new Newtonsoft.Json.Linq.JObject();
            Singleton<Client.Data.UserData>.me.player.Tower = Net.MsgJson.JsonDeserializeObject<Net.Data.Tower>(tower.ToString());
            Singleton<Client.Data.UserData>.me.SerializationTowerToBytes();
            Hall(7);
            Run("click UiQianCengTaMain(Clone)/Enemy", "wait 1");
            Fight("UIQianCengTaList(Clone)/Easy/KunNan/XiaYiBu", PanelID.BattleWinPanel);
            Run("click UiWin(Clone)/ButtonNext", "wait 9");
            Assert.Equal("Floor 2 cleared, 3 stars won, 3 stars left", Text("UiQianCengTaMain(Clone)/JinDu/Sprite/Label"));
            // its rules name the player's place in the tower's ranking (no other account climbs)
            Run("click UiQianCengTaMain(Clone)/AnNiuQu/ChaKanGuiZe", "wait 1");
            GameObject rules = PanelManage.me.getPanelById(PanelID.QCTRule).Root;
            Assert.Equal("Your rank: 1", PanelTools.Find<UILabel>(rules, "PaiMingJiangLi").text);
            Player.Program.Click(PanelTools.Find(rules, "ButtonClose"));
            Run("click UiQianCengTaMain(Clone)/Enemy", "wait 1");
            GameObject list = PanelManage.me.getPanelById(PanelID.QianCengTaListPanel).Root;
            Assert.False(PanelTools.Find(list, "Easy/ZhongDeng/Lock").activeSelf || PanelTools.Find(list, "Easy/KunNan/Lock").activeSelf);

            account.Player["Tower"] = stored;
            Singleton<Client.Data.UserData>.me.player.Tower = client;
            Run("click UIQianCengTaList(Clone)/AnchorTopLeft/ButtonBack", "wait 1", "click UiQianCengTaMain(Clone)/AnchorTopLeft/ButtonBack", "wait 2");
            MainScreen();
        }

        /// <summary>A box of the sweep opened alone (its row tapped): it takes the 20 diamonds its row shows and gives
        /// TowerReward 1 once, counted "1/10"; past its ten it is refused. The tower is left as the test found it.</summary>
        [Fact]
        public void TheTowersSweepOpensABoxAlone()
        {
            // the main screen in its scene, the tower's state worked out when its scene opens
            MainScene();
            DataMgr.DataManager.getQCTdata().IsFromActivity = false;
            GameServer.Account account = ScreensTests.Start().Store.Find("screens");
            Newtonsoft.Json.Linq.JToken stored = account.Player["Tower"].DeepClone();
            Net.Data.Tower client = Singleton<Client.Data.UserData>.me.player.Tower;
            account.Player["Tower"]["HardProgress"] = 5;
            account.Day = account.Day.AddDays(-1);
            GameData.Ins.PreTime = Time.unscaledTime - 60;
            Run("wait 1");
            Hall(7);
            const string sweep = "UiQianCengTaWanCheng(Clone)/Container/";
            Run("click UiDiamondToVigour(Clone)/Button1", "wait 2", "click " + sweep + "JiangLi/nextBtn", "wait 2", "click " + sweep + "Buff/btn", "wait 2");
            long diamond = Singleton<Client.Data.UserData>.me.player.Diamond;
            Run("click " + sweep + "BaoXiangTip/grid/itemObj(Clone)", "wait 1");
            // the box screen by its panel: the tower's own box screen (another of the same prefab) may be there too
            GameObject box = PanelManage.me.getPanelById(PanelID.QCTSweepBuyBox).Root;
            string shown() => PanelTools.Find<UILabel>(box, "OpenCount/OpenCount").text + " " + PanelTools.Find<UILabel>(box, "Diamond/JiaGe").text;
            Assert.Equal("0/10 20", shown());
            Player.Program.Click(PanelTools.Find(box, "KaiQi"));
            Run("wait 2");
            Assert.Equal("1000", Text("UI Root/UiMailReward(Clone)#1/gridPos/Scroll View/Grid/UiBagItem(Clone)/Num"));
            Assert.Equal(diamond -= 20, Singleton<Client.Data.UserData>.me.player.Diamond);
            Run("click UI Root/UiMailReward(Clone)#1/bgClick", "wait 1");
            Assert.Equal("1/10 40", shown());
            account.Player["Tower"]["SweepDiamondBox"]["1"] = 10;
            Player.Program.Click(PanelTools.Find(box, "KaiQi"));
            Run("wait 1");
            Assert.Equal("No attempts left today.", Text("UiPromopt(Clone)/Sprite/TipsLabel"));
            Assert.Equal(diamond, Singleton<Client.Data.UserData>.me.player.Diamond);
            Player.Program.Click(PanelTools.Find(box, "QuXiao"));
            Run("wait 1", "click " + sweep + "BaoXiangTip/overObj", "wait 6");

            account.Player["Tower"] = stored;
            Singleton<Client.Data.UserData>.me.player.Tower = client;
            Run("click UiQianCengTaMain(Clone)/AnNiuQu/AnchorTopLeft/ButtonBack", "wait 2");
            MainScreen();
        }

        /// <summary>The tower's shop, opened from the tower as a player does: two goods bought, each into the bag and sold
        /// out (its prices none: ItemValue has no column of tower coins); a click on a good sold out opens nothing.</summary>
        [Fact]
        public void TheTowersShopSellsItsGoods()
        {
            MainScreen();
            Hall(7);
            Run("click UiQianCengTaMain(Clone)/AnNiuQu/Shop", "wait 2");
            Assert.Equal("Tower shop", Text("UiShopClass(Clone)/ShopName"));
            const string good = "UiShopClass(Clone)/ScrollView/Grid/UiShopItem3(Clone)";
            int potions = Singleton<Client.Data.UiBagData>.me.GetDrugCountById(303), vigour = Singleton<Client.Data.UiBagData>.me.GetDrugCountById(6001);
            Run("click " + good, "wait 1", "click UiShopBuy(Clone)/Button", "wait 1", "click " + good + "#2", "wait 1", "click UiShopBuy(Clone)/Button", "wait 1");
            Assert.Equal(potions + 1, Singleton<Client.Data.UiBagData>.me.GetDrugCountById(303));
            Assert.Equal(vigour + 1, Singleton<Client.Data.UiBagData>.me.GetDrugCountById(6001));
            Assert.Equal("0", Text(good + "#2/lblNum"));
            Run("click " + good, "wait 1");
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.NewShopBuyPanel));
            Run("click UiShopClass(Clone)/AnchorTopLeft/Button_Back", "wait 2");
            MainScreen();
        }
    }
}
