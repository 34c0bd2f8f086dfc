using System;
using System.Collections.Generic;
using System.Reflection;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The screens of UI/ made the way the game makes them, and the rules the screens and the
    /// classes beside them reckon on the client.
    /// </summary>
    public class ScreensTests
    {
        private static GameServer.Server server;

        /// <summary>
        /// The first scene as the start makes it, with the server stand-in on loopback (once in a process): Game
        /// registers the screens (PanelInit) and its loading screen loads the tables (TableManager.Init) on worker
        /// threads; the frames run until they are in. The login type is the Player's --login-type.
        /// </summary>
        internal static GameServer.Server Start(ELoginType loginType = ELoginType.UseDefault)
        {
            if (server == null)
            {
                server = new GameServer.Server();
                server.Start();
                Player.Program.Boot(server.Url, server.PublicKeyPem, loginType);
            }
            for (int frame = 0; frame < 3000 && (Table<CardTableData>.me.datas == null || TableManager.me.GetLoadTablesCount() > 0 || GameData.Ins.numThreads > 0); frame++)
            {
                FrameLoop.Step();
                System.Threading.Thread.Sleep(5);
            }
            return server;
        }

        private static Net.Data.Player loggedIn;

        /// <summary>
        /// The start and a login through the login screen (once in a process): the player the server stand-in
        /// hands out, back in place of any that a test set.
        /// </summary>
        internal static void Screens()
        {
            Start();
            if (loggedIn == null)
            {
                Player.Program.Run("wait 10");
                Player.Program.Run("type Login Input screens");
                Player.Program.Run("click loginBtn");
                Player.Program.Run("wait 5");
                loggedIn = Singleton<Client.Data.UserData>.me.player;
            }
            typeof(Client.Data.UserData).GetProperty("player").SetValue(Singleton<Client.Data.UserData>.me, loggedIn);
        }

        /// <summary>
        /// Each screen PanelInit registers opens after a login, made by its factory through
        /// PanelManage.getPanelById, and is the screen of its id: its close button hides the screen by the id
        /// GetPanelID gives.
        /// </summary>
        [Fact]
        public void EveryRegisteredScreenIsMadeByItsFactoryUnderItsOwnId()
        {
            Screens();
            var factories = (Dictionary<PanelID, PanelFactoryBase>)typeof(PanelManage)
                .GetField("m_factorys", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(PanelManage.me);
            List<string> wrong = new List<string>();
            // The shop's openers choose the chest kind it sells before they open it.
            DataMgr.DataManager.getChestManager().SetShowType(Client.Data.ChestType.Enchant);
            foreach (PanelID id in new List<PanelID>(factories.Keys))
            {
                try
                {
                    PanelBase panel = PanelManage.me.getPanelById(id);
                    // The Thai login copy answers with the Taiwan one's id; it has no close button to go wrong.
                    if (panel.GetPanelID() != id && id != PanelID.ThaiLoginSelectPanel)
                    {
                        wrong.Add(id + " -> " + panel.GetType().Name + " " + panel.GetPanelID());
                    }
                }
                catch (Exception e)
                {
                    wrong.Add(id + ": " + e.GetBaseException().Message);
                }
            }
            Assert.Equal(370, factories.Count);
            Assert.Empty(wrong);
        }

        /// <summary>
        /// The Malaysian, Thai and Taiwan login screens' server list, opened by a tap on the server shown once the list
        /// is in, shows the remembered page's servers: the page list is drawn once, not again from each of its rows.
        /// </summary>
        [Fact]
        public void ALoginScreensServerListShowsTheServersOfItsPage()
        {
            Screens();
            string url = GameData.m_HostServerURL, host = GameData.Ins.hostURL, ext = GameData.m_Ext, serverId = GameData.m_serverId, serverName = GameData.m_serverName;
            string list = "{\"1\":{\"ID\":\"1\",\"Name\":\"one\",\"Address\":\"" + host + "\",\"State\":1,\"MinAPKVer\":1}}";
            foreach (PanelID id in new[] { PanelID.MlLoginMain, PanelID.ThaiLoginMain, PanelID.TwLoginMain })
            {
                PanelBase panel = PanelManage.me.getPanelById(id);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, id, null, true);
                panel.GetType().GetMethod("ServerListHandle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { list });
                UIEventListener.Get(PanelTools.Find(panel.Root, "XinXi/Sprite")).onClick(null);
                Assert.Contains("one", PanelTools.Find<UILabel>(panel.Root, "List/SeverContentList/Grid/000/Qu").text);
                panel.SetVisible(false);
            }
            PlayerPrefs.DeleteKey("prevLoginserverId");
            GameData.m_HostServerURL = url;
            GameData.Ins.hostURL = host;
            GameData.m_Ext = ext;
            GameData.m_serverId = serverId;
            GameData.m_serverName = serverName;
        }

        /// <summary>The logged-in player, as UserData.initialize keeps it from the login reply.</summary>
        internal static Net.Data.Player Login(int teamLevel, string json = "{}")
        {
            Net.Data.Player player = Net.MsgJson.JsonDeserializeObject<Net.Data.Player>(json);
            player.TeamLevel = teamLevel;
            typeof(Client.Data.UserData).GetProperty("player").SetValue(Singleton<Client.Data.UserData>.me, player);
            return player;
        }

        /// <summary>A new player starts at the top team level, so the main screen's guild button (the guild
        /// opens at team level 18) opens the guild's create screen instead of a level tip.</summary>
        [Fact]
        public void ANewPlayersGuildButtonOpensTheGuild()
        {
            Screens();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            Player.Program.Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.LabourCreatPanel));
        }

        /// <summary>A fight's floating number (UiFloatEffectClient), handed back to the effect pool and out again,
        /// lives on: the pool asks it for a DestroyByTimeCtrl, which its prefab does not hold (the game adds one where it
        /// wants it); one made on demand ended it at once, and each hit logged a NullReferenceException at
        /// UiFloatEffect.SetText.</summary>
        [Fact]
        public void AFightsFloatingNumberLivesUntilThePoolTakesItBack()
        {
            Start();
            GameObject effect = ObjectsPoolMgr.me.CreateEffectObject("UIPrefab/", "UiFloatEffectClient", false);
            ObjectsPoolMgr.me.ProcessEffectObjectDead(effect, "UIPrefab/");
            Assert.Same(effect, ObjectsPoolMgr.me.CreateEffectObject("UIPrefab/", "UiFloatEffectClient", false));
            // shown as UiFloatEffect.OnUpdate shows it
            effect.SetActive(true);
            FrameLoop.Run(1);
            Assert.True(effect);
        }

        /// <summary>The arena, opened from the activity hall as its "new feature" prompt leads, is marked as
        /// visited (bit 4 of the guide's ClickFunc, set by the server as the arena asks for its rivals), so the main
        /// screen prompts for it no more.</summary>
        [Fact]
        public void TheArenasNewFeaturePromptEndsOnceTheArenaIsOpened()
        {
            Screens();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            foreach (string command in new[] { "click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 2", "click UiActivityMain4(Clone)/Grid/Item3",
                "click UiActivityMain4(Clone)/GoTo", "wait 2" })
            {
                Player.Program.Run(command);
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            Player.Program.Run("wait 1");
            Assert.True(Utils.getGuideCommonValue(4, Singleton<Client.Data.UserData>.me.player.Guide.ClickFunc));
            Assert.NotEqual(3, GuideManager.me.m_curCanOpenId);
        }

        /// <summary>Part 13: the loading screen's tips are the rows whose level range holds the team level.</summary>
        [Fact]
        public void LoadingScreenTipsAreTheRowsOfTheTeamLevel()
        {
            Screens();
            Uiloading loading = PanelManage.me.GetPanel<Uiloading>(PanelID.LoadingPanel);
            Login(99);
            Assert.Equal(Table<UiLoadingTipsData>.me.datas.Length, loading.GetStringList().Count);
            Login(100);
            Assert.Empty(loading.GetStringList());
            loading.ShowLoading(0.456f);
            Assert.Equal("46%", PanelTools.Find<UILabel>(loading.Root, "Loading/ShuZi").text);
        }

        /// <summary>Part 9: a card's stars show within their five-star tier, in the tier's sprite, centred.</summary>
        [Fact]
        public void CardStarViewShowsTheStarsOfTheTier()
        {
            GameObject row = new GameObject("Stars");
            List<GameObject> stars = new List<GameObject>();
            for (int i = 0; i < 5; i++)
            {
                GameObject star = new GameObject("StarClone" + (i + 1));
                star.AddComponent<UISprite>();
                star.transform.parent = row.transform;
                stars.Add(star);
            }

            CardUtils.CardStarView(stars, 7, row, new Vector3(100, 5, 0));

            Assert.Equal(2, stars.FindAll(s => s.transform.localScale == Vector3.one).Count);
            Assert.Equal(Vector3.zero, stars[2].transform.localScale);
            Assert.Equal("FuBen/Yue01", stars[1].GetComponent<UISprite>().spriteName);
            Assert.Equal(new Vector3(20, 0, 0), stars[1].transform.localPosition);
            Assert.Equal(new Vector3(90, 5, 0), row.transform.localPosition);
        }

        /// <summary>
        /// Part 15: the victory screen's exp bar fills once for each level gained, shows the new
        /// level, and ends at the new level's share of exp.
        /// </summary>
        [Fact]
        public void WinScreenExpBarFillsThroughEachLevelGained()
        {
            Screens();
            UiWin win = PanelManage.me.GetPanel<UiWin>(PanelID.BattleWinPanel);
            typeof(UiWin).GetField("curlevel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(win, 5);
            Login(7);
            // The screen is shown when the battle's results arrive; its tweens run only while it is.
            win.Root.SetActive(true);

            win.SetExpSlider(0.25f, 0.5f);
            FrameLoop.Run(10);

            Assert.Equal(0.25f, PanelTools.Find<UISlider>(win.Root, "Atrribute/Lv/Uirange").value, 3);
            Assert.Equal(" 7", PanelTools.Find<UILabel>(win.Root, "Atrribute/Lv/Label").text);
        }

        /// <summary>
        /// Part 12: the arena's rank rewards list the claimable ones first (best rank reached, not
        /// yet claimed), then those not reached, then the claimed; the higher id first within each.
        /// </summary>
        [Fact]
        public void ArenaRankRewardsListTheClaimableFirst()
        {
            Start();
            Login(10, "{\"Arena\":{\"TopData\":{\"HistoryTop\":50},\"Reward\":{\"Bit\":8}}}");
            List<RankRewardItem> items = new List<RankRewardItem>();
            foreach (int[] row in new[] { new[] { 1, 10 }, new[] { 2, 100 }, new[] { 3, 200 }, new[] { 4, 300 } })
            {
                RankRewardItem item = new GameObject("ArenaRewardTaskItem").AddComponent<RankRewardItem>();
                item._data = new ArenaPosRewardData { Id = row[0], NeedLevel = row[1] };
                items.Add(item);
            }

            items.Sort(UIArenaRankReward.CompareForRankReward);

            Assert.Equal(new[] { 4, 2, 1, 3 }, items.ConvertAll(item => item._data.Id));
        }

        /// <summary>
        /// The arena's win screen shows the rival's rank as its zero-based place plus one, also when the
        /// player fought from the top place (laseData 0).
        /// </summary>
        [Fact]
        public void ArenaWinScreenShowsTheRivalsRankFromTheTop()
        {
            Screens();
            UiWinArena win = PanelManage.me.GetPanel<UiWinArena>(PanelID.ArenaWinPanel);
            UpDownItem enemy = (UpDownItem)typeof(UiWinArena).GetField("enemy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(win);
            Client.Data.UiArenaData arena = DataMgr.DataManager.getArenaData();
            Net.Data.TopData before = arena.enemyData;
            arena.enemyData = new Net.Data.TopData { Position = 1, Head = 1001, Nick = "rival" };
            arena.laseData = 0;

            enemy.UpdateUi(false);
            arena.enemyData = before;

            Assert.Equal("2", enemy.changeNum.text);
        }

        /// <summary>
        /// A line-up's beasts in slots 6 to 10 (the saved story line-up, the seaway's and the crusade's) all
        /// reach the formation's Animals.
        /// </summary>
        [Fact]
        public void ALineUpKeepsEveryBeastSlot()
        {
            int[] grid = new int[UtilsGrid.mGridsNum];
            grid[0] = 10001;
            grid[6] = 100001;
            grid[7] = 100002;
            grid[10] = 100003;

            Net.Data.EmbattleBase embattle = UtilsGrid.CreateBattleGrid(grid, 99999);

            Assert.Equal(new[] { 100001, 100002, 0, 0, 100003 }, embattle.Animals);
        }
    }
}
