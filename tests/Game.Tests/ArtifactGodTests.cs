using Client.Data;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The artifacts and divine beasts typed into the Player after the start and a login, from the main screen, as a
    /// player runs them: an artifact put on a hero, levelled and starred; the beasts levelled, practised to a star, their
    /// talents raised, and a beast stage fought.
    /// </summary>
    public class ArtifactGodTests
    {
        const string EquipTab = "click UiCardTab/mBtnPrefab(Clone)#3";
        const string God = "click UiMain2(Clone)/AnchorBottomLeft/ButtonZhaoHuanShou";
        const string Main = "click UiGodAnimalMain(Clone)/";

        /// <summary>Artifact level: the Sky Blade put on the first hero's attack slot, strengthened a level.</summary>
        [Fact]
        public void ArtifactPutOnAndStrengthened()
        {
            Net.Data.Artifect blade = Wear(0, "Sky Blade");
            int level = blade.Level;
            CardJobsTests.Run("click UiArtifactMain(Clone)/Tab/QiangHua", "wait 1", "click UiArtifactMain(Clone)/QiangHua/QiangHuaButton", "wait 2");

            Assert.Equal(400101, blade.ArtifactId);
            Assert.Equal(level + 1, UserData.me.player.Bag.Artifact[blade.Id].Level);
            Assert.Equal((level + 1).ToString(), Player.Program.Find("UiArtifactMain(Clone)/QiangHua/Level").GetComponent<UILabel>().text);
        }

        /// <summary>Artifact star: the Sky Shield's star takes its ten pieces and brings its next star's skills; the next
        /// star lacks pieces and shows where to get them; the artifact shop (the summon's artifact chest) sells its piece for its points.</summary>
        [Fact]
        public void ArtifactStarTakesItsPiecesThenLacksThem()
        {
            Net.Data.Artifect shield = Wear(1, "Sky Shield");
            CardJobsTests.Run("click UiArtifactMain(Clone)/Tab/ShengXing", "wait 1", "click UiArtifactMain(Clone)/ShengXing/ShengXingButton", "wait 2");

            Assert.Equal(1, UserData.me.player.Bag.Artifact[shield.Id].Star);
            Assert.Equal(0, UiBagData.me.GetDrugCountById(4001020));
            CardJobsTests.Run("click UiUpSuccess(Clone)/ButtonBack", "wait 1");
            Assert.Equal("[Skill 1]\u00a0Iron Wall：Raises defence by 10%.", Player.Program.Find("UiArtifactMain(Clone)/ShengXing/Skill/SkillShuoMing1").GetComponent<UILabel>().text);
            CardJobsTests.Run("click UiArtifactMain(Clone)/ShengXing/ShengXingButton");
            Assert.Equal("Not enough materials.", CardJobsTests.Tip());
            Assert.Equal(4001020, PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel).m_GainItemId);
            CardJobsTests.Start("click UiMain2(Clone)/AnchorBottomRight/ButtonZhaoHuan", "wait 3", "click EnchantDraw/Button", "wait 2",
                "click UiSelectChest(Clone)/ArtifactChest", "wait 2", "click UiEnchantChest(Clone)/JiFenDuiHuan/Button", "wait 2");
            Assert.Equal("Sky Shield Piece", Player.Program.Find("UiEnchantShop(Clone)/Scroll View/grid/UiEnchantShopItem(Clone)#2/nameLabel").GetComponent<UILabel>().text);
            int points = UserData.me.player.GloryCoin;
            CardJobsTests.Run("click UiEnchantShop(Clone)/Scroll View/grid/UiEnchantShopItem(Clone)#2", "wait 1", "click UiShopJiFenBuy(Clone)/Button", "wait 2");
            Assert.Equal(1, UiBagData.me.GetDrugCountById(4001020));
            Assert.Equal(points - 10, UserData.me.player.GloryCoin);
        }

        /// <summary>Composing from the refine tab (the armour's, put on): the Iron Sword Pieces' most (four swords) made as equipment (the bag's
        /// equipment, which the slots' lists read), not as items.</summary>
        [Fact]
        public void SwordsComposedFromTheRefineTabAreEquipment()
        {
            CardJobsTests.Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonCard", "wait 2", "click UiListHero(Clone)/List/ScrollView/Grid/HeroCard(Clone)",
                "wait 2", EquipTab, "wait 2", "click UiCardMain/UiCardEquipGroup/pEquipsBg__1", "wait 2", "press UiCardEquipMain/ScrollViewBody/ScrollView/Grid/000",
                "release UiCardEquipMain/ScrollViewBody/ScrollView/Grid/000", "wait 2", "click UiCardEquip2/XieXiaButton", "wait 2",
                "click UiCardEquip2/ScrollViewBody/ScrollView/Grid/QiangHua/QiangHuaButton", "wait 2", "click UiEquipUpStar(Clone)/Tab2", "wait 2",
                "click JingLian/ShowPanel/ShengJi", "wait 2", "click UiEquipSelectDaoJu(Clone)/Down/ScrollView/Grid/UiEquipSelectDaoJuItem(Clone)/XuanZe", "wait 2");
            int Swords() => System.Linq.Enumerable.Count(UserData.me.player.Bag.Equip.Values, e => e.EquipId == 200101);
            int swords = Swords();
            CardJobsTests.Run("click UiEquipHeCheng(Clone)/MaxBtn", "click UiEquipHeCheng(Clone)/ShiYongBtn", "wait 2");

            Assert.Equal(swords + 4, Swords());
            Assert.Equal(0, UiBagData.me.GetDrugCountById(200101));
        }

        /// <summary>Equipment star: with the Refining Stones all sold the sword's star names the stone short; OK raises the star,
        /// the stone bought for its 10 diamonds, and takes a Refining Powder held.</summary>
        [Fact]
        public void EquipStarShortOfItsStoneBuysIt()
        {
            CardJobsTests.Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonBag", "wait 2", "click UiBagMain(Clone)/Scroll View/Grid/UiBagMainItem", "wait 2");
            CardJobsTests.Run("click " + CardJobsTests.Row("UIBag(Clone)/ScrollViewList/grid", "Icon", "Item300101"), "wait 1", "click UIBag(Clone)/DetailPanel/GetBtn",
                "wait 1", "click UIBagSellPanel(Clone)/MaxBtn", "click UIBagSellPanel(Clone)/SaleBtn", "wait 2");
            CardJobsTests.Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonCard", "wait 2", "click UiListHero(Clone)/List/ScrollView/Grid/HeroCard(Clone)",
                "wait 2", EquipTab, "wait 2", "click UiCardMain/UiCardEquipGroup/pEquipsBg__0", "wait 2", "press UiCardEquipMain/ScrollViewBody/ScrollView/Grid/000",
                "release UiCardEquipMain/ScrollViewBody/ScrollView/Grid/000", "wait 2", "click UiCardEquip2/XieXiaButton", "wait 2",
                "click UiCardEquip2/ScrollViewBody/ScrollView/Grid/QiangHua/QiangHuaButton", "wait 2", "click UiEquipUpStar(Clone)/Tab3", "wait 2",
                "click UpStar/ShowPanel/ShengXingButton", "wait 1");
            Net.Data.Equip sword = UserData.me.player.Bag.Equip[UserData.me.player.Cards[UiCardData.me.card.card.Id].Equips[0]];
            long diamond = UserData.me.player.Diamond, powder = UiBagData.me.GetDrugCountById(308);
            Assert.Equal("Not enough of item 300101. Star up anyway?", Player.Program.Find("UiDiamondToVigour(Clone)/ShowLbl").GetComponent<UILabel>().text);
            Assert.Equal(0, sword.Star);
            CardJobsTests.Run("click UiDiamondToVigour(Clone)/Button1", "wait 2");

            Assert.Equal(1, UserData.me.player.Bag.Equip[sword.Id].Star);
            Assert.Equal(diamond - 10, UserData.me.player.Diamond);
            Assert.Equal(powder - 1, UiBagData.me.GetDrugCountById(308));
        }

        /// <summary>Hero level: the first hero levelled by the button to the team level, where it is refused, as the beasts'
        /// (in a class of its own account: the card jobs' gem slots read the first hero below level 34), and so is a Large EXP Draught, kept.</summary>
        [Fact]
        public void HeroLevelsToTheTeamLevelAndNoFurther()
        {
            CardJobsTests.Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonCard", "wait 2", "click UiListHero(Clone)/List/ScrollView/Grid/HeroCard(Clone)", "wait 2");
            while (UiCardData.me.card.card.Level < UserData.me.player.TeamLevel) CardJobsTests.Run("click UiCardMain/btnUpgradLevel", "wait 0.6");
            CardJobsTests.Run("click UiCardMain/btnUpgradLevel", "wait 0.6");

            Assert.Equal("Hero level cannot pass the team level.", CardJobsTests.Tip());
            int draughts = UiBagData.me.GetDrugCountById(2003);
            CardJobsTests.Run("click UiCardMain/btnUpgradLevelPanel", "wait 2", "click UiCardLevelUpMain(Clone)/DaJinYanYao/Button", "wait 1", "click UiCardLevelUpMain(Clone)/CloseButton");
            Assert.Equal(draughts, UiBagData.me.GetDrugCountById(2003));
            Assert.Equal(UserData.me.player.TeamLevel, UserData.me.player.Cards[UiCardData.me.card.card.Id].Level);
        }

        /// <summary>Beast level: the Fox Spirit a level up by the button, its power stepping (1350 to 1357, its hp and attack
        /// with it), then fed two small draughts (100 EXP, short of the next level), a draught not held refused; put at level 10 (and 49), the button raises
        /// it past 10 (11, 12) and to the team level 50, where it is refused.</summary>
        [Fact]
        public void BeastLevelsByTheButtonAndByDraughts()
        {
            CardJobsTests.Start(God, "wait 2");
            int level = UserData.me.player.Cards[100001].Level;
            Assert.Equal("1350", Player.Program.Find("UiGodAnimalMain(Clone)/UpLevelAndStar/mGodFp").GetComponent<UILabel>().text);
            CardJobsTests.Run(Main + "UpLevelAndStar/ShengJi/Button", "wait 2");
            Assert.Equal(level + 1, UserData.me.player.Cards[100001].Level);
            Assert.Equal("1357", Player.Program.Find("UiGodAnimalMain(Clone)/UpLevelAndStar/mGodFp").GetComponent<UILabel>().text);
            const string Shown = "UiGodAnimalMain(Clone)/UiAnchorLeft/ShuXing/ShuXingXianShi/";
            Assert.Equal("HP:\u00a01206, Attack:\u00a0151", Player.Program.Find(Shown + "ShengMing").GetComponent<UILabel>().text + ", "
                + Player.Program.Find(Shown + "GongJi").GetComponent<UILabel>().text);
            CardJobsTests.Run(Main + "UpLevelAndStar/ShengJi/JiaButton", "wait 2", "click UiCardLevelUpMain(Clone)/XiaoJinYanYao/Button", "wait 2",
                "click UiCardLevelUpMain(Clone)/XiaoJinYanYao/Button", "wait 2", "click UiCardLevelUpMain(Clone)/ZhongJinYanYao/Button", "wait 0.3");
            Assert.Equal("Not enough Beast Draught.", CardJobsTests.Tip());
            CardJobsTests.Run("click UiCardLevelUpMain(Clone)/CloseButton");

            Assert.Equal(level + 1, UserData.me.player.Cards[100001].Level);
            Assert.Equal(100, UserData.me.player.Cards[100001].Exp);

            Newtonsoft.Json.Linq.JToken fox = ScreensTests.Start().Store.Find("screens").Player["Cards"]["100001"];
            foreach (int from in new[] { 10, 11, 49 })
            {
                fox["Level"] = from;
                CardJobsTests.Run(Main + "UpLevelAndStar/ShengJi/Button", "wait 1");
                Assert.Equal((from + 1) + " 0/" + (from + 1) * 100, Text("mGodLevel") + " " + Text("mGodProgram"));
            }
            CardJobsTests.Run(Main + "UpLevelAndStar/ShengJi/Button");
            Assert.Equal("The beast's level cannot pass the team level.", CardJobsTests.Tip());
        }

        static string Text(string label)
        {
            return Player.Program.Find("UiGodAnimalMain(Clone)/UpLevelAndStar/" + label).GetComponent<UILabel>().text;
        }

        /// <summary>Beast star and break: a common practice and a better one (its toggle picked: 2 stones, 100 coin) fill the Fox
        /// Spirit's star bar (170 of 100), its star rises, and its power with it; a best practice (5 stones) past the stones held sends nothing,
        /// like ten practices it lacks stones and shows where to get them.</summary>
        [Fact]
        public void BeastPractisesToItsNextStar()
        {
            CardJobsTests.Start(God, "wait 2", Main + "BottomButtin/ShengXingButton", "wait 1", Main + "UpLevelAndStar/ShengJi/TuPoButton", "wait 2");
            int stones = UiBagData.me.GetDrugCountById(5001), fp = UserData.me.player.Cards[100001].Fp;
            long coin = UserData.me.player.Coin;
            CardJobsTests.Run("click UiTuPo(Clone)/JinBiButton", "wait 2", "click UiTuPo(Clone)/XiuLianClass/GaoJi/Toggle", "click UiTuPo(Clone)/JinBiButton", "wait 2");
            Assert.Equal("170/100", Player.Program.Find("UiTuPo(Clone)/ShengJi/JinYan/Shu").GetComponent<UILabel>().text);
            Assert.Equal(coin - 100, UserData.me.player.Coin);
            CardJobsTests.Run("click UiTuPo(Clone)/LiJiShengXing", "wait 2");

            Assert.Equal(2, UserData.me.player.Cards[100001].Star);
            Assert.Equal(stones - 3, UiBagData.me.GetDrugCountById(5001));
            CardJobsTests.Run("click UiUpSuccess(Clone)/ButtonBack", "wait 1");
            string bar = Player.Program.Find("UiTuPo(Clone)/ShengJi/JinYan/Shu").GetComponent<UILabel>().text;
            CardJobsTests.Run("click UiTuPo(Clone)/XiuLianClass/HaoHua/Toggle", "click UiTuPo(Clone)/JinBiButton", "wait 1");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.GainPanel));
            CardJobsTests.Run("click UiGain(Clone)/UiItemGain/CloseButton", "wait 1");
            Assert.Equal(stones - 3, UiBagData.me.GetDrugCountById(5001));
            Assert.Equal(bar, Player.Program.Find("UiTuPo(Clone)/ShengJi/JinYan/Shu").GetComponent<UILabel>().text);
            CardJobsTests.Run("click UiTuPo(Clone)/ZuanShiButton");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.GainPanel));
            CardJobsTests.Run("wait 1");
            Assert.Equal(5001, PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel).m_GainItemId);
            Assert.True(UserData.me.player.Cards[100001].Fp > fp);
            Assert.Equal(UserData.me.player.Cards[100001].Fp.ToString(), Player.Program.Find("UiGodAnimalMain(Clone)/UpLevelAndStar/mGodFp").GetComponent<UILabel>().text);
        }

        /// <summary>Beast's third star: the Azure Dragon, 250 star exp given and a common practice (300), rises to star 2 and on to
        /// star 3, whose stars and bar its screen shows; given star 5, it rises to star 6 (a moon), practises on, and its screen opens again.</summary>
        [Fact]
        public void BeastRisesToItsThirdStar()
        {
            CardJobsTests.Start();
            ScreensTests.Start().Store.Find("screens").Player["Cards"]["100002"]["ExpStar"] = 250;
            CardJobsTests.Run(God, "wait 2", Main + "AnchorTopLeft/ScrollView/ScrollView/TouXiang(Clone)#2", "wait 1", Main + "BottomButtin/ShengXingButton",
                "wait 1", Main + "UpLevelAndStar/ShengJi/TuPoButton", "wait 2", "click UiTuPo(Clone)/JinBiButton", "wait 2", "click UiTuPo(Clone)/LiJiShengXing",
                "wait 2", "click UiUpSuccess(Clone)/ButtonBack", "wait 1", "click UiTuPo(Clone)/LiJiShengXing", "wait 2");

            Assert.Equal(3, UserData.me.player.Cards[100002].Star);
            Assert.Equal("300/300", Text("mGodProgram"));
            ScreensTests.Start().Store.Find("screens").Player["Cards"]["100002"]["Star"] = 5;
            CardJobsTests.Run("click UiUpSuccess(Clone)/ButtonBack", "wait 1", "click UiTuPo(Clone)/LiJiShengXing", "wait 2", "click UiUpSuccess(Clone)/ButtonBack",
                "wait 1", "click UiTuPo(Clone)/JinBiButton", "wait 2", Main + "AnchorTopLeft/ButtonBack", "wait 2", God, "wait 2",
                Main + "AnchorTopLeft/ScrollView/ScrollView/TouXiang(Clone)#2", "wait 1", Main + "BottomButtin/ShengXingButton", "wait 1");
            Assert.Equal("350/600 FuBen/Yue01", Text("mGodProgram") + " "
                + Player.Program.Find("UiGodAnimalMain(Clone)/UpLevelAndStar/Stars0").GetComponent<UISprite>().spriteName);
        }

        /// <summary>Beast talents: the Azure Dragon's Bite cannot pass the beast's level 1; a level up, and Bite rises a level
        /// for one soul.</summary>
        [Fact]
        public void BeastTalentRisesUpToItsLevel()
        {
            const string Bite = Main + "JiNeng/gridLeft/000/btn";
            CardJobsTests.Start(God, "wait 2", Main + "AnchorTopLeft/ScrollView/ScrollView/TouXiang(Clone)#2", "wait 1", Main + "BottomButtin/JiNengButton",
                "wait 1", Bite);
            Assert.Equal("Needs level 2.", CardJobsTests.Tip());
            CardJobsTests.Run(Main + "BottomButtin/ShengJiButton", "wait 1", Main + "UpLevelAndStar/ShengJi/Button", "wait 2", Main + "BottomButtin/JiNengButton",
                "wait 1", Bite, "wait 2");

            Assert.Equal(120102, UserData.me.player.Cards[100002].Talent[0]);
            Assert.Equal("2", Player.Program.Find("UiGodAnimalMain(Clone)/JiNeng/gridLeft/000/level").GetComponent<UILabel>().text);
            Assert.Equal(2, UiBagData.me.GetDrugCountById(5099));
        }

        /// <summary>A beast's fight: stage 80101 of the beast activity won, its first drops given and one of the day's three
        /// attempts spent; its sweep asks for VIP 5.</summary>
        [Fact]
        public void BeastStageWonThenItsSweepAsksForVip()
        {
            const string Beast = "click UiShenYuanLaoLong(Clone)/ScrollViewBody/ScrollView/Grid/ShenShou0/";
            const string Stage = Beast + "ErJiJieMian/ScrollViewBody/ScrollView/Grid/UiInsItem/NanDu1";
            CardJobsTests.Start();
            int stones = UiBagData.me.GetDrugCountById(5001);
            CardJobsTests.Run("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 2", "click Grid/Item5", "wait 1", "click GoTo", "wait 3",
                Beast + "YiJiJieMian/Tu", "wait 1", Stage, "wait 2", "click StartBattle", "wait 2");
            foreach (int hero in new[] { 10001, 10002, 10003 })
                if (System.Array.IndexOf(GameData.Ins.m_gridTempArr, hero) < 0) CardJobsTests.Run("click UiGridItem_" + hero);
            CardJobsTests.Run("click UIGrid(Clone)/StartBattle", "wait 2", "click UiCheckTeam1(Clone)/StartBattle", "wait 6", "click ButtonAuto");
            for (int frame = 0; frame < 30 * 300 && !PanelManage.me.IsVisiblePanelById(PanelID.BattleWinPanel); frame++) FrameLoop.Step();
            CardJobsTests.Run("wait 5");

            Assert.Equal(3, UserData.me.player.Instance.Instances[80101]);
            Assert.Equal(stones + 2, UiBagData.me.GetDrugCountById(5001));
            CardJobsTests.Run("click UiWin(Clone)/ButtonNext", "wait 3");
            Assert.Equal("Attempts left:\u00a02", Player.Program.Find("UiShenYuanLaoLong(Clone)/CiShu").GetComponent<UILabel>().text);
            CardJobsTests.Run(Beast + "YiJiJieMian/Tu", "wait 1", Stage + "/Button");
            Assert.Equal("Reach VIP 5 to sweep.", CardJobsTests.Tip());
            CardJobsTests.Run("click UiShenYuanLaoLong(Clone)/AnchorTopLeft/ButtonBack", "wait 3");
        }

        /// <summary>Artifact growth master: the lowest level of the two artifacts worn, in tens; one at level 0 makes it 0.</summary>
        [Fact]
        public void ArtifactGrowthMasterTakesTheLowestLevel()
        {
            ScreensTests.Screens();
            var artifacts = UserData.me.player.Bag.Artifact;
            artifacts[990001] = new Net.Data.Artifect { Id = 990001, ArtifactId = 400101, Level = 0 };
            artifacts[990002] = new Net.Data.Artifect { Id = 990002, ArtifactId = 400102, Level = 45 };
            var card = new Card { card = new Net.Data.Card { Artifacts = new System.Collections.Generic.Dictionary<int, long> { [0] = 990001, [1] = 990002 } },
                data = new CardTableData { Id = 990001 } };
            try
            {
                Assert.Equal(0, DataMgr.DataManager.getArtifaceData().getMasterArtifactGrowLv(card));
            }
            finally
            {
                artifacts.Remove(990001);
                artifacts.Remove(990002);
            }
        }

        /// <summary>The first hero's artifact slot (0 attack, 1 defence) holding the named artifact, put on from the slot's
        /// picker when it is empty; the artifact screen of the slot open.</summary>
        static Net.Data.Artifect Wear(int slot, string name)
        {
            string slotPath = "click UiCardMain/UiCardEquipGroup/pArtifactBg___" + slot;
            CardJobsTests.Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonCard", "wait 2", "click UiListHero(Clone)/List/ScrollView/Grid/HeroCard(Clone)",
                "wait 2", EquipTab, "wait 2");
            if (UiCardData.me.mainPanel.artifacts[slot] == null)
            {
                CardJobsTests.Run(slotPath, "wait 2");
                foreach (Transform item in Player.Program.Find("UiArtifactSelect(Clone)/ScrollView/Grid").transform)
                    if (item.gameObject.activeSelf && item.Find("lblName").GetComponent<UILabel>().text == name) Player.Program.Click(item.Find("objBtn").gameObject);
                CardJobsTests.Run("wait 2");
            }
            CardJobsTests.Run(slotPath, "wait 2");
            return UiCardData.me.mainPanel.artifacts[slot].artifect;
        }
    }
}
