using Client.Data;
using UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Player's commands that jobs need beyond a click, typed after the start and a login as a user types them.
    /// </summary>
    public class CommandsTests
    {
        /// <summary>
        /// The bag's third tab by NAME#N; the instance screen's chest preview held by a press and let go by its
        /// release; a line-up's hero dragged to the next position; Escape opens the quit dialog.
        /// </summary>
        [Fact]
        public void TabsByNumberPressAndReleaseDragAndKeysReachTheirScreens()
        {
            ScreensTests.Screens();
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonBag", "click UiBagMain(Clone)/Scroll View/Grid/UiBagMainItem", "wait 1",
                "click UIBag(Clone)/TabParent/BagTab#3");
            Assert.Equal(UiBagData.ListArea.Filter.StarStone, UiBagData.me.listArea.filter);

            Run("click UIBag(Clone)/AnchorTopLeft/Button_Back", "click UiBagMain(Clone)/AnchorTopLeft/ButtonBack",
                "click UiMain2(Clone)/AnchorBottomRight/ButtonJuQing", "wait 3",
                "press UIInstance(Clone)/AnchorBottomRight/StarReward/Tong/Close");
            PanelBase tips = PanelManage.me.GetPanel<UiInstanceBoxTips>(PanelID.InstanceBoxTips);
            Assert.True(tips.IsVisible());
            Run("release UIInstance(Clone)/AnchorBottomRight/StarReward/Tong/Close");
            Assert.False(tips.IsVisible());

            Run("click UIInstance(Clone)/Items/InstanceItem101(Clone)/Mission1", "wait 1", "click UiInstanceDesc(Clone)/StartBattle", "wait 1",
                "click UiGridItem_10001", "click UIGrid(Clone)/StartBattle", "click UiDiamondToVigour(Clone)/Button1", "wait 1",
                "drag checkTeam0 checkTeam1");
            Assert.Equal(new[] { 0, 10001 }, GameData.Ins.m_gridTempArr[0..2]);

            Run("key Escape");
            Assert.True(PanelManage.me.GetPanel<UIQuit>(PanelID.UIQUIT).IsVisible());
        }

        static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }
    }
}
