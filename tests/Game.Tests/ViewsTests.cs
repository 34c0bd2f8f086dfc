using Client.Data;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What the views that are not on disk hold that the code reads, through the Player's typed commands: the card
    /// screen's slot names, the summon stage's reveal clip event (a new hero's), the settings toggles' first state
    /// (the marker shown, the knob's side).
    /// </summary>
    public class ViewsTests
    {
        /// <summary>The start, logged in (once in a process), on the main screen of the main scene.</summary>
        static void MainScreen()
        {
            ScreensTests.Screens();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
            Player.Program.Run("wait 5");
        }

        static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }

        /// <summary>
        /// A click on an empty equipment slot of the card screen shows the equipment to wear in it; one on the second
        /// artifact slot, at the team level that opens it, the artifacts to choose for it.
        /// </summary>
        [Fact]
        public void CardScreenSlotsOpenWhatTheirIndexSays()
        {
            MainScreen();
            Run("click ButtonCard", "wait 3", "click UiListHero(Clone)/List/ScrollView/Grid/HeroCard(Clone)", "wait 3",
                "click UiCard2(Clone)/UiCardMain/UiCardEquipGroup/pEquipsBg__0");
            Assert.NotNull(Player.Program.Find("UiCard2(Clone)/UiCardEquipMain"));
            int level = Singleton<UserData>.me.player.TeamLevel;
            Singleton<UserData>.me.player.TeamLevel = Table<SystemUnlockData>.me.GetById((int)SystemUnlockType.DeffenceArtifact).NeedLevel;
            Run("click UiCard2(Clone)/UiCardMain/UiCardEquipGroup/pArtifactBg___1", "wait 1");
            Singleton<UserData>.me.player.TeamLevel = level;
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.ArtifactSelect));
            Assert.Equal(1, DataMgr.DataManager.getArtifaceData().IndexPos);
        }

        /// <summary>
        /// An account that holds the tutorial's first hero alone (a new account under --guide: the server stand-in's GuideAccounts)
        /// makes a diamond ten-call: the tutorial's other three heroes come first as new heroes, each revealed on the summon stage, whose
        /// clip event brings the hero's talk screen (then the bonds it activates, each its screen), then the heroes as their souls (items of the cards' ids, ItemType 1); a tap on the result's first item or
        /// (its tips hidden by a release) on a soul shows its hero's tips; the result screen goes on to its end.
        /// </summary>
        [Fact]
        public void SummonRevealsEachNewHeroThenEndsOnItsResult()
        {
            MainScreen();
            GameServer.Server server = ScreensTests.Start();
            server.Store.GuideAccounts = true;
            try
            {
                LogIn("views");
                Run("click ButtonZhaoHuan", "wait 3", "click DiamondDraw/ZuanShiShiLianZhao", "wait 10");
                foreach (int hero in new[] { 1031, 1010, 1040 })
                {
                    Assert.Equal(Table<CardTableData>.me.GetById(hero).CardName, Player.Program.Find("UiAcquireTalk(Clone)/MingZi/Label").GetComponent<UILabel>().text);
                    Run("click UiAcquireTalk(Clone)/Button", "wait 1");
                    Bonds();
                }
                Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.CallRewardPanel));
                Assert.Equal(4, Singleton<CardList>.me.cards.Count);
                Assert.True(Singleton<UserData>.me.player.Cards[1001].Relations[0].ContainsKey(1010));
                Run("click UiCallReward(Clone)/Items/UiBagItem(Clone)", "wait 1");
                Assert.Equal(Table<CardTableData>.me.GetById(1031).CardName, Player.Program.Find("UiHeadTips(Clone)/MingZi").GetComponent<UILabel>().text);
                Run("release UiCallReward(Clone)/Items/UiBagItem(Clone)", "click UiCallReward(Clone)/Items/UiBagItem(Clone)#3", "wait 1");
                ItemData soul = Player.Program.Find("UiCallReward(Clone)/Items/UiBagItem(Clone)#3").GetComponent<BagItem>().ItemData.item;
                Assert.Equal(Table<CardTableData>.me.GetById(soul.Id).CardName, Player.Program.Find("UiHeadTips(Clone)/MingZi").GetComponent<UILabel>().text);
                Run("click UiCallReward(Clone)/Acbuttons/QueDing", "wait 3");
            }
            finally
            {
                server.Store.GuideAccounts = false;
                LogIn("screens");
            }
        }

        /// <summary>The bonds a new hero activates (Friendship rows of the heroes held, partners among them), one screen each, tapped away.</summary>
        static void Bonds()
        {
            while (Player.Program.Find("UiBindingActivation(Clone)/Di") != null) Run("click UiBindingActivation(Clone)/Di", "wait 1");
            Run("wait 10");
        }

        /// <summary>Back to the login screen as the game goes back to it on a login error (UiPrompt2), and a login.</summary>
        static void LogIn(string account)
        {
            PanelManage.me.HideAll();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginPanel, null, true);
            Run("wait 2", "type Login Input " + account, "click loginBtn", "wait 5");
        }

        /// <summary>With music and the push topics on (as a first start has them), the settings screen shows them on: the
        /// first click on music turns it off; the first on a push topic (whose state is its knob's side) takes the topic
        /// out of those pushed, the second puts it back.</summary>
        [Fact]
        public void FirstClickOnMusicOrAPushTopicTurnsItOff()
        {
            PlayerPrefabManager.me.SetToLocalBool(PlayerPreName.SoundMusicBool, true);
            MainScreen();
            GameData.Ins.m_pushTag = "vigour,worldboss,arena,seaway,shop";
            Run("click HeadCover/HeadSprite", "wait 1", "click SheZhiButton", "wait 1");
            Assert.Null(Player.Program.Find("soundPanel/Music/Guan"));
            Run("click soundPanel/Music/MusicButton");
            Assert.False(GameData.Ins.canMusicPlay);
            Assert.NotNull(Player.Program.Find("soundPanel/Music/Guan"));
            Run("click soundPanel/Music/MusicButton", "click TuiSongSheZhi", "click TuiSong/Pk/Button");
            Assert.DoesNotContain("arena", GameData.Ins.m_pushTag.Split(','));
            Run("click TuiSong/Pk/Button", "click UiSystemSet(Clone)/CloseButton");
            Assert.Contains("arena", GameData.Ins.m_pushTag.Split(','));
        }

        /// <summary>The hero show's property chart (CapacityGraphics) is seen once built: it is turned off while its mesh is
        /// rebuilt, and on again.</summary>
        [Fact]
        public void ThePropertyChartIsShownOnceBuilt()
        {
            var go = new GameObject("3DModel");
            var filter = go.AddComponent<MeshFilter>();
            filter.sharedMesh = new Mesh { vertices = new Vector3[6] };
            var chart = go.AddComponent<CapacityGraphics>();
            chart.meshFilter = filter;
            chart.InitGraphics(new[] { 6, 5, 4, 3, 2 });
            Assert.True(go.activeSelf);
        }
    }
}
