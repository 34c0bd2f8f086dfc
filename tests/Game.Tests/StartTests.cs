using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UI;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Tests
{
    /// <summary>
    /// The start as a user meets it: Player.Program.Boot with the server stand-in on loopback, the game's own way
    /// from Game.Awake through the loading screen to the login screen, and from there to the main screen.
    /// One scene for the class (the engine has one); the login screen's test runs before the one that leaves it.
    /// </summary>
    [TestCaseOrderer("Tests.StartTests+ByName", "Game.Tests")]
    public class StartTests
    {
        static GameServer.Server server;

        static void BootOnce()
        {
            if (server != null) return;
            server = new GameServer.Server();
            server.Start();
            Player.Program.Boot(server.Url, server.PublicKeyPem);
        }

        /// <summary>Frames at the clock's pace (the tables load on the game's own threads) until the condition holds.</summary>
        static bool Until(Func<bool> done, float seconds = 30)
        {
            for (float t = 0; t < seconds; t += FrameLoop.FrameTime)
            {
                if (done()) return true;
                FrameLoop.Step();
                Thread.Sleep(5);
            }
            return done();
        }

        static string Label(string path)
        {
            return Player.Program.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void A_AnEmptyAccountNameShowsTheGamesTip()
        {
            BootOnce();
            Assert.True(Until(() => Player.Program.Find("UILogin(Clone)/loginBtn") != null));

            Player.Program.Run("type UILogin(Clone)/Login Input");
            Player.Program.Run("click UILogin(Clone)/loginBtn");

            Assert.Contains("[label: \"" + Singleton<StringManager>.me.GetById(StringIndex.Name611) + "\"]", Player.Program.Show());
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.MainPanel));
        }

        [Fact]
        public void B_ALoginReachesTheMainScreenWithTheServersPlayer()
        {
            BootOnce();
            Assert.True(Until(() => Player.Program.Find("UILogin(Clone)/loginBtn") != null));

            Player.Program.Run("type UILogin(Clone)/Login Input captain");
            Player.Program.Run("click UILogin(Clone)/loginBtn");
            Assert.True(Until(() => PanelManage.me.IsVisiblePanelById(PanelID.MainPanel)));

            Newtonsoft.Json.Linq.JObject player = server.Store.Find("captain").Player;
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.LoginPanel));
            Assert.Equal("captain", Label("UiMain2(Clone)/AnchorTopLeft/HeadCover/Label"));
            Assert.Equal((string)player["TeamLevel"], Label("UiMain2(Clone)/AnchorTopLeft/HeadCover/TouXiang/Label"));
            Assert.Equal((string)player["Coin"], Label("UiMain2(Clone)/AnchorTop/TopArea/CoinSprite/BgSprite/Label"));
            Assert.Equal((string)player["Diamond"], Label("UiMain2(Clone)/AnchorTop/TopArea/DiamoadSprite/BgSprite/Label"));
        }

        public class ByName : ITestCaseOrderer
        {
            public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
            {
                return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
            }
        }
    }
}
