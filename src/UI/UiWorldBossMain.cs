/*
 * Drives the world boss screen. Initimp binds widgets, wires click handlers and builds the reward
 * rows from WorldBossRewardData once. onShow resets sub-panel depths and visibility, selects the
 * ShuChu tab and calls SendWorldBossOpen, while the boss model, rank lists, buy cost and greyed
 * buttons are filled only when the public UpdateUI is called, reading m_WorldBossInfo.WorldBoss.
 * Handlers gate their actions on server time against player.Ext.WorldBossOpenTime and
 * WorldBossCloseTime and on whether WorldBoss.Appointment is set. The automatic panel keeps its
 * checkbox choice in isClickAutoBuy until AutoConfirmClickHandle sends or cancels the appointment.
 */
using Client;
using Client.Data;
using UnityEngine;
using System.Collections.Generic;
using Common;
using DataMgr;
using Net;
using Net.Data;
using EnumType;

namespace UI
{
    public class UiWorldBossMain : PanelBase
    {
        private const PanelID id = PanelID.WorldBossMain;
        public UILabel label;

        /// <summary>
        /// Checkbox state of the automatic panel; it decides the diamond threshold in
        /// AutoConfirmClickHandle and the flag sent with the appointment.
        /// </summary>
        private bool isClickAutoBuy = false;
        private UILabel labelBossName;
        private UILabel labelTime;
        private UILabel labelReleaseCount;
        private UILabel labelPaiMing;
        private UILabel labelPaiMing1;
        private UILabel labelPaiMing2;
        private UILabel labelBossTip;
        private UILabel labelSelfRank;
        private UILabel labelSelfDamage;
        private UILabel labelBuyUseDiamond;
        private UiCardModel mModel;
        private GameObject objBossTip;
        private GameObject objHelpTip;
        private GameObject AutoPanel;
        private UIScrollView scrollLabelPanel;
        private UISprite greyIcon0;
        private UISprite greyIcon1;
        private UISprite greyIcon2;
        private GameObject objShuChu;
        private GameObject objJiangLi;
        private GameObject mRewardItem;
        private UIScrollView scrollRewardPanel;
        private GameObject bgShuChu;
        private GameObject bgShuChuAn;
        private GameObject bgJiangLi;
        private GameObject bgJiangLiAn;

        private UIToggle toggleAuto;
        private GameObject duihao;
        private UILabel labelAutoButton;
        private UITexture m_tex;

        public UiWorldBossMain()
        {
        }

        public override string GetResPath()
        {
            return "UiWorldBossMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.WorldBossMain;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the template cloned for every reward row, so the prefab list must hold
            // at least two entries.
            mRewardItem = prefabs[1];
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/Bg1");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");

            // Assigns the inherited m_clostBtn so the base class close handling has a button to
            // act on.
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

