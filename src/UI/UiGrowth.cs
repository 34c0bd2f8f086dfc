/*
 * Shows the growth fund panel: a buy button plus one reward row per UiGrowthData table entry, each
 * row unlocked by a team level and paid in diamonds. The player's GrowthFund bit field drives the
 * whole panel. UpdateShow copies it into growthFund, sorts the table rows, switches the buy
 * buttons and calls UpdateListData, which destroys every row, rebuilds it and sets its status.
 * Buying and claiming send requests whose callbacks write the returned GrowthFund back to the
 * player and run UpdateShow again; a claim also fills the mail reward list and opens the reward
 * panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataMgr;
using Client.Data;
using System;
using Client.Data;

namespace UI
{
    public class UiGrowth : PanelBase
    {
        private GameObject ItemPrefab;
        private GameObject BuyButton;
        private GameObject ChongZhiButton;
        private GameObject Grid;
        private GameObject HasBuyButton;
        private UIScrollView scrollView;
        private UILabel DiamondShow;

        /// <summary>
        /// Collects every row GameObject that GrowthItem creates, so that ClearItems can destroy
        /// them all before a rebuild.
        /// </summary>
        private List<GameObject> mItems;
        private List<GrowthItem> mGrowthItems;
        private List<UiGrowthData> GrowthDataList;

        private bool hasBuy;
        private ArrayList tempList;
        /// <summary>
        /// Team levels at which rewards unlock. UpdateListData counts the entries at or below the
        /// player's team level to find how many rows are claimable or already claimed.
        /// </summary>
        private int[] needLevelArray = new int[] { 10, 20, 30, 40, 45, 50, 55, 60, 70, 80 };
        private const PanelID id = PanelID.GrowthPanel;
        /// <summary>
        /// Cached copy of the player's GrowthFund, read by CompareByList and UpdateListData.
        /// UpdateShow refreshes it before either of them runs.
        /// </summary>
        private int growthFund;

        public UiGrowth()
        {
            DiamondShow = null;
            hasBuy = false;
            ItemPrefab = null;
            Grid = null;
            HasBuyButton = null;
            BuyButton = null;
            ChongZhiButton = null;
            scrollView = null;
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return "UiGrowthFund.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            ItemPrefab = prefabs[1];
            mItems = new List<GameObject>();
            GrowthDataList = Singleton<Table<UiGrowthData>>.me.GetAllDataList();


            ItemPrefab = prefabs[1];
            Grid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            scrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            BuyButton = PanelTools.FindChild(Root, "BuyButton");
            HasBuyButton = PanelTools.FindChild(Root, "HasBuy");
            ChongZhiButton = PanelTools.FindChild(Root, "ChongZhiButton");
            UIEventListener.Get(BuyButton).onClick = OnBuyButtonClick;
            UIEventListener.Get(ChongZhiButton).onClick = OnChongZhiClick;

            mGrowthItems = new List<GrowthItem>();
            GrowthItemsInit();
            SetVisible(false);
        }

        private void OnChongZhiClick(GameObject go)
        {
            // The VIP panel is told to open its details view before it is switched in; this panel
            // and the action panel are closed afterwards.
            Game.Ins.RestPanel();
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel);
            SetVisible(false);
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }

        private void OnBuyButtonClick(GameObject go)//购买
        {
            // Buying requires VIP level 2 or higher. Below that, a tip is shown and no request is
            // sent.
            if (Singleton<UserData>.me.player.Vip < 2)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1391), 2);
                return;
            }
            else
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("event/buyfund", OnBuyButtonHandler);
            }
        }

        private void OnBuyButtonHandler(List<Net.MsgData> ListData)//购买
        {
            // The shared mail item list and reward card list are emptied before the response is
            // parsed.
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            Net.Data.GrowthData growthData;
            int id;
            // Only ACK_EVENT_GROWTHFUND messages are read. Their value replaces the player's
            // GrowthFund before the panel is redrawn.
            for (int i = 0; i < ListData.Count; i++)
            {
                id = ListData[i].MsgId;
                if (id == Convert.ToInt32(Net.MsgId.ACK_EVENT_GROWTHFUND))
                {
                    growthData = Net.MsgJson.JsonDeserializeObject<Net.Data.GrowthData>(ListData[i].Data);
                    Singleton<UserData>.me.player.Event.GrowthFund = growthData.Value;
                }
            }
            UpdateShow();
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.GrowthPlan);
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(scrollView.gameObject);
            // The buttons start in the not-bought state, because UpdateShow only switches them
            // when the bought bit is set.
            BuyButton.SetActive(true);
            HasBuyButton.SetActive(false);
            UpdateShow();
            UpdateScrollViewFoces();
        }

        private void UpdateScrollViewFoces()
        {
            // A first row in the not-bought state keeps the list at its start. Otherwise the list
            // scrolls to the first claimable row: with ten rows, index 1 gives 1/10 = 0.1, while
            // index 3 gives (3+1)/10 = 0.4. With no claimable row, the scroll position is left
            // alone.
            if (mGrowthItems[0].status == GrowthItemStatus.HasNotBuy)
            {
                scrollView.SetDragAmount(0, 0, false);
                return;
            }
            for (int i = 0; i < mGrowthItems.Count; i++)
            {
                if (mGrowthItems[i].status == GrowthItemStatus.CanReceive)
                {
                    if (i < 2)
                    {
                        scrollView.SetDragAmount(0, (float)i / mGrowthItems.Count, false);
                    }
                    else
                    {
                        scrollView.SetDragAmount(0, (float)(i + 1) / mGrowthItems.Count, false);
                    }
                    break;
                }
            }
        }

        private void GrowthItemsInit()
        {
            int count = 0;
            mGrowthItems.Clear();
            int GrowthDiamonSum = 0;
            foreach (UiGrowthData data in GrowthDataList)
            {
                GrowthDiamonSum += data.Diamond;
                // Rows sit on one horizontal line, 130 units apart from x -195, so the fourth row
                // (count 3) lands at x 195.
                mGrowthItems.Add(new GrowthItem(Grid, ItemPrefab, data, new Vector3(-195 + 130 * count, 21, 0), OnClickHandle, mItems));
                count++;
            }

            // UpdateShow ends in UpdateListData, which destroys these rows through mItems and
            // builds them again, this time with statuses set.
            UpdateShow();
            UpdateScrollViewFoces();
        }

        public void UpdateListData()
        {
            int hasReceiveCount = 0;
            int teamLevel1 = Singleton<UserData>.me.player.TeamLevel;
            int canReceiveCount = 0;
            // canReceiveCount is the number of unlock levels reached; at team level 35 it is 3.
            for (int i = 0; i < needLevelArray.Length; i++)
            {
                if (teamLevel1 >= needLevelArray[i])
                {
                    canReceiveCount += 1;
                }
            }
            int count = 0;

            // Rows are rebuilt in the sorted order of GrowthDataList, so their positions follow
            // the sort rather than the table's order.
            mGrowthItems.Clear();
            ClearItems();

            int GrowthDiamonSum = 0;
            foreach (UiGrowthData data in GrowthDataList)
            {
                GrowthDiamonSum += data.Diamond;
                mGrowthItems.Add(new GrowthItem(Grid, ItemPrefab, data, new Vector3(-195 + 130 * count, 21, 0), OnClickHandle, mItems));
                count++;
            }
            // Claims are counted from positions 1 through canReceiveCount of growthFund. Position
            // 0 is what UpdateShow reads as the bought flag.
            for (int i = 0; i < canReceiveCount; i++)
            {
                if (Utils.getGuideCommonValue(i + 1, growthFund))
                {
                    hasReceiveCount += 1;
                }
            }
            // Statuses are assigned by position and assume ten rows. The last hasReceiveCount rows
            // become claimed, the 10 - canReceiveCount rows before them unclaimable, and the rest
            // at the front claimable. At level 35 with two claims (c 3, h 2), rows 9 and 8 are
            // claimed, rows 7 down to 1 are unclaimable and row 0 is claimable.
            for (int i = 1; i <= hasReceiveCount; i++)
            {
                mGrowthItems[10 - i].status = GrowthItemStatus.Receiveed;
            }
            for (int i = 1; i <= 10 - canReceiveCount; i++)
            {
                mGrowthItems[10 - hasReceiveCount - i].status = GrowthItemStatus.CannotReceive;
            }
            for (int i = 0; i < (10 - hasReceiveCount) - (10 - canReceiveCount); i++)
            {
                mGrowthItems[i].status = GrowthItemStatus.CanReceive;
            }

            for (int i = 0; i < 10; i++)
            {
                mGrowthItems[i].UpdataShow();
            }
            hasReceiveCount = 0;
            UpdateScrollViewFoces();
        }

        private void OnClickHandle(UiGrowthData data)//领取
        {
            Debuger.Log(data.NeedLevel + "   " + Singleton<UserData>.me.player.Event.GrowthFund);
            int flag = (int)Singleton<UserData>.me.player.Event.GrowthFund;
            // Position 0 of GrowthFund is the bought flag. Without it, a tip is shown and no claim
            // is sent.
            bool hasAccept = Utils.getGuideCommonValue(0, flag);
            if (!hasAccept)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name917), 2);
                return;
            }
            else
            {
                // The claim names the row's NeedLevel. OnBuyButtonHandler1 writes back the
                // returned GrowthFund and redraws again.
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("event/fund", OnBuyButtonHandler1, false, Net.UrlParam.GenParams("level", data.NeedLevel));
            }
            UpdateShow();
        }

        private void OnBuyButtonHandler1(List<Net.MsgData> ListData)//领取回调
        {
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            Net.Data.BaseNetData baseNetData;
            Net.Data.GrowthData growthData;
            int id;
            for (int i = 0; i < ListData.Count; i++)
            {
                id = ListData[i].MsgId;
                if (id == Convert.ToInt32(Net.MsgId.ACK_EVENT_GROWTHFUND))
                {
                    growthData = Net.MsgJson.JsonDeserializeObject<Net.Data.GrowthData>(ListData[i].Data);
                    Singleton<UserData>.me.player.Event.GrowthFund = growthData.Value;
                }
                // A diamond change becomes a mail item holding the changed amount, which the
                // reward panel lists once it opens below.
                if (id == Convert.ToInt32(Net.MsgId.ACK_DIAMOND))
                {
                    baseNetData = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(ListData[i].Data);
                    Client.Data.Item vipItem = Utils.CreateClientItem(baseNetData.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
                    Utils.AddToArrayList(vipItem, DataManager.getMailData().mItemList);
                }
            }
            UpdateShow();
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.GrowthPlan);
            // The reward panel is cleared and refilled from the mail list before it is switched
            // in.
            UIMailReward mUiReward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            mUiReward.ClearUI();
            mUiReward.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
        }

        /// <summary>
        /// Rows whose ID bit is set in growthFund sort after rows whose bit is clear. Within each
        /// group, rows go by ascending ID.
        /// </summary>
        private int CompareByList(UiGrowthData x, UiGrowthData y)
        {
            if (Utils.getBitValue(x.ID, growthFund) && !Utils.getBitValue(y.ID, growthFund))
            {
                return 1;
            }
            else if (!Utils.getBitValue(x.ID, growthFund) && Utils.getBitValue(y.ID, growthFund))
            {
                return -1;
            }
            else if (Utils.getBitValue(x.ID, growthFund) && Utils.getBitValue(y.ID, growthFund))
            {
                return x.ID.CompareTo(y.ID);
            }
            else
            {
                return x.ID.CompareTo(y.ID);
            }
        }

        private void UpdateShow()
        {
            growthFund = (int)Singleton<UserData>.me.player.Event.GrowthFund;
            // The sort must follow this refresh, because CompareByList reads growthFund.
            hasBuy = Utils.getGuideCommonValue(0, growthFund);
            GrowthDataList.Sort(CompareByList);
            if (hasBuy)
            {
                BuyButton.SetActive(false);
                HasBuyButton.SetActive(true);
            }
            int teamLevel1 = Singleton<UserData>.me.player.TeamLevel;
            int teamLevelShow = teamLevel1 / 10;
            UpdateListData();
        }

        private void ClearItems()
        {
            for (int i = 0; i < mItems.Count; i++)
            {
                UnityEngine.Object.Destroy(mItems[i]);
            }
            mItems.Clear();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // Closing also closes the action panel.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }
    }

    /// <summary>
    /// One reward row. It creates its view under the grid, fills the title, level and diamond
    /// labels from its table entry and forwards clicks on the claim button to the panel along with
    /// that entry.
    /// </summary>
    internal class GrowthItem
    {
        private Action<UiGrowthData> mClickHandle;
        public GrowthItemStatus status { get; set; }

        private UiGrowthItem uiItem;
        public GameObject item;
        public UiGrowthData data;
        public GrowthItem(GameObject Grid, GameObject ItemPrefab, UiGrowthData Data, Vector3 localPosition, Action<UiGrowthData> CallBack, List<GameObject> gameList, bool isFirst = false)
        {
            mClickHandle = CallBack;
            data = Data;
            item = NGUITools.AddChild(Grid, ItemPrefab);
            // The object is added to the owner's list so that the panel can destroy it on the next
            // rebuild.
            gameList.Add(item);
            item.transform.localPosition = localPosition;
            uiItem = item.GetComponent<UiGrowthItem>();
            uiItem.title.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name160), Data.NeedLevel);
            uiItem.level.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name20), Data.NeedLevel);
            uiItem.diamonds.text = "X" + Data.Diamond;
            uiItem.teamLevel = Data.NeedLevel;
            UIEventListener.Get(uiItem.LingQuButton).onClick = OnClickHandle;
            // Only isFirst sets the not-bought status here. Other rows keep the enum's default
            // until UpdateListData assigns a status.
            if (isFirst)
            {
                status = GrowthItemStatus.HasNotBuy;
            }
            UpdataShow();
        }

        private void OnClickHandle(GameObject go)
        {
            if (mClickHandle != null)
            {
                mClickHandle(data);
            }
        }

        public void UpdataShow()
        {
            // Each status shows at most one of the three markers, and the not-bought and
            // unclaimable states look the same.
            switch (status)
            {
                case GrowthItemStatus.Receiveed:
                    {
                        uiItem.HasLingQu.SetActive(true);
                        uiItem.CannotLingQu.SetActive(false);
                        uiItem.LingQuButton.SetActive(false);
                        break;
                    }
                case GrowthItemStatus.CanReceive:
                    {
                        uiItem.HasLingQu.SetActive(false);
                        uiItem.CannotLingQu.SetActive(false);
                        uiItem.LingQuButton.SetActive(true);
                        break;
                    }
                case GrowthItemStatus.CannotReceive:
                    uiItem.HasLingQu.SetActive(false);
                    uiItem.CannotLingQu.SetActive(true);
                    uiItem.LingQuButton.SetActive(false);
                    break;

                case GrowthItemStatus.HasNotBuy:
                    {
                        uiItem.HasLingQu.SetActive(false);
                        uiItem.CannotLingQu.SetActive(true);
                        uiItem.LingQuButton.SetActive(false);
                        break;
                    }
            }
        }
    }
}
