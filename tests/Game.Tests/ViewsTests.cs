using Client.Data;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What the views that are not on disk hold that the code reads, through the Player's typed commands: the card
    /// screen's slot names, the summon stage's reveal clip event, the settings toggles' first state.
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

        /// <summary>A summon's result screen shows what the call gave (a new player holds the three heroes, so the call
        /// gives a hero's souls and no reveal; a new hero's reveal waits for the summon stage's clip event).</summary>
        [Fact]
        public void SummonEndsOnItsResult()
        {
            MainScreen();
            Run("click ButtonZhaoHuan", "wait 3", "click GoldDraw/JinBiZhaoHuan", "wait 10");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.CallRewardPanel));
        }

        /// <summary>With music on (as a first start has it), the settings screen shows it on and the first click turns
        /// it off.</summary>
        [Fact]
        public void FirstClickOnMusicTurnsItOff()
        {
            PlayerPrefabManager.me.SetToLocalBool(PlayerPreName.SoundMusicBool, true);
            MainScreen();
            Run("click HeadCover/HeadSprite", "wait 1", "click SheZhiButton", "wait 1");
            Assert.Null(Player.Program.Find("soundPanel/Music/Guan"));
            Run("click soundPanel/Music/MusicButton");
            Assert.False(GameData.Ins.canMusicPlay);
            Assert.NotNull(Player.Program.Find("soundPanel/Music/Guan"));
        }
    }
}