            labelBossName = PanelTools.Find<UILabel>(Root, "Title/Label_Name");
            labelTime = PanelTools.FindChild<UILabel>(Root, "ShengYuShiJian");
            labelReleaseCount = PanelTools.FindChild<UILabel>(Root, "ShengYuCiShu");
            labelPaiMing = PanelTools.Find<UILabel>(Root, "PaiMing/ShuChu/ScrollViewBody/Scroll View/Label");
            labelPaiMing1 = PanelTools.Find<UILabel>(Root, "PaiMing/ShuChu/ScrollViewBody/Scroll View/Label1");
            labelPaiMing2 = PanelTools.Find<UILabel>(Root, "PaiMing/ShuChu/ScrollViewBody/Scroll View/Label2");
            scrollLabelPanel = PanelTools.Find<UIScrollView>(Root, "PaiMing/ShuChu/ScrollViewBody/Scroll View");
            objShuChu = PanelTools.Find(Root, "PaiMing/ShuChu");
            objJiangLi = PanelTools.Find(Root, "PaiMing/JiangLi");
            scrollRewardPanel = PanelTools.Find<UIScrollView>(Root, "PaiMing/JiangLi/ScrollViewBody/Scroll View");
            AutoPanel = PanelTools.FindChild(Root, "UiAutomaticChallenge");
            mModel = PanelTools.Find<UiCardModel>(Root, "UiBossModel");
            objBossTip = PanelTools.Find(Root, "Title/BossTip");
            labelBossTip = PanelTools.Find<UILabel>(Root, "Title/BossTip/Label");
            objHelpTip = PanelTools.FindChild(Root, "Tips");
            greyIcon0 = PanelTools.Find<UISprite>(Root, "GouMaiCiShu/Background");
            greyIcon1 = PanelTools.Find<UISprite>(Root, "KaiShiTiaoZhan/Background");
            greyIcon2 = PanelTools.Find<UISprite>(Root, "ZiDongTiaoZhan/Background");
            labelSelfRank = PanelTools.Find<UILabel>(Root, "PaiMing/Bottom/PaiMingLabel");
            labelSelfDamage = PanelTools.Find<UILabel>(Root, "PaiMing/Bottom/ShuChuLabel");
            labelBuyUseDiamond = PanelTools.Find<UILabel>(Root, "GouMaiCiShu/Num");
            bgShuChu = PanelTools.Find(Root, "ShuChuButton/Background");
            bgShuChuAn = PanelTools.Find(Root, "ShuChuButton/An");
            bgJiangLi = PanelTools.Find(Root, "JiangLiButton/Background");
            bgJiangLiAn = PanelTools.Find(Root, "JiangLiButton/An");

