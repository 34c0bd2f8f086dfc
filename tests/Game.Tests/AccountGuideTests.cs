using Client.Data;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The team info's rename, change account, quit and the guide, typed into the Player after a sign-in through
    /// the channel SDK's login screen (--login-type UseU8SDK), as a user types them.
    /// </summary>
    public class AccountGuideTests
    {
        private static bool signedIn;

        /// <summary>The start, and once in the process a sign-in as cap to the main screen.</summary>
        static void MainScreen()
        {
            ScreensTests.Start(ELoginType.UseU8SDK);
            if (!signedIn)
            {
                Run("wait 10");
                SignIn("cap");
                signedIn = true;
            }
        }

        /// <summary>From the SDK's login screen: the sign-in, the notice closed, the game entered.</summary>
        static void SignIn(string account)
        {
            Run("click ButtonSDKLogin", "signin " + account, "wait 3", "click SureBtn", "click UILoginSDK(Clone)/Button", "wait 3");
        }

        /// <summary>
        /// An empty name is refused by the server with the game's empty-name tip; the account's own name is refused with its tip
        /// and nothing is sent; a random name, confirmed, becomes the nick on the team info.
        /// </summary>
        [Fact]
        public void RenameRefusesTheAccountNameAndTakesARandomName()
        {
            MainScreen();
            string account = UserData.me.player.Uid;
            Run("click HeadCover/HeadSprite", "wait 1", "click TeamInfoButtons/Button1", "wait 1",
                "type UiModifyNick(Clone)/Input ", "click ModifyTeamBT/Button1", "click ButtonConfirm", "wait 0.3");
            Assert.Equal(StringManager.me.GetById(StringIndex.Name14), Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
            Assert.NotEqual("", UserData.me.player.User.Nick);
            Run("type UiModifyNick(Clone)/Input " + account, "click ModifyTeamBT/Button1", "click ButtonConfirm");
            Assert.Equal(StringManager.me.GetById(StringIndex.Name733), Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
            Run("wait 3", "click ModifyTeamBT/Button3");
            string random = PanelTools.Find<UIInput>(Player.Program.Find("UiModifyNick(Clone)"), "Input").label.text;
            Run("click ModifyTeamBT/Button1", "click ButtonConfirm", "wait 2");
            Assert.Equal(random, UserData.me.player.User.Nick);
            Assert.Equal(random, Player.Program.Find("TextureNick/nickLabel").GetComponent<UILabel>().text);
            Run("click TeamInfoButtons/ButtonBack");
        }

        /// <summary>The logout question cancelled keeps the account; confirmed, the SDK's login screen lets another in.</summary>
        [Fact]
        public void ChangeAccountCancelledKeepsTheAccountConfirmedSignsInAnother()
        {
            MainScreen();
            string account = UserData.me.player.Uid;
            Run("click HeadCover/HeadSprite", "wait 1", "click GengHuanButton", "click UiDiamondToVigour(Clone)/ButtonBack", "wait 1");
            Assert.Null(Player.Program.Find("UILoginSDK(Clone)/ButtonSDKLogin"));
            Run("click GengHuanButton", "click UiDiamondToVigour(Clone)/Button1", "wait 3");
            Assert.NotNull(Player.Program.Find("UILoginSDK(Clone)/ButtonSDKLogin"));
            SignIn(account + "2");
            Assert.Equal(account + "2", UserData.me.player.Uid);
            Assert.True(PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).IsVisible());
        }

        /// <summary>Escape's quit dialog cancelled keeps the game running; confirmed, the program ends.</summary>
        [Fact]
        public void QuitDialogCancelledKeepsTheGameConfirmedEndsIt()
        {
            MainScreen();
            Run("key Escape", "click QuXiaoButton");
            Assert.False(PanelManage.me.GetPanel<UIQuit>(PanelID.UIQUIT).IsVisible());
            Assert.False(FrameLoop.QuitRequested);
            Run("key Escape", "click QueDingButton");
            Assert.True(FrameLoop.QuitRequested);
            // the other tests of the process go on running frames
            typeof(FrameLoop).GetProperty("QuitRequested").SetValue(null, false);
            Run("click QuXiaoButton");
        }

        /// <summary>
        /// A new account's guide (the Player's --guide) from the opening battle to its end: the opening played to its second
        /// wave and end, the main screen's dialogue and the create-role screen, which refuses the account's name with its tip and
        /// takes a random name; a tap beside the hand's button leaves the main screen as it is, the hand's buttons make the coin's
        /// and the diamond's summon (the first reveals the tutorial's second hero, 1031, whose bond with the first, 1001, opens its
        /// screen) and lead to the instance; then the hand's steps through 10101-10106, 1001's advances and quality, 1010's level
        /// and talent, 1001's star-up after 10107-10108, the god tab's beast (100001, from 10210) in 10310 and the elite tab,
        /// whose first stage won ends the tutorial (GuideType.Max). (The opening runs once in a process, as in a player's
        /// session: its text screen keeps its step, its story table drops each line it plays.)
        /// </summary>
        [Fact]
        public void GuideRunsFromTheOpeningBattleToItsEnd()
        {
            NewAccountInGuide("guide");
            try
            {
                string[] taps = { "key Mouse0", "click GuidePanel(Clone)/bg", "click GuidePanel(Clone)/Btn" };
                Until(() => Singleton<BattleClient.BattleClient>.me.banch == 2, taps);
                Assert.Equal(2, Singleton<BattleClient.BattleClient>.me.banch);
                Until(() => Player.Program.Find("UiTeamName(Clone)") != null, taps);
                Walk("wait 2", "type UiTeamName(Clone)/Input guide", "click QueDingButton");
                Assert.Equal(StringManager.me.GetById(StringIndex.Name733), Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
                Walk("wait 3", "click SuiJiButton");
                string random = PanelTools.Find<UIInput>(Player.Program.Find("UiTeamName(Clone)"), "Input").label.text;
                Walk("click QueDingButton", "wait 3");
                Assert.Equal(random, UserData.me.player.User.Nick);
                Walk("click GuidePanel(Clone)/bg", "click GuidePanel(Clone)/bg");
                Assert.False(PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel).IsVisible());
                Until(() => Player.Program.Find("UiAcquireTalk(Clone)/MingZi/Label") != null, "click GuidePanel(Clone)/bg", "click GuidePanel(Clone)/Btn");
                Assert.Equal(Table<CardTableData>.me.GetById(1031).CardName, Player.Program.Find("UiAcquireTalk(Clone)/MingZi/Label").GetComponent<UILabel>().text);
                Walk("click UiAcquireTalk(Clone)/Button", "wait 1");
                // the new hero's bond, its partner held, the other not yet
                Assert.Equal("Held for the bond with Priestess: Knight.", Player.Program.Find("UiBindingActivation(Clone)/Acquire/HuoDe").GetComponent<UILabel>().text);
                string instanceStep = StringManager.me.GetById(StringIndex.Name374);
                Until(() => PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).IsVisible() && Player.Program.Find("GuidePanel(Clone)/iconTalk/Label") != null
                    && Player.Program.Find("GuidePanel(Clone)/iconTalk/Label").GetComponent<UILabel>().text == instanceStep,
                    "click UiAcquireTalk(Clone)/Button", "click UiBindingActivation(Clone)/Di", "click GuidePanel(Clone)/bg", "click GuidePanel(Clone)/Btn");
                Assert.Equal(GuideType.MainInstance + 1, (GuideType)GuideManager.me.stepCount);
                Assert.Equal(instanceStep, Player.Program.Find("GuidePanel(Clone)/iconTalk/Label").GetComponent<UILabel>().text);

                // 10101: the line-up's steps place 1031 and 1001 (GridSelectCard1, 2) and start it; 10102 (its dialogue's drag), 10103
                string[] hand = { "click GuidePanel(Clone)/bg", "click GuidePanel(Clone)/Btn", "click UiGuideNewHero(Clone)/QueDing", "click UiTeamUpdate(Clone)/ButtonQueDing",
                    "click UiUpSuccess(Clone)/ButtonBack", "click UiUnlock(Clone)/Bg", "click UiWin(Clone)/ButtonNext", "click UiAcquireTalk(Clone)/Button",
                    "click UiBindingActivation(Clone)/Di", "click UiCallReward(Clone)/Acbuttons/QueDing" };
                Until(() => GuideManager.me.stepCount >= (ulong)GuideType.WinBack, hand);
                Assert.Contains(1031, GameData.Ins.m_gridTempArr);
                Assert.Contains(1001, GameData.Ins.m_gridTempArr);
                GuideFight();
                Until(() => GuideManager.me.stepCount >= (ulong)GuideType.GridGuide5, hand);
                Walk("drag checkTeam0 checkTeam2", "wait 1");
                Until(() => Player.Program.Find("UIBattleDynamicPanel(Clone)") != null, hand);
                GuideFight();
                Until(() => Player.Program.Find("UIBattleDynamicPanel(Clone)") != null, hand);
                GuideFight();
                // 1001's advances (bits 2-4) and its quality raised, back to the map (GuideStepInstance4); 10104 falls to the tutorial's team
                Until(() => GuideManager.me.stepCount >= (ulong)GuideType.GuideStepInstance4, hand);
                Assert.Equal(3, UserData.me.player.Cards[1001].Quality);
                Until(() => Player.Program.Find("UIBattleDynamicPanel(Clone)") != null, hand);
                GuideFight();
                // 1010's level (HeroLevel2), 10105 with 1010 placed (GridSelectCard3)
                Until(() => Player.Program.Find("UIBattleDynamicPanel(Clone)") != null, hand);
                Assert.True(UserData.me.player.Cards[1010].Level > 1);
                Assert.Contains(1010, GameData.Ins.m_gridTempArr);
                GuideFight();
                // 1010's talent strengthened (GuideStep81-86), 10106 and its dialogue's drag (Instance6_76_77)
                Until(() => GuideManager.me.stepCount >= (ulong)GuideType.Instance6_76_78, hand);
                Assert.Equal(1, UserData.me.player.Cards[1010].StepEnhanceLevel[0]);
                Walk("drag checkTeam0 checkTeam4", "wait 1");
                Until(() => Player.Program.Find("UIBattleDynamicPanel(Clone)") != null, hand);
                GuideFight();
                // 10107 and 10108 without the hand; 1001's star-up with their souls (QuickMenuHeroList4 to Talk4)
                string[] map = { "click UiWin(Clone)/ButtonNext", "click UiAcquireTalk(Clone)/Button", "click UiBindingActivation(Clone)/Di", "click UiTeamUpdate(Clone)/ButtonQueDing",
                    "click UiUnlock(Clone)/Bg", "click GuidePanel(Clone)/bg" };
                Stage(map, 101, 7);
                Stage(map, 101, 8);
                Until(() => GuideManager.me.stepCount >= (ulong)GuideType.InstanceBack6, hand);
                Assert.Equal(2, UserData.me.player.Cards[1001].Star);
                Walk("click UiUpSuccess(Clone)/ButtonBack", "wait 1", "click UiCard2(Clone)/AnchorTopLeft/ButtonBack", "wait 1",
                    "click UiListHero(Clone)/AnchorTopLeft/ButtonBack", "wait 2", "click UiMain2(Clone)/AnchorBottomRight/ButtonJuQing", "wait 2");
                // chapter 102 without the hand (10210 gives the divine beast 100001), then 10310 with it: the god tab, the beast (GridInstanceSelectGod)
                for (int n = 1; n <= 10; n++) Stage(map, 102, n);
                Assert.True(UserData.me.player.Cards.ContainsKey(100001));
                Until(() => Player.Program.Find("UIInstance(Clone)/Items/InstanceItem103(Clone)/Mission1") != null && Player.Program.Find("UiWin(Clone)") == null, map);
                Walk("click UIInstance(Clone)/Items/InstanceItem103(Clone)/Mission1", "wait 1", "click UiInstanceDesc(Clone)/StartBattle", "wait 2");
                Until(() => Player.Program.Find("UiCheckTeam1(Clone)/StartBattle") != null, hand);
                Assert.Contains(100001, GameData.Ins.m_gridTempArr);
                Assert.Equal("Fox Spirit", Player.Program.Find("UiCheckTeam1(Clone)/JiFangShenShou").GetComponent<UILabel>().text);
                Walk("click UiCheckTeam1(Clone)/StartBattle");
                GuideFight();
                Assert.Contains(100001, ScreensTests.Start().Store.Find("guide").Fought);
                // the elite tab (InstanceElite) and its first stage won: WinBackThird, the tutorial's end
                Until(() => GuideManager.me.stepCount >= (ulong)GuideType.WinBackThird && Player.Program.Find("UiWin(Clone)") == null, hand);
                Walk("click GuidePanel(Clone)/bg", "click GuidePanel(Clone)/Btn", "wait 1");
                Assert.NotNull(Player.Program.Find("UIInstance(Clone)/Items/InstanceItem201(Clone)"));
                Stage(map, 201, 1);
                Assert.Equal(GuideType.Max, (GuideType)GuideManager.me.stepCount);
            }
            finally
            {
                Game.Ins.isSkipGuid = true;
                ScreensTests.Start().Store.GuideAccounts = false;
            }
        }

        /// <summary>
        /// A guide account taken up again during 1001's advances (the server stand-in holds it at the step a leave saved, 10101-10103
        /// won, 1001's first two slots made): from the main screen the hand leads to the third slot's advance, the talent item 4
        /// tapped, its advance and the quality raised.
        /// </summary>
        [Fact]
        public void GuideTakenUpAgainDuringTheAdvancesMakesTheRestAndRaisesTheQuality()
        {
            MainScreen();
            GameServer.Store store = ScreensTests.Start().Store;
            store.GuideAccounts = true;
            store.Handle("login", new System.Collections.Generic.Dictionary<string, string> { ["uid"] = "guidea" });
            Newtonsoft.Json.Linq.JObject p = store.Find("guidea").Player;
            p["Guide"]["Sequeue"] = (int)GuideType.GuideStep47;
            for (int stage = 10101; stage <= 10103; stage++) p["Instance"]["Instances"][stage.ToString()] = 3;
            p["Cards"]["1031"] = GameServer.Seed.NewCard(store.Tables, 1031);
            p["Cards"]["1001"]["Step"] = 6;
            try
            {
                NewAccountInGuide("guidea");
                Until(() => GuideManager.me.stepCount >= (ulong)GuideType.GuideStep57, "click GuidePanel(Clone)/bg", "click GuidePanel(Clone)/Btn", "click UiUpSuccess(Clone)/ButtonBack");
                Assert.Equal(3, UserData.me.player.Cards[1001].Quality);
            }
            finally
            {
                Game.Ins.isSkipGuid = true;
                store.GuideAccounts = false;
                PanelManage.me.HideAll();
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            }
        }

        /// <summary>A guide's fight: its dialogue tapped through, auto and the speed button on, the hand's taps until the win screen.</summary>
        static void GuideFight()
        {
            Walk("wait 6");
            Until(() => Player.Program.Find("UiDialogCommon(Clone)") == null, "key Mouse0");
            Walk("click ButtonAuto", "click ButtonAccelerate");
            Until(() => PanelManage.me.IsVisiblePanelById(PanelID.BattleWinPanel) || PanelManage.me.IsVisiblePanelById(PanelID.BattleFailPanel),
                "click GuidePanel(Clone)/bg", "click GuidePanel(Clone)/Btn", "key Mouse0");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.BattleWinPanel));
        }

        /// <summary>A stage the hand does not lead to: the map's taps until its stage shows, the stage started through its screens and won.</summary>
        static void Stage(string[] map, int chapter, int n)
        {
            string mission = "UIInstance(Clone)/Items/InstanceItem" + chapter + "(Clone)/Mission" + n;
            Until(() => Player.Program.Find(mission) != null && Player.Program.Find("UiWin(Clone)") == null, map);
            Walk("click " + mission, "wait 1", "click UiInstanceDesc(Clone)/StartBattle", "wait 2", "click UIGrid(Clone)/StartBattle", "wait 2", "click UiCheckTeam1(Clone)/StartBattle");
            GuideFight();
        }

        /// <summary>Back to the SDK's login screen, the guide on (as --guide leaves it and makes new accounts), a sign-in
        /// as a new account.</summary>
        static void NewAccountInGuide(string account)
        {
            MainScreen();
            Run("click HeadCover/HeadSprite", "wait 1", "click GengHuanButton", "click UiDiamondToVigour(Clone)/Button1", "wait 3");
            Game.Ins.isSkipGuid = false;
            ScreensTests.Start().Store.GuideAccounts = true;
            SignIn(account);
        }

        /// <summary>The commands and a second of game time, again and again until the condition holds (200 times at most).</summary>
        static void Until(System.Func<bool> condition, params string[] commands)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Walk(commands);
                FrameLoop.Run(1f);
            }
        }

        /// <summary>The commands, a wait's frames run at once (the guide's walk needs no loading thread to keep up).</summary>
        static void Walk(params string[] commands)
        {
            foreach (string command in commands)
                if (command.StartsWith("wait ")) FrameLoop.Run(float.Parse(command.Substring(5), System.Globalization.CultureInfo.InvariantCulture));
                else Player.Program.Run(command);
        }

        static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }
    }
}
