using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A fight started through the screens as the Player joins them (the chapter map, the stage, the line-up, the
    /// team check), its battle scene made by the Player, the host computing it and the client playing its steps
    /// frame by frame until the end.
    /// </summary>
    public class BattleClientTests
    {
        [Fact]
        public void AnInstanceFightStartedThroughItsScreensEndsOnItsWinScreen()
        {
            ScreensTests.Screens();
            long coin = Singleton<Client.Data.UserData>.me.player.Coin;
            foreach (string command in new[] { "click ButtonJuQing", "wait 2", "click Mission1", "wait 2", "click StartBattle", "wait 2",
                "click UiGridItem_10001", "click UiGridItem_10002", "click UiGridItem_10003", "wait 1", "click UIGrid(Clone)/StartBattle", "wait 2", "click UiCheckTeam1(Clone)/StartBattle", "wait 6" })
            {
                Player.Program.Run(command);
            }
            // the stage's dialogue, a tap a line, then the fight
            while (Player.Program.Find("UiDialogCommon(Clone)") != null)
            {
                Player.Program.Run("press UiDialogCommon(Clone)");
                Player.Program.Run("release UiDialogCommon(Clone)");
                Player.Program.Run("wait 1");
            }
            Player.Program.Run("click ButtonAuto");
            for (int frame = 0; frame < 30 * 300 && !PanelManage.me.IsVisiblePanelById(PanelID.BattleWinPanel); frame++)
            {
                FrameLoop.Step();
            }
            // the win screen shows its exp, coin and drops a moment after it opens
            Player.Program.Run("wait 5");

            // Instance 10101's row: 30 exp and 200 coin, won with three stars.
            UiWin win = PanelManage.me.GetPanel<UiWin>(PanelID.BattleWinPanel);
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.BattleWinPanel));
            Assert.Equal("30", PanelTools.Find<UILabel>(win.Root, "Atrribute/EXP/Label").text);
            Assert.Equal("200", PanelTools.Find<UILabel>(win.Root, "Atrribute/Gold/Label").text);
            Assert.Equal(coin + 200, Singleton<Client.Data.UserData>.me.player.Coin);
            Assert.Equal(3, Singleton<Client.Data.UserData>.me.player.Instance.Instances[10101]);

            // won with three stars, the stage sweeps: one fight's coin
            foreach (string command in new[] { "click UiWin(Clone)/ButtonNext", "wait 3", "click UIInstance(Clone)/Items/InstanceItem101(Clone)/Mission1", "wait 2",
                "click UiInstanceDesc(Clone)/SaoDang/ButtonSaoDang", "wait 3" })
            {
                Player.Program.Run(command);
            }
            Assert.Equal("200", PanelTools.Find<UILabel>(PanelManage.me.getPanelById(PanelID.InstanceSweepPanel).Root,
                "ScrollViewBody/ScrollView/Grid/UiInstanceSweepItem(Clone)/JinBiShu").text);
        }
    }
}
