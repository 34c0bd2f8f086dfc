/*
 * Runs the Player as a child dotnet process against an in-process server, writing typed commands
 * to its standard input and reading the scene dump it prints for "show" back through regular
 * expressions. The constructor starts the server, writes its public key to a temp file and
 * launches the Player with the server's address and that file. Output and error lines are gathered
 * on reader threads under locks, and output lines beginning "no active object" are counted.
 * ShowUntil polls the dump until a pattern matches, and Dispose asks the Player to quit before the
 * server stops.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The start as a user meets it: the Player (Program.Main, which boots the scene with Program.Boot) talking to
    /// a server stand-in on loopback, driven by its typed commands, the game's own way from Game.Awake through the
    /// loading screen to the login screen and on to the main screen. The Player runs as its own process: the
    /// engine has one scene per process, and the other tests make theirs in this one.
    /// </summary>
    public class StartTests : IDisposable
    {
        readonly GameServer.Server server = new GameServer.Server();
        readonly Process player;
        readonly StringBuilder output = new StringBuilder();
        readonly StringBuilder errors = new StringBuilder();
        readonly string keyFile = Path.GetTempFileName();
        /// <summary>
        /// Output lines beginning "no active object", counted on the reader thread under the output
        /// lock; the button test expects none.
        /// </summary>
        int missed;

        public StartTests()
        {
            // The server starts first so that its Url and PublicKeyPem are ready to pass as the
            // Player's arguments.
            server.Start();
            File.WriteAllText(keyFile, server.PublicKeyPem);
            var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            // Each argument goes through ArgumentList, so a path with spaces needs no quoting; the
            // first makes dotnet run the Player's own assembly.
            foreach (string a in new[] { typeof(Player.Program).Assembly.Location, "--server", server.Url, "--public-key", keyFile })
                info.ArgumentList.Add(a);
            player = Process.Start(info);
            // Handlers are attached before BeginOutputReadLine, so no line is dropped; the null
            // Data that ends the stream appends only a line break.
            player.OutputDataReceived += (s, e) => { lock (output) { output.AppendLine(e.Data); if (e.Data != null && e.Data.StartsWith("no active object")) missed++; } };
            player.BeginOutputReadLine();
            player.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
            player.BeginErrorReadLine();
        }

        public void Dispose()
        {
            player.StandardInput.WriteLine("quit");
            // Quit first and kill only after ten seconds without exit, so the server is stopped
            // only once the Player is gone or killed.
            if (!player.WaitForExit(10000)) player.Kill();
            server.Stop();
            File.Delete(keyFile);
        }

        /// <summary>Types the commands, then `show` until the screens match (or a minute has passed).</summary>
        Match ShowUntil(string pattern, params string[] commands)
        {
            foreach (string c in commands) player.StandardInput.WriteLine(c);
            // 120 polls of half a second is about one minute; on timeout Match.Empty is returned,
            // whose Success is false, so callers asserting Success fail.
            for (int i = 0; i < 120; i++)
            {
                // Each poll clears the buffer first, so a pattern is tested only against output
                // since the last clear, and after return the buffer holds the last poll's output,
                // which the DoesNotContain checks then read.
                lock (output) output.Clear();
                player.StandardInput.WriteLine("show");
                Thread.Sleep(500);
                Match m;
                lock (output) m = Regex.Match(output.ToString(), pattern);
                if (m.Success) return m;
            }
            return Match.Empty;
        }

        [Fact]
        public void AnEmptyAccountNameShowsTheGamesTip()
        {
            Assert.True(ShowUntil(@"UILogin\(Clone\)\s+loginBtn").Success);

            // The type command names the field but gives no text, so the account name stays empty.
            Match tip = ShowUntil(@"TipsLabel \[label: ""(.*)""\]", "type Login Input", "click loginBtn");

            Assert.Equal("Please enter an account name.", tip.Groups[1].Value);   // StringTable 611
            Assert.DoesNotContain("UiMain2(Clone)", output.ToString());
        }

        [Fact]
        public void ALoginReachesTheMainScreenWithTheServersPlayer()
        {
            Assert.True(ShowUntil(@"UILogin\(Clone\)\s+loginBtn").Success);

            // Group 1 is the team level and group 2 the nick under TouXiang, group 3 the coin and
            // group 4 the diamond count; each [\s\S]* spans the lines between them.
            Match main = ShowUntil(@"UiMain2\(Clone\)[\s\S]*TouXiang\s+Label \[label: ""(.*)""\]\s+Label \[label: ""(.*)""\]"
                + @"[\s\S]*CoinSprite\s+BgSprite\s+Label \[label: ""(.*)""\][\s\S]*DiamoadSprite\s+BgSprite\s+Label \[label: ""(.*)""\]",
                "type Login Input captain", "click loginBtn");

            Assert.True(main.Success);
            Newtonsoft.Json.Linq.JObject player = server.Store.Find("captain").Player;
            Assert.DoesNotContain("UILogin(Clone)", output.ToString());
            Assert.Equal((string)player["TeamLevel"], main.Groups[1].Value);
            Assert.Equal("captain", main.Groups[2].Value);
            Assert.Equal((string)player["Coin"], main.Groups[3].Value);
            Assert.Equal((string)player["Diamond"], main.Groups[4].Value);
            // and the main scene loaded under it, with no error or exception logged on the way
            Assert.True(ShowUntil(@"UiMain2\(Clone\)", "wait 2").Success);
            // Trim removes the bare line breaks left by end-of-stream lines, so only real error
            // text fails this.
            lock (errors) Assert.Equal("", errors.ToString().Trim());
        }

        [Fact]
        public void EachButtonOfTheMainScreenOpensItsScreenWithNothingLogged()
        {
            Assert.True(ShowUntil(@"UILogin\(Clone\)\s+loginBtn").Success);
            Assert.True(ShowUntil(@"UiMain2\(Clone\)", "type Login Input captain", "click loginBtn").Success);
            player.StandardInput.WriteLine("wait 3");   // the replies that follow the login (events, drop rates) come in

            // each button, then the close of its screen where that screen hides the main one
            foreach (string step in new[] {
                "AnchorBottomRight/ButtonJuQing UIInstance(Clone)/AnchorTopLeft/Button_Back",
                "AnchorBottomRight/ButtonActive UiActivityMain4(Clone)/AnchorTopLeft/Button_Back",
                "AnchorBottomRight/ButtonZhaoHuan Uidrawcard(Clone)/AnchorTopLeft/ButtonBack",
                "AnchorTopRight/ButtonGrowth UiGrowthFund(Clone)/CloseButton",
                "AnchorTopRight/ButtonEmail UiEmailMain(Clone)/ButtonClose",
                "AnchorTopRight/QiRiLiBao UiSevenDayLogin(Clone)/ButtonClose",
                "AnchorTopLeft/HeadCover/Vip UiVipMain(Clone)/Close",
                "AnchorTopLeft/HeadCover/LiBao UiVipMain(Clone)/Close",
                "AnchorTopLeft/HeadCover/HeadSprite UiTeamInfo(Clone)/TeamInfoButtons/ButtonBack",
                "AnchorTopLeft/GiftButton UiEvents(Clone)/CloseButton",
                "AnchorTopLeft/SignButton UISign(Clone)/CloseButton/CloseButton",
                "AnchorTopLeft/FirstRerchargeButton UiFirstRechargeReward(Clone)/CloseButton",
                "AnchorTop/TopArea/CoinSprite/JiaSprite UiDiamondToCoin(Clone)/ButtonBack",
                "AnchorTop/TopArea/DiamoadSprite/JiaSprite UiVipMain(Clone)/Close",
                "AnchorTop/TopArea/VigourSprite/JiaSprite UiDiamondToVigour(Clone)/ButtonBack",
                "AnchorBottomLeft/LiaoTian/ButtonChat",
                "AnchorBottomLeft/LiaoTian/ButtonSet UiChatSet(Clone)/ButtonClose",
                "AnchorBottomLeft/ButtonShop UiShopMain2(Clone)/AnchorTopLeft/ButtonBack",
                "AnchorBottomLeft/ButtonBag UiBagMain(Clone)/AnchorTopLeft/ButtonBack",
                "AnchorBottomLeft/Buttonrenwu UiTask(Clone)/AnchorTopLeft/ButtonBack",
                "AnchorBottomLeft/ButtonCard UiListHero(Clone)/AnchorTopLeft/ButtonBack",
                "AnchorTopRight/FuLiReward" })
            {
                // Each step is a main-screen path, then optionally a space and the close button of
                // the screen it opens; commands are queued without waiting and the Player runs
                // them in order.
                string[] clicks = step.Split(' ');
                player.StandardInput.WriteLine("click UiMain2(Clone)/" + clicks[0]);
                player.StandardInput.WriteLine("wait 1");
                if (clicks.Length > 1) player.StandardInput.WriteLine("click " + clicks[1]);
            }

            // Waiting for the screen left open by the last step also means every queued command
            // has run before the miss count and errors are checked.
            Assert.True(ShowUntil(@"UiTimedLogin\(Clone\)", "wait 2").Success);
            Assert.Equal(0, missed);
            lock (errors) Assert.Equal("", errors.ToString().Trim());
        }
    }
}
