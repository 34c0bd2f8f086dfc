using System.Collections.Generic;
using Client.Data;
using Newtonsoft.Json.Linq;
using UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The guild, its dungeon, the mines and the seaway, from the main screen through the Player's typed commands.
    /// </summary>
    public class GuildTests
    {
        /// <summary>The start, logged in, on the main screen, in a guild of its own founding raised to level 2 by research.</summary>
        internal static void InGuild()
        {
            ScreensTests.Screens();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
            Run("wait 3");
            if (Singleton<UserData>.me.player.Labour.Id != 0) return;
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1", "click ChuangJian",
                "type ChuangJianGongNengQu/MingCheng/ShuRuKuang/Input Lions", "click ChuangJianGongNengQu/CreateGonghuiBtn", "wait 1",
                "click GongHuiSkill", "wait 1", "click UiSkillItem(Clone)#1/shengJiButton", "wait 1",
                "click YanFa2/Button", "wait 1", "click YanFa2/Button", "wait 1", "click YanFa3/Button", "wait 1",
                "click UiLabourResearch(Clone)/AnchorTopLeft/ButtonBack", "wait 1");
        }

        /// <summary>
        /// The founder leads the guild in its hall; three researches (20, 20 and 50 guild exp) raise it to level 2 and
        /// the research screen shows the skill's progress (2 + 2 + 5 of 20).
        /// </summary>
        [Fact]
        public void FounderLeadsAndResearchRaisesTheGuild()
        {
            InGuild();
            Run("click GongHuiDaTing", "wait 1");
            Assert.Equal("Guild leader", Label("UiLabourMain(Clone)/GongHuiChengYuan/ScrollViewBody/ScrollView/Grid/UiLabourMainItem(Clone)/ZhiWei"));
            Run("click UiLabourMain(Clone)/AnchorTopLeft/ButtonBack", "click GongHuiSkill", "wait 1");
            Assert.Equal("2", Label("UiLabourSkill(Clone)/GongHuiDengJiShu"));
            Assert.Equal("9/20", Label("UiLabourSkill(Clone)/ScrollViewBody/ScrollView/Grid/UiSkillItem(Clone)/labelValue"));
        }

        /// <summary>Research takes Health to its last LabourSkill row, level 10, which the screen shows at the top (no next
        /// level, no bar); a research past it is refused. The guild and the skill are set near it in the server stand-in (the
        /// day's researches new) and put back after.</summary>
        [Fact]
        public void ResearchStopsAtTheSkillsTopLevel()
        {
            InGuild();
            GameServer.Server server = ScreensTests.Start();
            JObject legion = server.Store.Labours[Singleton<UserData>.me.player.Labour.Id], kept = (JObject)legion.DeepClone();
            legion["Exp"] = 550;
            legion["Level"] = 12;
            legion["Skills"]["2"] = 210;
            legion["SkillsExp"]["2"] = 196;
            JToken mine = server.Store.Find("screens").Player["Labour"], researched = mine["DailySkillDevTimes"];
            mine["DailySkillDevTimes"] = Singleton<UserData>.me.player.Labour.DailySkillDevTimes = 0;
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1", "click GongHuiSkill", "wait 1", "click UiSkillItem(Clone)#2/shengJiButton",
                "wait 1", "click YanFa3/Button", "wait 1", "click YanFa3/Button", "wait 0.3");
            Assert.Equal("This skill is at its top level.", Label("UiPromopt(Clone)/Sprite/TipsLabel"));
            Assert.Equal(211, (int)legion["Skills"]["2"]);
            Run("wait 2", "click UiLabourResearch(Clone)/AnchorTopLeft/ButtonBack", "wait 1", "click GongHuiSkill", "wait 1");
            Assert.Equal("Lv.10", Label("UiSkillItem(Clone)#2/dengJi"));
            Assert.Equal("Next level:\u00a0Max", Label("UiSkillItem(Clone)#2/nextLevel"));
            Assert.Null(Player.Program.Find("UiSkillItem(Clone)#2/sliderValue"));
            foreach (string k in new[] { "Exp", "Level", "Skills", "SkillsExp" }) legion[k] = kept[k];
            mine["DailySkillDevTimes"] = Singleton<UserData>.me.player.Labour.DailySkillDevTimes = (int)researched;
            InGuild();
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1");
        }

        /// <summary>At guild level 2 the dungeon lists its first chapter open and the second locked; an assist adds a point, which
        /// the boss screen shows too, with the chapter's loot among its drops.</summary>
        [Fact]
        public void DungeonOpensItsFirstChapterAndTakesAnAssist()
        {
            InGuild();
            Run("click InstanceButton", "wait 1");
            Assert.NotNull(Player.Program.Find("UiLabourInstanceChapter(Clone)/ScrollViewBody/ScrollView/Grid/301/TiaoZhanButton"));
            Assert.NotNull(Player.Program.Find("UiLabourInstanceChapter(Clone)/ScrollViewBody/ScrollView/Grid/302/WeiKaiQiButton"));
            Run("click ScrollViewBody/ScrollView/Grid/301/TiaoZhanButton", "wait 1", "click UiLabourInstanceMain(Clone)/1", "wait 1",
                "click ZhuLiButton", "wait 1", "click ZhuLiYiCi/Button", "click UiDiamondToVigour(Clone)/Button1", "wait 1");
            Assert.Equal("Assist bonus:\u00a01%", Label("UiLabourInstanceSupport(Clone)/DangQianZhuli"));
            Assert.Equal("Assist bonus:\u00a01%", Label("UiLabourInstanceDesc(Clone)/GongJiJiaCheng"));
            Assert.Equal("Item303", Player.Program.Find("UiLabourInstanceDesc(Clone)/DiaoLuo/ScrollView/Grid/UiBagItem(Clone)/Icon").GetComponent<UISprite>().spriteName);
        }

        /// <summary>After the chapter's two fights of the day (their finish as the fight sends it) the chapter shows no tries left
        /// and a boss's fight is refused; between them the boss's fight starts its monsters at the hp the dungeon keeps (left
        /// unfinished, as a fight quit, it takes no try).</summary>
        [Fact]
        public void DungeonRefusesABossFightAtNoTriesLeft()
        {
            InGuild();
            GameServer.Server server = ScreensTests.Start();
            Dictionary<string, string> finish = new Dictionary<string, string> { ["sid"] = server.Store.Find("screens").Sid, ["cid"] = "1", ["index"] = "1", ["damage"] = "1000" };
            server.Store.Handle("labour/ifinish", finish);
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1", "click InstanceButton", "wait 1", "click ScrollViewBody/ScrollView/Grid/301/TiaoZhanButton",
                "wait 1", "click UiLabourInstanceMain(Clone)/1", "wait 1", "click ZhanDouButton", "wait 2", "click UiGridItem_10001", "click UIGrid(Clone)/StartBattle", "wait 1",
                "click UiDiamondToVigour(Clone)/Button1", "wait 1", "click UiCheckTeam1(Clone)/StartBattle", "wait 1");
            long hp = 0;
            foreach (BattleInterface.RoleData monster in BattleClient.BattleManageController.Instance.currentBattleData.monsterDatas[0].mosnterCardsData)
                hp += monster == null ? 0 : monster.Hp;
            Assert.Equal(Singleton<UserData>.me.player.Labour.Instance.BossesHp[30101], hp);
            Assert.Equal(600 + 900 + 600 - 1000, hp);
            Run("wait 3");
            BattleClient.BattleManageController.Instance.EndBattle(BattleClient.BattleResultType.BattleBreak);
            InGuild();
            server.Store.Handle("labour/ifinish", finish);
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1", "click InstanceButton", "wait 1", "click ScrollViewBody/ScrollView/Grid/301/TiaoZhanButton",
                "wait 1");
            Assert.Equal("Tries left:\u00a00", Label("UiLabourInstanceMain(Clone)/TiaoZhanCiShu"));
            Run("click UiLabourInstanceMain(Clone)/1", "wait 0.3");
            Assert.Equal("No attempts left today.", Label("UiPromopt(Clone)/Sprite/TipsLabel"));
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.LabourInsChapter));
        }

        /// <summary>The activity hall's mines show the cave of MineCaveConfig and its rules the mines of Meta 250.</summary>
        [Fact]
        public void MinesShowTheirCaveAndRules()
        {
            InGuild();
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 1", "click Grid/Item10", "click GoTo", "wait 1");
            Assert.Equal("Copper Cave  (0/5)", Label("UiMineMain(Clone)/Kuang/Scroll View/UiMineItem(Clone)/CaveName"));
            Run("click ButtonRegion/Help", "wait 1");
            Assert.Equal("Copper Vein 1", Label("UiMineRule(Clone)/ScrollViewBody/ScrollView/OutputParent/UiMineRuleItem(Clone)/Name"));
        }

        /// <summary>A ship refreshed to the best quality refuses another refresh; set sail on a route, it shows as sailing.</summary>
        [Fact]
        public void SeawayShipSailsItsRoute()
        {
            InGuild();
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 1", "click Grid/Item0", "click GoTo", "wait 2",
                "click YunSongButton", "wait 1");
            for (int i = 0; i < 4; i++) Run("click ShuaXinButton", "wait 2");
            Run("click ShuaXinButton");
            Assert.Equal("The ship is already at the best quality.", Label("UiPromopt(Clone)/Sprite/TipsLabel"));
            Run("click StartButton", "wait 1");
            // out of the double-reward hours the booking tip comes first
            if (Player.Program.Find("ShiJian/Time2/Button") != null) Run("click ShiJian/Time2/Button", "wait 1");
            Run("click SelectWay/Zhong", "click ZiJiButton", "wait 1", "click OneNum",
                "click UIGrid(Clone)/StartBattle", "wait 1", "click UiCheckTeam1(Clone)/StartBattle", "wait 2");
            Assert.Equal("Sailing", Label("UiSeawayMain(Clone)/YunSongButton/Label"));
        }

        /// <summary>The leader's settings confirmed with only the minimum level raised keep the guild's join rule (2, set in the
        /// server stand-in) and put the level up; both are put back after.</summary>
        [Fact]
        public void SettingsKeepTheJoinRuleWhenOnlyTheLevelIsRaised()
        {
            InGuild();
            GameServer.Server server = ScreensTests.Start();
            JObject legion = server.Store.Labours[Singleton<UserData>.me.player.Labour.Id], kept = (JObject)legion.DeepClone();
            legion["Require"] = 2;
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1", "click GongHuiDaTing", "wait 1", "click BtnGongHuiGuanLi", "wait 1",
                "click ButtonGroup/SetButton", "wait 1", "click MinLevel/YouBtn", "click SureBtn", "wait 1");
            Assert.Equal(2, (int)legion["Require"]);
            Assert.Equal((int)kept["LvlLimit"] + 1, (int)legion["LvlLimit"]);
            foreach (string k in new[] { "Require", "LvlLimit" }) legion[k] = kept[k];
            InGuild();
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1");
        }

        /// <summary>A treasure dig clicked with the mouse (no touch on the screen, as on a desktop) digs as a tap does; the dig
        /// is put back in the server stand-in after.</summary>
        [Fact]
        public void TreasureDigsOnAMouseClick()
        {
            InGuild();
            GameServer.Server server = ScreensTests.Start();
            JToken mine = server.Store.Find("screens").Player["Labour"], kept = mine.DeepClone();
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1", "click GongHuiTreasure", "wait 1");
            UnityEngine.GameObject ground = Player.Program.Find("UiLabourTreasureMain(Clone)/Bg/Container");
            UnityEngine.Input.mousePosition = UICamera.currentCamera.WorldToScreenPoint(ground.transform.position);
            Player.Program.Press(ground, true);
            Player.Program.Press(ground, false);
            ground.SendMessage("OnClick", UnityEngine.SendMessageOptions.DontRequireReceiver);
            Run("wait 3");
            Assert.Equal((int)kept["DailyDigTimes"] + 1, (int)mine["DailyDigTimes"]);
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.LabourTreasureCallReward));
            foreach (string k in new[] { "DailyDigTimes", "TreasureDigLog", "Treasure" }) mine[k] = kept[k];
            Singleton<UserData>.me.player.Labour.DailyDigTimes = (int)kept["DailyDigTimes"];
            InGuild();
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1");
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
