/*
 * Shows a mine's detail panel: the title, icon, occupier, remaining hold time, output figures and
 * a breakdown of output bonuses. It then shows one of two sections: the occupied section (reward
 * and event tabs, add-time, settle) for the viewing player's own mine, or the unoccupied section
 * (reward preview, battle cost) otherwise. SetMineData must be called before the panel is shown.
 * onShow resets the tab and rebuilds everything through UpdateShow, and update refreshes the
 * countdown. Reward icons and event rows are pooled in lists, reused by index and hidden past the
 * shown count, and destroyed on hide. The smaller classes at the end wrap a tab's highlight, one
 * event row and one output row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net.Data;
using Common;
using Client;
using Client.Data;
using DataMgr;

namespace UI
{
    public class UiMineInfomation : PanelBase
    {
        UILabel title;

        GameObject infoParent;
        UISprite icon;
        UILabel playerNick;
        UILabel overplusTime;
        MineAdditionItem tenMinOutput;
        MineAdditionItem allOutput;
        GameObject additionCheckBtn;

        GameObject occupiedParent;
        GameObject tabRewardGo;
        GameObject tabEventGo;
        MineInfoTab tabReward;
        MineInfoTab tabEvent;
        UIScrollView occupiedRewardView;
        UIScrollView occupiedEventView;
        GameObject addTimeBtn;
        GameObject costParent;
        UILabel addTimeCost;
        UISprite addTimeBg;
        GameObject rewardSettleBtn;

        GameObject unOccupiedParent;
        UIScrollView unOccupiedView;
        GameObject unOccupiedBtn;
        GameObject unOccupiedCostParent;
        UILabel unOccupiedCost;

        GameObject rewardItemPre;
        GameObject infoItemPre;

        /// <summary>
        /// Reward icons are laid out left to right from x = -300 in steps of 110, so index 3 sits
        /// at x = 30.
        /// </summary>
        const int REWARD_ITEM_INTERVAL = 110;
        const int REWARD_ITEM_STARTX = -300;
        /// <summary>
        /// Negative step, so event rows stack downward: index 3 sits at y = -330.
        /// </summary>
        const int INFO_ITEM_INTERVAL = -110;
        const int INFO_ITEM_STARTY = 0;
        const PanelID id = PanelID.MineInfoPanel;

        /// <summary>
        /// m_mineData is the static config of the mine; m_netData is its live occupation record and
        /// is null when nobody holds the mine, which selects the estimate branches throughout.
        /// </summary>
        MineConfigData m_mineData;
        Net.Data.Mine m_netData;

        List<MineRewardIconItem> rewardItems;
        List<MineInfoItemInMine> infoItems;

        List<MineAdditionData> additionDatas;

        MineInfoTabType m_tabType;

        /// <summary>
        /// Output figures cached by SetOutput: the first pair is per ten-minute period, the long
        /// pair is 48 times that.
        /// </summary>
        int m_iCoinCount;
        int m_iCaveCount;
        long m_iAllCoinCount;
        long m_iAllCaveCount;
        /// <summary>
        /// Set true on each show and cleared only by UpdateOccupiedEvent. While true, every refresh
        /// scrolls the views back to their start.
        /// </summary>
        bool isResetPosition = false;

        public UiMineInfomation()
        {
        }
        public override string GetResPath()
        {
            return "UiMine/UiMineInfomation.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.MineInfoPanel;
        }

        /// <summary>
        /// prefabs must hold at least three entries; index 1 is the reward icon template and index
        /// 2 the event row template.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            rewardItemPre = prefabs[1];
            infoItemPre = prefabs[2];

            title = PanelTools.Find<UILabel>(Root, "Title/Name");
            infoParent = PanelTools.Find(Root, "Info");
            icon = PanelTools.Find<UISprite>(infoParent, "Tu");
            playerNick = PanelTools.Find<UILabel>(infoParent, "Occupiers/Player");
            overplusTime = PanelTools.Find<UILabel>(infoParent, "Time/Num");
            tenMinOutput = new MineAdditionItem(PanelTools.Find(infoParent, "Output/TenMin"));
            allOutput = new MineAdditionItem(PanelTools.Find(infoParent, "Output/AllTime"));
            additionCheckBtn = PanelTools.Find(infoParent, "Add");

            occupiedParent = PanelTools.Find(Root, "Occupied");
            GameObject tabAll = PanelTools.Find(occupiedParent, "Reward/Button");
            tabRewardGo = PanelTools.Find(tabAll, "NewReward");
            tabReward = new MineInfoTab(tabRewardGo, MineInfoTabType.Reward);
            tabEventGo = PanelTools.Find(tabAll, "Event");
            tabEvent = new MineInfoTab(tabEventGo, MineInfoTabType.Event);
            occupiedRewardView = PanelTools.Find<UIScrollView>(occupiedParent, "Reward/Bg/Reward");
            occupiedEventView = PanelTools.Find<UIScrollView>(occupiedParent, "Reward/Bg/Event");
            addTimeBtn = PanelTools.Find(occupiedParent, "Button/AddTime");
            costParent = PanelTools.Find(addTimeBtn, "Cost");
            addTimeCost = PanelTools.Find<UILabel>(costParent, "Label");
            addTimeBg = PanelTools.Find<UISprite>(addTimeBtn, "Sprite");
            rewardSettleBtn = PanelTools.Find(occupiedParent, "Button/RewardSettle");

            unOccupiedParent = PanelTools.Find(Root, "Unoccupied");
            unOccupiedView = PanelTools.Find<UIScrollView>(unOccupiedParent, "Reward/Bg/Scroll View");
            unOccupiedBtn = PanelTools.Find(unOccupiedParent, "Button");
            unOccupiedCostParent = PanelTools.Find(unOccupiedParent, "Cost");
            unOccupiedCost = PanelTools.Find<UILabel>(unOccupiedCostParent, "Label");

            rewardItems = new List<MineRewardIconItem>();
            infoItems = new List<MineInfoItemInMine>();
            additionDatas = new List<MineAdditionData>();

            UIEventListener.Get(additionCheckBtn).onClick = OnAdditionCheckClick;
            UIEventListener.Get(tabRewardGo).onClick = OnTabRewardClick;
            UIEventListener.Get(tabEventGo).onClick = OnTabEventClick;
            UIEventListener.Get(addTimeBtn).onClick = OnAddTimeClick;
            UIEventListener.Get(rewardSettleBtn).onClick = OnRewardSettleClick;
            UIEventListener.Get(unOccupiedBtn).onClick = OnUnOccupiedClick;

            m_clostBtn = PanelTools.Find(Root, "ButtonClose");
            // The panel starts hidden; onShow builds its contents once SetMineData has supplied
            // the mine.
            SetVisible(false);
        }

        /// <summary>
        /// Hands the breakdown built by the last SetOutput to the addition panel before switching
        /// to it, so the mine panel must have been shown first.
        /// </summary>
        void OnAdditionCheckClick(GameObject go)
        {
            UiMineAddition mineAddition = PanelManage.me.GetPanel<UiMineAddition>(PanelID.MineAdditionPanel);
            mineAddition.SetAdditionDatas(additionDatas);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MineAdditionPanel, null, true);
        }

        void OnTabRewardClick(GameObject go)
        {
            ChangeTab(MineInfoTabType.Reward);
        }

        void OnTabEventClick(GameObject go)
        {
            ChangeTab(MineInfoTabType.Event);
        }

        /// <summary>
        /// Switching tabs re-renders the whole occupied section for the new tab.
        /// </summary>
        void ChangeTab(MineInfoTabType type)
        {
            UpdateOccupied(type);
        }

        /// <summary>
        /// With add-time uses left, asks for confirmation with the cost filled into the text and
        /// runs AddTime only on confirm; with none left, it shows a tip and does nothing else.
        /// </summary>
        void OnAddTimeClick(GameObject go)
        {
            var hasTimes = DataManager.getMineData().GetAddTimeOverplusTimes() > 0;
            if (hasTimes)
            {
                string showTips = Singleton<StringManager>.me.GetById(StringIndex.Name1531);
                showTips = string.Format(showTips, DataManager.getMineData().GetAddTimeCost());
                PanelManage.me.ShowCommonTips_3(showTips, ErrorID.Def, AddTime, null, true);
            }
            else
            {
                string showTips = Singleton<StringManager>.me.GetById(StringIndex.Name1532);
                GameData.Ins.ShowTips(showTips, 2);
            }
        }

        void AddTime()
        {
            DataManager.getMineData().AddTime();
        }

        /// <summary>
        /// Settling also goes through a confirmation dialog; RewardSettle runs only on confirm.
        /// </summary>
        void OnRewardSettleClick(GameObject go)
        {
            string showTips = Singleton<StringManager>.me.GetById(StringIndex.Name1533);
            PanelManage.me.ShowCommonTips_3(showTips, ErrorID.Def, RewardSettle, null, true);
        }

        void RewardSettle()
        {
            DataManager.getMineData().RewardSettle();
        }

        /// <summary>
        /// Starting the battle has no confirmation step; the cost is only shown beforehand by
        /// UpdateUnOccupied.
        /// </summary>
        void OnUnOccupiedClick(GameObject go)
        {
            DataManager.getMineData().StartBattle();
        }

        /// <summary>
        /// Stores references only; nothing is redrawn until onShow or UpdateShow runs. netData may
        /// be null for an unoccupied mine.
        /// </summary>
        public void SetMineData(MineConfigData mineData, Net.Data.Mine netData)
        {
            m_mineData = mineData;
            m_netData = netData;
        }

        /// <summary>
        /// isResetPosition and the Reward tab are set before UpdateShow because SetOutput reads
        /// both when it builds the active section.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            isResetPosition = true;
            m_tabType = MineInfoTabType.Reward;
            UpdateShow();
            UpdateDepth();
        }

        /// <summary>
        /// Keeps the countdown label live between full refreshes.
        /// </summary>
        public override void update()
        {
            base.update();
            UpdateOverplusTime();
        }

        public void UpdateDepth()
        {
            Singleton<GameUIManager>.me.SetUIPanelDepth(occupiedRewardView.gameObject);
            Singleton<GameUIManager>.me.SetUIPanelDepth(occupiedEventView.gameObject);
            Singleton<GameUIManager>.me.SetUIPanelDepth(unOccupiedView.gameObject);
        }

        /// <summary>
        /// SetOutput runs last because it also toggles the occupied/unoccupied sections and
        /// rebuilds the breakdown list.
        /// </summary>
        public void UpdateShow()
        {
            SetTitle();
            SetIcon();
            SetPeopleInfo();
            SetOutput();
        }

        /// <summary>
        /// The cave is found from the mine id, and the title reads "&lt;cave name&gt; &lt;mine
        /// name&gt;".
        /// </summary>
        void SetTitle()
        {
            int caveId = DataManager.getMineData().GetCaveIdByMineId(m_mineData.Id);
            var caveData = Singleton<Table<MineCaveConfigData>>.me.GetById(caveId);
            title.text = string.Format("{0} {1}", caveData.CaveName, m_mineData.MineName);
        }

        void SetIcon()
        {
            ParameterDef.SetMineAtlasAndIcon(icon, Utils.GetMineSprite(m_mineData.MineQuality));
        }

        /// <summary>
        /// With an occupier, shows their nick; without one, fills the mine name into a placeholder
        /// string. Either way the result follows a fixed prefix.
        /// </summary>
        void SetPeopleInfo()
        {
            string nick;
            if (m_netData != null)
            {
                nick = Utils.GetNick(m_netData.MineOwner.Nick);
            }
            else
            {
                nick = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1534), m_mineData.MineName);
            }
            playerNick.text = Singleton<StringManager>.me.GetById(StringIndex.Name1535) + nick;
            UpdateOverplusTime();
        }

        /// <summary>
        /// Remaining seconds are OwnTime minus the seconds elapsed since StartTime on the server
        /// clock: OwnTime 3600 started 600 s ago gives 3000. The difference goes to the formatter
        /// unclamped; with no occupier it shows 0.
        /// </summary>
        void UpdateOverplusTime()
        {
            int overplusTimeInt = 0;
            if (m_netData != null)
            {
                int passTimeMic = (int)(Singleton<ServerTime>.me.ServerTime1 - m_netData.StartTime).TotalSeconds;
                overplusTimeInt = m_netData.OwnTime - passTimeMic;
            }
            overplusTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name1038) + Utils.GetTimeFormatString(overplusTimeInt);
        }

        /// <summary>
        /// Builds the two output rows and the breakdown list. Unoccupied mines show base output and
        /// estimate labour and level bonuses from the viewer's own data. Occupied mines apply the
        /// occupier's level percentage and labour flat bonus to the base output.
        /// </summary>
        void SetOutput()
        {
            // These ids go to MineAdditionItem.SetItem, which subtracts one before looking up the
            // item.
            var tenMiunitId = 1;
            var allTimeId = 20;

            string hours = Singleton<StringManager>.me.GetById(StringIndex.Name1536);
            bool isMine = false;
            int coin = m_mineData.CoinOutput;
            int caveCoin = m_mineData.CaveMoney;

            // The breakdown is rebuilt from empty on every call, so repeated refreshes do not
            // accumulate rows.
            additionDatas.Clear();
            StringIndex addStr;
            int labourNum = 0;
            int estiLevel = 0;
            int addition = 0;
            int addition2 = 0;
            int[] labourAdd;
            float[] levelAdd;

            if (m_netData == null)
            {
                m_iCoinCount = coin;
                m_iCaveCount = caveCoin;
                // In this branch the estimated bonuses go only into the breakdown rows; the
                // displayed counts stay at the base output.
                m_iAllCoinCount = m_iCoinCount * 48;
                m_iAllCaveCount = m_iCaveCount * 48;
                addStr = StringIndex.Name1471;

                labourNum = GetEstiLabourNum();
                estiLevel = GetEstiLevel();
                labourAdd = GetLabourAddByNum(labourNum);
                // Index 0 of a labour bonus pair is added to coin output and index 1 to cave-money
                // output.
                addition2 = labourAdd[0];
                addition = labourAdd[1];

                levelAdd = GetLevelAddByNum(estiLevel);
            }
            else
            {
                // Only the occupier sees the occupied section; everyone else sees the unoccupied
                // one.
                isMine = (m_netData.MineOwner.Pid == Singleton<UserData>.me.player.User.Pid);
                estiLevel = GetMineLevel();
                labourNum = GetLabourNum();
                levelAdd = GetLevelAddByNum(estiLevel);

                labourAdd = GetLabourAddByNum(labourNum);
                addition2 = labourAdd[0];
                addition = labourAdd[1];

                // levelAdd holds a percentage: base coin 200, level bonus 15 and labour bonus 10
                // give 200 * 1.15 + 10 = 240.
                float coinFloat = (coin * (1 + levelAdd[0] / 100) + addition2);
                float caveCoinFloat = (caveCoin * (1 + levelAdd[1] / 100) + addition);

                m_iCoinCount = (int)coinFloat;
                m_iCaveCount = (int)caveCoinFloat;
                // The 48-period totals use the unrounded float, so 240.6 gives 240 per period but
                // 11548 in total rather than 240 * 48.
                m_iAllCoinCount = (int)(coinFloat * 48);
                m_iAllCaveCount = (int)(caveCoinFloat * 48);

                if (isMine)
                {
                    addStr = StringIndex.Name1472;
                }
                else
                {
                    addStr = StringIndex.Name1473;
                }
            }

            tenMinOutput.SetInfo(tenMiunitId, (long)m_iCoinCount, allTimeId, (long)m_iCaveCount);
            allOutput.SetInfo(tenMiunitId, m_iAllCoinCount, allTimeId, m_iAllCaveCount, hours);

            occupiedParent.SetActive(isMine);
            unOccupiedParent.SetActive(!isMine);
            if (!isMine)
            {
                UpdateUnOccupied();
            }
            else
            {
                UpdateOccupied(m_tabType);
            }
            // Breakdown order: per-period totals, 48-period totals, base output, labour flat bonus
            // with member count, level percentage with level.
            SetAdditionDatas(m_iCoinCount, m_iCaveCount, addStr, StringIndex.Name1474);
            SetAdditionDatas(m_iAllCoinCount, m_iAllCaveCount, addStr, StringIndex.Name1475);
            SetAdditionDatas(coin, caveCoin, StringIndex.Name1476, m_mineData.MineName);
            SetAdditionDatas((long)addition2, (long)addition, addStr, StringIndex.Name1477, labourNum);
            SetAdditionDatas(levelAdd[0], levelAdd[1], addStr, StringIndex.Name1478, estiLevel);
        }

        /// <summary>
        /// Fills the mine name into the description template and stores the integer counts as text.
        /// </summary>
        void SetAdditionDatas(int coinCount, int caveCount, StringIndex format, string mineName)
        {
            string formatStr = Singleton<StringManager>.me.GetById(format);
            string desc = string.Format(formatStr, mineName);
            AddAdditionDatas(coinCount.ToString(), caveCount.ToString(), desc);
        }

        /// <summary>
        /// A value of -1 means the template gets only the owner string; any other value is passed
        /// as a second argument.
        /// </summary>
        void SetAdditionDatas(long coinCount, long caveCount, StringIndex owner, StringIndex format, int value = -1)
        {
            string formatStr = Singleton<StringManager>.me.GetById(format);
            string ownerStr = Singleton<StringManager>.me.GetById(owner);
            string desc = string.Empty;
            if (value != -1)
            {
                desc = string.Format(formatStr, ownerStr, value);
            }
            else
            {
                desc = string.Format(formatStr, ownerStr);
            }

            AddAdditionDatas(coinCount.ToString(), caveCount.ToString(), desc);
        }

        /// <summary>
        /// Same as the long overload, but each number gets the percent suffix string appended.
        /// </summary>
        void SetAdditionDatas(float coinCount, float caveCount, StringIndex owner, StringIndex format, int value = -1)
        {
            string formatStr = Singleton<StringManager>.me.GetById(format);
            string ownerStr = Singleton<StringManager>.me.GetById(owner);
            string desc = string.Empty;
            if (value != -1)
            {
                desc = string.Format(formatStr, ownerStr, value);
            }
            else
            {
                desc = string.Format(formatStr, ownerStr);
            }
            string percentStr = Singleton<StringManager>.me.GetById(StringIndex.Name1479);
            AddAdditionDatas(coinCount + percentStr, caveCount + percentStr, desc);
        }

        /// <summary>
        /// Counts are stored as strings so that percentage rows and plain rows share one data
        /// shape.
        /// </summary>
        void AddAdditionDatas(string coinCount, string caveCount, string desc)
        {
            MineAdditionData data = new MineAdditionData();
            data.coinCount = coinCount;
            data.caveCount = caveCount;
            data.desc = desc;
            additionDatas.Add(data);
        }

        int GetEstiLevel()
        {
                return DataManager.getMineData().GetLevel();
        }

        int GetMineLevel()
        {
            return m_netData.MineOwner.MineLevel;
        }

        /// <summary>
        /// Table values are divided by 100 here and again in SetOutput: a table value of 1500
        /// becomes 15, which means a 15% increase.
        /// </summary>
        float[] GetLevelAddByNum(int level)
        {
            var levelData = Singleton<Table<MineCaveLevelData>>.me.GetById(level);
            float coin = (float)levelData.CoinNum / 100;
            float caveCoin = (float)levelData.CaveMoneyNum / 100;
            return new float[] { coin, caveCoin };
        }

        /// <summary>
        /// Counts mines in the mine's cave whose occupier belongs to the viewer's labour. It counts
        /// only when the cave lists exactly five mines; otherwise, or when no mine matches, it
        /// returns 0. Mines without an occupation record are skipped.
        /// </summary>
        int GetEstiLabourNum()
        {
            var labourId = Singleton<UserData>.me.player.Labour.Id;
            int caveId = DataManager.getMineData().GetCaveIdByMineId(m_mineData.Id);
            var caveData = Singleton<Table<MineCaveConfigData>>.me.GetById(caveId);
            var mineIds = caveData.MineId;
            int count = 0;
            if (mineIds.Length == 5)
            {
                for (int i = 0; i < mineIds.Length; i++)
                {
                    Net.Data.Mine mineData = DataManager.getMineData().GetMineNetData(mineIds[i]);
                    if (mineData != null)
                    {
                        if (mineData.MineOwner.LabourId == labourId)
                        {
                            count++;
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// If the occupier's labour id matches the cave's labour id, returns the cave's member
        /// count; otherwise 0. A missing cave gives -1 as the cave's id, so it does not match an
        /// ordinary labour id.
        /// </summary>
        int GetLabourNum()
        {
            long myLabourId = m_netData.MineOwner.LabourId;
            int caveId = DataManager.getMineData().GetCaveIdByMineId(m_netData.Id);
            var cave = DataManager.getMineData().GetCaveNetData(caveId);
            long ownerLabourId = cave == null ? -1 : cave.LabourId;
            int count = 0;
            if (myLabourId == ownerLabourId)
            {
                count = cave.MemberNum;
            }
            return count;
        }

        /// <summary>
        /// Only member counts 3, 4 and 5 select their own config entries; any other count uses the
        /// default entry. If the entry is missing or has fewer than two values, the result is {0,
        /// 0}, so callers can always read indices 0 and 1.
        /// </summary>
        int[] GetLabourAddByNum(int labourNum)
        {
            MetaConfigIndex configId = MetaConfigIndex.Name1;
            switch (labourNum)
            {
                case 3:
                    configId = MetaConfigIndex.Name251;
                    break;
                case 4:
                    configId = MetaConfigIndex.Name252;
                    break;
                case 5:
                    configId = MetaConfigIndex.Name253;
                    break;
            }
            int[] add = Singleton<MetaConfigManager>.me.GetItemArrayById<int>(configId);
            if (add != null && add.Length >= 2)
            {
                return add;
            }
            return new int[2];
        }

        /// <summary>
        /// The preview ids are copied before sorting so the config array keeps its order. Each icon
        /// shows amount 0, and the cost label appears only for a non-zero cost.
        /// </summary>
        void UpdateUnOccupied()
        {
            List<int> showRewardIds = new List<int>(m_mineData.RewardShow);
            showRewardIds.Sort(Utils.CompareMineRewardItem);

            int showCount = showRewardIds.Count;
            for (int i = 0; i < showCount; i++)
            {
                var item = GetRewardItem(i, InfoIconParentType.UnOccupied);
                item.SetIcon(showRewardIds[i], 0L);
            }
            SetRewardItemHide(showCount);
            if (isResetPosition)
            {
                unOccupiedView.ResetPosition();
            }

            int cost = DataMgr.DataManager.getMineData().GetBattleCost(m_mineData.Id);
            unOccupiedCostParent.SetActive(cost != 0);
            unOccupiedCost.text = cost.ToString();
        }

        /// <summary>
        /// Both scroll views share one icon pool. An existing icon is moved under the requested
        /// view and its transform reset; a new one is created only when the index exceeds the pool.
        /// Index 2 ends at x = 2 * 110 - 300 = -80.
        /// </summary>
        MineRewardIconItem GetRewardItem(int index, InfoIconParentType type)
        {
            GameObject parent = null;
            switch (type)
            {
                case InfoIconParentType.Occupied:
                    parent = occupiedRewardView.gameObject;
                    break;
                case InfoIconParentType.UnOccupied:
                    parent = unOccupiedView.gameObject;
                    break;
                default:
                    break;
            }

            MineRewardIconItem item;
            if (rewardItems.Count > index)
            {
                item = rewardItems[index];

                GameObject body = item.GetRoot();
                body.transform.parent = parent.transform;
                Utils.ResetTransform(body);
            }
            else
            {
                GameObject body = PanelTools.AddChild(parent, rewardItemPre);
                item = new MineRewardIconItem(body);
                rewardItems.Add(item);
            }

            item.GetRoot().transform.localPosition = Vector3.right * (index * REWARD_ITEM_INTERVAL + REWARD_ITEM_STARTX);
            item.SetActive(true);
            return item;
        }

        /// <summary>
        /// Hides every pooled icon from index onward; passing 0 hides them all.
        /// </summary>
        void SetRewardItemHide(int index)
        {
            if (index < rewardItems.Count)
            {
                for (int i = index; i < rewardItems.Count; i++)
                {
                    rewardItems[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Works like GetRewardItem but always parents to the event view, stacking rows downward by
        /// index.
        /// </summary>
        MineInfoItemInMine GetInfoItem(int index)
        {
            GameObject parent = occupiedEventView.gameObject;
            MineInfoItemInMine item;
            if (infoItems.Count > index)
            {
                item = infoItems[index];

                GameObject body = item.GetRoot();
                body.transform.parent = parent.transform;
                Utils.ResetTransform(body);
            }
            else
            {
                GameObject body = PanelTools.AddChild(parent, infoItemPre);
                item = new MineInfoItemInMine(body);
                infoItems.Add(item);
            }

            item.GetRoot().transform.localPosition = Vector3.up * (index * INFO_ITEM_INTERVAL);
            item.SetActive(true);
            return item;
        }

        /// <summary>
        /// Hides every event row from index onward; passing 0 hides them all.
        /// </summary>
        void SetInfoItemHide(int index)
        {
            if (index < infoItems.Count)
            {
                for (int i = index; i < infoItems.Count; i++)
                {
                    infoItems[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// The reward tab hides event rows and fills icons at once. The event tab hides icons and
        /// calls SendGetEvents; its rows appear only when UpdateOccupiedEvent runs.
        /// </summary>
        void UpdateOccupied(MineInfoTabType type)
        {
            m_tabType = type;

            tabReward.SetChoose(type == MineInfoTabType.Reward);
            tabEvent.SetChoose(type == MineInfoTabType.Event);

            occupiedRewardView.gameObject.SetActive(type == MineInfoTabType.Reward);
            occupiedEventView.gameObject.SetActive(type == MineInfoTabType.Event);

            switch (type)
            {
                case MineInfoTabType.Reward:
                    SetInfoItemHide(0);
                    UpdateOccupiedReward();
                    break;
                case MineInfoTabType.Event:
                    SetRewardItemHide(0);
                    DataManager.getMineData().SendGetEvents();
                    break;
                default:
                    break;
            }

            if (isResetPosition)
            {
                occupiedRewardView.ResetPosition();
                occupiedEventView.ResetPosition();
            }

            // With no add-time uses left, the button background switches to the grey atlas and its
            // cost is hidden.
            var hasTimes = DataManager.getMineData().GetAddTimeOverplusTimes() > 0;
            var atlas = ParameterDef.GetAtlasALlPrefab();
            addTimeBg.atlas = hasTimes ? atlas.atlasBasic : atlas.atlasBasicGrey;
            costParent.SetActive(hasTimes);
            if (hasTimes)
            {
                addTimeCost.text = DataManager.getMineData().GetAddTimeCost().ToString();
            }
        }

        /// <summary>
        /// Each key of the current reward dictionary becomes an icon showing its accumulated
        /// amount, in the order set by the shared comparer.
        /// </summary>
        void UpdateOccupiedReward()
        {
            Dictionary<int, long> rewards = m_netData.CurReward;
            List<int> showRewardIds = new List<int>(rewards.Keys);
            showRewardIds.Sort(Utils.CompareMineRewardItem);

            int showCount = showRewardIds.Count;
            for (int i = 0; i < showCount; i++)
            {
                var item = GetRewardItem(i, InfoIconParentType.Occupied);
                item.SetIcon(showRewardIds[i], rewards[showRewardIds[i]]);
            }
            SetRewardItemHide(showCount);
        }

        /// <summary>
        /// Shows at most the last ten events in their stored order: 13 events give start 3, so
        /// events 3 to 12 fill rows 0 to 9. A null array hides every row.
        /// </summary>
        public void UpdateOccupiedEvent()
        {
            int length = 0;
            MineEvent[] events = DataManager.getMineData().GetEvents();
            if (events != null)
            {
                length = events.Length;
                int count = 0;
                int start = 0;
                if (length >= 10)
                {
                    start = length - 10;
                }
                for (int i = start; i < length; i++)
                {
                    if (count < 10)
                    {
                        var item = GetInfoItem(count);
                        item.SetShow(events[i]);
                        count++;
                    }
                }
            }
            SetInfoItemHide(Math.Min(length, 10));
            if (isResetPosition)
            {
                occupiedEventView.ResetPosition();
            }
            isResetPosition = false;
        }
        /// <summary>
        /// Closing only hides the panel; onHide does the cleanup.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        /// <summary>
        /// Pooled icons and rows are destroyed here, so the next show instantiates them afresh.
        /// </summary>
        protected override void onHide()
        {
            ClearAllItem();
            base.onHide();
        }

        void ClearAllItem()
        {
            for (int i = 0; i < rewardItems.Count; i++)
            {
                GameObject.Destroy(rewardItems[i].GetRoot());
            }
            for (int i = 0; i < infoItems.Count; i++)
            {
                GameObject.Destroy(infoItems[i].GetRoot());
            }
            rewardItems.Clear();
            infoItems.Clear();
            additionDatas.Clear();
        }
    }

    /// <summary>
    /// Child "1" is shown when the tab is chosen and child "2" otherwise; Init must run before
    /// SetChoose.
    /// </summary>
    public class MineTab
    {
        GameObject chooseBg;
        GameObject unChooseBg;
        protected void Init(GameObject go)
        {
            chooseBg = PanelTools.Find(go, "1");
            unChooseBg = PanelTools.Find(go, "2");
        }

        public void SetChoose(bool isChoose)
        {
            chooseBg.SetActive(isChoose);
            unChooseBg.SetActive(!isChoose);
        }
    }

    /// <summary>
    /// Adds the tab's fixed type to the shared highlight behaviour.
    /// </summary>
    class MineInfoTab : MineTab
    {
        MineInfoTabType m_type;
        public MineInfoTab(GameObject go, MineInfoTabType type)
        {
            Init(go);
            m_type = type;
        }

        public MineInfoTabType GetTabType()
        {
            return m_type;
        }
    }

    class MineInfoItemInMine
    {
        UILabel time;
        UILabel desc;
        GameObject Root;
        public MineInfoItemInMine(GameObject go)
        {
            Root = go;

            time = PanelTools.Find<UILabel>(Root, "Time");
            desc = PanelTools.Find<UILabel>(Root, "Label");

        }

        /// <summary>
        /// Time shows hour, minute and second of CreateTime. In the item template, the item name
        /// fills {0} and the count fills {1}. The card and item strings are each wrapped in a
        /// shared format, then become arguments 0 and 1 of the event's description template.
        /// </summary>
        public void SetShow(MineEvent data)
        {
            var dateTime = data.CreateTime;
            time.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1542),dateTime.Hour,dateTime.Minute,dateTime.Second);
            string str = Singleton<StringManager>.me.GetById(StringIndex.Name1543);
            string itemDes = str + Singleton<StringManager>.me.GetById(StringIndex.Name1480) + "{1}";

            string subAllFormat = Singleton<StringManager>.me.GetById(StringIndex.Name1544);

            var cardData = Singleton<Table<CardTableData>>.me.GetById(data.CardId);
            string card = string.Format(str, cardData.CardName);
            var itemData = Singleton<Table<ItemData>>.me.GetById(data.ItemId);
            string item = string.Format(itemDes, itemData.Name, data.ItemNum);

            var eventData = Singleton<Table<MineEventData>>.me.GetById(data.EventId);
            string descStr = string.Format(eventData.EventDes,
                string.Format(subAllFormat, card),
                string.Format(subAllFormat, item));
            desc.text = descStr;

        }

        public void SetActive(bool isActive)
        {
            Root.SetActive(isActive);
        }

        public GameObject GetRoot()
        {
            return Root;
        }

    }

    /// <summary>
    /// Counts are held as text so a row can carry a percent suffix.
    /// </summary>
    public class MineAdditionData
    {
        public string caveCount;
        public string coinCount;
        public string desc;
        public MineAdditionData()
        { }
    }
    public class MineAdditionItem
    {
        UILabel desc;
        UISprite iconFirst;
        UILabel numFirst;
        UISprite iconSecond;
        UILabel numSecond;
        GameObject Root;
        public MineAdditionItem(GameObject go)
        {
            Root = go;
            desc = PanelTools.Find<UILabel>(Root, "Label");
            iconFirst = PanelTools.Find<UISprite>(Root, "Coin/Sprite");
            numFirst = PanelTools.Find<UILabel>(Root, "Coin/Label");
            iconSecond = PanelTools.Find<UISprite>(Root, "MineCoin/Sprite");
            numSecond = PanelTools.Find<UILabel>(Root, "MineCoin/Label");
        }

        /// <summary>
        /// The first slot always uses id 1 and the second id 20, matching the ids SetOutput passes.
        /// </summary>
        public void SetInfo(MineAdditionData data)
        {
            desc.text = data.desc;

            int idFirst = 1;
            int idSecond = 20;
            SetItem(idFirst, data.coinCount, iconFirst, numFirst);
            SetItem(idSecond, data.caveCount, iconSecond, numSecond);
        }

        /// <summary>
        /// The description is replaced only when one is given, so the ten-minute row keeps its
        /// prefab text.
        /// </summary>
        public void SetInfo(int idFirst, long countFirst, int idSecond, long countSecond, string desc = null)
        {
            if (!string.IsNullOrEmpty(desc))
            {
                this.desc.text = desc;
            }
            SetItem(idFirst, countFirst.ToString(), iconFirst, numFirst);
            SetItem(idSecond, countSecond.ToString(), iconSecond, numSecond);
        }

        /// <summary>
        /// The id is lowered by one before the lookup, so 1 looks up 0 and 20 looks up 19.
        /// </summary>
        void SetItem(int id, string count, UISprite sprite, UILabel label)
        {
            id -= 1;
            Client.Data.Item item = Utils.GetItem(id, 1);
            ParameterDef.SetItemAtlasAndIcon(sprite, item.item.Icon, false);
            label.text = count;
        }

        public void SetActive(bool isActive)
        {
            Root.SetActive(isActive);
        }

        public GameObject GetRoot()
        {
            return Root;
        }
    }

    
}
