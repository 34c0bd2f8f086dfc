/*
 * Keeps the client-side state for a five-day carnival event and for the chat channels.
 * FillTableData sorts every CarnivalData row into five per-day dictionaries keyed by task type.
 * Each task item then gets a finish state, either from the claims in Event.Carnivals or from live
 * checks of team level, instances, cards, equipment, arena score and KOF rank. InitCanivalData
 * must run after Init: it fills the tables once and recomputes the event day that gates the
 * red-point checks. Claiming a task posts its id, and the reply handler stores the new claim map
 * and fills the reward panel. UiChatData keeps world, labour and system chat lists through one
 * shared reply handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Net;
using Net.Data;

namespace Client.Data
{
    /// <summary>
    /// Pairs one CarnivalData table row with its current finish state, so lists can be re-evaluated
    /// and re-sorted in place.
    /// </summary>
    public class CarnivalTaskItem
    {
        /// <summary>
        /// The table row this item wraps. Day, Type, FinishId, FinishValue, Point and Id are all
        /// read from it.
        /// </summary>
        public CarnivalData data;
        /// <summary>
        /// Starts as NotFinish in FillTableData and is set again by GetFinishType. The sort order
        /// uses it first.
        /// </summary>
        public CarnivalFinishType finishType;
    }
    /// <summary>
    /// Progress for one task as GetFinishProgress fills it: FirstIndex is the amount reached so far
    /// and SecondIndex is the target. FirstIndex is never raised above SecondIndex.
    /// </summary>
    public class CarnivalFinishProgress
    {
        public int FirstIndex;
        public int SecondIndex;
    }
    /// <summary>
    /// Holds the carnival task tables, the current event day and the checks that decide finish
    /// states, progress, tab names and red points.
    /// </summary>
    public class UiCarnivalData
    {
        /// <summary>
        /// Set to 1 by Init. No other method here reads or writes it.
        /// </summary>
        public int m_CurrentFirstIndex;
        public int m_CurrentSecondIndex;
        /// <summary>
        /// Guards FillTableData so the table rows are grouped only once. Init resets it to false.
        /// </summary>
        public bool hadFillTable = false;
        /// <summary>
        /// One-based event day counted from account creation, computed by SetCarnivalCurrentDay. A
        /// task is counted for red points only when its Day is at most this value.
        /// </summary>
        public int m_CurrentDayIndex;
        /// <summary>
        /// Five slots, one per event day, indexed by Day - 1. Each slot maps a task type to its
        /// items. The slots stay null until Init runs, so FillTableData needs Init first, and a Day
        /// outside 1..5 would index outside the array.
        /// </summary>
        public Dictionary<int, List<CarnivalTaskItem>>[] mTaskData = new Dictionary<int, List<CarnivalTaskItem>>[5];
        /// <summary>
        /// Flat list of every item built by FillTableData. The items are the same objects stored in
        /// mTaskData, so a finish state set through one view shows in the other.
        /// </summary>
        private List<CarnivalTaskItem> mTaskTableData = new List<CarnivalTaskItem>();
        /// <summary>
        /// Resets the indices and the fill flag, and gives every day slot a new empty dictionary.
        /// FillTableData can only group rows after this has run.
        /// </summary>
        public void Init()
        {
            m_CurrentFirstIndex = 1;
            m_CurrentSecondIndex = 1;
            hadFillTable = false;
            for (int i = 0; i < mTaskData.Length; i++)
            {
                mTaskData[i] = new Dictionary<int, List<CarnivalTaskItem>>();
            }
        }

        /// <summary>
        /// Fills the task tables only on the first call, but recomputes the event day on every
        /// call, so a long session picks up a day change.
        /// </summary>
        public void InitCanivalData()
        {
            if (hadFillTable == false)
            {
                FillTableData();
            }
            SetCarnivalCurrentDay();
        }

        /// <summary>
        /// Counts calendar days between the account creation time and the server time, using
        /// DayOfYear so that the time of day is ignored.
        /// </summary>
        private void SetCarnivalCurrentDay()
        {
            int creatdayindex = 0;
            int currentdayindex = 0;
            // Creation time and server time go through the same Utils.GetTime conversion, so both
            // days are read in the same way.
            DateTime creatdatetime = Utils.GetTime(Singleton<UserData>.me.player.User.CreateTime.ToString());
            DateTime currentdatetime = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
            creatdayindex = creatdatetime.DayOfYear;
            currentdayindex = currentdatetime.DayOfYear;

            for (int year = creatdatetime.Year; year < currentdatetime.Year; year++)
            {
                // The length of each year from creation up to the current year is added so that
                // current minus creation keeps counting past every year boundary.
                currentdayindex = currentdayindex + (DateTime.IsLeapYear(year) ? 366 : 365);
            }
            // Day 1 is the creation day. Example: created on day 360 of a non-leap year and now on
            // day 3 of the next, 3 + 365 - 360 + 1 = 9. Every year boundary crossed is added.
            m_CurrentDayIndex = (currentdayindex - creatdayindex) + 1;
        }

        /// <summary>
        /// Builds a CarnivalTaskItem for each table row and adds it both to the day/type dictionary
        /// and to the flat list. A later call returns at once because of the flag.
        /// </summary>
        public void FillTableData()
        {
            if (hadFillTable == true)
            {
                return;
            }
            hadFillTable = true;
            CarnivalData[] datas = Singleton<Table<CarnivalData>>.me.datas;
            for (int i = 0; i < datas.Length; i++)
            {
                CarnivalTaskItem data = new CarnivalTaskItem();
                data.data = datas[i];
                data.finishType = CarnivalFinishType.NotFinish;
                // A type's list is created when its first row is seen. Rows that share a day and
                // type end up in one list, in table order.
                if (!mTaskData[datas[i].Day - 1].ContainsKey(datas[i].Type))
                {
                    (mTaskData[datas[i].Day - 1])[datas[i].Type] = new List<CarnivalTaskItem>();
                }

                (mTaskData[datas[i].Day - 1])[datas[i].Type].Add(data);
                mTaskTableData.Add(data);
            }
        }

        /// <summary>
        /// Re-evaluates every item in the given list and then sorts it. Callers pass one of the
        /// lists from mTaskData, so the stored order changes.
        /// </summary>
        public void RefreshFinishTypeByTaskList(List<CarnivalTaskItem> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].finishType = GetFinishType(list[i]);
            }
            SortCarnivalTask(list);
        }

        /// <summary>
        /// Refreshes only the item whose table id matches, then re-sorts its day/type list. An id
        /// that is not in the table does nothing. The day/type key must already exist, so
        /// FillTableData has to have run.
        /// </summary>
        public void RefreshFinishTypeById(int id)
        {
            CarnivalData data = Singleton<Table<CarnivalData>>.me.GetById(id);
            if (data != null)
            {
                // The row's Day and Type locate the list directly, so only that one list is
                // searched.
                for (int i = 0; i < mTaskData[data.Day - 1][data.Type].Count; i++)
                {
                    if (mTaskData[data.Day - 1][data.Type][i].data.Id == id)
                    {
                        mTaskData[data.Day - 1][data.Type][i].finishType = GetFinishType(mTaskData[data.Day - 1][data.Type][i]);
                    }
                }
                SortCarnivalTask(mTaskData[data.Day - 1][data.Type]);
            }
        }

        /// <summary>
        /// Sorts in place with CompareCarnivalItem.
        /// </summary>
        public void SortCarnivalTask(List<CarnivalTaskItem> list)
        {
            list.Sort(CompareCarnivalItem);
        }

        /// <summary>
        /// Orders items first by the underlying value of CarnivalFinishType, ascending, and then by
        /// table Id, ascending. Because the Id tie-break is total, the order is stable from one
        /// refresh to the next.
        /// </summary>
        static int CompareCarnivalItem(CarnivalTaskItem x, CarnivalTaskItem y)
        {
            int compare = x.finishType.CompareTo(y.finishType);
            if (compare != 0)
            {
                return compare;
            }
            compare = x.data.Id.CompareTo(y.data.Id);
            return compare;
        }


        /// <summary>
        /// Posts the task id to the event/carnival endpoint. The reply goes to OnGetRewardHandler.
        /// </summary>
        public void SendToServer(int id)
        {
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("event/carnival", OnGetRewardHandler, false, new Net.UrlParam[]
            {
                Net.UrlParam.GenParams("id",id),
            });
        }

        /// <summary>
        /// Handles the claim reply: every message in the batch is matched on MsgId, and gained
        /// items, currencies and cards are collected for the reward panel.
        /// </summary>
        private void OnGetRewardHandler(List<Net.MsgData> allData)
        {
            // Both lists are cleared before the loop, so the reward panel lists only what this
            // reply granted.
            DataMgr.DataManager.getMailData().mItemList.Clear();
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();

            int msgid;
            for (int i = 0; i < allData.Count; i++)
            {
                msgid = allData[i].MsgId;
                if (msgid == Convert.ToInt32(Net.MsgId.ACK_CARNIVAL))
                {
                    Net.Data.CarnivalMsg messData = MsgJson.JsonDeserializeObject<Net.Data.CarnivalMsg>(allData[i].Data);
                    // The server's claim map replaces the local one. GetFinishType and the
                    // red-point checks read this map.
                    Singleton<UserData>.me.player.Event.Carnivals = messData.Carnivals;
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_ITEM))
                {
                    Net.Data.Item messData = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    // Each gained item becomes a display entry with its changed count and the item
                    // row looked up by id.
                    Utils.AddToArrayList(new Item() { count = messData.Changed, ShowName = true, item = Singleton<Table<ItemData>>.me.GetById(messData.Id) }, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_COIN))
                {
                    BaseNetData messData = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    Item clientItem = Utils.CreateClientItem(messData.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    Utils.AddToArrayList(clientItem, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_DIAMOND))
                {
                    BaseNetData messData = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    // Among these branches, only the diamond branch skips a Changed value that is
                    // zero or negative.
                    if (messData.Changed > 0)
                    {
                        Item clientItem = Utils.CreateClientItem(messData.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                        Utils.AddToArrayList(clientItem, DataMgr.DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_VIGOUR))
                {
                    Net.Data.VigourChange messData = MsgJson.JsonDeserializeObject<Net.Data.VigourChange>(allData[i].Data);
                    Item clientItem = Utils.CreateClientItem(messData.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000, true, 1);
                    Utils.AddToArrayList(clientItem, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_LEVEL_AND_EXP))
                {
                    Net.Data.CardLevelAndExp messData = MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp>(allData[i].Data);
                    Item clientItem = Utils.CreateClientItem(messData.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(clientItem, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_TEAM_LEVEL))
                {
                    // Built exactly like the level-and-exp branch: same message type, item id and
                    // string.
                    Net.Data.CardLevelAndExp messData = MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp>(allData[i].Data);
                    Item clientItem = Utils.CreateClientItem(messData.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(clientItem, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_NEW_CARD))
                {
                    Net.Data.NewCard messData = MsgJson.JsonDeserializeObject<Net.Data.NewCard>(allData[i].Data);
                    // A new card goes to the crusade data and to the reward card list, not to the
                    // item list.
                    DataMgr.DataManager.getCrusadeData().AddCarditem(messData, true);
                    DataMgr.DataManager.getCallRewardData().mCardList.Add(messData);
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_NEW_EQUIP))
                {
                    Net.Data.NewEquip messData = MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(allData[i].Data);
                    Utils.AddToArrayList(new Equip() { equip = messData.Equip, item = Singleton<Table<ItemData>>.me.GetById(messData.Equip.EquipId), count = 1, ShowName = true }, DataMgr.DataManager.getMailData().mItemList, false);
                }
            }

            // Once every message is processed, the carnival task view is refreshed so that it
            // reflects the new claim map.
            UI.PanelManage.me.GetPanel<UI.UICarnival>(UI.PanelID.CarnivalPanel).UpdateRightTask();
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
            // The reward panel is cleared and rebuilt from the freshly filled lists before it is
            // switched in.
            UI.UIMailReward panel = UI.PanelManage.me.GetPanel<UI.UIMailReward>(UI.PanelID.MailRewardPanel);
            panel.ClearUI();
            panel.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.MailRewardPanel, null, true);
        }

        /// <summary>
        /// Computes progress against the table target for each task type. Instance and KOF tasks
        /// are pass/fail with a target of 1. Counted tasks stop scanning once the target is
        /// reached. Unknown types return 0 of 0.
        /// </summary>
        public CarnivalFinishProgress GetFinishProgress(CarnivalTaskType type, int FinishId, int FinishValue)
        {
            CarnivalFinishProgress result = new CarnivalFinishProgress();
            result.FirstIndex = 0;
            result.SecondIndex = 0;
            switch (type)
            {
                case CarnivalTaskType.TeamLevel:
                    {
                        result.SecondIndex = FinishValue;
                        // Clamped to the target. For example, team level 42 with FinishValue 30
                        // reports 30 of 30.
                        result.FirstIndex = Mathf.Clamp(Singleton<UserData>.me.player.TeamLevel, 0, result.SecondIndex);
                    }
                    break;
                case CarnivalTaskType.NormalInstance:
                    {
                        result.SecondIndex = 1;
                        // Reports 1 if the instance id FinishId appears in the player's instance
                        // map, otherwise 0. The clamp cannot change either value.
                        result.FirstIndex = Mathf.Clamp((Singleton<UserData>.me.player.Instance.Instances.ContainsKey(FinishId)) ? 1 : 0, 0, 1);
                    }
                    break;
                case CarnivalTaskType.HardInstance:
                    {
                        result.SecondIndex = 1;
                        result.FirstIndex = Mathf.Clamp((Singleton<UserData>.me.player.Instance.Instances.ContainsKey(FinishId)) ? 1 : 0, 0, 1);
                    }
                    break;
                // Counts cards whose Star is at least FinishId, up to FinishValue. For example,
                // with FinishId 5, FinishValue 3 and stars 6, 2, 5, 5, 7, the count reaches 3 at
                // the fourth card and the loop stops.
                case CarnivalTaskType.CardStar:
                    {
                        result.SecondIndex = FinishValue;
                        for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
                        {
                            if (Singleton<CardList>.me.cards[i].card.Star >= FinishId)
                            {
                                result.FirstIndex++;
                            }
                            // The cap check runs after every card, even one that did not match.
                            // This is what stops the scan early.
                            if (result.FirstIndex >= result.SecondIndex)
                            {
                                result.FirstIndex = result.SecondIndex;
                                break;
                            }
                        }
                    }
                    break;
                case CarnivalTaskType.CardQuality:
                    {
                        result.SecondIndex = FinishValue;
                        for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
                        {
                            if (Singleton<CardList>.me.cards[i].card.Quality >= FinishId)
                            {
                                result.FirstIndex++;
                            }
                            if (result.FirstIndex >= result.SecondIndex)
                            {
                                result.FirstIndex = result.SecondIndex;
                                break;
                            }
                        }
                    }
                    break;
                // Compares the equipment's EquipDatas.Quality with FinishId. CheckFinishEquipColor
                // uses the same test.
                case CarnivalTaskType.EquipGet:
                    {
                        result.SecondIndex = FinishValue;
                        for (int i = 0; i < Singleton<EquipList>.me.mEquips.Count; i++)
                        {
                            if (Singleton<EquipList>.me.mEquips[i].EquipDatas.Quality >= FinishId)
                            {
                                result.FirstIndex++;
                            }
                            if (result.FirstIndex >= result.SecondIndex)
                            {
                                result.FirstIndex = result.SecondIndex;
                                break;
                            }
                        }
                    }
                    break;
                case CarnivalTaskType.CardLevel:
                    {
                        result.SecondIndex = FinishValue;
                        for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
                        {
                            if (Singleton<CardList>.me.cards[i].card.Level >= FinishId)
                            {
                                result.FirstIndex++;
                            }
                            if (result.FirstIndex >= result.SecondIndex)
                            {
                                result.FirstIndex = result.SecondIndex;
                                break;
                            }
                        }
                    }
                    break;
                case CarnivalTaskType.EquipStar:
                    {
                        result.SecondIndex = FinishValue;
                        for (int i = 0; i < Singleton<EquipList>.me.mEquips.Count; i++)
                        {
                            // Star is divided by 10 with integer division before the comparison. A
                            // Star of 35 therefore counts as 3, which meets a FinishId of 3 but
                            // not 4.
                            if (Singleton<EquipList>.me.mEquips[i].equip.Star / 10 >= FinishId)
                            {
                                result.FirstIndex++;
                            }
                            if (result.FirstIndex >= result.SecondIndex)
                            {
                                result.FirstIndex = result.SecondIndex;
                                break;
                            }
                        }
                    }
                    break;
                case CarnivalTaskType.EquipStrength:
                    {
                        result.SecondIndex = FinishValue;
                        for (int i = 0; i < Singleton<EquipList>.me.mEquips.Count; i++)
                        {
                            if (Singleton<EquipList>.me.mEquips[i].equip.Level >= FinishId)
                            {
                                result.FirstIndex++;
                            }
                            if (result.FirstIndex >= result.SecondIndex)
                            {
                                result.FirstIndex = result.SecondIndex;
                                break;
                            }
                        }
                    }
                    break;
                // For each god card, sums the positive talent values modulo 100, then keeps the
                // highest sum over all cards, capped at FinishValue. For example, talents 105, 203
                // and 0 give 5 + 3 = 8.
                case CarnivalTaskType.GodTalent:
                    {
                        result.SecondIndex = FinishValue;
                        int sum = 0;
                        for (int i = 0; i < Singleton<CardList>.me.mGodCards.Count; i++)
                        {
                            sum = 0;
                            for (int j = 0; j < Singleton<CardList>.me.mGodCards[i].card.Talent.Length; j++)
                            {
                                if (Singleton<CardList>.me.mGodCards[i].card.Talent[j] > 0)
                                {
                                    sum += Singleton<CardList>.me.mGodCards[i].card.Talent[j] % 100;
                                }
                                if (sum >= result.SecondIndex)
                                {
                                    sum = result.SecondIndex;
                                    break;
                                }
                            }
                            // Progress is the best single card, not a total over all god cards.
                            result.FirstIndex = sum > result.FirstIndex ? sum : result.FirstIndex;
                            if (sum >= result.SecondIndex)
                            {
                                break;
                            }
                        }
                    }
                    break;
                case CarnivalTaskType.ArenaScore:
                    {
                        result.SecondIndex = FinishValue;
                        // Arena AddValue is clamped into 0..FinishValue, so a negative value shows
                        // as 0.
                        result.FirstIndex = Mathf.Clamp(Singleton<UserData>.me.player.Arena.AddValue, 0, result.SecondIndex);
                    }
                    break;
                case CarnivalTaskType.KOFRank:
                    {
                        result.SecondIndex = 1;
                        // With no Top record the first index stays 0. Otherwise a HistoryTopDPos
                        // of at least FinishValue counts as done.
                        if (Singleton<UserData>.me.player.Kof.Top != null)
                            result.FirstIndex = Mathf.Clamp((Singleton<UserData>.me.player.Kof.Top.HistoryTopDPos >= FinishValue) ? 1 : 0, 0, 1);
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// The claim map decides first: a value of 1 means HadFinish, whatever the live checks say.
        /// Otherwise the live condition chooses CanFinish or NotFinish.
        /// </summary>
        public CarnivalFinishType GetFinishType(CarnivalTaskItem data)
        {
            CarnivalFinishType tasktype;
            if (Singleton<UserData>.me.player.Event.Carnivals.ContainsKey(data.data.Id) && Singleton<UserData>.me.player.Event.Carnivals[data.data.Id] == 1)
            {
                tasktype = CarnivalFinishType.HadFinish;
            }
            else if (CheckCanFinish((CarnivalTaskType)data.data.Type, data.data.FinishId, data.data.FinishValue))
            {
                tasktype = CarnivalFinishType.CanFinish;
            }
            else
            {
                tasktype = CarnivalFinishType.NotFinish;
            }
            return tasktype;
        }

        /// <summary>
        /// Sends each task type to its boolean check. Each check uses the same condition as the
        /// matching GetFinishProgress branch. Unknown types return false.
        /// </summary>
        public bool CheckCanFinish(CarnivalTaskType type, int FinishId, int FinishValue)
        {
            bool result = false;
            switch (type)
            {
                case CarnivalTaskType.TeamLevel:
                    {
                        result = CheckFinishLevel(FinishValue);
                    }
                    break;
                case CarnivalTaskType.NormalInstance:
                    {
                        result = CheckFinishNormalInstance(FinishId);
                    }
                    break;
                case CarnivalTaskType.HardInstance:
                    {
                        result = CheckFinishHardInstance(FinishId);
                    }
                    break;
                case CarnivalTaskType.CardStar:
                    {
                        result = CheckFinishCardStar(FinishId, FinishValue);
                    }
                    break;
                case CarnivalTaskType.CardQuality:
                    {
                        result = CheckFinishCardQuality(FinishId, FinishValue);
                    }
                    break;
                case CarnivalTaskType.EquipGet:
                    {
                        result = CheckFinishEquipColor(FinishId, FinishValue);
                    }
                    break;
                case CarnivalTaskType.CardLevel:
                    {
                        result = CheckFinishCardLevel(FinishId, FinishValue);
                    }
                    break;
                case CarnivalTaskType.EquipStar:
                    {
                        result = CheckFinishEquipStar(FinishId, FinishValue);
                    }
                    break;
                case CarnivalTaskType.EquipStrength:
                    {
                        result = CheckFinishEquipLevel(FinishId, FinishValue);
                    }
                    break;
                case CarnivalTaskType.GodTalent:
                    {
                        // Only FinishValue is passed on. The god talent check uses no FinishId.
                        result = CheckFinishGodCardTalent(FinishValue);
                    }
                    break;
                case CarnivalTaskType.ArenaScore:
                    {
                        result = CheckFinishArenaScore(FinishValue);
                    }
                    break;
                case CarnivalTaskType.KOFRank:
                    {
                        result = CheckFinishKOFRank(FinishValue);
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        private bool CheckFinishLevel(int levelvalue)
        {
            return Singleton<UserData>.me.player.TeamLevel >= levelvalue;
        }

        private bool CheckFinishNormalInstance(int insvalue)
        {
            return Singleton<UserData>.me.player.Instance.Instances.ContainsKey(insvalue);
        }

        private bool CheckFinishHardInstance(int insvalue)
        {
            return Singleton<UserData>.me.player.Instance.Instances.ContainsKey(insvalue);
        }

        /// <summary>
        /// Counts down the required number of cards and returns true as soon as it reaches zero. An
        /// empty card list returns false even when the required count is zero or less.
        /// </summary>
        private bool CheckFinishCardStar(int starvalue, int cardnumvalue)
        {
            for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
            {
                if (Singleton<CardList>.me.cards[i].card.Star >= starvalue)
                {
                    cardnumvalue--;
                }
                if (cardnumvalue <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        private bool CheckFinishCardQuality(int qualityvalue, int cardnumvalue)
        {
            for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
            {
                if (Singleton<CardList>.me.cards[i].card.Quality >= qualityvalue)
                {
                    cardnumvalue--;
                }
                if (cardnumvalue <= 0)
                {
                    return true;
                }
            }
            return false;
        }
        private bool CheckFinishEquipColor(int colorvalue, int equipnumvalue)
        {
            for (int i = 0; i < Singleton<EquipList>.me.mEquips.Count; i++)
            {
                if (Singleton<EquipList>.me.mEquips[i].EquipDatas.Quality >= colorvalue)
                {
                    equipnumvalue--;
                }
                if (equipnumvalue <= 0)
                {
                    return true;
                }
            }
            return false;
        }
        private bool CheckFinishCardLevel(int levelvalue, int cardnumvalue)
        {
            for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
            {
                if (Singleton<CardList>.me.cards[i].card.Level >= levelvalue)
                {
                    cardnumvalue--;
                }
                if (cardnumvalue <= 0)
                {
                    return true;
                }
            }
            return false;
        }
        private bool CheckFinishEquipStar(int starvalue, int equipnumvalue)
        {
            for (int i = 0; i < Singleton<EquipList>.me.mEquips.Count; i++)
            {
                // Uses the same Star / 10 integer division as GetFinishProgress, so the two
                // methods agree.
                if (Singleton<EquipList>.me.mEquips[i].equip.Star / 10 >= starvalue)
                {
                    equipnumvalue--;
                }
                if (equipnumvalue <= 0)
                {
                    return true;
                }
            }
            return false;
        }
        private bool CheckFinishEquipLevel(int levelvalue, int equipnumvalue)
        {
            for (int i = 0; i < Singleton<EquipList>.me.mEquips.Count; i++)
            {
                if (Singleton<EquipList>.me.mEquips[i].equip.Level >= levelvalue)
                {
                    equipnumvalue--;
                }
                if (equipnumvalue <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True as soon as any single god card's sum of positive talents modulo 100 reaches the
        /// target. Sums are not added across cards.
        /// </summary>
        private bool CheckFinishGodCardTalent(int talentsumvalue)
        {
            int sum = 0;
            for (int i = 0; i < Singleton<CardList>.me.mGodCards.Count; i++)
            {
                sum = 0;
                for (int j = 0; j < Singleton<CardList>.me.mGodCards[i].card.Talent.Length; j++)
                {
                    if (Singleton<CardList>.me.mGodCards[i].card.Talent[j] > 0)
                    {
                        sum += Singleton<CardList>.me.mGodCards[i].card.Talent[j] % 100;
                    }
                }
                if (sum >= talentsumvalue)
                {
                    return true;
                }
            }
            return false;
        }
        private bool CheckFinishArenaScore(int arenascorevalue)
        {
            return Singleton<UserData>.me.player.Arena.AddValue >= arenascorevalue;
        }
        /// <summary>
        /// False when the player has no Top record.
        /// </summary>
        private bool CheckFinishKOFRank(int rankvalue)
        {
            if (Singleton<UserData>.me.player.Kof.Top != null)
                return Singleton<UserData>.me.player.Kof.Top.HistoryTopDPos >= rankvalue;
            else
                return false;
        }

        /// <summary>
        /// Maps a task type key to its tab label string. Keys that are not carnival task types
        /// return an empty string.
        /// </summary>
        public string GetTagName(int key)
        {
            string name = string.Empty;
            switch ((CarnivalTaskType)key)
            {
                case CarnivalTaskType.TeamLevel:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name928);
                    }
                    break;
                case CarnivalTaskType.NormalInstance:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name929);
                    }
                    break;
                case CarnivalTaskType.HardInstance:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name930);
                    }
                    break;
                case CarnivalTaskType.CardStar:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name931);
                    }
                    break;
                case CarnivalTaskType.CardQuality:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name932);
                    }
                    break;
                case CarnivalTaskType.EquipGet:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name933);
                    }
                    break;
                case CarnivalTaskType.CardLevel:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name934);
                    }
                    break;
                case CarnivalTaskType.EquipStar:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name935);
                    }
                    break;
                case CarnivalTaskType.EquipStrength:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name936);
                    }
                    break;
                case CarnivalTaskType.GodTalent:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name937);
                    }
                    break;
                case CarnivalTaskType.ArenaScore:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name938);
                    }
                    break;
                case CarnivalTaskType.KOFRank:
                    {
                        name = Singleton<StringManager>.me.GetById(StringIndex.Name939);
                    }
                    break;
                default:
                    break;
            }
            return name;
        }

        /// <summary>
        /// Returns three numbers: points of claimed tasks, points of all table rows, and the
        /// claimed share as a whole percent. For example, 30 of 120 points gives 25, because the
        /// cast truncates.
        /// </summary>
        public int[] GetFinalProgressAndNum()
        {
            int[] temp = new int[3];
            CarnivalData[] datas = Singleton<Table<CarnivalData>>.me.datas;
            for (int i = 0; i < datas.Length; i++)
            {
                // A task counts as claimed only when its entry in the claim map equals 1, the same
                // test GetFinishType uses.
                if (Singleton<UserData>.me.player.Event.Carnivals.ContainsKey(datas[i].Id) && Singleton<UserData>.me.player.Event.Carnivals[datas[i].Id] == 1)
                {
                    temp[0] += datas[i].Point;
                }
                temp[1] += datas[i].Point;
            }
            temp[2] = (int)((float)temp[0] / (float)temp[1] * 100);
            return temp;
        }

        /// <summary>
        /// Calls InitCanivalData first, so it works before the carnival panel has ever opened. It
        /// returns true when any task of an unlocked day can be claimed.
        /// </summary>
        public bool CheckRedPointForMain()
        {
            InitCanivalData();
            for (int i = 0; i < mTaskTableData.Count; i++)
            {
                if (m_CurrentDayIndex >= mTaskTableData[i].data.Day && CheckCanShowFinish(mTaskTableData[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike GetFinishType, any entry for the id in the claim map hides the task, whatever its
        /// value. A task with no entry shows only if its live condition holds.
        /// </summary>
        private bool CheckCanShowFinish(CarnivalTaskItem data)
        {
            return !Singleton<UserData>.me.player.Event.Carnivals.ContainsKey(data.data.Id) && CheckCanFinish((CarnivalTaskType)data.data.Type, data.data.FinishId, data.data.FinishValue);
        }

        /// <summary>
        /// One flag per event day: a day is flagged when it is unlocked by m_CurrentDayIndex and at
        /// least one of its tasks can be claimed. Unlike CheckRedPointForMain, this method does not
        /// call InitCanivalData itself.
        /// </summary>
        public bool[] CheckRedPointForUICarnival()
        {
            bool[] result = new bool[5];
            bool hadDaytag = false;
            for (int i = 0; i < 5; i++)
            {
                if (m_CurrentDayIndex >= i + 1)
                {
                    hadDaytag = false;
                    foreach (KeyValuePair<int, List<CarnivalTaskItem>> kv_data in mTaskData[i])
                    {
                        for (int j = 0; j < kv_data.Value.Count; j++)
                        {
                            if (CheckCanShowFinish(kv_data.Value[j]))
                            {
                                result[i] = true;
                                hadDaytag = true;
                                break;
                            }
                        }
                        // Once a day is flagged, its remaining task types are skipped.
                        if (hadDaytag)
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// One flag per task-type entry of the given one-based day, filled in the dictionary's
        /// enumeration order. The result has three slots, so the day must have at most three type
        /// keys.
        /// </summary>
        public bool[] CheckRedPointByDay(int day)
        {
            bool[] result = new bool[3];
            int index = 0;
            foreach (KeyValuePair<int, List<CarnivalTaskItem>> kv_data in mTaskData[day - 1])
            {
                for (int j = 0; j < kv_data.Value.Count; j++)
                {
                    if (CheckCanShowFinish(kv_data.Value[j]))
                    {
                        result[index] = true;
                        break;
                    }
                }
                // Advances for every type entry, whether or not it was flagged, so each slot
                // matches one dictionary entry.
                index++;
            }
            return result;
        }
    }
}

/// <summary>
/// 挑战活动对应的数据类
/// </summary>
public class UiChanllengeData : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
}

namespace Client.Data
{
    /// <summary>
    /// 聊天
    /// </summary>
    public class UiChatData
    {
        /// <summary>
        /// World channel messages, trimmed to the newest 30. GetChatWorldOpen uses an empty list to
        /// choose the open request over the refresh request.
        /// </summary>
        public List<ChatData> m_WordList;
        /// <summary>
        /// Labour channel messages, trimmed to the newest 30. An empty list chooses the labour open
        /// request.
        /// </summary>
        public List<ChatData> mLabourChatList;
        /// <summary>
        /// System notices added while the main UI's isShowSystem flag was set. This class does not
        /// trim this list.
        /// </summary>
        public List<ChatData> mMainSystemChatList;
        public List<ChatData> mSystemChatList;

        /// <summary>
        /// The chat panel, looked up on the first reply and kept afterwards.
        /// </summary>
        private UI.UIChat _chat;

        /// <summary>
        /// Selects which chat tab the reply handler refreshes: 0 for world, 1 for labour, 2 for
        /// system notices.
        /// </summary>
        public int state;
        /// <summary>
        /// Creates the four lists. Every other method here expects them to exist.
        /// </summary>
        public void Init()
        {
            m_WordList = new List<ChatData>();
            mLabourChatList = new List<ChatData>();
            mSystemChatList = new List<ChatData>();
            mMainSystemChatList = new List<ChatData>();
        }

        /// <summary>
        /// Sends chatworld/open while no world messages are held and the refresh request after
        /// that. Both replies go to the shared handler.
        /// </summary>
        public void GetChatWorldOpen()
        {
            if (m_WordList.Count == 0)
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("chat/worldopen", OnChatWordOpenHandler, false);
            }
            else
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("chat/worldref", OnChatWordOpenHandler, false);
            }
        }

        /// <summary>
        /// Labour chat is requested only when the player's Labour.Id is non-zero.
        /// </summary>
        public void UpdateUiMainChatShow()
        {
            GetChatWorldOpen();
            if (Singleton<UserData>.me.player.Labour.Id != 0)
                GetChatLabourOpen();
        }

        /// <summary>
        /// Appends to the system list and, if the main UI shows system messages, to the main system
        /// list as well. Only the system list is trimmed, oldest first, once it passes 30 entries.
        /// </summary>
        public void AddSystemNotice(ChatData data)
        {
            mSystemChatList.Add(data);
            if (DataMgr.DataManager.getUiMainData().isShowSystem)
                mMainSystemChatList.Add(data);
            if (mSystemChatList.Count > 30)
            {
                mSystemChatList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Shared reply handler for every chat request here. It tags and stores each batch by
        /// channel, refreshes the visible tab that matches state, and then forwards the batches
        /// just received to the main UI data.
        /// </summary>
        private void OnChatWordOpenHandler(List<MsgData> listData)
        {
            if (_chat == null)
            {
                _chat = UI.PanelManage.me.GetPanel<UI.UIChat>(UI.PanelID.ChatPanel);
            }
            // Empty arrays by default, so the main UI data still gets non-null arrays when a reply
            // holds no messages for a channel.
            ChatData[] worldChat = new ChatData[0];
            ChatData[] labourChat = new ChatData[0];
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_WORLD_CHAT_LIST))
                {
                    ChatBaseData messData = MsgJson.JsonDeserializeObject<ChatBaseData>(listData[i].Data);
                    if (messData.ChatList != null)
                    {
                        for (int j = 0; j < messData.ChatList.Length; j++)
                        {
                            // The type field marks the channel on each message: 0 here for world,
                            // 1 in the labour branch.
                            messData.ChatList[j].type = 0;
                            m_WordList.Add(messData.ChatList[j]);
                            // Trims one oldest entry per added message, so the list never goes
                            // past 30.
                            if (m_WordList.Count > 30)
                                m_WordList.RemoveAt(0);
                        }
                        worldChat = messData.ChatList;
                    }
                    if (UI.PanelManage.me.IsVisiblePanelById(UI.PanelID.ChatPanel) && state == 0)
                    {
                        _chat.UpdateUiWorld();
                    }
                }
                else if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_CHAT_LIST))
                {
                    ChatBaseData messData = MsgJson.JsonDeserializeObject<ChatBaseData>(listData[i].Data);
                    if (messData.ChatList != null)
                    {
                        for (int j = 0; j < messData.ChatList.Length; j++)
                        {
                            messData.ChatList[j].type = 1;
                            mLabourChatList.Add(messData.ChatList[j]);
                            if (mLabourChatList.Count > 30)
                                mLabourChatList.RemoveAt(0);
                        }
                        labourChat = messData.ChatList;
                    }
                    if (UI.PanelManage.me.IsVisiblePanelById(UI.PanelID.ChatPanel) && state == 1)
                    {
                        _chat.UpdateUiLabour();
                    }
                }
            }
            // The system tab is refreshed after the loop, whatever message types the reply held.
            if (UI.PanelManage.me.IsVisiblePanelById(UI.PanelID.ChatPanel) && state == 2)
            {
                _chat.UpdateSystemNotice();
            }
            // Passes only this reply's batches for world and labour, but the full main system list
            // taken from the chat data returned by DataMgr.
            DataMgr.DataManager.getUiMainData().UpdateChatListData(worldChat, labourChat, DataMgr.DataManager.getChatData().mMainSystemChatList);
        }

        /// <summary>
        /// Posts the text to the world channel. The reply goes to the shared handler, which appends
        /// any returned chat list.
        /// </summary>
        public void GetChatWorld(string _str)
        {
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("chat/world", OnChatWordOpenHandler, false, new Net.UrlParam[]
            {
                Net.UrlParam.GenParams("text", _str),
            });
        }

        public void GetChatLabour(string _str)
        {
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("chat/labour", OnChatWordOpenHandler, false, new Net.UrlParam[]
            {
                Net.UrlParam.GenParams("text", _str),
            });
        }

        /// <summary>
        /// The labour counterpart of GetChatWorldOpen: the open request while the labour list is
        /// empty, the refresh request after that.
        /// </summary>
        public void GetChatLabourOpen()
        {
            if (mLabourChatList.Count == 0)
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("chat/labouropen", OnChatWordOpenHandler, false);
            }
            else
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("chat/labourref", OnChatWordOpenHandler, false);
            }
        }

        /// <summary>
        /// Channel 0 refreshes the world channel. Any other value refreshes the labour channel.
        /// </summary>
        public void GetNewDataByChannel(int channel)
        {
            if (channel == 0)
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("chat/worldref", OnChatWordOpenHandler, false);
            }
            else
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("chat/labourref", OnChatWordOpenHandler, false);
            }
        }
    }
}
