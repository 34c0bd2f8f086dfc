/*
 * Runs the mine reward popup, which has three tabs: claimable rewards, the player's own log and
 * the whole mine's log. A tab click is passed to the mine data manager. The panel redraws from
 * m_ShowType, which is set only through SetShowType, whenever onShow or UpdateShow runs. Each
 * redraw calls ReadLog for the current tab, refreshes the tab highlights and red points, hides
 * every pooled row, and then refills rows from the data manager's collections. Rows are pooled per
 * tab by display position and stacked at fixed vertical offsets. Each reward row builds its own
 * icon children and destroys them whenever the row is hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using Item = Client.Data.Item;

namespace UI
{
    /// <summary>
    /// 矿区奖励PopUp.
    /// </summary>
    public class UiMineReward : PanelBase
    {
        //UI控件
        private GameObject rewardTabGo;
        private GameObject selfLogTabGo;
        private GameObject mineLogTabGo;

        /// <summary>
        /// Red-point markers on each tab button. They start hidden in Initimp and are then driven
        /// only by the data manager's IsShow...Red checks.
        /// </summary>
        private GameObject rewardTabRed;
        private GameObject selfLogTabRed;
        private GameObject mineLogTabRed;

        /// <summary>
        /// Tab wrappers that know their own tab type. SetOtherShow switches their chosen look on
        /// and off.
        /// </summary>
        private MineRewardTab rewardTab;
        private MineRewardTab selfLogTab;
        private MineRewardTab mineLogTab;

        /// <summary>
        /// Reward tab content. rewardTips is the label that stays visible when there are no rewards
        /// to list.
        /// </summary>
        private GameObject rewardParent;
        private UIScrollView rewardView;
        private GameObject rewardGrid;
        private GameObject rewardTips;

        /// <summary>
        /// Log content shared by both log tabs. Personal log rows and mine log rows are both
        /// parented to logView, and logTips is their shared empty label.
        /// </summary>
        private GameObject logParent;
        private UIScrollView logView;
        private GameObject logGrid;
        private GameObject logTips;

        private GameObject descParent;
        private UILabel desc;

        /// <summary>
        /// Shown only on the reward tab, like descParent.
        /// </summary>
        private GameObject oneKeyReceiveBtn;

        //常量
        private GameObject itemPrefab;

        /// <summary>
        /// Icon prefab that each reward row clones once per reward entry. itemPrefab is the reward
        /// row itself.
        /// </summary>
        private GameObject rewardItemPre;

        /// <summary>
        /// Rows stack downward: y = index * INTERVAL + STARTY. Reward row 0 sits at 75, row 1 at
        /// -90 and row 2 at -255.
        /// </summary>
        private const int REWARD_ITEM_INTERVAL = -165;
        private const int REWARD_ITEM_STARTY = 75;

        private GameObject selfLogItem;
        /// <summary>
        /// Personal log rows: row 0 at y 115, row 1 at -10, row 2 at -135.
        /// </summary>
        private const int SELF_LOG_ITEM_INTERVAL = -125;
        private const int SELF_LOG_ITEM_STARTY = 115;

        private GameObject mineLogItem;
        /// <summary>
        /// Mine log rows: row 0 at y 100, row 1 at -10, row 2 at -120.
        /// </summary>
        private const int MINE_LOG_ITEM_INTERVAL = -110;
        private const int MINE_LOG_ITEM_STARTY = 100;

        //变量
        private MineRewardTabType m_ShowType;

        /// <summary>
        /// Row pools indexed by display position. Entries are reused across redraws and only grow;
        /// surplus rows are hidden, not removed.
        /// </summary>
        private List<MineRewardItem> m_listRewardItems;
        private List<PublicRecordItem> m_listSelfLogItems;
        private List<MineLogItem> m_listMineLogItems;
        /// <summary>
        /// Copied from the data manager in UpdateRewardItem so that CompareReward can look entries
        /// up by key during the sort.
        /// </summary>
        private Dictionary<int, MineReward> m_dicRewards;

        private const PanelID id = PanelID.MineRewardPanel;

        public override string GetResPath()
        {
            return "UiMine/UiMineReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.MineRewardPanel;
        }

        //初始化
        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[0] is not read here. Indices 1 to 4 are the reward row, reward icon,
            // personal log row and mine log row prefabs, so the list needs at least five entries.
            itemPrefab = prefabs[1];

            rewardItemPre = prefabs[2];
            selfLogItem = prefabs[3];
            mineLogItem = prefabs[4];

            //Tab
            rewardTabGo = PanelTools.Find(Root, "Button/Reward");
            rewardTab = new MineRewardTab(rewardTabGo, MineRewardTabType.Reward);

            selfLogTabGo = PanelTools.Find(Root, "Button/GeRen");
            selfLogTab = new MineRewardTab(selfLogTabGo, MineRewardTabType.SelfLog);

            mineLogTabGo = PanelTools.Find(Root, "Button/KuangQu");
            mineLogTab = new MineRewardTab(mineLogTabGo, MineRewardTabType.MineLog);

            // Each red point starts hidden until UpdateTabRed runs on the first show.
            rewardTabRed = PanelTools.Find(rewardTabGo, "RedPoint");
            rewardTabRed.SetActive(false);
            selfLogTabRed = PanelTools.Find(selfLogTabGo, "RedPoint");
            selfLogTabRed.SetActive(false);
            mineLogTabRed = PanelTools.Find(mineLogTabGo, "RedPoint");
            mineLogTabRed.SetActive(false);

            rewardParent = PanelTools.Find(Root, "Reward");
            rewardView = PanelTools.Find<UIScrollView>(rewardParent, "Scroll View");
            rewardGrid = PanelTools.Find(rewardView.gameObject, "Grid");
            rewardTips = PanelTools.Find(rewardView.gameObject, "Label");

            logParent = PanelTools.Find(Root, "Log");
            logView = PanelTools.Find<UIScrollView>(logParent, "Scroll View");
            logGrid = PanelTools.Find(logView.gameObject, "Grid");
            logTips = PanelTools.Find(logView.gameObject, "Label");

            descParent = PanelTools.Find(Root, "Explain");
            desc = PanelTools.Find<UILabel>(descParent, "Label");

            oneKeyReceiveBtn = PanelTools.Find(Root, "Receive");

            // The pools are created here, so every Get...Item and Set...Hide call relies on
            // Initimp having run first.
            m_listRewardItems = new List<MineRewardItem>();
            m_listSelfLogItems = new List<PublicRecordItem>();
            m_listMineLogItems = new List<MineLogItem>();

            //注册事件
            UIEventListener.Get(oneKeyReceiveBtn).onClick = OnOneKeyReceiveClick;
            // The tab handlers only forward a tab type to ChangeTab.
            UIEventListener.Get(rewardTabGo).onClick = OnRewardTabClick;
            UIEventListener.Get(selfLogTabGo).onClick = OnSelfLogTabClick;
            UIEventListener.Get(mineLogTabGo).onClick = OnMineLogTabClick;

            // Stored in the base panel's close-button field. OnCloseBtnClick below just hides the
            // panel.
            m_clostBtn = PanelTools.Find(Root, "ButtonClose");

            // The panel starts hidden; its content is built only when onShow runs.
            SetVisible(false);
        }

        /// <summary>
        /// Only stores the tab and redraws nothing. Call it before the panel is shown or before
        /// UpdateShow, otherwise the old tab stays on screen.
        /// </summary>
        public void SetShowType(MineRewardTabType type)
        {
            m_ShowType = type;
        }

        protected override void onShow()
        {
            base.onShow();

            // Scroll-view depths are set before the rows are created on each show.
            UpdateDepth();

            UpdateShow();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // Hiding keeps the pools and m_ShowType, so the next show reuses the existing rows.
            SetVisible(false);
        }

        private void OnRewardTabClick(GameObject go)
        {
            ChangeTab(MineRewardTabType.Reward);
        }

        private void OnSelfLogTabClick(GameObject go)
        {
            ChangeTab(MineRewardTabType.SelfLog);
        }

        private void OnMineLogTabClick(GameObject go)
        {
            ChangeTab(MineRewardTabType.MineLog);
        }

        private void ChangeTab(MineRewardTabType type)
        {
            // Does not set m_ShowType or redraw by itself. The panel changes tab only through
            // SetShowType followed by UpdateShow or onShow.
            DataManager.getMineData().ChangeRewardTab(type, true);
        }

        public void UpdateTabRed()
        {
            // The reward red point uses the same IsShowRewardTabRed check that gates the one-key
            // claim button.
            rewardTabRed.SetActive(DataManager.getMineData().IsShowRewardTabRed());
            UpdateSelfLogRed();
            UpdateAllLogRed();
        }

        public void UpdateSelfLogRed()
        {
            selfLogTabRed.SetActive(DataManager.getMineData().IsShowSelfLogRed());
        }

        public void UpdateAllLogRed()
        {
            mineLogTabRed.SetActive(DataManager.getMineData().IsShowAllLogRed());
        }

        private void OnOneKeyReceiveClick(GameObject go)
        {
            // This checks the reward data: the tip shows when no reward is left unclaimed.
            if (!DataManager.getMineData().IsShowRewardTabRed())
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name1545), 2);
                return;
            }

            // Passes 0 rather than a reward id. Each row's own button passes that row's
            // m_netData.Id instead.
            DataManager.getMineData().ReceiveReward(0);
        }

        public void UpdateDepth()
        {
            // Both scroll views get a depth, including the one hidden on the current tab.
            GameUIManager.me.SetUIPanelDepth(rewardView.gameObject);
            GameUIManager.me.SetUIPanelDepth(logView.gameObject);
        }

        public void UpdateShow()
        {
            // ReadLog runs before UpdateTabRed, so the red points are queried after any change
            // ReadLog makes for this tab.
            DataManager.getMineData().ReadLog(m_ShowType);

            SetOtherShow();

            UpdateTabRed();

            SetItemShow();
        }

        private void SetOtherShow()
        {
            // Exactly one tab is marked chosen. The description, the one-key button and the reward
            // list show only on the reward tab, and both log tabs share logParent.
            rewardTab.SetChoose(m_ShowType == MineRewardTabType.Reward);
            selfLogTab.SetChoose(m_ShowType == MineRewardTabType.SelfLog);
            mineLogTab.SetChoose(m_ShowType == MineRewardTabType.MineLog);

            descParent.SetActive(m_ShowType == MineRewardTabType.Reward);
            oneKeyReceiveBtn.SetActive(m_ShowType == MineRewardTabType.Reward);

            rewardParent.SetActive(m_ShowType == MineRewardTabType.Reward);
            logParent.SetActive(m_ShowType != MineRewardTabType.Reward);
        }

        //设置条目
        public void SetItemShow()
        {
            // Hides every row in all three pools first, which also destroys reward icons, so rows
            // from the previous tab or from a longer earlier list never linger.
            ClearAllItem();

            switch (m_ShowType)
            {
                case MineRewardTabType.Reward:
                    UpdateRewardItem();
                    break;
                case MineRewardTabType.SelfLog:
                    UpdateSelfLogItem();
                    break;
                case MineRewardTabType.MineLog:
                    UpdateMineLogItem();
                    break;
            }

            // Both views scroll back to the top after each refill, whichever one is visible.
            rewardView.ResetPosition();
            logView.ResetPosition();
        }

        //显示奖励内容
        private void UpdateRewardItem()
        {
            // Unread rewards are all shown, but read ones only while readIndex is at most 10. With
            // 3 unread and 12 read rewards, the sort puts the unread first, and rows are drawn for
            // the 3 unread plus the first 10 read, giving 13 rows.
            bool hasData = false;
            m_dicRewards = DataManager.getMineData().m_dicRewards;
            // With no reward dictionary the method returns before rewardTips is set, so the label
            // keeps whatever state it had.
            if (m_dicRewards == null)
            {
                return;
            }
            List<int> keys = new List<int>(m_dicRewards.Keys);
            keys.Sort(CompareReward);
            int index = 0;
            int readIndex = 0;
            for (int i = 0; i < keys.Count; i++)
            {
                var curData = m_dicRewards[keys[i]];
                if (curData.IsRead)
                {
                    readIndex++;
                }

                if (readIndex <= 10)
                {
                    // index advances only for drawn rows, so the used pool entries stay contiguous
                    // from 0.
                    MineRewardItem item = GetRewardItem(index++);
                    item.SetShow(curData);
                }
                // Any entry, drawn or not, counts as data and hides the empty label.
                hasData = true;
            }

            rewardTips.SetActive(!hasData);
        }

        /// <summary>
        /// Unread before read; inside each group, higher ids come first. For ids 5 (read), 3
        /// (unread) and 7 (unread), the order is 7, 3, 5.
        /// </summary>
        private int CompareReward(int id1, int id2)
        {
            MineReward reward1 = m_dicRewards[id1];
            MineReward reward2 = m_dicRewards[id2];
            if (reward1.IsRead == reward2.IsRead)
            {
                return -id1.CompareTo(id2);
            }
            else if (!reward1.IsRead)
            {
                return -1;
            }
            return 1;
        }

        //显示个人记录内容
        private void UpdateSelfLogItem()
        {
            bool hasData = false;
            List<PublicLogItem> logs = DataManager.getMineData().m_listSelfLogs;
            if (logs == null)
            {
                return;
            }

            // Sorts the data manager's own list in place, newest first. Only the first 10 entries
            // get rows.
            logs.Sort(CompareLogByTime);

            for (int i = 0; i < logs.Count; i++)
            {
                if (i < 10)
                {
                    PublicRecordItem item = GetSelfLogItem(i);
                    // Personal rows receive OnShareClick as their callback and a fixed battle
                    // type.
                    item.SetShow(logs[i], OnShareClick, BattleInterface.BattleType.BattleType_Jiewel_Capture);
                }
                hasData = true;
            }

            logTips.SetActive(!hasData);
        }

        //显示全部记录内容
        private void UpdateMineLogItem()
        {
            bool hasData = false;
            List<PublicLogItem> logs = DataManager.getMineData().m_listMineLogs;
            if (logs == null)
            {
                return;
            }

            // Same newest-first in-place sort and 10-row cap as the personal log.
            logs.Sort(CompareLogByTime);

            for (int i = 0; i < logs.Count; i++)
            {
                if (i < 10)
                {
                    MineLogItem item = GetMineLogItem(i);
                    item.SetShow(logs[i]);
                }
                hasData = true;
            }

            logTips.SetActive(!hasData);
        }

        private int CompareLogByTime(PublicLogItem a, PublicLogItem b)
        {
            // Negated so that later times sort first.
            return -a.Time.CompareTo(b.Time);
        }

        private MineRewardItem GetRewardItem(int index)
        {
            // Reward rows are parented to the scroll view's object itself.
            var parent = rewardView.gameObject;

            MineRewardItem item;
            if (m_listRewardItems.Count > index)
            {
                // A pooled row is reparented and has its transform reset before being repositioned
                // below.
                item = m_listRewardItems[index];

                var go = item.GetRoot();
                go.transform.parent = parent.transform;
                go.ResetTransform();
            }
            else
            {
                // The pool grows by one here, so callers ask for indices in ascending order
                // starting at 0, as UpdateRewardItem does.
                var go = PanelTools.AddChild(parent, itemPrefab);

                item = new MineRewardItem(go, rewardItemPre);

                m_listRewardItems.Add(item);
            }
            item.GetRoot().transform.localPosition = Vector3.up * (index * REWARD_ITEM_INTERVAL + REWARD_ITEM_STARTY);
            item.SetActive(true);
            return item;
        }

        private void SetRewardItemHide(int index)
        {
            // Hides every pooled row from index onward. ClearAllItem passes 0 to hide them all.
            if (index < m_listRewardItems.Count)
            {
                for (int i = index; i < m_listRewardItems.Count; i++)
                {
                    m_listRewardItems[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same reuse-or-create pooling as GetRewardItem, for personal log rows under logView.
        /// </summary>
        private PublicRecordItem GetSelfLogItem(int index)
        {
            var parent = logView.gameObject;
            PublicRecordItem item;
            if (m_listSelfLogItems.Count > index)
            {
                item = m_listSelfLogItems[index];
                var go = item.GetRoot();
                go.transform.parent = parent.transform;
                go.ResetTransform();
            }
            else
            {
                var go = PanelTools.AddChild(parent, selfLogItem);

                item = new PublicRecordItem(go);

                m_listSelfLogItems.Add(item);
            }
            item.GetRoot().transform.localPosition = Vector3.up * (index * SELF_LOG_ITEM_INTERVAL + SELF_LOG_ITEM_STARTY);
            item.SetActive(true);
            return item;
        }

        private void SetSelfLogItemHide(int index)
        {
            if (index < m_listSelfLogItems.Count)
            {
                for (int i = index; i < m_listSelfLogItems.Count; i++)
                {
                    m_listSelfLogItems[i].SetActive(false);
                }
            }
        }
        /// <summary>
        /// Empty callback given to personal log rows; a subclass can override it.
        /// </summary>
        protected virtual void OnShareClick()
        {

        }

        /// <summary>
        /// Same pooling again, for mine log rows, which share logView with the personal rows.
        /// </summary>
        private MineLogItem GetMineLogItem(int index)
        {
            var parent = logView.gameObject;

            MineLogItem item;
            if (m_listMineLogItems.Count > index)
            {
                item = m_listMineLogItems[index];
                var go = item.GetRoot();
                go.transform.parent = parent.transform;
                go.ResetTransform();
            }
            else
            {
                var go = PanelTools.AddChild(parent, mineLogItem);

                item = new MineLogItem(go);

                m_listMineLogItems.Add(item);
            }
            item.GetRoot().transform.localPosition = Vector3.up * (index * MINE_LOG_ITEM_INTERVAL  + MINE_LOG_ITEM_STARTY);
            item.SetActive(true);
            return item;
        }

        private void SetMineLogItemHide(int index)
        {
            if (index < m_listMineLogItems.Count)
            {
                for (int i = index; i < m_listMineLogItems.Count; i++)
                {
                    m_listMineLogItems[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Empties all three tabs, not just the current one, because both log tabs draw into the
        /// same view.
        /// </summary>
        private void ClearAllItem()
        {
            SetRewardItemHide(0);
            SetSelfLogItemHide(0);
            SetMineLogItemHide(0);
        }
    }

    /// <summary>
    /// Tab button wrapper: MineTab.Init sets up the button and m_type records which tab it selects.
    /// </summary>
    class MineRewardTab : MineTab
    {
        private MineRewardTabType m_type;

        public MineRewardTab(GameObject go, MineRewardTabType type)
        {
            Init(go);

            m_type = type;
        }
        public MineRewardTabType GetTabType()
        {
            return m_type;
        }
    }

    /// <summary>
    /// One reward row. It shows claim state, the source cave and mine names, a duration, and a
    /// horizontal strip of reward icons that it creates itself.
    /// </summary>
    class MineRewardItem
    {
        private UILabel caveName;
        private UILabel desc;
        private GameObject getReward;
        private GameObject hasGetReward;
        private UIScrollView view;
        private GameObject grid;

        bool m_bCanReceive;
        MineReward m_netData;

        private List<MineRewardIconItem> itemList;
        private GameObject itemPrefab;
        const int ITEM_STARTX = -225;
        /// <summary>
        /// Icons run rightward: x = index * 115 - 225. Icon 0 sits at -225 and icon 3 at 120.
        /// </summary>
        const int ITEM_INTERVAL = 115;

        private GameObject Root;

        public MineRewardItem(GameObject go, GameObject prefab)
        {
            Root = go;
            itemPrefab = prefab;

            var datas = PanelTools.Find(Root, "Data");
            caveName = PanelTools.Find<UILabel>(datas, "Mine");
            desc = PanelTools.Find<UILabel>(datas, "Time");

            getReward = PanelTools.Find(Root, "Status/LingQuJiangLi");
            hasGetReward = PanelTools.Find(Root, "Status/YiLingQu");

            view = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            grid = PanelTools.Find(view.gameObject, "Grid");

            itemList = new List<MineRewardIconItem>();

            UIEventListener.Get(getReward).onClick = OnGetRewardClick;
        }

        private void OnGetRewardClick(GameObject go)
        {
            // Claims only this row's reward, by its id.
            DataManager.getMineData().ReceiveReward(m_netData.Id);
        }

        public void SetShow(MineReward netData)
        {
            m_netData = netData;
            UpdateShow();
        }

        private void UpdateShow()
        {
            // An unread reward is claimable. The claim button and the claimed mark are always
            // opposite.
            m_bCanReceive = !m_netData.IsRead;
            getReward.SetActive(m_bCanReceive);
            hasGetReward.SetActive(!m_bCanReceive);

            int mineId = m_netData.MineId;
            int caveId = DataManager.getMineData().GetCaveIdByMineId(mineId);
            // time is Time divided by 60, and the hour and minute parts below are cut from it.
            float time = m_netData.Time / 60;     //分钟

            MineConfigData mineConfigData = Singleton<Table<MineConfigData>>.me.GetById(mineId);
            MineCaveConfigData caveConfigData = Singleton<Table<MineCaveConfigData>>.me.GetById(caveId);

            caveName.text = caveConfigData.CaveName + "  " + mineConfigData.MineName;

            string timeStr = string.Empty;

            // Example: Time 5400 gives time 90. That yields 1 plus the Name86 text, then 30 plus
            // the Name1547 text. Time 3600 gives 60 and only the hour part, because 60 % 60 is 0.
            if (time / 60 >= 1)
            {
                int hour = (int)(time / 60);
                timeStr = hour + StringManager.me.GetById(StringIndex.Name86);
            }

            if (time % 60 > 0)
            {
                int minute = ((int)time) % 60;
                timeStr += minute + StringManager.me.GetById(StringIndex.Name1547);
            }

            // When Time is below 60, the hour and minute text is replaced by the raw Time value
            // with the Name1548 text.
            if (m_netData.Time / 60 < 1)
            {
                timeStr = m_netData.Time + StringManager.me.GetById(StringIndex.Name1548);
            }
            desc.text = string.Format(StringManager.me.GetById(StringIndex.Name1549), timeStr);
            UpdateItem();
        }

        private void UpdateItem()
        {
            // Each call adds fresh icon children. SetItemShow hides rows first, which destroys the
            // previous icons through SetActive(false), so every redraw starts from an empty grid.
            Dictionary<int, long> rewards = m_netData.Reward;

            int index = 0;
            foreach (var item in rewards)
            {
                GameObject tempItem = PanelTools.AddChild(grid, itemPrefab);
                tempItem.transform.localPosition = Vector3.right * (index * ITEM_INTERVAL + ITEM_STARTX);

                MineRewardIconItem con = new MineRewardIconItem(tempItem);
                con.SetIcon(item.Key, item.Value);
                itemList.Add(con);
                index++;
            }

            view.ResetPosition();
            // Depth is set after the icons are added, one scroll view per row.
            GameUIManager.me.SetUIPanelDepth(view.gameObject);
        }

        public GameObject GetRoot()
        {
            return Root;
        }


        public void SetActive(bool isActive)
        {
            // Hiding a row also destroys its icons and empties itemList. Showing it does not
            // rebuild them; SetShow does.
            if (isActive == false)
            {
                ClearItem();
            }
            Root.SetActive(isActive);
        }

        private void ClearItem()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                UnityEngine.Object.Destroy(itemList[i].GetRoot());
            }
            itemList.Clear();
        }
    }

    /// <summary>
    /// One reward icon. Its item look comes from the item id, while the count is taken from the
    /// caller.
    /// </summary>
    public class MineRewardIconItem
    {
        private UISprite icon;
        private UISprite bg;
        private UISprite frame;
        private GameObject goldPick;

        private UILabel num;

        private UISprite talent;
        private GameObject piece;

        private GameObject Root;

        public MineRewardIconItem(GameObject go)
        {
            Root = go;


            icon = PanelTools.Find<UISprite>(Root, "Icon");
            bg = PanelTools.Find<UISprite>(Root, "Di");
            frame = PanelTools.Find<UISprite>(Root, "Kuang");
            goldPick = PanelTools.Find(Root, "KuangGao");
            goldPick.SetActive(false);

            num = PanelTools.Find<UILabel>(Root, "Num");

            talent = PanelTools.Find<UISprite>(Root, "ZiZhi");
            piece = PanelTools.Find(Root, "Frag");
        }

        public void SetIcon(int itemId, long count)
        {
            // The item is looked up with count 1. The displayed amount comes from the count
            // argument.
            Item item = Utils.GetItem(itemId, 1);

            var isJewel = false;
            var isPiece = false;

            var talentEvolveLevel = Utils.GetGemTalent(item.item);

            // Gems show a talent sprite. Gem souls show the talent sprite and the fragment marker.
            // Every other type shows neither.
            switch ((ItemTypeEnum)item.item.ItemType)
            {
                case ItemTypeEnum.ITEM_TYPE_GEM:
                    isJewel = true;
                    break;
                case ItemTypeEnum.ITEM_TYPE_GEMSOUL:
                    isJewel = true;
                    isPiece = true;
                    break;
            }


            talent.gameObject.SetActive(isJewel);
            if (isJewel)
            {
                talent.spriteName = CardUtils.getTalentIconName(talentEvolveLevel);
            }

            piece.SetActive(isPiece);


            // A count of 0 hides the number label, though its text is still set.
            num.gameObject.SetActive(count != 0);
            num.text = count.ToString();

            ParameterDef.SetItemAtlasAndIcon(icon, item.item.Icon);
            // Quality is converted to a 1-based int, then shifted down by one to index
            // m_BgQuality.
            ParameterDef.SetCommonAtlasAndIcon(bg, GameData.m_BgQuality[GameData.GetQulaityInt(item.item.Quality) - 1]);

            ParameterDef.SetCommonAtlasAndIcon(frame, CardUtils.getQualityBoxName(item.item.Quality));
            // The pressed-item component carries the item so the tip opened by SetShowItemTips
            // knows what to show.
            var btnPress = Root.getComponentSingleton<OnPressItem>();

            btnPress.itemData = item;
            BaseDataFun.SetShowItemTips(Root);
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
    /// One mine log line: a formatted time and a sentence built from both sides' names and power
    /// ratings plus the cave and mine names.
    /// </summary>
    class MineLogItem
    {
        UILabel time;
        UILabel desc;

        GameObject Root;

        public MineLogItem(GameObject go)
        {
            Root = go;
            time = PanelTools.Find<UILabel>(Root, "Time");
            desc = PanelTools.Find<UILabel>(Root, "Label");
        }

        public void SetShow(PublicLogItem netData)
        {
            time.text = string.Format(StringManager.me.GetById(StringIndex.Name21), netData.Time);

            int mineId = netData.MineId;
            int caveId = DataManager.getMineData().GetCaveIdByMineId(mineId);

            MineConfigData mineConfigData = Singleton<Table<MineConfigData>>.me.GetById(mineId);
            MineCaveConfigData caveConfigData = Singleton<Table<MineCaveConfigData>>.me.GetById(caveId);

            string mySpower = UserData.getPowerStr(netData.SelfFp);
            string oppSPower = UserData.getPowerStr(netData.TargetFp);

            string myName = Utils.GetNick(netData.SelfNick);
            string opName = Utils.GetNick(netData.TargetNick);

            string descStr = StringManager.me.GetById(StringIndex.Name1550);
            // The Name1550 format takes six arguments in this order: cave name, own name, own
            // power, opponent name, opponent power, mine name.
            desc.text = string.Format(descStr, caveConfigData.CaveName, myName, mySpower, opName, oppSPower, mineConfigData.MineName);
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
