using Client.Data;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs typed after the start and a login as a user types them: shops, tasks, mail, chat, sign-in
    /// (daily, total, luxury), the seven-day login, online and timed rewards, first charge, month cards, VIP gifts
    /// and the growth fund.
    /// </summary>
    public class ByUseTests
    {
        static Net.Data.Player Me { get { return Singleton<UserData>.me.player; } }

        /// <summary>The login (once), and the main screen alone, as a test's job starts from it.</summary>
        static void AtMain()
        {
            ScreensTests.Screens();
            PanelManage.me.HideAll();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MainPanel, null, true);
            Run("wait 1");
        }

        static void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Program.Run(command);
        }

        static GameObject Find(string path)
        {
            return Player.Program.Find(path);
        }

        /// <summary>The won fight's report, as the battle's end sends it for stage 10101, and its reply.</summary>
        static void WonFight()
        {
            Net.HttpMgr.me.SendMsg("instance/finish", null, false, Net.UrlParam.GenParams("star", 3), Net.UrlParam.GenParams("type", 1),
                Net.UrlParam.GenParams("cid", 1), Net.UrlParam.GenParams("index", 1));
            Run("wait 1");
        }

        /// <summary>The arena of the player alone on the server: its three rivals are the ones the server stand-in makes, placed
        /// after the player; one beaten keeps its place and is the fight's record.</summary>
        [Fact]
        public void ArenaAloneOffersThreeRivalsToBeat()
        {
            AtMain();
            string rival = "UiArenaMain(Clone)/DuiZhanXinXi/WanJiaXinXi/WanJiaXinXi";
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 1", "click UiActivityMain4(Clone)/Grid/Item3", "click UiActivityMain4(Clone)/GoTo", "wait 3");
            for (int i = 1; i <= 3; i++) Assert.Equal((i + 1).ToString(), Find(rival + i + "/PaiMing").GetComponent<UILabel>().text);
            // both beasts placed, the second one's toggle picks it: the check screen names it, the fight (its record's start) holds it
            Run("click " + rival + "1/TiaoZhan", "wait 2", "click UiGridItem_10001", "click UiGridItem_10002", "click UiGridItem_10003", "click UIGrid(Clone)/Tab/ShenShou",
                "wait 1", "click UiGridGodItem_100001", "click UiGridGodItem_100002", "click UIGrid(Clone)/Bg/XuanZhongZu/2", "click UI Root/UIGrid(Clone)#1/StartBattle", "wait 2");
            Assert.Equal("Azure Dragon", Find("UiCheckTeam1(Clone)/JiFangShenShou").GetComponent<UILabel>().text);
            Run("click UiCheckTeam1(Clone)/StartBattle", "wait 5", "click ButtonAuto", "wait 60", "click UiArenaWin(Clone)/ButtonNext", "wait 5");
            Assert.Contains(ScreensTests.Start().Store.Find("screens").ArenaLogs.Last["PvpCache"]["Self"], card => (int)card["Id"] == 100002);
            Assert.Equal("2", Find(rival + "1/PaiMing").GetComponent<UILabel>().text);
            Run("click UiArenaMain(Clone)/PaiMingTiao/DuiZhanJiLu", "wait 2");
            Assert.Equal(Find(rival + "1/WanJiaMingZi").GetComponent<UILabel>().text,
                Find("UiArenaRecord(Clone)/ScrollViewBody/ScrollView/Grid/UiArenaRecordItem(Clone)/DengJi/MingZi").GetComponent<UILabel>().text);
        }

        /// <summary>The online arena of the player alone on the server: its three rivals are the ones the server stand-in makes,
        /// placed after the player.</summary>
        [Fact]
        public void OnlineArenaAloneOffersThreeRivals()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonActive", "wait 1", "click UiActivityMain4(Clone)/Grid/Item8", "click UiActivityMain4(Clone)/GoTo", "wait 3");
            for (int i = 1; i <= 3; i++)
                Assert.Equal((i + 1).ToString(), Find("UiGloryPeakMain(Clone)/Grid/UiGloryPeakMainItem(Clone)#" + i + "/PaiMing").GetComponent<UILabel>().text);
        }

        /// <summary>The hero shop sells the heroes priced in soul coins; a bought slot is sold out and ignores clicks; its refresh screen
        /// shows the price of the refresh count (SystemRefreshCost 32), its Button restocks for that price, its Button1 closes.</summary>
        [Fact]
        public void HeroShopBuysForSoulCoinsAndRefreshRestocks()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonShop", "wait 1", "click UiShopMain2(Clone)/ScrollView/Grid/UiShopMain2Item(Clone)", "wait 1");
            Net.Data.ShopItem first = Me.SoulShop.Items[0];
            Assert.Equal(9, first.Currency);
            long soul = Me.SoulCoin;
            Run("click UiShopClass(Clone)/ScrollView/Grid/UiShopItem3(Clone)", "wait 1", "click UiShopBuy(Clone)/Button", "wait 1");
            Assert.Equal(0, Me.SoulShop.Items[0].Num);
            Assert.Equal(soul - first.Money, Me.SoulCoin);
            Run("click UiShopClass(Clone)/ScrollView/Grid/UiShopItem3(Clone)", "wait 1");
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.NewShopBuyPanel));
            Run("click UiShopClass(Clone)/ShuaXin/Button", "wait 1");
            Assert.Equal("20", Find("UiShopRefresh(Clone)/diamondCount").GetComponent<UILabel>().text);
            Run("click UiShopRefresh(Clone)/Button", "wait 1");
            Assert.Equal(1, Me.SoulShop.Items[0].Num);
            Assert.Equal(soul - first.Money - 20, Me.SoulCoin);
            Run("click UiShopClass(Clone)/ScrollView/Grid/UiShopItem3(Clone)", "wait 1", "click UiShopBuy(Clone)/Button", "wait 1",
                "click UiShopClass(Clone)/ShuaXin/Button", "wait 1");
            Assert.Equal("50", Find("UiShopRefresh(Clone)/diamondCount").GetComponent<UILabel>().text);
            Run("click UiShopRefresh(Clone)/Button1", "wait 1");
            Assert.False(PanelManage.me.IsVisiblePanelById(PanelID.NewShopRefPanel));
            Assert.Equal(0, Me.SoulShop.Items[0].Num);
        }

        /// <summary>The gem shop, after the tower shop, shows no refresh row; the tower shop before it shows one.</summary>
        [Fact]
        public void GemShopHasNoRefreshRow()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonShop", "wait 1");
            string item = "UiShopMain2(Clone)/ScrollView/Grid/UiShopMain2Item(Clone)#";
            int n = 1;
            while (Find(item + n + "/Title/Label").GetComponent<UILabel>().text != "Tower shop") n++;
            Run("click " + item + n, "wait 1", "click UiShopClass(Clone)/Right", "wait 1");
            Assert.Null(Find("UiShopClass(Clone)/ShuaXin"));
            Run("click UiShopClass(Clone)/Left", "wait 1");
            Assert.NotNull(Find("UiShopClass(Clone)/ShuaXin"));
        }

        /// <summary>Smelting's gem breakdown: the Ruby picked previews its gem coins (ItemValue's GemCoin) and, broken down,
        /// leaves the bag and gives them.</summary>
        [Fact]
        public void ARubyBrokenDownGivesItsGemCoins()
        {
            const string Resolve = "click UIReLifeMaster(Clone)/GemResolve/";
            AtMain();
            int coins = Me.GemCoin;
            Run("click UiMain2(Clone)/AnchorTopRight/chongshengtianshi", "wait 2", "click UIReLifeMaster(Clone)/Tab/GemResolve", "wait 1", Resolve + "ButtonSelect", "wait 2");
            Run("click " + CardJobsTests.Row("UiGemstoneChoose(Clone)/ScrollView/Grid", "Icon", "Item31001"), "wait 2", Resolve + "ButtonRelife", "wait 2");
            Assert.Equal("10", Find("UIReLifeMaster(Clone)/GemResolve/Get/Scroll View/Grid/UiBagItem/Num").GetComponent<UILabel>().text);
            Run(Resolve + "Get/QueDing", "wait 2", "click UiMailReward(Clone)/bgClick", "wait 1");

            Assert.Equal(coins + 10, Me.GemCoin);
            Assert.DoesNotContain(Me.Bag.Gem.Values, g => g.GemId == 31001);
        }

        /// <summary>A guild's contribution reward takes its price in guild coins; one claimed tips "Sold out.".</summary>
        [Fact]
        public void GuildRewardTakesItsPrice()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorBottomLeft/ButtonGongHui", "wait 1", "click ChuangJian", "type ChuangJianGongNengQu/MingCheng/ShuRuKuang/Input Owls",
                "click ChuangJianGongNengQu/CreateGonghuiBtn", "wait 1", "click GongHuiShop", "wait 2");
            long coin = Me.Labour.Coin;
            Run("click UiShopClass(Clone)/ScrollView/Grid/UiShopItem4(Clone)", "wait 1", "click UiShopBuy(Clone)/Button", "wait 1");
            Assert.Equal(coin - 10, Me.Labour.Coin);
            Run("click UiShopClass(Clone)/ScrollView/Grid/UiShopItem4(Clone)", "wait 0.2");
            Assert.Equal("Sold out.", Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
        }

        /// <summary>A quest not yet done only tips; a won instance counts for quest 1001, which is then claimed and followed by 1002; three wins finish the daily tasks.</summary>
        [Fact]
        public void QuestCountsWonInstancesAndIsClaimedWhenDone()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorBottomLeft/Buttonrenwu", "wait 1", "click UiTask(Clone)/ZhuXianButton", "click UiTask(Clone)/ScrollView_zhangjieSelect/ScrollView/Grid/item0", "wait 1");
            Assert.Equal(0, Me.Quest.Quests[1001]);
            WonFight();
            Assert.True(PanelTools.FindChild(Find("UiTask(Clone)/ScrollView_zhangjieSelect/ScrollView/Grid/item0"), "TaskFinish").activeSelf);
            Run("click UiTask(Clone)/ScrollView_zhangjieSelect/ScrollView/Grid/item0", "wait 1");
            Assert.False(Me.Quest.Quests.ContainsKey(1001));
            Assert.True(Me.Quest.Quests.ContainsKey(1002));
            // Two more wins finish both daily tasks; below VIP 3 their one-key claim is refused, each is claimed by itself.
            WonFight();
            WonFight();
            Run("click UiMailReward(Clone)/bgClick", "click UiTask(Clone)/RiChangButton", "click UiTask(Clone)/YiJianLingQu", "wait 1");
            Assert.Equal("Reach VIP 3 to use this.", Find("UiVipTiShi(Clone)/ShowLbl").GetComponent<UILabel>().text);
            Assert.Empty(Me.Quest.DailyQuests);
            Run("click UiVipTiShi(Clone)/CloseButton", "click UiTask(Clone)/ScrollView_zhangjieSelect/ScrollView/Grid/item0", "wait 1", "click UiMailReward(Clone)/bgClick",
                "click UiTask(Clone)/ScrollView_zhangjieSelect/ScrollView/Grid/item0", "wait 1", "click UiMailReward(Clone)/bgClick", "click UiTask(Clone)/AnchorTopLeft/ButtonBack");
            Assert.Equal(new[] { 2001, 2002 }, new System.Collections.Generic.SortedSet<int>(Me.Quest.DailyQuests.Keys));
        }

        /// <summary>The welcome mail's items are taken, then the read mail is deleted and the box is empty.</summary>
        [Fact]
        public void WelcomeMailIsTakenThenDeleted()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorTopRight/ButtonEmail", "wait 1");
            Assert.Equal("Welcome", Find("UiEmailMain(Clone)/ScrollViewBody/ScrollView/Grid/UiEmailMainItem(Clone)/HuoDong").GetComponent<UILabel>().text);
            int potions = Singleton<UiBagData>.me.GetDrugCountById(303);
            Run("click UiEmailMain(Clone)/ScrollViewBody/ScrollView/Grid/UiEmailMainItem(Clone)/LingQu", "wait 1");
            Assert.Equal(potions + 5, Singleton<UiBagData>.me.GetDrugCountById(303));
            Run("click UiEmailMain(Clone)/YiJianShanChu", "wait 1");
            Assert.Empty(DataMgr.DataManager.getMailData().mMails);
        }

        /// <summary>A claim-all reply that gives glory coins and soul coins shows each as a reward of its own.</summary>
        [Fact]
        public void ClaimAllShowsGloryAndSoulCoinsApart()
        {
            AtMain();
            UiMailData mail = DataMgr.DataManager.getMailData();
            mail.OnGOMailBackHandle(new System.Collections.Generic.List<Net.MsgData> {
                new Net.MsgData(System.Convert.ToInt32(Net.MsgId.ACK_COIN_GLORYCOIN), "{\"Changed\":30}"),
                new Net.MsgData(System.Convert.ToInt32(Net.MsgId.ACK_SOUL_COIN), "{\"Changed\":50}") });
            Assert.Equal(new[] { 30, 50 }, mail.mItemList.ConvertAll(item => item.count));
            Run("click UiMailReward(Clone)/bgClick");
        }

        /// <summary>A message sent to the world chat shows once, a refresh adds nothing, and an empty one is not sent.</summary>
        [Fact]
        public void WorldChatShowsEachMessageOnce()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorBottomLeft/LiaoTian/ButtonChat", "wait 1", "click UiChatMain(Clone)/ShuRuKuang/FaSong",
                "type UiChatMain(Clone)/ShuRuKuang/Input hello all", "click UiChatMain(Clone)/ShuRuKuang/FaSong", "wait 1");
            DataMgr.DataManager.getChatData().GetNewDataByChannel(0);
            Run("wait 1");
            Assert.Single(DataMgr.DataManager.getChatData().m_WordList.FindAll(m => m.Content == "hello all"));
            Assert.DoesNotContain(DataMgr.DataManager.getChatData().m_WordList, m => m.Content == "");
        }

        /// <summary>Today's sign-in reaches the first total (1 of 1), whose coin is given; the next total needs 3 and hides its claim.</summary>
        [Fact]
        public void SignInReachesTheTotalWhoseCoinIsGiven()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorTopLeft/SignButton", "wait 1", "click UISign(Clone)/ScrollViewBody/ScrollView/Grid/UiSignItem(Clone)", "wait 1");
            Assert.Equal(1u, Me.Event.MonthCheckIn & 1u);
            Assert.True(Find("UISign(Clone)/LeiJiQianDao/TotalRewardPanel").activeSelf);
            long coin = Me.Coin;
            Run("click UISign(Clone)/LeiJiQianDao/TotalRewardPanel", "wait 1");
            Assert.Equal(coin + 500, Me.Coin);
            Assert.Equal(3, Me.Event.TotalCheckIn.DrawCount);
        }

        /// <summary>The sign-in screen reopened once the month has changed fetches the month's days again and shows
        /// each day once, in place of the last month's slots.</summary>
        [Fact]
        public void SignInReopenedInANewMonthShowsEachDayOnce()
        {
            AtMain();
            string grid = "UISign(Clone)/ScrollViewBody/ScrollView/Grid";
            Run("click UiMain2(Clone)/AnchorTopLeft/SignButton", "wait 1");
            int days = Find(grid).transform.childCount;
            UISign sign = PanelManage.me.GetPanel<UISign>(PanelID.SignPanel);
            sign.m_SignList[0].Mon = sign.m_SignList[0].Mon % 12 + 1;
            Run("click UISign(Clone)/CloseButton/CloseButton", "wait 1", "click UiMain2(Clone)/AnchorTopLeft/SignButton", "wait 1");
            Assert.True(days > 0);
            Assert.Equal(days, Find(grid).transform.childCount);
        }

        /// <summary>The seven-day login's first day is claimed; the second, not yet reached, has no claim.</summary>
        [Fact]
        public void SevenDayLoginClaimsTheDaysReached()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorTopRight/QiRiLiBao", "wait 1", "click UiSevenDayLogin(Clone)/ScrollView/Grid/UiSignDayItem(Clone)/click", "wait 1");
            Assert.True(Find("UiSevenDayLogin(Clone)/ScrollView/Grid/UiSignDayItem(Clone)/recieved").activeSelf);
            Assert.Null(Find("UiSevenDayLogin(Clone)/ScrollView/Grid/UiSignDayItem(Clone)#2/click"));
        }

        /// <summary>The seven-day login opened again shows each day's gifts once: the rows it reuses drop the gifts they showed.</summary>
        [Fact]
        public void SevenDayLoginOpenedAgainShowsEachGiftOnce()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorTopRight/QiRiLiBao", "wait 1");
            Transform gifts = Find("UiSevenDayLogin(Clone)/ScrollView/Grid/UiSignDayItem(Clone)").GetComponent<SignDayItem>().itemParent.transform;
            int count = gifts.childCount;
            Assert.True(count > 0);
            AtMain();
            Run("click UiMain2(Clone)/AnchorTopRight/QiRiLiBao", "wait 1");
            Assert.Equal(count, gifts.childCount);
        }

        /// <summary>The online reward's first prize is claimed at once; the next waits its minute.</summary>
        [Fact]
        public void OnlineRewardGivesThePrizesStepByStep()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorTopRight/HuoDongBUtton", "wait 1", "click UiMain2(Clone)/AnchorTopRight/ChargePanel/OnlineButton", "wait 1",
                "click UiOnlineReward(Clone)/Button", "wait 3");
            Assert.Equal(1, Me.Event.OnlineReward.Step);
            Assert.Equal(1, Me.Event.OnlineReward.Position);
            Assert.NotNull(Find("UiOnlineReward(Clone)/Button1"));
        }

        /// <summary>The carnival (event 112, running from the account's creation) gives a done task's reward; a task not done has no claim, a later day only tips.</summary>
        [Fact]
        public void CarnivalClaimsADoneTaskAndTipsALaterDay()
        {
            AtMain();
            long coin = Me.Coin;
            Run("click UiMain2(Clone)/AnchorTopRight/JNHButton", "wait 1", "click UiCarnival(Clone)/Task/ScrollViewBody/ScrollView/Grid/UiCarnivalItem(Clone)/KeLingQu", "wait 1");
            Assert.Equal(1, Me.Event.Carnivals[1]);
            Assert.Equal(coin + 1000, Me.Coin);
            Run("click UiCarnival(Clone)/Task/2|2", "click UiCarnival(Clone)/LeftButton/Button2", "wait 0.2");
            Assert.True(Find("UiCarnival(Clone)/Task/ScrollViewBody/ScrollView/Grid/UiCarnivalItem(Clone)/LingQuHui").activeSelf);
            Assert.Equal("This day is not open yet.", Find("UiPromopt(Clone)/Sprite/TipsLabel").GetComponent<UILabel>().text);
        }

        /// <summary>The carnival's day of an account made 800 days before the server's time counts every year boundary crossed.</summary>
        [Fact]
        public void CarnivalDayOfAnAccountMadeYearsAgoCountsEveryYear()
        {
            ScreensTests.Screens();
            long made = Me.User.CreateTime;
            try
            {
                Me.User.CreateTime = Singleton<ServerTime>.me.serverTime - 800L * 86400;
                DataMgr.DataManager.getCarnivalData().InitCanivalData();
                System.DateTime from = Utils.GetTime(Me.User.CreateTime.ToString()), to = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
                Assert.Equal((to.Date - from.Date).Days + 1, DataMgr.DataManager.getCarnivalData().m_CurrentDayIndex);
            }
            finally
            {
                Me.User.CreateTime = made;
                DataMgr.DataManager.getCarnivalData().InitCanivalData();
            }
        }

        /// <summary>A sweep of several runs is refused at VIP 0; a sweep of a stage won with three stars opens the VIP shop for a while,
        /// and its tip goes to the VIP shop.</summary>
        [Fact]
        public void SweepOpensTheVipShop()
        {
            AtMain();
            WonFight();
            Run("click UiMain2(Clone)/AnchorBottomRight/ButtonJuQing", "wait 2", "click UIInstance(Clone)/Items/InstanceItem101(Clone)/Mission1", "wait 1",
                "click UiInstanceDesc(Clone)/SaoDang/ButtonDuoCiSaoDang", "wait 1");
            Assert.Equal("Your VIP level is too low for this sweep.", Find("UiVipTiShi(Clone)/ShowLbl").GetComponent<UILabel>().text);
            Run("click UiVipTiShi(Clone)/CloseButton", "click UiInstanceDesc(Clone)/SaoDang/ButtonSaoDang", "wait 5");
            Assert.True(Me.DailyCDS.VIPShopTriggerCD > Singleton<ServerTime>.me.serverTime);
            Run("click UiHighShop(Clone)/Button", "wait 1");
            Assert.Equal("VIP shop", Find("UiShopClass(Clone)/ShopName").GetComponent<UILabel>().text);
        }

        /// <summary>The first charge shows its gifts, and its activity's screen its charge button too (no charge made); a VIP gift
        /// above the VIP level and the growth fund below VIP 2 are refused.</summary>
        [Fact]
        public void FirstChargeGiftsShowAndVipGiftAndFundNeedTheirVip()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorTopLeft/FirstRerchargeButton", "wait 1");
            Assert.Equal("100", Find("UiFirstRechargeReward(Clone)/ScrollViewBody/UiBagItem(Clone)/Num").GetComponent<UILabel>().text);
            Run("click UiFirstRechargeReward(Clone)/CloseButton", "click UiMain2(Clone)/AnchorTopRight/FirstPayButton", "wait 1");
            Assert.Equal("100", Find("FirstCharge(Clone)/ScrollViewBody/UiBagItem(Clone)/Num").GetComponent<UILabel>().text);
            Assert.NotNull(Find("FirstCharge(Clone)/chargeBtn"));
            Run("click FirstCharge(Clone)/closeBtn", "click UiMain2(Clone)/AnchorTopLeft/HeadCover/Vip", "wait 1",
                "click UiVipMain(Clone)/Detail/XiaYiGe", "click UiVipMain(Clone)/Detail/LiBao/BuyButton", "wait 1");
            Assert.Equal(0u, Me.Event.VipGift);
            Run("click UiVipMain(Clone)/Close", "click UiMain2(Clone)/AnchorTopRight/ButtonGrowth", "wait 1", "click UiGrowthFund(Clone)/BuyButton", "wait 1");
            Assert.Equal(0u, Me.Event.GrowthFund);
        }

        /// <summary>The VIP points shop names its goods; a tile opens its buy screen as an item, whose buy (with 80 points held)
        /// takes its price, 30 points.</summary>
        [Fact]
        public void VipPointsShopNamesItsGoods()
        {
            AtMain();
            Newtonsoft.Json.Linq.JObject me = ScreensTests.Start().Store.Find("screens").Player;
            me["VipCoin"] = Me.VipCoin = 80;
            Run("click UiMain2(Clone)/AnchorTopLeft/HeadCover/Vip", "wait 1", "click UiVipMain(Clone)/JiFenShangCheng", "wait 1", "click UiShopJiFenItem(Clone)", "wait 1");
            Assert.Equal("Refining Stone", Find("UiShopJiFen(Clone)/ScrollViewBody/ScrollView/Grid/UiShopJiFenItem(Clone)/WuPinTu/MingCheng").GetComponent<UILabel>().text);
            Assert.Equal("【Item】", Find("UiShopJiFenBuy(Clone)/WuPinTu/EquipPos").GetComponent<UILabel>().text);
            Run("click UiShopJiFenBuy(Clone)/Button", "wait 2", "click UiMailReward(Clone)/bgClick", "wait 0.5");
            Assert.Equal(50, Me.VipCoin);
            me["VipCoin"] = Me.VipCoin = 0;
        }

        /// <summary>The timed login's windows: the one the clock is in is claimed (its potion given), one outside it takes no click.</summary>
        [Fact]
        public void TimedLoginClaimsTheWindowTheClockIsIn()
        {
            AtMain();
            int potions = Singleton<UiBagData>.me.GetDrugCountById(303), claimed = 0;
            Run("click UiMain2(Clone)/AnchorTopRight/FuLiReward", "wait 1");
            for (int window = 1; window <= 2; window++)
            {
                string item = "UiTimedLogin(Clone)/scrollview/TimedLoginItem(Clone)#" + window;
                string[] hours = Find(item + "/timeLabel").GetComponent<UILabel>().text.Split('-');
                System.TimeSpan now = System.DateTime.Now.TimeOfDay;
                // the client counts the window's last minute in
                bool open = now >= System.TimeSpan.Parse(hours[0]) && now < System.TimeSpan.Parse(hours[1]) + System.TimeSpan.FromMinutes(1);
                Run("click " + item + "/clickBtn", "wait 1", "click UiMailReward(Clone)/bgClick");
                Assert.Equal(open, Find(item + "/correct") != null);
                claimed += open ? 1 : 0;
            }
            Assert.Equal(potions + claimed, Singleton<UiBagData>.me.GetDrugCountById(303));
            PanelManage.me.getPanelById(PanelID.TimedLogin).SetVisible(false);
        }

        /// <summary>The VIP screen's month card opens the month card screen; a buy of either card, with no payment made, leaves it to buy.</summary>
        [Fact]
        public void MonthCardsStayToBuyWhenUnpaid()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorTop/TopArea/DiamoadSprite/JiaSprite", "wait 1", "click UiVipMain(Clone)/ScrollViewBody/ScrollView/Grid/UiVipItem(Clone)#3", "wait 1",
                "click UiMonthCard(Clone)/ScrollView/Grid/YueKa1/Button/Button3", "click UiMonthCard(Clone)/ScrollView/Grid/YueKa2/Button/Button3", "wait 1");
            Assert.Equal(0L, Me.Privilege.MonthCard.NormalEndTime);
            Assert.Equal(0L, Me.Privilege.MonthCard.HighEndTime);
            Assert.Equal("Buy", Find("UiMonthCard(Clone)/ScrollView/Grid/YueKa2/Button/Button3/Label").GetComponent<UILabel>().text);
            Run("click UiMonthCard(Clone)/CloseButton");
        }

        /// <summary>A luxury sign-in group not bought offers its recharge: the VIP screen opens for it, and closing it goes back to the sign-in.</summary>
        [Fact]
        public void LuxurySignInGroupLeadsToItsRecharge()
        {
            AtMain();
            Run("click UiMain2(Clone)/AnchorTopLeft/SignButton", "wait 1", "click UISign(Clone)/Class/HaoHuanQianDao", "wait 1",
                "click UISign(Clone)/HaoHuanQianDao/Scroll View/Grid/UiSignItem2(Clone)#2/Button", "wait 1");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.VipPanel));
            Assert.Equal(PayFropPanel.SignPanel, DataMgr.DataManager.getVipData().payFrom);
            Run("click UiVipMain(Clone)/Close", "wait 1");
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.SignPanel));
            Assert.Equal(0, Me.Event.BestCheckIn[2]);
            Run("click UISign(Clone)/CloseButton/CloseButton");
        }
    }
}
