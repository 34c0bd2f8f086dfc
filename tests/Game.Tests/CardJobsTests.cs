using Client.Data;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 28's jobs typed into the Player after the start and a login, from the main screen, as a player
    /// runs them: cards, summon, bag and equipment.
    /// </summary>
    public class CardJobsTests
    {
        const string Card = "click UiMain2(Clone)/AnchorBottomLeft/ButtonCard";
        const string FirstHero = "click UiListHero(Clone)/List/ScrollView/Grid/HeroCard(Clone)";

        /// <summary>Star up: the success screen shows the hero's old star before and the raised one after.</summary>
        [Fact]
        public void StarUpShowsTheOldStarBeforeAndTheNewOneAfter()
        {
            Start(Card, "wait 2", FirstHero, "wait 2");
            Net.Data.Card hero = UserData.me.player.Cards[UiCardData.me.card.card.Id];
            int star = hero.Star;
            Run("click UiCardMain/btnUpgradStar", "wait 2", "click UiUpStarPreview(Clone)/Button", "wait 3");

            GameObject success = PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).Root;
            Assert.Equal(star + 1, UserData.me.player.Cards[hero.Id].Star);
            Assert.Equal(star, Lit(success.transform.GetChild(1).gameObject));
            Assert.Equal(star + 1, Lit(success.transform.GetChild(2).gameObject));
        }

        /// <summary>Step and quality: the four steps, then the quality, which starts with no step done.</summary>
        [Fact]
        public void FourStepsThenTheQualityRaiseTheHero()
        {
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#1", "wait 1");
            Run("click UiCardProperty/Button", "wait 2", "click UiTalentTuPo(Clone)/Button", "wait 2");
            int id = DataMgr.DataManager.getUiCardAdvancedData().m_showCard.card.Id, quality = UserData.me.player.Cards[id].Quality;
            for (int i = 1; i <= 4; i++)
                Run("click UiTalent(Clone)/Talent/TalentChoose/Talent" + i, "wait 1", "click UiTalent(Clone)/TuPo/TuPoButton", "wait 2",
                    "click UiUpSuccess(Clone)/ButtonBack", "wait 1");
            Assert.Equal(30, UserData.me.player.Cards[id].Step);
            Run("click UiTalent(Clone)/YingXiongTuPo/TuPoButton", "wait 2");

            Assert.Equal(quality + 1, UserData.me.player.Cards[id].Quality);
            Assert.Equal(0, UserData.me.player.Cards[id].Step);
        }

        /// <summary>Summon: two coin ten-calls spend the twenty tickets, ten results each; a third opens the ticket's sources.</summary>
        [Fact]
        public void CoinTenCallsSpendTicketsAndThenShowWhereToGetThem()
        {
            Start("click UiMain2(Clone)/AnchorBottomRight/ButtonZhaoHuan", "wait 3", "click GoldDraw/JinBiShiLianZhao", "wait 10");
            while (Player.Program.Find("UiAcquireTalk(Clone)/Button") != null) Run("click UiAcquireTalk(Clone)/Button", "wait 5");
            int shown = 0;
            foreach (Transform item in Player.Program.Find("UiCallReward(Clone)/Items").transform)
                if (item.name == "UiBagItem(Clone)" && item.gameObject.activeSelf) shown++;
            Assert.Equal(10, shown);
            Run("click UiCallReward(Clone)/Acbuttons/ZhaoHuan", "wait 10", "click UiCallReward(Clone)/Acbuttons/QueDing", "wait 3",
                "click GoldDraw/JinBiShiLianZhao", "wait 2");

            Assert.Equal(0, UiBagData.me.GetDrugCountById(201));
            Assert.Equal(201, PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel).m_GainItemId);
        }

        /// <summary>Bag: the random box opens into its drop row's items, two boxes at once.</summary>
        [Fact]
        public void RandomBoxGivesItsDropRow()
        {
            Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonBag", "wait 2", "click UiBagMain(Clone)/Scroll View/Grid/UiBagMainItem", "wait 2",
                "click UIBag(Clone)/TabParent/BagTab#5", "wait 1");
            int potions = UiBagData.me.GetDrugCountById(303);
            foreach (Transform item in Player.Program.Find("UIBag(Clone)/ScrollViewList/grid").transform)
                if (item.Find("Icon").GetComponent<UISprite>().spriteName == "Item307") Run("click UIBag(Clone)/ScrollViewList/grid/" + item.name);
            Run("wait 1", "click UIBag(Clone)/DetailPanel/SellBtn", "wait 2",
                "click UirandomGiftSelect(Clone)/ShuLiang/ZengJia/3", "click UirandomGiftSelect(Clone)/Button", "wait 3");

            Assert.False(UserData.me.player.Bag.Item.ContainsKey(307));
            Assert.Equal(potions + 2, UiBagData.me.GetDrugCountById(303));
        }

        /// <summary>Equipment: the sword put on the hero's first slot, then strengthened a level.</summary>
        [Fact]
        public void SwordPutOnAndStrengthened()
        {
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#3", "wait 2", "click UiCardMain/UiCardEquipGroup/pEquipsBg__0",
                "wait 2", "press UiCardEquipMain/ScrollViewBody/ScrollView/Grid/000", "release UiCardEquipMain/ScrollViewBody/ScrollView/Grid/000",
                "wait 2", "click UiCardEquip2/XieXiaButton", "wait 2");
            Net.Data.Equip sword = UserData.me.player.Bag.Equip[UserData.me.player.Cards[UiCardData.me.card.card.Id].Equips[0]];
            Run("click UiCardEquip2/ScrollViewBody/ScrollView/Grid/QiangHua/QiangHuaButton", "wait 2", "click UiEquipUpStar(Clone)/Strength/QiangHuaButton",
                "wait 2");

            Assert.Equal(200101, sword.EquipId);
            Assert.Equal(2, UserData.me.player.Bag.Equip[sword.Id].Level);
        }

        /// <summary>Gems: the second slot is locked at card level 1; the Ruby set in the first, enhanced once (five at once
        /// lack essence and show where to get it) and broken through once.</summary>
        [Fact]
        public void RubySetEnhancedAndBroken()
        {
            const string Gem = "click GemstoneMain(Clone)/";
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#3", "wait 2", "click UiCardMain/Button/ButtonBg/Label2", "wait 2",
                "click UiCardMain/CardGemstone/GemItem2/BackGround");
            Assert.Equal("Opens at level 34", Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
            Run("click UiCardMain/CardGemstone/GemItem1/BackGround", "wait 2", "click UiGemstoneChoose(Clone)/ScrollView/Grid/UiGemstoneChooseItem(Clone)#2",
                "wait 3", "click UiCardMain/CardGemstone/GemItem1/GemItem/Icon", "wait 2", Gem + "GemstoneTab/QiangHua", "wait 2",
                Gem + "QiangHua/QiangHua5/QiangHua5Button", "wait 1");
            Assert.Equal(309, PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel).m_GainItemId);
            Run(Gem + "QiangHua/QiangHua1/QiangHua1Button", "wait 2", Gem + "GemstoneTab/TuPo", "wait 2", Gem + "GemstoneTuPo/BreakBtnObj/TuPoButton", "wait 3");

            Net.Data.GemStone ruby = UserData.me.player.Bag.Gem[UserData.me.player.Cards[UiCardData.me.card.card.Id].Gem[0]];
            Assert.Equal(31001, ruby.GemId);
            Assert.Equal(1, ruby.EnhanceLevel);
            Assert.Equal(1, ruby.BreakLevel);
        }

        /// <summary>Skills: a skill's upgrade raises it a level; a second tap before the first is answered is ignored.</summary>
        [Fact]
        public void TwoQuickTapsRaiseASkillOneLevel()
        {
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#2", "wait 1");
            Net.Data.Card hero = UserData.me.player.Cards[UiCardData.me.card.card.Id];
            int skill = hero.Skills[2];
            Run("click UiCard2(Clone)/UiCardSkill/UiCardSkillItem0/ShengJiButton", "click UiCard2(Clone)/UiCardSkill/UiCardSkillItem0/ShengJiButton", "wait 2");

            Assert.Equal(skill + 1, UserData.me.player.Cards[hero.Id].Skills[2]);
            Assert.Equal((skill % 1000 + 1).ToString(), Player.Program.Find("UiCardSkill/UiCardSkillItem0/Sprite/SkillLv").GetComponent<UILabel>().text);
        }

        /// <summary>Talents: below card level 20 the talent screen stays shut; at 20 a roll fills both talents, and with the
        /// first locked a second lock is refused and the next roll keeps the first.</summary>
        [Fact]
        public void TalentsOpenAtLevel20AndARollKeepsTheLockedOne()
        {
            const string Talents = "click UiTalentConcise(Clone)/";
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#2", "wait 1", "click UiCardSkill/TianFuButton");
            Assert.Equal(StringManager.me.GetById(StringIndex.Name248) + 20, Tip());
            Run("wait 2", "click UiCardMain/btnUpgradLevelPanel", "wait 2");
            for (int i = 0; i < 5; i++) Run("click UiCardLevelUpMain(Clone)/DaJinYanYao/Button", "wait 1");
            Run("click UiCardLevelUpMain(Clone)/CloseButton", "wait 1", "click UiCardSkill/TianFuButton", "wait 2", Talents + "XiLianButton", "wait 2");
            int[] talents = (int[])UiCardData.me.card.card.PursuitSkills.Clone();
            Run(Talents + "DangQianNew/Skill1/TuBiao/Button1", "wait 3", Talents + "DangQianNew/Skill2/TuBiao/Button2");
            Assert.Equal(StringManager.me.GetById(StringIndex.Name900), Tip());
            Run("wait 2", Talents + "XiLianButton", "wait 2");

            Assert.Equal(UiCardData.me.card.card.Id * 10 + 1, talents[0]);
            Assert.Equal(talents[0], UserData.me.player.Cards[UiCardData.me.card.card.Id].PursuitSkills[0]);
            Assert.NotEqual(talents[1], UserData.me.player.Cards[UiCardData.me.card.card.Id].PursuitSkills[1]);
        }

        /// <summary>Foster: five trainings at once need VIP 2; a training's change, kept, raises each attribute.</summary>
        [Fact]
        public void AFosterTrainingKeptRaisesEachAttribute()
        {
            const string Foster = "click UiCard2(Clone)/UiPeiYang/";
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#3", "wait 1", Foster + "PeiYangJieMian/PeiYang/JiaHao", "wait 1",
                Foster + "PeiYangTimes/PeiYang2");
            Assert.Equal(StringManager.me.GetById(StringIndex.Name1032), Tip());
            int[] values = (int[])UserData.me.player.Cards[UiCardData.me.card.card.Id].Foster.Value.Clone();
            Run("wait 2", Foster + "TiaoZhanButton", "wait 2", Foster + "TiHuanButton", "wait 3");

            Assert.Equal(System.Array.ConvertAll(values, v => v + 1), UserData.me.player.Cards[UiCardData.me.card.card.Id].Foster.Value);
            Assert.Null(Player.Program.Find("UiPeiYang/TiHuanButton"));
        }

        /// <summary>Smelting: the armour picked in the smelting picker is smelted into its smelt points; picked twice it
        /// is put back.</summary>
        [Fact]
        public void TheArmourPickedIsSmeltedIntoItsPoints()
        {
            const string Rebirth = "click UIReLifeMaster(Clone)/";
            Start("click UiMain2(Clone)/AnchorTopRight/chongshengtianshi", "wait 2", Rebirth + "Tab/Equip", "wait 1");
            long points = UserData.me.player.SmeltCoin;
            for (int i = 0; i < 3; i++)
            {
                Run(Rebirth + "RongLian/ButtonSelect", "wait 2");
                foreach (Transform row in Player.Program.Find("UiEquipSelect(Clone)/ScrollView/Grid").transform)
                    if (row.Find("sprIcon").GetComponent<UISprite>().spriteName == "Item200201") Player.Program.Click(row.Find("objBtn").gameObject);
                Run("wait 1");
                Assert.Equal(i % 2 == 0 ? 1 : 0, DataMgr.DataManager.getRelifiData()._itemList.Count);
            }
            long armour = ((Equip)DataMgr.DataManager.getRelifiData()._itemList[0]).equip.Id;
            Run(Rebirth + "RongLian/ButtonRelife", "wait 3");

            Assert.False(UserData.me.player.Bag.Equip.ContainsKey(armour));
            Assert.Equal(points + 10, UserData.me.player.SmeltCoin);
        }

        /// <summary>Peak skills (the screen the main screen's DianFengDengJi opens, which it hides): two skills raised a
        /// level; a second tap before the first is answered is ignored.</summary>
        [Fact]
        public void TwoPeakSkillsRaisedALevel()
        {
            Start();
            Player.Program.Click(PanelManage.me.getPanelById(PanelID.MainPanel).Root.transform.Find("AnchorTopLeft/HeadCover/DianFengDengJi").gameObject);
            Run("wait 1", "click UiDianFengDengJiMain(Clone)/Main/Bong/Team1/ShengJi", "click UiDianFengDengJiMain(Clone)/Main/Bong/Team1/ShengJi", "wait 1",
                "click UiDianFengDengJiMain(Clone)/Main/Bong/Team2/ShengJi", "wait 1");

            Assert.Equal(101, UserData.me.player.Peak.SkillLevels[1]);
            Assert.Equal(201, UserData.me.player.Peak.SkillLevels[2]);
            Assert.Equal("Lv1", Player.Program.Find("UiDianFengDengJiMain(Clone)/Main/Bong/Team2/Name/SX1Num").GetComponent<UILabel>().text);
            Run("click UiDianFengDengJiMain(Clone)/Main/CloseButton");
        }

        /// <summary>The login, then the commands from the main screen.</summary>
        static void Start(params string[] commands)
        {
            ScreensTests.Screens();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            Run(commands);
        }

        static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }

        /// <summary>The text of the tip shown.</summary>
        static string Tip()
        {
            return Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text;
        }

        /// <summary>The stars lit on a head (its Stars' StarClone children shown).</summary>
        static int Lit(GameObject head)
        {
            int lit = 0;
            foreach (Transform star in head.transform.Find("Stars"))
                if (star.name.StartsWith("StarClone") && star.gameObject.activeSelf && star.localScale != Vector3.zero) lit++;
            return lit;
        }
    }
}