            UIEventListener.Get(PanelTools.Find(Root, "Title/Bg")).onPress = BossNamePressHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "GouMaiCiShu")).onClick = BuyClickHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "ShuoMing")).onClick = HelpClickHandle;
            UIEventListener.Get(PanelTools.Find(Root, "Tips/Sprite")).onClick = CancelHelpClickHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "KaiShiTiaoZhan")).onClick = KaiShiClickHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "ZiDongTiaoZhan")).onClick = ZiDongClickHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "ShuChuButton")).onClick = PaiMingShuChuClickHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "JiangLiButton")).onClick = PaiMingJiangLiClickHandle;

            labelAutoButton = PanelTools.Find<UILabel>(Root, "UiAutomaticChallenge/ZiDongTiaoZhan/Label");
            duihao = PanelTools.Find(Root, "UiAutomaticChallenge/GouMaiCiShu/DuiGou/DuiHao");
            UIEventListener.Get(PanelTools.Find(Root, "UiAutomaticChallenge/GouMaiCiShu/DuiGou")).onClick = AutoToggleClick;
            UIEventListener.Get(PanelTools.Find(Root, "UiAutomaticChallenge/Cancel")).onClick = AutoCancelClickHandle;
            UIEventListener.Get(PanelTools.Find(Root, "UiAutomaticChallenge/ZiDongTiaoZhan")).onClick = AutoConfirmClickHandle;
            UIEventListener.Get(PanelTools.Find(Root, "UiAutomaticChallenge/ZhenRongTiaoZheng")).onClick = AutoGridClickHandle;

            // Adds a TopMoney bar under Root from the resource pool.
            var wields =
    Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
            var topMoney = PanelTools.AddChild(Root, wields);
            topMoney.AddComponent<TopMoney>();

            // Reward rows come from static table data, so they are built once here rather than on
            // each showing.
            UpdatePaiMingReward();

            SetVisible(false);
        }

        private void UpdatePaiMingReward()
        {
            var data = Singleton<Table<WorldBossRewardData>>.me.GetAllData();
            // Rows are stacked downward by 110 from y = 10: row 0 sits at 10, row 1 at -100, row 2
            // at -210.
            for (int i = 0; i < data.Count; i++)
            {
                var tableData = data[i] as WorldBossRewardData;
                GameObject item = NGUITools.AddChild(scrollRewardPanel.gameObject, mRewardItem);
                item.transform.localPosition = new Vector3(0, 10 - 110 * i);
                UpdateRewardItem(item, tableData);
            }
        }

        /// <summary>
        /// Fills one reward row. MingCi shows a single rank when LevelTop equals LevelBottom, the
        /// Name1054 text when LevelTop is above 1000, and otherwise a LevelTop to LevelBottom
        /// range. Slots 1 and 2 come from Item and ItemCount, and slot 3 is built from SoulCoin.
        /// </summary>
        private void UpdateRewardItem(GameObject go, WorldBossRewardData _data)
        {
            if (_data.LevelTop == _data.LevelBottom)
            {
                PanelTools.FindChild<UILabel>(go, "MingCi").text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1041), _data.LevelTop);
            }
            else if (_data.LevelTop > 1000)
            {
                PanelTools.FindChild<UILabel>(go, "MingCi").text = Singleton<StringManager>.me.GetById(StringIndex.Name1054);
            }
            else
            {
                PanelTools.FindChild<UILabel>(go, "MingCi").text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1055), _data.LevelTop, _data.LevelBottom);
            }

            for (var i = 0; i < 3; i++)
            {
                var item = PanelTools.FindChild<BagItem>(go, "UiBagItem" + (i + 1));
                Client.Data.Item itemData;
                // The third slot is not taken from Item or ItemCount, so those arrays need only
                // two entries.
                if (i == 2)
                {
                    itemData = Utils.CreateClientItem(_data.SoulCoin, 100008, Singleton<StringManager>.me.GetById(StringIndex.Name995), "LingHunShi01", 10000, false, 1);
                }
                else
                {
                    itemData = new Client.Data.Item();
                    itemData.item = Singleton<Table<ItemData>>.me.GetById(_data.Item[i]);
                    itemData.count = _data.ItemCount[i];
                }
                item.InitShow(itemData, true, BagItem.BagItemPanelType.Default);
                UIEventListener.Get(item.gameObject).onPress = OnItemPress;
            }
        }

        /// <summary>
        /// Press shows item tips with the count the player owns, taken from Bag.Item or 0 when the
        /// id is absent; release hides them.
        /// </summary>
        void OnItemPress(GameObject go, bool b)
        {
            var tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (b)
            {
                BagItem cs = go.GetComponent<BagItem>();
                int count = Singleton<UserData>.me.player.Bag.Item.ContainsKey(cs.mItemData.Id) ? Singleton<UserData>.me.player.Bag.Item[cs.mItemData.Id] : 0;
                tips.Display(count, cs.mItemData, go, 0, 0, false);
            }
            else
                tips.Hide();
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<GuideManager>.me.ActivityTextTips();
            // Only requests boss data here; the labels filled by UpdateUI stay as they were until
            // UpdateUI is called.
            DataManager.getWordBossData().SendWorldBossOpen();

            // mDepthCount is raised before each of the four sub-panels is passed to
            // SetUIPanelDepth, in the order rank scroll, reward scroll, help tip, automatic panel.
            mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(scrollLabelPanel.gameObject);
            mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(scrollRewardPanel.gameObject);
            mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(objHelpTip);
            mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(AutoPanel);
            // Hiding the automatic and help panels and selecting the ShuChu tab makes every
            // showing start from the same state, whatever was open when the panel last closed.
            AutoPanel.SetActive(false);
            objHelpTip.SetActive(false);
            PaiMingShuChuClickHandle(null);
        }


        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // The gain panel is restored only when this panel was the one opened from it.
            if (DataManager.getGainData().m_panelType != PanelFromType.Null
    && GameData.m_curPanelId == DataManager.getGainData().m_panelId)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GainPanel
        , GameData.MainSceneName, true);
            }
        }
        private void BossNamePressHandle(GameObject go, bool state)
        {
            // show boss tip
            objBossTip.SetActive(state);
        }

        /// <summary>
        /// Buying is refused outside the inclusive range from WorldBossOpenTime to
        /// WorldBossCloseTime; the request itself is left to SendWorldBossBuyTime.
        /// </summary>
        private void BuyClickHandle(GameObject go)
        {
            if (Singleton<ServerTime>.me.serverTime < Singleton<UserData>.me.player.Ext.WorldBossOpenTime || Singleton<ServerTime>.me.serverTime > Singleton<UserData>.me.player.Ext.WorldBossCloseTime)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1053), 2);
                return;
            }
            DataManager.getWordBossData().SendWorldBossBuyTime();
        }
        private void HelpClickHandle(GameObject go)
        {
            objHelpTip.SetActive(true);
        }
        private void CancelHelpClickHandle(GameObject go)
        {
            objHelpTip.SetActive(false);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: an existing appointment, then
        /// the time window, then LeftTimes at 0 or below. Only after all three pass is the battle
        /// scene type and grid type set, before switching to GridWorldBoss, so that grid panel
        /// finds them already set.
        /// </summary>
        private void KaiShiClickHandle(GameObject go)
        {
            if (DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.Appointment != null)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1042), 2);
                return;
            }

            if (Singleton<ServerTime>.me.serverTime < Singleton<UserData>.me.player.Ext.WorldBossOpenTime || Singleton<ServerTime>.me.serverTime > Singleton<UserData>.me.player.Ext.WorldBossCloseTime)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1043), 2);
                return;
            }
            if (DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.LeftTimes <= 0)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1044), 2);
                return;
            }
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_WorldBoss;
            DataManager.getGridData().m_gridType = GridType.WorldBossGrid;
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridWorldBoss, null, true);
        }
        /// <summary>
        /// The automatic panel cannot be opened from 1800 before WorldBossOpenTime up to 600 after
        /// WorldBossCloseTime; greyIcon2 in UpdateUI is greyed over that same range.
        /// </summary>
        private void ZiDongClickHandle(GameObject go)
        {
            if (Singleton<ServerTime>.me.serverTime >= Singleton<UserData>.me.player.Ext.WorldBossOpenTime - 1800
                && Singleton<ServerTime>.me.serverTime < Singleton<UserData>.me.player.Ext.WorldBossCloseTime + 600)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1045), 2);
                return;
            }
            // Without an appointment the checkbox starts unticked and the button reads Name1048.
            // With one, the checkbox mirrors the appointment's AutoBuy and the button reads
            // Name1049, since confirming will then cancel it.
            if (DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.Appointment == null)
            {
                isClickAutoBuy = false;
                duihao.SetActive(false);
                labelAutoButton.text = Singleton<StringManager>.me.GetById(StringIndex.Name1048);
            }
            else
            {
                isClickAutoBuy = DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.Appointment.AutoBuy;
                duihao.SetActive(DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.Appointment.AutoBuy);
                labelAutoButton.text = Singleton<StringManager>.me.GetById(StringIndex.Name1049);
            }
            AutoPanel.SetActive(true);

        }
        /// <summary>
        /// The two tab handlers are mirror images: the selected tab shows Background and hides An,
        /// the other tab the reverse, and only the selected content object is active. The shown
        /// scroll view is reset to its start.
        /// </summary>
        private void PaiMingShuChuClickHandle(GameObject go)
        {
            bgShuChu.SetActive(true);
            bgShuChuAn.SetActive(false);
            bgJiangLi.SetActive(false);
            bgJiangLiAn.SetActive(true);
            objShuChu.SetActive(true);
            objJiangLi.SetActive(false);
            scrollLabelPanel.ResetPosition();
        }
        private void PaiMingJiangLiClickHandle(GameObject go)
        {
            bgShuChu.SetActive(false);
            bgShuChuAn.SetActive(true);
            bgJiangLi.SetActive(true);
            bgJiangLiAn.SetActive(false);
            objShuChu.SetActive(false);
            objJiangLi.SetActive(true);
            scrollRewardPanel.ResetPosition();
        }
        private void AutoCancelClickHandle(GameObject go)
        {
            AutoPanel.SetActive(false);
        }
        /// <summary>
        /// One button both creates and cancels, chosen by whether Appointment is null. For a new
        /// appointment it reads 21 saved ints keyed by BossID and the saved god id (default 0). It
        /// requires Diamond of at least 150 when isClickAutoBuy is set, else 50, checked before the
        /// line-up, so a player short on diamonds sees only that tip. An all-zero line-up is
        /// refused as well.
        /// </summary>
        private void AutoConfirmClickHandle(GameObject go)
        {
            if (DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.Appointment == null)
            {
                int[] cards = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridWorldBossDefend, DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.BossID.ToString(), 21);
                GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridWorldBossDefend1, 0);
                if (Singleton<UserData>.me.player.Diamond < (isClickAutoBuy ? 150 : 50))
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1047), 2);
                    return;
                }
                else if (CheckZeroInts(cards))
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1050), 2);
                    return;
                }

                AutoPanel.SetActive(false);
                DataManager.getWordBossData().SendWorldApointment(isClickAutoBuy, cards);
            }
            else
            {
                AutoPanel.SetActive(false);
                DataManager.getWordBossData().SendCancelWorldApointment();
            }
        }
        /// <summary>
        /// Returns true when every entry is 0, and also for an empty array.
        /// </summary>
        private bool CheckZeroInts(int[] indexs)
        {
            for (int i = 0; i < indexs.Length; i++)
            {
                if (indexs[i] != 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Editing the defence line-up is blocked while an appointment exists. Unlike
        /// KaiShiClickHandle, this panel stays visible when switching to GridWorldBossDefend.
        /// </summary>
        private void AutoGridClickHandle(GameObject go)
        {
            if (DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.Appointment != null)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1046), 2);
                return;
            }
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Default;
            DataManager.getGridData().m_gridType = GridType.WorldBossDefendGrid;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridWorldBossDefend, null, true);
        }

        /// <summary>
        /// The checkbox is locked while an appointment exists, because its value was then loaded
        /// from Appointment.AutoBuy.
        /// </summary>
        private void AutoToggleClick(GameObject go)
        {
            if (DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.Appointment != null)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1046), 2);
                return;
            }
            isClickAutoBuy = !isClickAutoBuy;
            duihao.SetActive(isClickAutoBuy);
        }

        /// <summary>
        /// Copies toggleAuto.value into isClickAutoBuy.
        /// </summary>
        void OnAutoToggle()
        {
            if (toggleAuto.value)
            {
                isClickAutoBuy = true;
            }
            else
            {
                isClickAutoBuy = false;
            }
        }

        /// <summary>
        /// Rebuilds every data-driven part of the screen from m_WorldBossInfo.WorldBoss. BossID is
        /// looked up in InstanceData, whose Step1 gives the monster group.
        /// </summary>
        public void UpdateUI()
        {
            var data = DataManager.getWordBossData().m_WorldBossInfo.WorldBoss;
            var iData = Singleton<Table<BattleClient.InstanceData>>.me.GetById(data.BossID);
            var mData = Singleton<Table<BattleClient.MonsterGroupData>>.me.GetById(iData.Step1);
            int boss = 0;
            // Boss1 selects which of M1 to M6 is the boss, so Boss1 = 3 picks M3. Any other value
            // leaves boss at 0, and the card lookup below then uses id 0.
            switch (mData.Boss1)
            {
                case 1:
                    boss = mData.M1;
                    break;
                case 2:
                    boss = mData.M2;
                    break;
                case 3:
                    boss = mData.M3;
                    break;
                case 4:
                    boss = mData.M4;
                    break;
                case 5:
                    boss = mData.M5;
                    break;
                case 6:
                    boss = mData.M6;
                    break;
                default:
                    break;
            }
            var card = Singleton<Table<CardTableData>>.me.GetById(boss);
            labelBossName.text = card.CardName;

            // boss模型
            mModel.SetRendTex(512 * 2, 512 * 2, 8);
            mModel.SwitchModel(Singleton<UiCardData>.me.GetCardModelName(card.Id, card.ModelName[0]), 0.3f);
            labelBossTip.text = card.Desc;

            // 购买消费钻石次数
            var defaultData = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.WorldBossBuyNeed);
            // BuyTimes indexes NeedMoney and is clamped to the last entry. With NeedMoney of
            // length 3, BuyTimes 1 shows NeedMoney[1] and BuyTimes 5 shows NeedMoney[2].
            labelBuyUseDiamond.text = data.BuyTimes >= defaultData.NeedMoney.Length ? defaultData.NeedMoney[defaultData.NeedMoney.Length - 1].ToString() : defaultData.NeedMoney[data.BuyTimes].ToString();
            labelReleaseCount.text = Singleton<StringManager>.me.GetById(StringIndex.Name1040) + data.LeftTimes;
            string rank = string.Empty;
            string name = string.Empty;
            string danmage = string.Empty;
            // 伤害排名前50
            for (int i = 0; i < data.Top.Length; i++)
            {
                if (i != 0)
                {
                    rank += "\n";
                    name += "\n";
                    danmage += "\n";
                }
                rank += string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1041), data.Top[i].Rank);
                name += data.Top[i].Nick;
                danmage += data.Top[i].Damage;
            }
            for (int i = data.Top.Length; i < 50; i++)
            {
                if (i != 0)
                {
                    rank += "\n";
                    name += "\n";
                    danmage += "\n";
                }
                rank += string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1041), i + 1);
                name += "--";
                danmage += "--";
            }
            labelPaiMing.text = rank;
            labelPaiMing1.text = name;
            labelPaiMing2.text = danmage;
            scrollLabelPanel.ResetPosition();

            // 时间置灰
            greyIcon0.atlas = Singleton<ServerTime>.me.serverTime >= Singleton<UserData>.me.player.Ext.WorldBossOpenTime
                && Singleton<ServerTime>.me.serverTime < Singleton<UserData>.me.player.Ext.WorldBossCloseTime ? Game.Ins.m_atlasALlPrefab.atlasBasic :
                Game.Ins.m_atlasALlPrefab.atlasBasicGrey;
            // 开始挑战置灰
            greyIcon1.atlas = data.Appointment != null ? Game.Ins.m_atlasALlPrefab.atlasBasicGrey : Game.Ins.m_atlasALlPrefab.atlasBasic;
            // 自动挑战置灰
            greyIcon2.atlas = Singleton<ServerTime>.me.serverTime >= Singleton<UserData>.me.player.Ext.WorldBossOpenTime - 1800
                && Singleton<ServerTime>.me.serverTime < Singleton<UserData>.me.player.Ext.WorldBossCloseTime + 600 ?
                Game.Ins.m_atlasALlPrefab.atlasBasicGrey : Game.Ins.m_atlasALlPrefab.atlasBasic;

            // A null SelfDamage shows "--" in both the rank and damage labels.
            labelSelfRank.text = data.SelfDamage == null ? "--" : data.SelfDamage.Rank.ToString();
            labelSelfDamage.text = data.SelfDamage == null ? "--" : data.SelfDamage.Damage.ToString();

        }

        /// <summary>
        /// Rewrites the countdown label on each call in three phases. From 1800 before
        /// WorldBossOpenTime until the open time it shows Name1037 with GetOpenTimeD. From the open
        /// time until WorldBossCloseTime it shows Name1038 with GetCloseTimeD. At all other times
        /// it shows Name1039 alone.
        /// </summary>
        public override void update()
        {
            base.update();
            if (Singleton<ServerTime>.me.serverTime >= Singleton<UserData>.me.player.Ext.WorldBossOpenTime - 1800 && Singleton<ServerTime>.me.serverTime < Singleton<UserData>.me.player.Ext.WorldBossOpenTime)
            {
                labelTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name1037) + DataManager.getWordBossData().GetOpenTimeD();
            }
            else if (Singleton<ServerTime>.me.serverTime >= Singleton<UserData>.me.player.Ext.WorldBossOpenTime && Singleton<ServerTime>.me.serverTime < Singleton<UserData>.me.player.Ext.WorldBossCloseTime)
            {
                labelTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name1038) + DataManager.getWordBossData().GetCloseTimeD();
            }
            else
            {
                labelTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name1039);
            }
        }
    }

}
