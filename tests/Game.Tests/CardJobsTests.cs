using System.Collections.Generic;
using Client.Data;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The card jobs typed into the Player after the start and a login, from the main screen, as a player
    /// runs them: cards, summon, bag and equipment.
    /// </summary>
    public class CardJobsTests
    {
        const string Card = "click UiMain2(Clone)/AnchorBottomLeft/ButtonCard";
        const string FirstHero = "click UiListHero(Clone)/List/ScrollView/Grid/HeroCard(Clone)";
        const string Gems = "UiGemstoneChoose(Clone)/ScrollView/Grid", Equips = "UiCardEquipMain/ScrollViewBody/ScrollView/Grid";

        /// <summary>Star up: the success screen shows the hero's old star before and the raised one after; at the top star (15) it is refused.</summary>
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
            while (UserData.me.player.Cards[hero.Id].Star < 15) Run("click UiCardMain/btnUpgradStar", "wait 0.3", "click UiUpStarPreview(Clone)/Button", "wait 0.3");
            Run("click UiCardMain/btnUpgradStar", "wait 0.3", "click UiUpStarPreview(Clone)/Button", "wait 0.3");
            Assert.Equal("Top star reached.", Tip());
            Assert.Equal(15, UserData.me.player.Cards[hero.Id].Star);
        }

        /// <summary>Power: a level-up raises the hero's power on the card screen (the server stand-in works it out and sends it),
        /// and its attribute tab's hp and attack (the card's Fight.Props) with it, summing to the power.</summary>
        [Fact]
        public void ALevelUpRaisesTheHerosPower()
        {
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#6", "wait 1");
            int Shown(string path) => int.Parse(Player.Program.Find(path).GetComponent<UILabel>().text);
            int before = Shown("UiCardProfile/lbBattle"), hp = Shown("UiCardShuXing/hp");
            Run("click UiCardMain/btnUpgradLevel", "wait 1");

            Assert.True(Shown("UiCardProfile/lbBattle") > before);
            Assert.True(Shown("UiCardShuXing/hp") > hp);
            Assert.Equal(Shown("UiCardProfile/lbBattle"), Shown("UiCardShuXing/hp") + Shown("UiCardShuXing/attack"));
        }

        /// <summary>Step and quality: the four steps, then the quality, which starts with no step done; raised on to the last
        /// quality, the next is refused.</summary>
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
            // the next hero (quality 2, no row a quality lower): the Before side shows none of this one's step
            Run("click UiTalent(Clone)/ButtonRight", "wait 2");
            Assert.Equal("", Player.Program.Find("UiTalent(Clone)/TuPo/Before/TalentName").GetComponent<UILabel>().text);
            // From the card screen up to the last quality CardQualityLevel holds (7), which opens the second passive; the next raise is refused, the growth tab opens.
            Start(Card, "wait 2", FirstHero, "wait 2");
            int power = 0;
            for (int i = 0; i < 7 && UserData.me.player.Cards[id].Quality < 7; i++)
            {
                power = UserData.me.player.Cards[id].Fp;
                Run("click UiCardMain/btnUpgradUp", "wait 2");
            }
            Assert.Equal("Battle Fury", Player.Program.Find("UiUpQualitySuccess(Clone)/Skill/nameLabel").GetComponent<UILabel>().text);
            // the power before the last raise beside the power after it
            Assert.Equal(power + " " + UserData.me.player.Cards[id].Fp, Player.Program.Find("UiUpQualitySuccess(Clone)/attackLabel").GetComponent<UILabel>().text
                + " " + Player.Program.Find("UiUpQualitySuccess(Clone)/attack2Label").GetComponent<UILabel>().text);
            Run("click UiCardMain/btnUpgradUp", "wait 1");
            Assert.Equal("The hero is at its highest quality.", Tip());
            Run("click UiCardTab/mBtnPrefab(Clone)#1", "wait 1");
            Assert.Equal(7, UserData.me.player.Cards[id].Quality);
        }

        /// <summary>Step strengthening: five at a time to the team level's top (250/250), whose costs read the levels past it; one more is refused.
        /// The step's enchant likewise to its last CardEnchant level (5); a sixth is refused.</summary>
        [Fact]
        public void StepStrengtheningStopsAtItsTop()
        {
            const string Up = "click UiTalent(Clone)/QiangHua/";
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#1", "wait 1");
            Run("click UiCardProperty/Button", "wait 2", "click UiTalentTuPo(Clone)/Button", "wait 2", "click UiTalent(Clone)/TalentTab/QiangHua", "wait 1");
            Net.Data.Card hero = UserData.me.player.Cards[UiCardData.me.card.card.Id];
            while (UserData.me.player.Cards[hero.Id].StepEnhanceLevel[0] < 250) Run(Up + "QiangHua10/QiangHua10Button", "wait 0.3");
            Assert.Equal("250/250", Player.Program.Find("UiTalent(Clone)/QiangHua/Talen/DengJi").GetComponent<UILabel>().text);
            Run(Up + "QiangHua1/QiangHua1Button", "wait 0.3");

            Assert.Equal("Strengthening is at its top level.", Tip());
            Assert.Equal(250, UserData.me.player.Cards[hero.Id].StepEnhanceLevel[0]);
            Run("click UiTalent(Clone)/TalentTab/FuMo", "wait 1");
            for (int i = 0; i < 5; i++) Run("click UiTalent(Clone)/FuMo/FuMoButton", "wait 2", "click UiUpSuccess(Clone)/ButtonBack", "wait 1");
            Run("click UiTalent(Clone)/FuMo/FuMoButton", "wait 0.3");
            Assert.Equal("Enchanting is at its top level.", Tip());
            Assert.Equal(5, UserData.me.player.Cards[hero.Id].StepEnchantLevel[0]);
            Run("click UiTalent(Clone)/TalentTab/TuPo", "wait 1");
        }

        /// <summary>Summon: two coin ten-calls spend the twenty tickets, ten results each; a third opens the ticket's sources (the events: no other source holds it).</summary>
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
            Assert.Equal(StringManager.me.GetById(StringIndex.Name1312), Player.Program.Find("UiGain(Clone)/UiItemGain/ScrollViewBody/ScrollView/Grid/xyunying/ZhangJie").GetComponent<UILabel>().text);
        }

        /// <summary>Summon: the artifact chest's preview names its items (Item 4910, 2399, 2303, 2302), and a draw gives one of them
        /// and its artifact points; the day's free draw taken, the next is priced.</summary>
        [Fact]
        public void TheArtifactChestDrawsAnItemOfItsPreview()
        {
            const string Preview = "UiEnchantChest(Clone)/YuLan/ScrollViewList/grid/UiBagItem(Clone)#";
            Start("click UiMain2(Clone)/AnchorBottomRight/ButtonZhaoHuan", "wait 3", "click EnchantDraw/Button", "wait 2", "click ArtifactChest", "wait 3");
            List<string> listed = new List<string>();
            for (int i = 1; i <= 4; i++) listed.Add(Player.Program.Find(Preview + i + "/MyNameLabel").GetComponent<UILabel>().text);
            Assert.Equal(new[] { "Relic Crystal", "Relic Dust", "Large Relic Stone", "Relic Stone" }, listed);
            Run("click UiEnchantChest(Clone)/DaKaiYiCi/Button", "wait 10");
            Assert.Contains(Player.Program.Find("UiCallReward(Clone)/Items/UiBagItem(Clone)/MyNameLabel").GetComponent<UILabel>().text, listed);
            Run("click UiCallReward(Clone)/Acbuttons/QueDing", "wait 0.5");
            Assert.Equal("You got 10 artifact points.", Tip());
            Assert.Equal("100", Player.Program.Find("UiEnchantChest(Clone)/DaKaiYiCi/ZuanShi/Count").GetComponent<UILabel>().text);
        }

        /// <summary>Summon: the enchant chest's single draw is the day's free one ("Free", then its price), and its OK tells the
        /// enchant points it gave; its shop takes the buy screen's price (two Small EXP Potions, 10 each) and refuses one past the points held.</summary>
        [Fact]
        public void TheEnchantChestsDrawTellsItsPoints()
        {
            const string Price = "UiEnchantChest(Clone)/DaKaiYiCi/ZuanShi/Count";
            Start("click UiMain2(Clone)/AnchorBottomRight/ButtonZhaoHuan", "wait 3", "click EnchantDraw/Button", "wait 2", "click UiSelectChest(Clone)/EnchantChest", "wait 3");
            Assert.Equal("Free", Player.Program.Find(Price).GetComponent<UILabel>().text);
            Run("click UiEnchantChest(Clone)/DaKaiYiCi/Button", "wait 10", "click UiCallReward(Clone)/Acbuttons/QueDing", "wait 0.5");
            Assert.Equal("You got 10 enchant points.", Tip());
            Assert.Equal("80", Player.Program.Find(Price).GetComponent<UILabel>().text);
            const string Goods = "click UiEnchantShop(Clone)/Scroll View/grid/UiEnchantShopItem(Clone)";
            int points = UserData.me.player.EnchantCoin;
            Run("click UiEnchantChest(Clone)/JiFenDuiHuan/Button", "wait 2", Goods, "wait 1", "click UiShopJiFenBuy(Clone)/ShuMu/Jia",
                "click UiShopJiFenBuy(Clone)/Button", "wait 2", "click UiMailReward(Clone)/bgClick", "wait 0.5");
            Assert.Equal(points - 20, UserData.me.player.EnchantCoin);
            Newtonsoft.Json.Linq.JObject me = ScreensTests.Start().Store.Find("screens").Player;
            me["EnchantCoin"] = 5;
            Run(Goods, "wait 1", "click UiShopJiFenBuy(Clone)/Button", "wait 1");
            Assert.Equal("Not enough enchant points.", Tip());
            me["EnchantCoin"] = points - 20;
            Run("click UiShopJiFenBuy(Clone)/ButtonClose");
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

        /// <summary>Bag: the Refining Stone, held from the start past the bag's ninth item, is listed and three of it sold.</summary>
        [Fact]
        public void TheRefiningStoneIsListedAndSold()
        {
            Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonBag", "wait 2", "click UiBagMain(Clone)/Scroll View/Grid/UiBagMainItem", "wait 2");
            long stones = UiBagData.me.GetDrugCountById(300101), coin = UserData.me.player.Coin;
            Run("click " + Row("UIBag(Clone)/ScrollViewList/grid", "Icon", "Item300101"), "wait 1", "click UIBag(Clone)/DetailPanel/GetBtn", "wait 1",
                "click UIBagSellPanel(Clone)/IncreaseBtn", "click UIBagSellPanel(Clone)/IncreaseBtn", "click UIBagSellPanel(Clone)/SaleBtn", "wait 2");

            Assert.Equal(stones - 3, UiBagData.me.GetDrugCountById(300101));
            Assert.Equal(coin + 60, UserData.me.player.Coin);
        }

        /// <summary>Bag: a plain item's details, after the sword's, keep none of the sword's property lines.</summary>
        [Fact]
        public void APlainItemsDetailsKeepNoneOfTheSwordsLines()
        {
            const string Grid = "UIBag(Clone)/ScrollViewList/grid";
            Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonBag", "wait 2", "click UiBagMain(Clone)/Scroll View/Grid/UiBagMainItem", "wait 2");
            Run("click " + Row(Grid, "Icon", "Item200101"), "wait 1");
            Assert.Contains(Player.Program.Find("UIBag(Clone)/DetailPanel").GetComponentsInChildren<UILabel>(), l => l.text.Contains("Attack"));
            Run("click " + Row(Grid, "Icon", "Item2003"), "wait 1");

            Assert.DoesNotContain(Player.Program.Find("UIBag(Clone)/DetailPanel").GetComponentsInChildren<UILabel>(), l => l.text.Contains("Attack"));
        }

        /// <summary>Step strengthening five at a time (the second hero's) that gains just the five asked shows them without the crit badge.</summary>
        [Fact]
        public void AnExactStrengthenShowsNoCritBadge()
        {
            const string Up = "UiTalent(Clone)/QiangHua/";
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#1", "wait 1", "click UiCard2(Clone)/ButtonRight", "wait 2",
                "click UiCardProperty/Button", "wait 2", "click UiTalentTuPo(Clone)/Button", "wait 2", "click UiTalent(Clone)/TalentTab/QiangHua", "wait 1");
            Run("click " + Up + "QiangHua10/QiangHua10Button", "wait 0.3");

            Assert.Equal("Up 5 levels", Player.Program.Find(Up + "QiangHuaChengGong/QiangHuaCiShu/Label").GetComponent<UILabel>().text);
            Assert.False(Player.Program.Find(Up + "QiangHuaChengGong").transform.Find("BaoJi").gameObject.activeSelf);
        }

        /// <summary>Equipment: the sword put on the hero's first slot, then strengthened a level; the strengthen prices are
        /// EquipCoin's (100 coin a level): the next level's, and the levels' up to the team level (50) together; strengthened
        /// to 50 (auto), the worn sword's next level is refused.</summary>
        [Fact]
        public void SwordPutOnAndStrengthened()
        {
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#3", "wait 2", "click UiCardMain/UiCardEquipGroup/pEquipsBg__0",
                "wait 2", "press UiCardEquipMain/ScrollViewBody/ScrollView/Grid/000", "release UiCardEquipMain/ScrollViewBody/ScrollView/Grid/000",
                "wait 2", "click UiCardEquip2/XieXiaButton", "wait 2");
            Net.Data.Equip sword = UserData.me.player.Bag.Equip[UserData.me.player.Cards[UiCardData.me.card.card.Id].Equips[0]];
            Run("click UiCardEquip2/ScrollViewBody/ScrollView/Grid/QiangHua/QiangHuaButton", "wait 2");
            Assert.Equal("200", Player.Program.Find("UiEquipUpStar(Clone)/Strength/JinBi1/Label").GetComponent<UILabel>().text);
            Assert.Equal("127400", Player.Program.Find("UiEquipUpStar(Clone)/Strength/JinBi/Label").GetComponent<UILabel>().text);
            Run("click UiEquipUpStar(Clone)/Strength/QiangHuaButton", "wait 2");

            Assert.Equal(200101, sword.EquipId);
            Assert.Equal(2, UserData.me.player.Bag.Equip[sword.Id].Level);
            Assert.Equal("300", Player.Program.Find("UiEquipUpStar(Clone)/Strength/JinBi1/Label").GetComponent<UILabel>().text);
            Run("click UiEquipUpStar(Clone)/Strength/ZiDongQiangHuaButton", "wait 82", "click UiEquipUpStar(Clone)/Strength/QiangHuaButton", "wait 1");
            Assert.Equal(StringManager.me.GetById(StringIndex.Name814), Tip());
            Assert.Equal("Level:\u00a050/50", Player.Program.Find("UiEquipUpStar(Clone)/Strength/XinXi/ChuanDaiDengJi").GetComponent<UILabel>().text);
        }

        /// <summary>Bag: a Greater Vigour Potion (6002, held from the start), used from its details on its use screen, gives its 60 vigour;
        /// the mails stay listed.</summary>
        [Fact]
        public void AVigourPotionUsedFromTheBagGivesItsVigour()
        {
            Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonBag", "wait 2", "click UiBagMain(Clone)/Scroll View/Grid/UiBagMainItem", "wait 2");
            int vigour = UserData.me.player.Vigour.Value;
            Run("click " + Row("UIBag(Clone)/ScrollViewList/grid", "Icon", "Item6002"), "wait 1", "click UIBag(Clone)/DetailPanel/SellBtn", "wait 1",
                "click UiVigourGoodsUse(Clone)/ShiYongBtn", "wait 2");

            Assert.Equal(1, UiBagData.me.GetDrugCountById(6002));
            // a point may come back meanwhile (one each 360 s below the bar's top)
            Assert.InRange(UserData.me.player.Vigour.Value, vigour + 60, vigour + 61);
            // the mail list keeps the player's mails
            Assert.NotEmpty(DataMgr.DataManager.getMailData().mMails);
            Assert.Equal(UserData.me.player.Mail.Mails.Count, DataMgr.DataManager.getMailData().mMails.Count);
        }

        /// <summary>Gems: the second slot is locked below card level 34; the Ruby set in the first (its exchange lists the
        /// Sapphire held; the Sapphire picked frees the Ruby, which the next exchange sets back), enhanced to level 6 (five
        /// at once, then one; the next five's cost read to level 11), then to its top (100, twice team level 50), where five more
        /// are refused, and broken through to its top (4), alone in no set.</summary>
        [Fact]
        public void RubySetEnhancedAndBroken()
        {
            const string Gem = "click GemstoneMain(Clone)/";
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#3", "wait 2", "click UiCardMain/Button/ButtonBg/Label2", "wait 2",
                "click UiCardMain/CardGemstone/GemItem2/BackGround");
            Assert.Equal("Opens at level 34", Player.Program.Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
            Run("click UiCardMain/CardGemstone/GemItem1/BackGround", "wait 2");
            Run("click " + Row(Gems, "Icon", "Item31001"), "wait 3", "click UiCardMain/CardGemstone/GemItem1/GemItem/Icon", "wait 2", Gem + "XiangQing/Button2", "wait 2");
            Assert.NotNull(Row(Gems, "Icon", "Item32001"));
            Run("click " + Row(Gems, "Icon", "Item32001"), "wait 3", Gem + "XiangQing/Button2", "wait 2");
            Run("click " + Row(Gems, "Icon", "Item31001"), "wait 3", Gem + "GemstoneTab/QiangHua", "wait 2", Gem + "QiangHua/QiangHua5/QiangHua5Button", "wait 2");
            Run(Gem + "QiangHua/QiangHua1/QiangHua1Button", "wait 2");
            Assert.Equal("50000", Player.Program.Find("GemstoneMain(Clone)/QiangHua/QiangHua5/Gold/Num").GetComponent<UILabel>().text);
            Net.Data.GemStone Ruby() => UserData.me.player.Bag.Gem[UserData.me.player.Cards[UiCardData.me.card.card.Id].Gem[0]];
            while (Ruby().EnhanceLevel < 100) Run(Gem + "QiangHua/QiangHua5/QiangHua5Button", "wait 0.3");
            Run(Gem + "QiangHua/QiangHua5/QiangHua5Button", "wait 0.3");
            Assert.Equal("The gem is at its top enhance level.", Tip());
            Assert.Equal("100/100", Player.Program.Find("GemstoneMain(Clone)/QiangHua/Talen/DengJi").GetComponent<UILabel>().text);
            Run(Gem + "GemstoneTab/TuPo", "wait 2");
            for (int i = 0; i < 4; i++) Run(Gem + "GemstoneTuPo/BreakBtnObj/TuPoButton", "wait 3", "click UiUpSuccess(Clone)/ButtonBack", "wait 1");
            Assert.NotNull(Player.Program.Find("GemstoneMain(Clone)/GemstoneTuPo/Max"));
            Assert.Null(Player.Program.Find("GemstoneMain(Clone)/GemstoneTuPo/BreakBtnObj"));

            Assert.Equal(31001, Ruby().GemId);
            Assert.Equal(100, Ruby().EnhanceLevel);
            Assert.Equal(4, Ruby().BreakLevel);
            Assert.Null(Player.Program.Find("GemSuitPanel(Clone)"));

            // Gem suits: at card level 34 the second slot opens; the Sapphire set beside the Ruby shows their set.
            Run(Gem + "AnchorTopLeft/ButtonBack", "wait 2");
            while (UiCardData.me.card.card.Level < 34) Run("click UiCardMain/btnUpgradLevel", "wait 0.6");
            Run("click UiCardMain/CardGemstone/GemItem2/BackGround", "wait 2");
            Run("click " + Row(Gems, "Icon", "Item32001"), "wait 3");
            Assert.Equal("Sapphire", Player.Program.Find("GemSuitPanel(Clone)/TotalHead/GemSuit/Two/2/Name").GetComponent<UILabel>().text);
            Assert.Equal("Attack +20", Player.Program.Find("GemSuitPanel(Clone)/TotalHead/GemSuit/Suit/1/Label").GetComponent<UILabel>().text);
            Run("click GemSuitPanel(Clone)/Bg");
        }

        /// <summary>Gem sets: a gem of no set makes no set with another gem of no set on the hero.</summary>
        [Fact]
        public void AGemOfNoSetMakesNoSet()
        {
            ScreensTests.Screens();
            var held = new GemStone { gemStone = new Net.Data.GemStone { Id = 990001, GemId = 99001 } };
            GemStoneList.me.mBagGemStoneList.Add(held);
            try
            {
                var card = new Card { card = new Net.Data.Card { Gem = new long[] { held.gemStone.Id } } };
                Assert.False(DataMgr.DataManager.getGemData().IsCanSuit(card, 99002));
            }
            finally
            {
                GemStoneList.me.mBagGemStoneList.Remove(held);
            }
        }

        /// <summary>Skills: a skill's upgrade raises it a level; a second tap before the first is answered is ignored; a skill at its
        /// hero's level (the next hero's, level 1) is not raised.</summary>
        [Fact]
        public void TwoQuickTapsRaiseASkillOneLevel()
        {
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#2", "wait 1");
            while (UiCardData.me.card.card.Level < 2) Run("click UiCardMain/btnUpgradLevel", "wait 0.6");
            Net.Data.Card hero = UserData.me.player.Cards[UiCardData.me.card.card.Id];
            int skill = hero.Skills[2];
            Run("click UiCard2(Clone)/UiCardSkill/UiCardSkillItem0/ShengJiButton", "click UiCard2(Clone)/UiCardSkill/UiCardSkillItem0/ShengJiButton", "wait 2");

            Assert.Equal(skill + 1, UserData.me.player.Cards[hero.Id].Skills[2]);
            Assert.Equal((skill % 1000 + 1).ToString(), Player.Program.Find("UiCardSkill/UiCardSkillItem0/Sprite/SkillLv").GetComponent<UILabel>().text);
            Run("click UiCard2(Clone)/ButtonRight", "wait 2", "click UiCard2(Clone)/UiCardSkill/UiCardSkillItem0/ShengJiButton", "wait 0.5");
            Assert.Equal("Skill level cannot pass the hero level.", Tip());
            Assert.Equal("1", Player.Program.Find("UiCardSkill/UiCardSkillItem0/Sprite/SkillLv").GetComponent<UILabel>().text);
        }

        /// <summary>Growth masters, bonds, combos and the gallery: the card screen's master shows the next level's bonuses, its
        /// bond tab the hero's partners; the hero list's combo screen lists the combos, and a hero's head opens its gallery with its passives.</summary>
        [Fact]
        public void TheMasterBondsCombosAndGalleryShowTheirRows()
        {
            string Text(string path) => Player.Program.Find(path).GetComponent<UILabel>().text;
            Start(Card, "wait 2", FirstHero, "wait 2", "click ChengZhangDaShi/RuKou", "wait 2");
            int id = UiCardData.me.card.card.Id;
            Assert.Equal("HP", Text("UiGrowing(Clone)/Growing/Bong2/ShuHou/ShuXing0/SX1"));
            Run("click UiGrowing(Clone)/AnchorTopLeft/ButtonBack", "wait 1", "click UiCardTab/mBtnPrefab(Clone)#5", "wait 1");
            Assert.Equal(Table<CardTableData>.me.GetById(Table<BattleClient.FriendshipData>.me.GetById(id).Target1_1Id).CardName,
                Text("UiCardFeature/itemNew0/JiBanItem1/Name"));
            Run("click UiCard2(Clone)/AnchorTopLeft/ButtonBack", "wait 1", "click UiListHero(Clone)/ButtonGroup/ComboButton", "wait 1");
            Assert.Equal(Table<ComboData>.me.GetById(3).Name, Text("UiCombo(Clone)/ScrollViewBody/ScrollView/Grid/002/SkName"));
            Run("click UiCombo(Clone)/CloseButton", "wait 1", FirstHero + "/UiHeadItemGird", "wait 2");
            int shown = DataMgr.DataManager.getHeroTuJianData().showCard.data.Id;
            Assert.Equal("Skill" + (shown * 10 + 5), Player.Program.Find("UiPokedex(Clone)/ScrollViewBody/ScrollView/Grid/XinXi/JiNeng/Skill4/Icon").GetComponent<UISprite>().spriteName);
        }

        /// <summary>Skill points: a level-up spends one; at none a level-up is refused and the buy button's screen gives ten.</summary>
        [Fact]
        public void SkillPointsAreSpentAndBoughtAtNone()
        {
            const string Skill = "UiCard2(Clone)/UiCardSkill/";
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#2", "wait 1");
            while (UiCardData.me.card.card.Level < 12) Run("click UiCardMain/btnUpgradLevel", "wait 0.6");
            int points = UserData.me.player.SkillPoint.Value;
            Run("click " + Skill + "UiCardSkillItem1/ShengJiButton", "wait 1");
            Assert.StartsWith("Skill points:\u00a0" + (points - 1) + ",", Player.Program.Find(Skill + "SkillPoint/CiShu").GetComponent<UILabel>().text);
            for (int i = 0; i < 20 && UserData.me.player.SkillPoint.Value > 0; i++) Run("click " + Skill + "UiCardSkillItem1/ShengJiButton", "wait 1");
            string level = Player.Program.Find(Skill + "UiCardSkillItem1/Sprite/SkillLv").GetComponent<UILabel>().text;
            Run("click " + Skill + "UiCardSkillItem1/ShengJiButton", "wait 2");

            Assert.Equal(level, Player.Program.Find(Skill + "UiCardSkillItem1/Sprite/SkillLv").GetComponent<UILabel>().text);
            Run("click " + Skill + "SkillPoint/Button", "wait 1", "click UiDiamondToSkillPoint(Clone)/Button1", "wait 2");
            Assert.Equal(10, UserData.me.player.SkillPoint.Value);
        }

        /// <summary>Talents: at card level 20 a roll fills both talents and counts down the day's rerolls; with the first locked a
        /// second lock is refused and the next roll keeps the first, alone.</summary>
        [Fact]
        public void ARollKeepsTheLockedTalent()
        {
            const string Talents = "click UiTalentConcise(Clone)/";
            Start(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#2", "wait 1", "click UiCardMain/btnUpgradLevelPanel", "wait 2");
            while (UiCardData.me.card.card.Level < 20) Run("click UiCardLevelUpMain(Clone)/DaJinYanYao/Button", "wait 1");
            Run("click UiCardLevelUpMain(Clone)/CloseButton", "wait 1", "click UiCardSkill/TianFuButton", "wait 2", Talents + "XiLianButton", "wait 2");
            int[] talents = (int[])UiCardData.me.card.card.PursuitSkills.Clone();
            Assert.Equal(StringManager.me.GetById(StringIndex.Name802) + "2/3", Player.Program.Find("UiTalentConcise(Clone)/MianFeiCiShu").GetComponent<UILabel>().text);
            Run(Talents + "DangQianNew/Skill1/TuBiao/Button1", "wait 3", Talents + "DangQianNew/Skill2/TuBiao/Button2");
            Assert.Equal(StringManager.me.GetById(StringIndex.Name900), Tip());
            Run("wait 2", Talents + "XiLianButton", "wait 2");

            Assert.Equal(UiCardData.me.card.card.Id * 10 + 1, talents[0]);
            Assert.Equal(talents[0], UserData.me.player.Cards[UiCardData.me.card.card.Id].PursuitSkills[0]);
            Assert.NotEqual(talents[0], UserData.me.player.Cards[UiCardData.me.card.card.Id].PursuitSkills[1]);
        }

        /// <summary>Foster: five trainings at once need VIP 2; a training's change, kept, raises each attribute; two more raise the
        /// training master to level 1 (progress 23 of CardSuit's NeedValue 20).</summary>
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
            Run(Foster + "TiaoZhanButton", "wait 2", Foster + "TiHuanButton", "wait 3", Foster + "TiaoZhanButton", "wait 2", Foster + "TiHuanButton", "wait 3");
            Assert.Equal("LV:1", Player.Program.Find("UiPeiYang/Master/DengJi/Shu").GetComponent<UILabel>().text);
            Run("click UiUpSuccess(Clone)/ButtonBack", "wait 1");
        }

        /// <summary>Smelting: a sword made from pieces, picked in the smelting picker, is smelted into its smelt points;
        /// picked twice it is put back. A hero's rebirth asks first with its text.</summary>
        [Fact]
        public void ASwordPickedIsSmeltedIntoItsPoints()
        {
            const string Rebirth = "click UIReLifeMaster(Clone)/";
            MakeSwords(1);
            Run("click UiMain2(Clone)/AnchorTopRight/chongshengtianshi", "wait 2", Rebirth + "Tab/Equip", "wait 1");
            long points = UserData.me.player.SmeltCoin;
            for (int i = 0; i < 3; i++)
            {
                Run(Rebirth + "RongLian/ButtonSelect", "wait 2");
                Run("click " + Row("UiEquipSelect(Clone)/ScrollView/Grid", "sprIcon", "Item200101") + "/objBtn", "wait 1");
                Assert.Equal(i % 2 == 0 ? 1 : 0, DataMgr.DataManager.getRelifiData()._itemList.Count);
            }
            long sword = ((Equip)DataMgr.DataManager.getRelifiData()._itemList[0]).equip.Id;
            Run(Rebirth + "RongLian/ButtonRelife", "wait 3");

            Assert.False(UserData.me.player.Bag.Equip.ContainsKey(sword));
            Assert.Equal(points + 10, UserData.me.player.SmeltCoin);
            Run(Rebirth + "Tab/HeroRelife", "wait 1", Rebirth + "HeroRelife/HeroList/ScrollView/Grid/HeroCard(Clone)", "wait 1", Rebirth + "HeroRelife/ButtonRelife", "wait 1");
            Assert.Equal(StringManager.me.GetById(StringIndex.Name1286), Player.Program.Find("TipsRelife(Clone)/Label").GetComponent<UILabel>().text);
            Run("click TipsRelife(Clone)/QuXiao", "wait 1");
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

        /// <summary>Team info: two heads taken in turn, each shown on the main screen; the frame list shows Bronze III's frame held
        /// from the start and a frame not held with how it is won and no button to wear it, each frame its bonuses and the held ones their total.</summary>
        [Fact]
        public void TeamInfoTakesTwoHeadsAndShowsAFrameNotHeld()
        {
            const string Heads = "UiModifyIcon(Clone)/ScrollViewBody/ScrollView/Grid";
            Start("click UiMain2(Clone)/AnchorTopLeft/HeadCover/HeadSprite", "wait 2", "click UiTeamInfo(Clone)/TeamInfoButtons/Button2", "wait 2");
            Run("click " + Row(Heads, "TouXiang", "Figure10002"), "wait 2");
            Assert.Equal(10002, UserData.me.player.User.HeadPort);
            Run("click UiTeamInfo(Clone)/TeamInfoButtons/Button2", "wait 2");
            Run("click " + Row(Heads, "TouXiang", "Figure10003"), "wait 2", "click UiTeamInfo(Clone)/TeamInfoButtons/Button3", "wait 2");

            Assert.Equal("Figure10003", Player.Program.Find("UiMain2(Clone)/AnchorTopLeft/HeadCover/HeadSprite").GetComponent<UISprite>().spriteName);
            // Bronze III's frame held from the start (the grade every player holds), Bronze II's not
            Assert.NotNull(Player.Program.Find("UiTeamFrameItem(Clone)#2/Button"));
            Assert.Equal("Reach Bronze II in the three-round arena.\u00a0(not reached)",
                Player.Program.Find("UiTeamFrameItem(Clone)#3/JieSuo").GetComponent<UILabel>().text);
            Assert.Null(Player.Program.Find("UiTeamFrameItem(Clone)#3/Button"));
            // each frame's bonuses (TitleFrame), the held ones' total above
            Assert.Equal("Physical defence+60", Player.Program.Find("UiTeamFrameItem(Clone)#3/ShuXing/ShuXing2").GetComponent<UILabel>().text);
            Assert.Equal("Physical defence +30   Attack +50   HP +100", Player.Program.Find("UiTeamFrameMain(Clone)/ShuXing/GongJi").GetComponent<UILabel>().text);
            // Bronze II's frame won meanwhile (as ACK_FRAME_NEW gives it): the list opened again adds its bonuses to the total
            UserData.me.player.Achievements.Frames[2] = 0;
            Run("click UiTeamFrameMain(Clone)/ButtonClose", "click UiTeamInfo(Clone)/TeamInfoButtons/Button3", "wait 2");
            UserData.me.player.Achievements.Frames.Remove(2);
            Assert.Equal("Physical defence +90   Attack +150   HP +100", Player.Program.Find("UiTeamFrameMain(Clone)/ShuXing/GongJi").GetComponent<UILabel>().text);
            Run("click UiTeamFrameMain(Clone)/ButtonClose", "click UiTeamInfo(Clone)/TeamInfoButtons/ButtonBack");
        }

        /// <summary>Equipment change: two swords made from pieces, one in the bag, one on the card's pieces tab; on the second
        /// hero, with nothing worn its one-key strengthen has nothing to strengthen; one sword put on, then the other put on
        /// in its place, which the one-key strengthen raises to the team level.</summary>
        [Fact]
        public void ASecondSwordPutOnInPlaceOfTheFirst()
        {
            MakeSwords(1);
            Run(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#4", "wait 1", "click UiCard2(Clone)/ButtonRight", "wait 2",
                "click UiCardEquipMain/YiJianQiangHuaButton");
            Assert.Equal(StringManager.me.GetById(StringIndex.Name446), Tip());
            int pieces = UiBagData.me.GetDrugCountById(210101);
            Run("wait 2", "click UiCardEquipMain/AnNiu/SuiPian", "wait 1", "click UiCardEquipMain/ScrollViewBody/ScrollView1/EquipPicecGrid/000/hechengBtn", "wait 2",
                "click UiMailReward(Clone)/bgClick", "wait 1", "click UiCardEquipMain/AnNiu/ZhuangBei", "wait 1");
            Assert.Equal(pieces - 10, UiBagData.me.GetDrugCountById(210101));
            Run("click UiCardMain/UiCardEquipGroup/pEquipsBg__0", "wait 2");
            PutOn("Item200101");
            Net.Data.Card hero = UserData.me.player.Cards[UiCardData.me.card.card.Id];
            long first = hero.Equips[0];
            Run("click UiCardEquip2/FanHuiButton", "wait 2");
            PutOn("Item200101");

            long second = UserData.me.player.Cards[hero.Id].Equips[0];
            Assert.NotEqual(first, second);
            Assert.Equal(200101, UserData.me.player.Bag.Equip[second].EquipId);
            Assert.Equal(0, UserData.me.player.Bag.Equip[first].CardId);
            Run("click UiCardEquip2/FanHuiButton", "wait 2", "click UiCardEquipMain/YiJianQiangHuaButton", "wait 1", "click UiPromopt2(Clone)/Sprite/ButtonConfirm", "wait 3");
            Assert.Equal(UserData.me.player.TeamLevel, UserData.me.player.Bag.Equip[second].Level);
        }

        /// <summary>Equipment suits: on the third hero a sword of the Iron Set alone leaves the set's effects inactive; the
        /// set's armour put on too makes its first effect active, its helm (a new player's) the second.</summary>
        [Fact]
        public void TheIronSetsFirstEffectNeedsTwoPieces()
        {
            const string Effect = "UiCardEquip2/ScrollViewBody/ScrollView/Grid/TaoZhuangShuXing/XiaoGuo1/ShuXing1/ShuXing";
            MakeSwords(1);
            Run(Card, "wait 2", FirstHero, "wait 2", "click UiCardTab/mBtnPrefab(Clone)#4", "wait 1", "click UiCard2(Clone)/ButtonRight", "wait 2",
                "click UiCard2(Clone)/ButtonRight", "wait 2", "click UiCardMain/UiCardEquipGroup/pEquipsBg__0", "wait 2");
            PutOn("Item200101");
            Assert.EndsWith(StringManager.me.GetById(StringIndex.Name192), Player.Program.Find(Effect).GetComponent<UILabel>().text);
            Run("click UiCardEquip2/FanHuiButton", "wait 2");
            PutOn("Item200201");

            Assert.Equal("[1AE020FF]Attack +20", Player.Program.Find(Effect).GetComponent<UILabel>().text);
            Run("click UiCardEquip2/FanHuiButton", "wait 2");
            PutOn("Item200301");
            Assert.Equal("[1AE020FF]HP +200", Player.Program.Find(Effect.Replace("XiaoGuo1", "XiaoGuo2")).GetComponent<UILabel>().text);
        }

        /// <summary>The login, then the commands from the main screen.</summary>
        internal static void Start(params string[] commands)
        {
            ScreensTests.Screens();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            Run(commands);
        }

        internal static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }

        /// <summary>Iron Swords made one at a time from their pieces in the bag, from the main screen and back to it.</summary>
        static void MakeSwords(int swords)
        {
            Start("click UiMain2(Clone)/AnchorBottomLeft/ButtonBag", "wait 2", "click UiBagMain(Clone)/Scroll View/Grid/UiBagMainItem", "wait 2",
                "click UIBag(Clone)/TabParent/BagTab#2", "wait 1");
            Run("click " + Row("UIBag(Clone)/ScrollViewList/grid", "Icon", "Item210101"), "wait 1");
            for (int i = 0; i < swords; i++) Run("click UIBag(Clone)/DetailPanel/SellBtn", "wait 2", "click UiMailReward(Clone)/bgClick", "wait 1");
            Run("click UIBag(Clone)/AnchorTopLeft/Button_Back", "wait 1", "click UiBagMain(Clone)/AnchorTopLeft/ButtonBack", "wait 1");
        }

        /// <summary>The first piece of the card screen's equipment list that shows the icon, put on; back to the list.</summary>
        static void PutOn(string icon)
        {
            string piece = Row(Equips, "pTuBiaoSprite", icon);
            Run("press " + piece, "release " + piece, "wait 2", "click UiCardEquip2/XieXiaButton", "wait 2");
        }

        /// <summary>The path (NAME#N) of the first row under grid whose part shows the sprite.</summary>
        internal static string Row(string grid, string part, string sprite)
        {
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (Transform row in Player.Program.Find(grid).transform)
            {
                if (!row.gameObject.activeSelf) continue;
                seen[row.name] = seen.TryGetValue(row.name, out int n) ? n + 1 : 1;
                if (row.Find(part).GetComponent<UISprite>().spriteName == sprite) return grid + "/" + row.name + "#" + seen[row.name];
            }
            return null;
        }

        /// <summary>The text of the tip shown.</summary>
        internal static string Tip()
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
