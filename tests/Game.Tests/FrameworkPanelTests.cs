using System.Collections.Generic;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Screens switched through Game.SwitchPanel the way the game does it, on PanelManage and
    /// PanelBase.
    /// </summary>
    public class FrameworkPanelTests
    {
        /// <summary>A screen with a close button, as the screens of UI/ are built.</summary>
        public abstract class TestPanel : PanelBase
        {
            public int shown;

            protected override void Initimp(List<GameObject> prefabs)
            {
                m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
                SetVisible(false);
            }

            protected override void onShow()
            {
                shown++;
            }

            public void ClickClose()
            {
                UIEventListener.Get(m_clostBtn).onClick(m_clostBtn);
            }
        }

        public class TaskScreen : TestPanel
        {
            public override string GetResPath() { return "UiTask.prefab"; }
            public override PanelID GetPanelID() { return PanelID.TaskPanel; }
        }

        public class BagScreen : TestPanel
        {
            public override string GetResPath() { return "UIBag.prefab"; }
            public override PanelID GetPanelID() { return PanelID.BagPanel; }
        }

        [Fact]
        public void SwitchingOpensTheScreenAndClosingGoesBackToTheOneBefore()
        {
            GameObject uiRoot = new GameObject("UI Root");
            global::Game game = new GameObject("Game").AddComponent<global::Game>();
            // The screens of a start that an earlier test ran in this process are set aside and come back after.
            PanelManage started = PanelManage.me;
            PanelID startedPanelId = GameData.m_panelId;
            PanelManage.me = null;
            GameData.m_panelId = PanelID.Null;
            PanelManage.me.AddPanelFactory(PanelID.TaskPanel, new PanelFactory<TaskScreen>());
            PanelManage.me.AddPanelFactory(PanelID.BagPanel, new PanelFactory<BagScreen>());
            PanelManage.me.addResource(PanelID.TaskPanel, "UiTask");
            PanelManage.me.addResource(PanelID.BagPanel, "UIBag");
            try
            {
                game.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TaskPanel);
                TaskScreen task = PanelManage.me.GetPanel<TaskScreen>(PanelID.TaskPanel);
                Assert.True(task.IsVisible());
                Assert.Same(PanelManage.me.getRoot().transform, task.Root.transform.parent);

                game.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BagPanel);
                BagScreen bag = PanelManage.me.GetPanel<BagScreen>(PanelID.BagPanel);
                Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.BagPanel));

                bag.ClickClose();

                Assert.False(bag.IsVisible());
                Assert.True(task.IsVisible());
                Assert.Equal(2, task.shown);
                Assert.Equal(PanelID.TaskPanel, GameData.m_panelId);

                // a screen switched to again from one it opened (the tower as its buff shop closes) goes back past its own entry
                game.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BagPanel);
                game.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TaskPanel);
                game.BackJumpInitNull();
                game.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BagPanel);
                bag.ClickClose();
                Assert.True(task.IsVisible() && !bag.IsVisible());
            }
            finally
            {
                PanelManage.Release();
                PanelManage.me = started;
                GameData.m_panelId = startedPanelId;
                // Gone before a later test's frames would start this Game (the start runs once).
                Object.DestroyImmediate(game.gameObject);
                Object.DestroyImmediate(uiRoot);
            }
        }
    }
}
