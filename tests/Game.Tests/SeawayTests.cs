using System.Collections.Generic;
using Client.Data;
using UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The seaway (ships, convoy, islands, its shop) and the guild's treasure dig, from the main screen through
    /// the Player's typed commands; each test leaves the game on the main screen.
    /// </summary>
    public class SeawayTests
    {
        /// <summary>The login (once), and the main scene with its main screen alone.</summary>
        static void AtMain()
        {
            ScreensTests.Screens();
            PanelManage.me.HideAll();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
            Run("wait 3");
        }

        /// <summary>The seaway's route screen, opened from the activity hall.</summary>
        static void AtSea()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 1", "click Grid/Item0", "click GoTo", "wait 5");
        }

        /// <summary>
        /// A ship refreshed to quality 2 carries 2000 sea coin; two prayers give the attack, then the defence buff; the guild
        /// escort is refused without a guild; escorted alone it sails, and the escort button then only tells so; its escort line-up (the fill's
        /// heroes and beast) is its defence line-up and beats back a robber of the three heroes.
        /// </summary>
        [Fact]
        public void ShipPraysAndSailsAlone()
        {
            GameServer.Server server = ScreensTests.Start();
            AtSea();
            Run("click YunSongButton", "wait 1", "click ShuaXinButton", "wait 2", "click QiFu/Button", "wait 1");
            Assert.Equal("2000", Label("UiSeawayCarry(Clone)/JiangLi/Grid/UiBagItem(Clone)/Num"));
            Assert.Equal("Attack bonus:\u00a010%", Label("UiSeawayCarry(Clone)/QiFu/XiaoGuo"));
            Run("click QiFu/Button", "wait 1");
            Assert.Equal("Defence bonus:\u00a010%", Label("UiSeawayCarry(Clone)/QiFu/XiaoGuo"));
            Run("click StartButton", "wait 1");
            // out of the double-reward hours the booking tip comes first
            if (Player.Program.Find("ShiJian/Time2/Button") != null) Run("click ShiJian/Time2/Button", "wait 1");
            Run("click SelectWay/Zhong", "click GongHuiButton");
            Assert.Equal("Join a guild to escort.", Tip());
            Run("click ZiJiButton", "wait 1");
            ClickShown("OneNum");
            ClickShown("StartBattle");
            Run("wait 1", "click UiCheckTeam1(Clone)/StartBattle", "wait 2");
            Assert.Equal("Sailing", Label("UiSeawayMain(Clone)/YunSongButton/Label"));
            Run("click YunSongButton");
            Assert.Equal("Your ship is sailing.", Tip());
            Assert.Contains("\"BattleAnimal\":100001", server.Store.Handle("seaway/getboatembattle", new Dictionary<string, string> { ["sid"] = server.Store.Find("screens").Sid }));
            server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "pirate" });
            server.Store.Handle("seaway/robboatstart", new Dictionary<string, string> { ["sid"] = server.Store.Find("pirate").Sid, ["pid"] = server.Store.Find("screens").Pid.ToString() });
            Assert.Equal(3, (int)server.Store.Find("screens").Boat["Log"].Last["LogType"]);
            AtMain();
        }

        /// <summary>
        /// Another player's ship, sailing at quality 1 (1000 sea coin, one hero aboard), is robbed of 15% (150); robbing it again at once is
        /// refused while the robbery cools down; the sea's record tells the robbery, and the robbery and the beaten-back one of the player's own boat.
        /// </summary>
        [Fact]
        public void RivalShipIsRobbedThenCoolsDown()
        {
            GameServer.Server server = ScreensTests.Start();
            AtSea();
            server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "sailor" });
            // its ship is guarded by one hero against the player's three, so the seeded fight (its seed is the clock's) is won
            server.Store.Find("sailor").Player["Embattle"]["Heros"] = new Newtonsoft.Json.Linq.JArray(10001, 0, 0, 0, 0, 0);
            server.Store.Handle("seaway/selectseaway", new Dictionary<string, string> { ["sid"] = server.Store.Find("sailor").Sid, ["id"] = "1" });
            server.Store.Handle("seaway/selfguard", new Dictionary<string, string> { ["sid"] = server.Store.Find("sailor").Sid, ["heros"] = "10001" });
            // the player's own boat is robbed (a raider's three heroes and beast against its three, or the escort's heroes and beast) and
            // beaten back (the sailor's one)
            server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "raider" });
            server.Store.Find("raider").Player["Embattle"]["BattleAnimal"] = 100001;
            foreach (string robber in new[] { "raider", "sailor" })
                server.Store.Handle("seaway/robboatstart", new Dictionary<string, string> { ["sid"] = server.Store.Find(robber).Sid, ["pid"] = server.Store.Find("screens").Pid.ToString() });
            Run("click HuanYiPiButton", "wait 2", "click UiSeawayInfo(Clone)#1", "wait 1", "click UiSeawayBoatDetails(Clone)/QiangDuoButton", "wait 1");
            // the three heroes into the line-up (the robbery's line-up is kept from the last one)
            foreach (int hero in new[] { 10001, 10002, 10003 })
                if (System.Array.IndexOf(GameData.Ins.m_gridTempArr, hero) < 0) Run("click UiGridItem_" + hero);
            ClickShown("StartBattle");
            Run("wait 1", "click UiCheckTeam1(Clone)/StartBattle");
            for (int i = 0; i < 20 && Player.Program.Find("UiWinSeaway(Clone)/ButtonNext") == null; i++) Run("wait 5");
            Run("wait 2"); // the sea coin rolls up to its amount in two seconds
            Assert.Equal("150", Label("UiWinSeaway(Clone)/Atrribute/HangHaiBi/Label"));
            Run("click UiWinSeaway(Clone)/ButtonNext", "wait 5", "click UiSeawayInfo(Clone)#1", "wait 1", "click UiSeawayBoatDetails(Clone)/QiangDuoButton");
            Assert.Equal("Robbing is cooling down.", Tip());
            Run("click UiSeawayBoatDetails(Clone)/GuanBiButton", "wait 1", "click JiLuButton", "wait 1");
            Assert.Equal("You robbed level 50 sailor's boat.", Label("UiSeawayRecord(Clone)/ScrollViewBody/ScrollView/Grid/000/xinxi"));
            List<string> rows = new List<string>();
            foreach (UiSeawayRecordItem row in Player.Program.Find("UiSeawayRecord(Clone)").GetComponentsInChildren<UiSeawayRecordItem>())
                rows.Add(row.xinxi.text + (row.WinOrLose[0].activeSelf ? " Won, " : " Lost, ") + row.shouyiLab.text + (row.ShouYi.activeSelf ? " shown" : ""));
            Assert.Contains("Level 50 raider robbed your boat. Lost, Loot lost shown", rows);
            Assert.Contains("Level 50 sailor failed to rob you. Won, Nothing lost", rows);
            AtMain();
        }

        /// <summary>
        /// A boat guarded by a guildmate and shown on the route is 900 seconds at sea: the server's clock reply tells so and the main screen's
        /// seaway button shows; on the route the escort button collects it, its finish screen tells its escort, sailing, robbery and arrival,
        /// and its button gives the sea coin left on it; the next boat is a new one (the prayer on the last is gone), and its guild escort lists
        /// the guildmate, free again, as a guard with the power of its line-up; invited, it guards the second sail, which arrives and is collected.
        /// </summary>
        [Fact]
        public void ArrivedBoatIsCollected()
        {
            GameServer.Server server = ScreensTests.Start();
            AtMain();
            if (Singleton<UserData>.me.player.Labour.Id == 0)
                Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1", "click ChuangJian",
                    "type ChuangJianGongNengQu/MingCheng/ShuRuKuang/Input Sailors", "click ChuangJianGongNengQu/CreateGonghuiBtn", "wait 1");
            server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "mate" });
            server.Store.Handle("labour/apply", new Dictionary<string, string> { ["sid"] = server.Store.Find("mate").Sid, ["id"] = Singleton<UserData>.me.player.Labour.Id.ToString() });
            string sid = server.Store.Find("screens").Sid;
            server.Store.Handle("seaway/selectseaway", new Dictionary<string, string> { ["sid"] = sid, ["id"] = "1" });
            server.Store.Handle("seaway/inviteguard", new Dictionary<string, string> { ["sid"] = sid, ["pid"] = server.Store.Find("mate").Pid.ToString() });
            server.Store.Handle("seaway/boatpray", new Dictionary<string, string> { ["sid"] = sid });
            server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "rover" });
            server.Store.Handle("seaway/robboatstart", new Dictionary<string, string> { ["sid"] = server.Store.Find("rover").Sid, ["pid"] = server.Store.Find("screens").Pid.ToString() });
            AtSea();
            Run("click HuanYiPiButton", "wait 2");
            Newtonsoft.Json.Linq.JObject boat = server.Store.Find("screens").Boat;
            Arrive(boat);
            // (a boat left sailing by another test has sailed once more)
            Assert.StartsWith("Escorted by Lv.50mate, in the guild escort.\nYour ship set sail.\n", Label("UiSeawayFinish(Clone)/XinXi/XinXi1"));
            Assert.EndsWith("Your ship set sail.\nRobbed by Lv.50rover, you lost.\nYour ship arrived.\n", Label("UiSeawayFinish(Clone)/XinXi/XinXi1"));
            long coin = Singleton<UserData>.me.player.Seaway.Coin;
            Run("click UiSeawayFinish(Clone)/Button", "wait 2");
            Assert.Equal(coin + (int)boat["Left"][2], Singleton<UserData>.me.player.Seaway.Coin);
            Run("click YunSongButton", "wait 1");
            Assert.Equal("No buff", Label("UiSeawayCarry(Clone)/QiFu/XiaoGuo"));
            Run("click StartButton", "wait 1");
            if (Player.Program.Find("ShiJian/Time2/Button") != null) Run("click ShiJian/Time2/Button", "wait 1");
            Run("click SelectWay/Zhong", "wait 1", "click GongHuiButton", "wait 2");
            Assert.Equal("Power:\u00a0" + UserData.getPowerStr(GameServer.Routes.Power(server.Store.Find("mate"))), Label("UiSeawayLabourConvoy(Clone)/ScrollViewBody/ScrollView/Grid/000/fpLab"));
            Assert.Equal("Waiting for help", Label("UiSeawayLabourConvoy(Clone)/ScrollViewBody/ScrollView/Grid/000/stateLab"));
            Run("click UiSeawayLabourConvoy(Clone)/ScrollViewBody/ScrollView/Grid/000/ShenQingBtn", "wait 2");
            Arrive(server.Store.Find("screens").Boat);
            Assert.Equal("Escorted by Lv.50mate, in the guild escort.\nYour ship set sail.\nYour ship arrived.\n", Label("UiSeawayFinish(Clone)/XinXi/XinXi1"));
            AtMain();
        }

        /// <summary>The boat 900 seconds at sea (the game's minute clock request, idle, goes out at once), then the route from the main screen's seaway button, and its escort button.</summary>
        static void Arrive(Newtonsoft.Json.Linq.JObject boat)
        {
            AtMain();
            boat["SailTime"] = GameServer.Ctx.Now - 900;
            GameData.Ins.PreTime = UnityEngine.Time.unscaledTime - 60;
            Run("wait 1", "click UiMain2(Clone)/AnchorBottomLeft/WeiDaHangLu", "wait 5", "click YunSongButton", "wait 1");
        }

        /// <summary>
        /// An island another account took since the map was drawn is refused to an occupy, and the sea goes on; a free island
        /// tapped in the scene is occupied for six hours (its clock running, its rob filter the first, White), its power the line-up's; a defence line-up of one
        /// hero set for it is its power and what an attack meets; holding it, another free island is refused.
        /// </summary>
        [Fact]
        public void IslandIsOccupiedOnce()
        {
            GameServer.Server server = ScreensTests.Start();
            AtSea();
            server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "occupier" });
            server.Store.Handle("seaway/attackislandstart", new Dictionary<string, string> { ["sid"] = server.Store.Find("occupier").Sid, ["id"] = "6", ["force"] = "0" });
            Run("click daoyu1/HD002_dahanghai_daoyu_6", "wait 1", "click UiDiamondToVigour(Clone)/Button1", "wait 0.2");
            Assert.Equal("This island is already occupied.", Tip());
            Run("wait 3", "click daoyu1/HD002_dahanghai_daoyu_3", "wait 1", "click UiDiamondToVigour(Clone)/Button1", "wait 12");
            Assert.StartsWith("5:59:", Label("UiSeawayIsland(Clone)/ZhanDaoShiJian"));
            Assert.Equal("White", Label("UiSeawayIsland(Clone)/QiangDuo/NeiRong/PinZhi"));
            Assert.Equal(UserData.getPowerStr(GameServer.Routes.Power(server.Store.Find("screens"))), Label("UiSeawayIsland(Clone)/ZhenRong/ZhanLi"));
            Run("click ZhenRong/TiaoZhengButton", "wait 1", "click UiGridItem_10002", "click UIGrid(Clone)/StartBattle", "wait 1",
                "click UiDiamondToVigour(Clone)/Button1", "wait 1", "click UiCheckTeam1(Clone)/StartBattle", "wait 2");
            Assert.Equal(UserData.getPowerStr((int)server.Store.Find("screens").Player["Cards"]["10002"]["Fp"]), Label("UiSeawayIsland(Clone)/ZhenRong/ZhanLi"));
            // 10001 alone is stronger than 10002 alone, weaker than the three
            Assert.Contains("\"WinBattle\":true", server.Store.Handle("seaway/attackislandstart", new Dictionary<string, string>
                { ["sid"] = server.Store.Find("occupier").Sid, ["id"] = "3", ["force"] = "2", ["heros"] = "10001" }));
            Run("click UiSeawayIsland(Clone)/AnchorTopLeft/ButtonBack", "wait 2", "click daoyu1/HD002_dahanghai_daoyu_5", "wait 0.2");
            Assert.Equal("You already hold an island.", Tip());
            AtMain();
        }

        /// <summary>
        /// Islands 8 (at the scene's middle) and 13 (past the twelfth), each another account's, tapped in the scene open their
        /// details on their holders as the other islands do.
        /// </summary>
        [Fact]
        public void IslandsEightAndThirteenAnswerATap()
        {
            GameServer.Server server = ScreensTests.Start();
            foreach (string holder in new[] { "eighth", "thirteen" })
            {
                server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = holder });
                server.Store.Handle("seaway/attackislandstart", new Dictionary<string, string> { ["sid"] = server.Store.Find(holder).Sid, ["id"] = holder == "eighth" ? "8" : "13", ["force"] = "0" });
            }
            AtSea();
            Run("click daoyu1/HD002_dahanghai_daoyu_8", "wait 2");
            Assert.Equal((string)server.Store.Find("eighth").Player["User"]["Nick"], Label("UiSeawayIslandDetails(Clone)/Name"));
            Run("click daoyu1/HD002_dahanghai_daoyu_13", "wait 2");
            Assert.Equal((string)server.Store.Find("thirteen").Player["User"]["Nick"], Label("UiSeawayIslandDetails(Clone)/Name"));
            AtMain();
        }

        /// <summary>
        /// Another account's diamond island (so named), robbed for the day's second free rob (the first counted before), opens on the third
        /// rob's price (SystemRefreshCost 27's NeedMoney[2]: 50 diamonds).
        /// </summary>
        [Fact]
        public void AnIslandOpensOnItsPriceAfterTheDaysFreeRobs()
        {
            GameServer.Server server = ScreensTests.Start();
            server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "islander" });
            server.Store.Handle("seaway/attackislandstart", new Dictionary<string, string> { ["sid"] = server.Store.Find("islander").Sid, ["id"] = "4", ["force"] = "0" });
            AtSea();
            server.Store.Find("screens").Player["Seaway"]["RobIslandTimes"] = 1;
            Run("click daoyu1/HD002_dahanghai_daoyu_4", "wait 2");
            Assert.Equal("Diamond island", Label("UiSeawayIslandDetails(Clone)/IslandType"));
            Assert.Equal("2 robs left today", Label("UiSeawayIslandDetails(Clone)/NeedCoin/Label"));
            Run("click UiSeawayIslandDetails(Clone)/QiangDuoButton", "wait 2");
            foreach (int hero in new[] { 10001, 10002, 10003 })
                if (System.Array.IndexOf(GameData.Ins.m_gridTempArr, hero) < 0) Run("click UiGridItem_" + hero);
            ClickShown("StartBattle");
            Run("wait 1", "click UiCheckTeam1(Clone)/StartBattle");
            for (int i = 0; i < 20 && Player.Program.Find("UiWinSeaway(Clone)/ButtonNext") == null; i++) Run("wait 5");
            Run("click UiWinSeaway(Clone)/ButtonNext", "wait 6", "click daoyu1/HD002_dahanghai_daoyu_4", "wait 2");
            Assert.Equal("50", Label("UiSeawayIslandDetails(Clone)/NeedCoin/Label"));
            AtMain();
        }

        /// <summary>
        /// The rob screen seen twice: an island held with one hero is robbed; its holder's line-up then grows to two, and the island
        /// tapped again shows both heads.
        /// </summary>
        [Fact]
        public void TheRobScreenShowsTheHoldersGrownLineUp()
        {
            GameServer.Server server = ScreensTests.Start();
            server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "keeper" });
            string sid = server.Store.Find("keeper").Sid;
            server.Store.Handle("seaway/attackislandstart", new Dictionary<string, string> { ["sid"] = sid, ["id"] = "7", ["force"] = "0" });
            server.Store.Handle("seaway/setislandembattle", new Dictionary<string, string> { ["sid"] = sid, ["heros"] = "10001" });
            AtSea();
            Run("click daoyu1/HD002_dahanghai_daoyu_7", "wait 2", "click UiSeawayIslandDetails(Clone)/QiangDuoButton", "wait 2");
            foreach (int hero in new[] { 10001, 10002, 10003 })
                if (System.Array.IndexOf(GameData.Ins.m_gridTempArr, hero) < 0) Run("click UiGridItem_" + hero);
            ClickShown("StartBattle");
            Run("wait 1", "click UiCheckTeam1(Clone)/StartBattle");
            for (int i = 0; i < 20 && Player.Program.Find("UiWinSeaway(Clone)/ButtonNext") == null; i++) Run("wait 5");
            server.Store.Handle("seaway/setislandembattle", new Dictionary<string, string> { ["sid"] = sid, ["heros"] = "10001-10002" });
            Run("click UiWinSeaway(Clone)/ButtonNext", "wait 6", "click daoyu1/HD002_dahanghai_daoyu_7", "wait 2");
            Assert.Equal("Figure10002", Player.Program.Find("UiSeawayIslandDetails(Clone)/ZhenRong/Grid/10002|1/TouXiang").GetComponent<UISprite>().spriteName);
            AtMain();
        }

        /// <summary>
        /// The sea shop opens on its robbery rewards (two robberies are not yet done); its goods cost sea coin (10 and 20),
        /// a refresh restocks the sold slots.
        /// </summary>
        [Fact]
        public void SeaShopSellsForSeaCoin()
        {
            AtSea();
            Run("click ShopButton", "wait 2", "click UiShopClass(Clone)/ScrollView/Grid/UiShopItem4(Clone)#2");
            Assert.Equal("You cannot get this yet.", Tip());
            long coin = Singleton<UserData>.me.player.Seaway.Coin;
            Run("click ChengJiu", "wait 1", "click UiShopClass(Clone)/ScrollView/Grid/UiShopItem3(Clone)#1", "wait 1",
                "click UiShopBuy(Clone)/Button", "wait 1", "click UiShopClass(Clone)/ScrollView/Grid/UiShopItem3(Clone)#2", "wait 1",
                "click UiShopBuy(Clone)/Button", "wait 1");
            Assert.Equal(coin - 30, Singleton<UserData>.me.player.Seaway.Coin);
            Run("click UiShopClass(Clone)/ShuaXin/Button", "wait 1", "click UiShopRefresh(Clone)/Button", "wait 1");
            Assert.Equal("1", Label("UiShopClass(Clone)/ScrollView/Grid/UiShopItem3(Clone)#2/lblNum"));
            AtMain();
        }

        /// <summary>
        /// In a guild, each dig (tapped on the dig ground) finds 100 guild contribution and digs the treasure half out; half
        /// dug it cannot be claimed, dug out it gives five Small EXP Potions.
        /// </summary>
        [Fact]
        public void TreasureIsDugOutAndClaimed()
        {
            AtMain();
            if (Singleton<UserData>.me.player.Labour.Id == 0)
                Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1", "click ChuangJian",
                    "type ChuangJianGongNengQu/MingCheng/ShuRuKuang/Input Sailors", "click ChuangJianGongNengQu/CreateGonghuiBtn", "wait 1");
            else Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1");
            Run("click GongHuiTreasure", "wait 1", "click UiLabourTreasureMain(Clone)/Bg/Container", "wait 3");
            Assert.Equal("100", Reward("Num"));
            Player.Program.Click(In(PanelID.LabourTreasureCallReward, "Acbuttons/QueDing"));
            Run("wait 1", "click UiLabourTreasureMain(Clone)/Dian1");
            Assert.Equal("The treasure is not ready to claim yet.", Tip());
            Run("click UiLabourTreasureMain(Clone)/Bg/Container", "wait 3");
            Player.Program.Click(In(PanelID.LabourTreasureCallReward, "Acbuttons/QueDing"));
            Run("wait 1", "click UiLabourTreasureMain(Clone)/Dian1", "wait 3");
            Assert.Equal("Small EXP Potion", Reward("MyNameLabel"));
            Assert.Equal("5", Reward("Num"));
            AtMain();
        }

        /// <summary>An object of a screen (the reward screen's prefab is shared by other screens, so its name is not enough).</summary>
        static UnityEngine.GameObject In(PanelID screen, string path)
        {
            return PanelManage.me.getPanelById(screen).Root.transform.Find(path).gameObject;
        }

        /// <summary>A label of the treasure's reward, the first shown.</summary>
        static string Reward(string label)
        {
            return In(PanelID.LabourTreasureCallReward, "Items/UiBagItem(Clone)/" + label).GetComponent<UILabel>().text;
        }

        /// <summary>A click on the shown object of that name (the line-up screens share their prefab, so a path may name a hidden one).</summary>
        static void ClickShown(string name)
        {
            foreach (UnityEngine.Transform t in UnityEngine.GameObject.Find("UI Root").GetComponentsInChildren<UnityEngine.Transform>())
                if (t.name == name && t.gameObject.activeInHierarchy)
                {
                    Player.Program.Click(t.gameObject);
                    break;
                }
            Run("wait 0.1");
        }

        static string Tip()
        {
            return Label("UiPromopt(Clone)/Sprite/TipsLabel");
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
