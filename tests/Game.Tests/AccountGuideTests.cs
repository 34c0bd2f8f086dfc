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
        /// The account's own name is refused with its tip and nothing is sent; a random name, confirmed, becomes
        /// the nick on the team info.
        /// </summary>
        [Fact]
        public void RenameRefusesTheAccountNameAndTakesARandomName()
        {
            MainScreen();
            string account = UserData.me.player.Uid;
            Run("click HeadCover/HeadSprite", "wait 1", "click TeamInfoButtons/Button1", "wait 1",
                "type UiModifyNick(Clone)/Input " + account, "click ModifyTeamBT/Button1", "click ButtonConfirm");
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
            Assert.Equal(account, UserData.me.player.Uid);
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

        static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }
    }
}
