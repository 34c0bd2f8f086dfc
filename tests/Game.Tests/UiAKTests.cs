using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the screens of UI/UiA.. to UiK.. reckon on the client: prices, rewards and what each
    /// screen chooses to show, through the screens PanelManage makes.
    /// </summary>
    public class UiAKTests
    {
        private static string Text(PanelBase panel, string path)
        {
            return PanelTools.Find<UILabel>(panel.Root, path).text;
        }

        /// <summary>
        /// Diamonds for coin, vigour and skill points: the next buy costs (and yields) the row of
        /// today's count plus one; the VIP row sets how many buys a day; once all are used the coin
        /// screen shows the last buy's row.
        /// </summary>
        [Fact]
        public void DiamondBuysPriceTheNextBuyByTodaysCountWithinTheVipLimit()
        {
            ScreensTests.Screens();
            UiDiamondToCoin coin = PanelManage.me.GetPanel<UiDiamondToCoin>(PanelID.ChangeToCoin);
            ScreensTests.Login(10, "{\"Vip\":1,\"DailyTimes\":{\"Diamond2Coin\":1}}");
            coin.SetVisible(true);
            Assert.Equal("Exchanges left today:\u00a03\u00a0times", Text(coin, "ShowTimes"));
            Assert.Equal("20", Text(coin, "Body/DiamondIcon/Label"));
            Assert.Equal("12000", Text(coin, "Body/CoinIcon/Label"));

            ScreensTests.Login(10, "{\"Vip\":1,\"DailyTimes\":{\"Diamond2Coin\":4}}");
            coin.SetVisible(true);
            Assert.Equal("Exchanges left today:\u00a00\u00a0times", Text(coin, "ShowTimes"));
            Assert.Equal("40", Text(coin, "Body/DiamondIcon/Label"));
            Assert.Equal("16000", Text(coin, "Body/CoinIcon/Label"));

            UiDiamondToVigour vigour = PanelManage.me.GetPanel<UiDiamondToVigour>(PanelID.ChangeToVigour);
            ScreensTests.Login(10, "{\"Vip\":1,\"Vigour\":{\"BuyTimes\":1}}");
            vigour.SetVisible(true);
            Assert.Equal("Spend\u00a0[FFF024]100\u00a0diamonds for vigour. Bought today:\u00a01/3.", Text(vigour, "ShowLbl"));

            // Skill points cost 20 more with each buy; VIP 4 doubles the ten buys a day.
            UiDiamondToSkillPoint skill = PanelManage.me.GetPanel<UiDiamondToSkillPoint>(PanelID.ChangeToSkillPoint);
            ScreensTests.Login(10, "{\"Vip\":3,\"SkillPoint\":{\"BuyTimes\":0}}");
            skill.SetVisible(true);
            Assert.Equal("Spend\u00a020\u00a0diamonds for skill points (10 buys a day). Bought today:\u00a00.", Text(skill, "ShowLbl"));
            ScreensTests.Login(10, "{\"Vip\":4,\"SkillPoint\":{\"BuyTimes\":2}}");
            skill.SetVisible(true);
            Assert.Equal("Spend\u00a060\u00a0diamonds for skill points (20 buys a day). Bought today:\u00a02.", Text(skill, "ShowLbl"));
        }

        /// <summary>
        /// The welfare preview shows the first recharge tier above the player's VIP exp: the
        /// diamonds still needed, its rewards (empty slots hidden), and the layout with a description
        /// only for a tier that has one; past the last tier it is at its top.
        /// </summary>
        [Fact]
        public void WelfarePreviewShowsTheFirstTierNotReached()
        {
            ScreensTests.Screens();
            // PanelInit registers neither factory nor prefab for this screen; it is made as PanelManage makes any.
            PanelManage.me.AddPanelFactory(PanelID.FuLiReward, new PanelFactory<UiFuLiRewardPanel>());
            PanelManage.me.addResource(PanelID.FuLiReward, "UiFuLiReward");
            UiFuLiRewardPanel fuli = PanelManage.me.GetPanel<UiFuLiRewardPanel>(PanelID.FuLiReward);
            ScreensTests.Login(10, "{\"VipExp\":320}");
            fuli.SetVisible(true);
            Assert.False(fuli.mSinglePanel1.mObj.activeSelf);
            Assert.Equal("320", Text(fuli, "Ui2/WenZi1/Label"));
            Assert.Equal("180", Text(fuli, "Ui2/WenZi2/Label"));
            Assert.Equal(new[] { true, true, false, false, false }, System.Array.ConvertAll(new[] { 1, 2, 3, 4, 5 },
                i => PanelTools.Find(fuli.Root, "Ui2/ScrollViewBody/UiBagItem" + i).activeSelf));
            Assert.False(fuli.IsMax());

            ScreensTests.Login(10, "{\"VipExp\":99}");
            fuli.SetVisible(true);
            Assert.False(fuli.mSinglePanel2.mObj.activeSelf);
            Assert.Equal("First recharge gift", Text(fuli, "Ui1/ShuoMing"));
            Assert.Equal("1", Text(fuli, "Ui1/WenZi2/Label"));

            ScreensTests.Login(10, "{\"VipExp\":500}");
            Assert.True(fuli.IsMax());
        }

        /// <summary>
        /// Combining pieces: the count runs from 1 to the full batches the bag holds, the cost is the
        /// count times the recipe's coin (red past the player's coin), and a combine the player
        /// can't pay opens the diamond-to-coin screen instead.
        /// </summary>
        [Fact]
        public void CombineCostsTheRecipesCoinPerBatchUpToTheBatchesHeld()
        {
            ScreensTests.Screens();
            ScreensTests.Login(10, "{\"Coin\":3000,\"Bag\":{\"Item\":{\"210101\":23}}}");
            DataMgr.DataManager.getEquipRefineData().synthData = Table<ItemSynthesis>.me.GetById(210101);
            UiEquipHeChengPanel combine = PanelManage.me.GetPanel<UiEquipHeChengPanel>(PanelID.EquipHeCheng);
            combine.SetVisible(true);
            UILabel cost = PanelTools.Find<UILabel>(combine.Root, "XiaoHao");
            Assert.Equal("1/2", Text(combine, "percentLabel"));
            Assert.Equal("2000", cost.text);
            Assert.Equal(Color.white, cost.color);

            for (int i = 0; i < 3; i++)
            {
                PanelTools.Find(combine.Root, "IncreaseBtn").SendMessage("OnClick");
            }
            Assert.Equal("2/2", Text(combine, "percentLabel"));
            Assert.Equal("4000", cost.text);
            Assert.Equal(Color.red, cost.color);

            PanelTools.Find(combine.Root, "ShiYongBtn").SendMessage("OnClick");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.ChangeToCoin));

            for (int i = 0; i < 3; i++)
            {
                PanelTools.Find(combine.Root, "DecreaseBtn").SendMessage("OnClick");
            }
            Assert.Equal("1/2", Text(combine, "percentLabel"));
        }

        /// <summary>
        /// The smelting shop's buy screen with less smelt coin than one item's price (Small EXP Potion,
        /// 10): the plus keeps the count at 1, so buying shows the not-enough tip and closes the
        /// screen, and no purchase of 0 is sent.
        /// </summary>
        [Fact]
        public void SmeltShopPlusKeepsOneBelowOneItemsPrice()
        {
            ScreensTests.Screens();
            ScreensTests.Login(10, "{\"SmeltCoin\":5}");
            UiEquipRongLianDuiHuanPanel shop = PanelManage.me.GetPanel<UiEquipRongLianDuiHuanPanel>(PanelID.EquipRongLianShop);
            shop.SetVisible(true);
            PanelTools.Find(shop.Root, "ScrollViewBody/ScrollView/Grid").transform.GetChild(0).gameObject.SendMessage("OnClick");
            UiEquipRongLianBuyItemInfo buy = PanelManage.me.GetPanel<UiEquipRongLianBuyItemInfo>(PanelID.EquipSmeltShopItemInfo);
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.EquipSmeltShopItemInfo));

            PanelTools.Find(buy.Root, "XiangQing/ShuMu/JiaHao").SendMessage("OnClick");
            Assert.Equal("1", Text(buy, "XiangQing/ShuMu/Num"));
            PanelTools.Find(buy.Root, "GouMain").SendMessage("OnClick");
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.EquipSmeltShopItemInfo));
            shop.SetVisible(false);
        }

        /// <summary>
        /// Resolving gear: the normal mode gives back 60% of the gear's own materials, rounded up,
        /// plus the split's sure returns; the advanced mode gives all of both. The coin comes first.
        /// </summary>
        [Fact]
        public void NormalResolveReturnsSixtyPercentOfTheGearsMaterials()
        {
            ScreensTests.Screens();
            Client.Data.UIEquipResolveData resolve = DataMgr.DataManager.getEquipResolveData();
            resolve.Init();
            resolve.FenJieFanHuan.Add(300101, new Client.Data.FenJieBack { bideNum = 5, kenengNum = 2 });
            UiEquipResolveInfo info = PanelManage.me.GetPanel<UiEquipResolveInfo>(PanelID.EquipResolveInfo);
            Transform returns = PanelTools.Find(info.Root, "ScollViewBody/Scroll View/FenJieHuoDe/Grid").transform;
            foreach (int[] typeCount in new[] { new[] { 0, 5 }, new[] { 1, 7 } })
            {
                info.resolveType = typeCount[0];
                info.SetVisible(true);
                Assert.Equal(2, returns.childCount);
                Assert.Equal(100002, returns.GetChild(0).GetComponent<BagItem>().ItemData.item.Id);
                Assert.Equal(300101, returns.GetChild(1).GetComponent<BagItem>().ItemData.item.Id);
                Assert.Equal(typeCount[1], returns.GetChild(1).GetComponent<BagItem>().ItemData.count);
                info.SetVisible(false);
            }
        }

        /// <summary>
        /// The resolve screen's advanced button picks the advanced mode (with no gear chosen, the tip says so).
        /// </summary>
        [Fact]
        public void TheAdvancedResolveButtonPicksTheAdvancedMode()
        {
            ScreensTests.Screens();
            DataMgr.DataManager.getEquipResolveData().Init();
            UiEquipResolveInfo info = PanelManage.me.GetPanel<UiEquipResolveInfo>(PanelID.EquipResolveInfo);
            info.resolveType = 0;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipResolve, null, true);
            Player.Program.Run("click UIEquipResolve(Clone)/GaoJiFenJieButton");
            Assert.Equal(1, info.resolveType);
            PanelManage.me.getPanelById(PanelID.EquipResolve).SetVisible(false);
        }

        /// <summary>
        /// The growth fund lists the rewards the team level reached and not yet claimed first, with
        /// their claim button; then those not reached; the claimed last, marked as claimed.
        /// </summary>
        [Fact]
        public void GrowthFundListsTheClaimableFirstWithTheirClaimButton()
        {
            ScreensTests.Screens();
            // Bought (bit 0), rewards 1 and 2 claimed; team level 47 reaches rewards 1 to 5.
            ScreensTests.Login(47, "{\"Event\":{\"GrowthFund\":7}}");
            UiGrowth growth = PanelManage.me.GetPanel<UiGrowth>(PanelID.GrowthPanel);
            growth.SetVisible(true);
            FrameLoop.Step();
            Transform grid = PanelTools.Find(growth.Root, "ScrollViewBody/ScrollView/Grid").transform;
            Assert.Equal(10, grid.childCount);
            string states = "";
            for (int i = 0; i < grid.childCount; i++)
            {
                UiGrowthItem tile = grid.GetChild(i).GetComponent<UiGrowthItem>();
                states += tile.LingQuButton.activeSelf ? "C" : tile.HasLingQu.activeSelf ? "H" : tile.CannotLingQu.activeSelf ? "-" : "?";
            }
            Assert.Equal("CCC-----HH", states);
            Assert.Equal("Reach team level 30", grid.GetChild(0).GetComponent<UiGrowthItem>().title.text);
        }

        /// <summary>
        /// The growth fund's red point shows for a reached reward not yet claimed, a later one too (team
        /// level 47, rewards 1 to 4 claimed, reward 5 at level 45 open).
        /// </summary>
        [Fact]
        public void GrowthFundRedPointShowsForALaterRewardNotClaimed()
        {
            ScreensTests.Screens();
            ScreensTests.Login(47, "{\"Event\":{\"GrowthFund\":31}}");
            Assert.True(DataMgr.DataManager.getNewActivityData().CheckRedPointForGrowth());
            Assert.True(new Client.Data.UiMainActivityData().CheckRedPointForGrowth());
        }

        /// <summary>
        /// A normal stage's multi-sweep runs as many times as the vigour pays for, ten at most, and
        /// its button says so.
        /// </summary>
        [Fact]
        public void MultiSweepRunsWhatTheVigourPaysForUpToTen()
        {
            ScreensTests.Screens();
            UiInstanceDesc desc = PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel);
            GameData.Ins.mCurrentInstanceType = 0;
            DataMgr.DataManager.getInstaceDescData().curretInstanceId = 10101;
            foreach (int[] vigourRuns in new[] { new[] { 42, 7 }, new[] { 95, 10 } })
            {
                ScreensTests.Login(10, "{\"Vigour\":{\"Value\":" + vigourRuns[0] + "}}");
                desc.UpdateDataCount();
                desc.UpdateReset();
                Assert.Equal(vigourRuns[1], desc.count);
                Assert.Equal("Sweep\u00a0" + vigourRuns[1] + "\u00a0times", Text(desc, "SaoDang/ButtonDuoCiSaoDang/Label"));
            }
        }

        /// <summary>
        /// The expedition shop's refresh prompt prices today's next refresh by the refreshes made,
        /// in the currency of its cost row; past the row's last step every refresh costs the last.
        /// </summary>
        [Fact]
        public void ShopRefreshCostsTheStepOfTodaysRefreshesThenTheLast()
        {
            ScreensTests.Screens();
            UiCrusadeShopRef prompt = PanelManage.me.GetPanel<UiCrusadeShopRef>(PanelID.CrusadeShopRefPanel);
            foreach (int[] refreshesCost in new[] { new[] { 1, 50 }, new[] { 5, 100 } })
            {
                ScreensTests.Login(10, "{\"ExpdShop\":{\"RefNum\":" + refreshesCost[0] + "}}");
                prompt.SetVisible(true);
                Assert.Equal(refreshesCost[0].ToString(), Text(prompt, "shuaxinCount"));
                Assert.Equal(refreshesCost[1].ToString(), Text(prompt, "diamondCount"));
                Assert.Equal(refreshesCost[1], DataMgr.DataManager.getCrusadeData().ShopRefJiFen);
            }
            Assert.Equal("common19", PanelTools.Find<UISprite>(prompt.Root, "Bg/TuBiao").spriteName);
        }

        /// <summary>
        /// The diamond summon's price: the day's free draw while there is one, else a held ticket
        /// (item 202), else 300 diamonds; ten draws take ten tickets once ten are held, else 2700.
        /// </summary>
        [Fact]
        public void DiamondSummonIsFreeThenByTicketThenByDiamonds()
        {
            ScreensTests.Screens();
            UiCallHero summon = PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel);
            foreach (string[] caseOne in new[]
            {
                new[] { "{\"DiamondRollCard\":1}", "{}", "Free", "2700" },
                new[] { "{}", "{\"202\":12}", "12/1", "12/10" },
                new[] { "{}", "{\"202\":3}", "3/1", "2700" },
                new[] { "{}", "{}", "300", "2700" },
            })
            {
                ScreensTests.Login(10, "{\"DailyTimes\":" + caseOne[0] + ",\"Bag\":{\"Item\":" + caseOne[1] + "},\"OneTime\":{}}");
                summon.update();
                Assert.Equal(caseOne[2], Text(summon, "DiamondDraw/ZuanShiZhaoHuan/diamondName"));
                Assert.Equal(caseOne[3], Text(summon, "DiamondDraw/ZuanShiShiLianZhao/Label"));
            }
        }

        /// <summary>
        /// The gold summon, with no ticket (item 201) and no free draw left, sends no draw though the
        /// last free draw's cooldown has run out: it opens the ticket's source screen; the repeat button's count of
        /// tickets left stays at 0.
        /// </summary>
        [Fact]
        public void GoldSummonWithNoTicketOrFreeDrawOpensTheTicketsSource()
        {
            ScreensTests.Screens();
            UiCallHero summon = PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel);
            Net.Data.Player me = Singleton<Client.Data.UserData>.me.player;
            int free = me.DailyTimes.RollCard;
            long cd = me.DailyCDS.RollCardCD;
            System.Collections.Generic.Dictionary<int, int> held = me.Bag.Item;
            try
            {
                // the last free draw ready, then taken
                me.DailyTimes.RollCard = 1;
                me.DailyCDS.RollCardCD = 0;
                me.Bag.Item = new System.Collections.Generic.Dictionary<int, int>();
                summon.update();
                me.DailyTimes.RollCard = 0;
                DataMgr.DataManager.getCallRewardData().mSelectId = 0;
                summon.update();
                Assert.Equal("0/1", DataMgr.DataManager.getCallRewardData().mShowCoin);
                summon.OnButtonJinBiZhaoHuan(null);
                Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.GainPanel));
            }
            finally
            {
                me.DailyTimes.RollCard = free;
                me.DailyCDS.RollCardCD = cd;
                me.Bag.Item = held;
                PanelManage.me.HideAll();
            }
        }

        /// <summary>
        /// A single top-up row bound, after the list's sort, to a product the player has no entry for offers
        /// the recharge, not the claim of the product it showed before.
        /// </summary>
        [Fact]
        public void SingleTopUpRowOfAProductNotBoughtOffersTheRecharge()
        {
            ScreensTests.Screens();
            ScreensTests.Login(10, "{\"Event\":{\"SingleReward\":{\"1\":{\"Count\":1,\"Status\":1}}}}");
            GameObject obj = Object.Instantiate(Resources.Load<GameObject>("UIPrefab/UiOperate/UiDiamondCallRewardItem"));
            CFSignRechargeItem row = new CFSignRechargeItem();
            row.Init(obj, null);
            row.UpdateRewardData(new Net.Data.ConsumGift { Id = 1, Count = 1, Reward = new int[0][] });
            Assert.Equal("Claim", PanelTools.Find<UILabel>(obj, "Button/Label").text);

            row.UpdateRewardData(new Net.Data.ConsumGift { Id = 2, Count = 1, Reward = new int[0][] });

            Assert.Equal("Recharge", PanelTools.Find<UILabel>(obj, "Button/Label").text);
        }
    }
}
