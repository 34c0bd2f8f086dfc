/*
 * Keeps the server's list of open activities and everything read from it. GetAllActivities fills
 * mActivities through SetActivities, which also rebuilds the tip queue, and GetSingleActivityById
 * patches single entries. The lookups, red points, kind checks and claims all read that shared
 * list. mSelectID has to be set, through SetSelectID or OpenActivityPanel, before
 * GetRewardByTaskId is called, because the claim is sent for whatever id is selected at call time.
 * The table half does not touch the list: it turns ActivityData and CashProductData rows into Gift
 * lists, then into Items for display.
 */
using System;
using System.Collections.Generic;
using Net;
using Net.Data;
using UI;
using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// The server-run activities ("actv/..."): which are open with their tasks, which one the
    /// player has selected, their table rows (ActivityData, CashProductData), their gifts, the
    /// screen each opens, the red points of the main screen's buttons and the queue of activity
    /// tips shown on the first login of a day.
    /// </summary>
    public class UiAllActivity
    {
        /// <summary>
        /// Activity ids as the server sends them; a stored id may also carry the old_ prefix, and
        /// GetActivity and GetAllActivityTypeById both accept that form.
        /// </summary>
        public const string FirstChargeID = "FirstCharge";
        public const string SevenDayLoginID = "SevenDayLogin";
        public const string DayCheckID = "DayCheck";
        public const string SaintSeiyaID = "SaintSeiya";
        public const string LegendSummonID = "LegendSummon";
        public const string MonthCardID = "MonthCard";
        public const string LifeTimeCardID = "LifeTimeCard";
        public const string OneDayRechargeID = "OneDayRecharge";
        public const string AccumulatedRechargeID = "AccumulatedRecharge";
        public const string MutipleRechargeID = "MutipleRecharge";
        public const string ValueFundID = "ValueFund";
        public const string BpPackageID = "BpPackage";
        public const string UpgradePackageID = "UpgradePackage";
        /// <summary>
        /// Rebate products are the cash products whose TitleID starts with "LimitedRebate".
        /// </summary>
        public const string LimitedRebate1 = "LimitedRebate1";
        /// <summary>
        /// Checked after any old_ prefix is stripped, so "old_LimitedRebate1" still counts as a
        /// rebate.
        /// </summary>
        private const string REBATE_PREFIX = "LimitedRebate";
        /// <summary>
        /// A stored id "old_X" is found by asking for "X", but GetPanelById compares ids exactly,
        /// so an old_ id skips its fixed-screen case.
        /// </summary>
        private const string OLD_PREFIX = "old_";

        // Gift type codes, as the first-charge gifts use them.
        private const int GIFT_ITEM = 1;
        private const int GIFT_DIAMOND = 2;
        private const int GIFT_CARD = 3;
        private const int GIFT_COIN = 4;

        /// <summary>
        /// Server order is kept: ReplaceActivity swaps entries in place, and new ones are appended
        /// at the end.
        /// </summary>
        private readonly List<ActivitySingleData> mActivities = new List<ActivitySingleData>();
        /// <summary>
        /// Ids of activities that had a claimable task when the list was last set; consumed by
        /// TryDequeueActivityTip.
        /// </summary>
        private readonly Queue<string> mActivityTips = new Queue<string>();
        /// <summary>
        /// Read by GetRewardByTaskId at call time; empty until an activity is selected.
        /// </summary>
        private string mSelectID = string.Empty;
        /// <summary>
        /// The id whose screen the last dequeued tip opened; null when no tip is showing.
        /// </summary>
        private string mShowingTip;

        /// <summary>
        /// Resets all four pieces of state, so red points and tips read nothing until the list is
        /// fetched again.
        /// </summary>
        public void init()
        {
            mActivities.Clear();
            mActivityTips.Clear();
            mSelectID = string.Empty;
            mShowingTip = null;
        }

        #region server
        /// <summary>
        /// Asks for every open activity; done runs once they are stored. Activities with a reward
        /// to claim are queued as tips.
        /// </summary>
        public void GetAllActivities(Action done)
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.GET_ALL_ACTIVITIES, (List<MsgData> listData) =>
            {
                for (int i = 0; i < listData.Count; i++)
                {
                    // Each matching reply replaces the whole list, so with several matches the
                    // last one wins; with none, the old list stays and done still runs.
                    if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_GET_ALL_ACTIVITY))
                    {
                        Net.Data.ActivityData data = MsgJson.JsonDeserializeObject<Net.Data.ActivityData>(listData[i].Data);
                        SetActivities(data.List);
                    }
                }
                if (done != null)
                {
                    done();
                }
            }, false);
        }

        /// <summary>
        /// Stores the open activities, replacing what was there.
        /// </summary>
        public void SetActivities(ActivitySingleData[] list)
        {
            mActivities.Clear();
            mActivityTips.Clear();
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.Length; i++)
            {
                // The entry must be added before ShowRedPoint runs, because that check looks the
                // id up in mActivities. With a duplicate id, Find returns the first entry, and the
                // id can be queued twice.
                mActivities.Add(list[i]);
                if (ShowRedPoint(list[i].Id))
                {
                    mActivityTips.Enqueue(list[i].Id);
                }
            }
        }

        /// <summary>
        /// Refreshes one activity from the server; done runs after.
        /// </summary>
        public void GetSingleActivityById(string id, Action done)
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.GET_SINGLE_ACTIVITIES, (List<MsgData> listData) =>
            {
                for (int i = 0; i < listData.Count; i++)
                {
                    if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_ACTV_SINGLE_ACTIVITY))
                    {
                        // A reply whose List is null is skipped. The tip queue is not rebuilt
                        // here, so a refreshed activity that becomes claimable is not queued.
                        Net.Data.ActivityData data = MsgJson.JsonDeserializeObject<Net.Data.ActivityData>(listData[i].Data);
                        if (data.List == null)
                        {
                            continue;
                        }
                        for (int j = 0; j < data.List.Length; j++)
                        {
                            ReplaceActivity(data.List[j]);
                        }
                    }
                }
                if (done != null)
                {
                    done();
                }
            }, false, UrlParam.GenParams("id", id));
        }

        private void ReplaceActivity(ActivitySingleData activity)
        {
            // Matches on the exact id with no old_ handling, so "old_X" and "X" are kept as
            // separate entries.
            int index = mActivities.FindIndex(a => a.Id == activity.Id);
            if (index >= 0)
            {
                mActivities[index] = activity;
            }
            else
            {
                mActivities.Add(activity);
            }
        }

        /// <summary>
        /// Claims a task of the selected activity; the rewards are shown and the task is marked
        /// claimed. done runs after.
        /// </summary>
        public void GetRewardByTaskId(string taskId, Action done = null)
        {
            // The selection is copied now, so a SetSelectID before the reply arrives does not
            // redirect the local update.
            string activityId = mSelectID;
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.CLAIM_ACTIVITIES, (List<MsgData> listData) =>
            {
                // The task is marked claimed locally in the callback without reading the reply's
                // message ids; a task id not found in the activity is left alone.
                ActivityRewardData task = GetTask(activityId, taskId);
                if (task != null)
                {
                    task.Claimable = false;
                    task.Claimed = true;
                }
                UtilsRewards.ReceiveRewardsCallBack(listData);
                if (done != null)
                {
                    done();
                }
            }, false, UrlParam.GenParams("id", activityId), UrlParam.GenParams("taskId", taskId));
        }
        #endregion

        #region open activities
        public void SetSelectID(string id)
        {
            mSelectID = id;
        }

        public string GetSelectID()
        {
            return mSelectID;
        }

        private ActivitySingleData GetActivity(string id)
        {
            // Returns the first entry that matches either form of the id.
            return mActivities.Find(a => a.Id == id || a.Id == OLD_PREFIX + id);
        }

        private ActivityRewardData GetTask(string activityId, string taskId)
        {
            ActivitySingleData activity = GetActivity(activityId);
            if (activity == null || activity.Tasks == null)
            {
                return null;
            }
            // Null when no task has that id.
            return Array.Find(activity.Tasks, t => t.Id == taskId);
        }

        /// <summary>
        /// The open activities of one kind, in the order the server sent them.
        /// </summary>
        public List<ActivitySingleData> GetDataByAllActvityType(AllActivityType type)
        {
            // Each entry is classified by its own id, so old_ entries fall into the same kind as
            // the plain id.
            return mActivities.FindAll(a => GetAllActivityTypeById(a.Id) == type);
        }

        public AllActivityType GetAllActivityTypeById(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return AllActivityType.Null;
            }
            // Only one old_ prefix is removed, and it is removed before the rebate check.
            if (id.StartsWith(OLD_PREFIX))
            {
                id = id.Substring(OLD_PREFIX.Length);
            }
            if (id.StartsWith(REBATE_PREFIX))
            {
                return AllActivityType.Rebate;
            }
            switch (id)
            {
                case MonthCardID:
                case LifeTimeCardID:
                case OneDayRechargeID:
                case AccumulatedRechargeID:
                case MutipleRechargeID:
                case ValueFundID:
                case BpPackageID:
                case UpgradePackageID:
                    return AllActivityType.Recharge;
                case SevenDayLoginID:
                case DayCheckID:
                    return AllActivityType.Welfare;
                // Ids not listed here, such as FirstCharge, SaintSeiya or LegendSummon, are Other,
                // so they count toward no button or red point above.
                default:
                    return AllActivityType.Other;
            }
        }

        /// <summary>
        /// The screen that shows an activity.
        /// </summary>
        public PanelID GetPanelById(string id)
        {
            // Fixed ids that have their own screens are checked first, and only by exact id. For
            // example, "old_DayCheck" misses the DayCheck case, is classed Welfare, and falls to
            // OnlineReward.
            switch (id)
            {
                case FirstChargeID:
                    return PanelID.ActivityFirstCharge;
                case SevenDayLoginID:
                    return PanelID.SevenDayLogin;
                case SaintSeiyaID:
                    return PanelID.ActivitySaintSeiya;
                case LegendSummonID:
                    return PanelID.LegendSummon;
                case MonthCardID:
                    return PanelID.MonthCardPanel;
                case LifeTimeCardID:
                    return PanelID.LifeTimeMember;
                case DayCheckID:
                    return PanelID.TimedLogin;
            }
            // Every id of the Recharge kind that has no case above, such as "OneDayRecharge",
            // opens the routine recharge screen.
            switch (GetAllActivityTypeById(id))
            {
                case AllActivityType.Rebate:
                    return PanelID.TimeLimitedRebate;
                case AllActivityType.Recharge:
                    return PanelID.RoutineRechargeEvent;
                default:
                    return PanelID.OnlineReward;
            }
        }

        /// <summary>
        /// Selects the activity and opens its screen.
        /// </summary>
        public void OpenActivityPanel(string id)
        {
            // The selection is set before the switch, so the opened screen and any claim from it
            // read this id.
            SetSelectID(id);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, GetPanelById(id), null, true);
        }
        #endregion

        #region buttons and red points
        /// <summary>
        /// The activity is open (the server sent it).
        /// </summary>
        public bool ShowActivityBtns(string id)
        {
            return GetActivity(id) != null;
        }

        /// <summary>
        /// The activity has a task whose reward can be claimed.
        /// </summary>
        public bool ShowRedPoint(string id)
        {
            ActivitySingleData activity = GetActivity(id);
            if (activity == null || activity.Tasks == null)
            {
                return false;
            }
            // Tasks must be claimable and not yet claimed; an activity with a null task array
            // never shows a point.
            return Array.Exists(activity.Tasks, t => t.Claimable && !t.Claimed);
        }

        private bool AnyOfType(AllActivityType type, bool redPoint)
        {
            List<ActivitySingleData> list = GetDataByAllActvityType(type);
            // With redPoint false, the button shows for any open activity of the kind, claimable
            // or not.
            return redPoint ? list.Exists(a => ShowRedPoint(a.Id)) : list.Count > 0;
        }

        public bool ShowRechargeBtn()
        {
            return AnyOfType(AllActivityType.Recharge, false);
        }

        public bool ShowRechargeRedPoint()
        {
            return AnyOfType(AllActivityType.Recharge, true);
        }

        public bool ShowWelfareBtn()
        {
            return AnyOfType(AllActivityType.Welfare, false);
        }

        public bool ShowWelfareRedPoint()
        {
            return AnyOfType(AllActivityType.Welfare, true);
        }

        public bool ShowTimedRebateRedPoint()
        {
            return AnyOfType(AllActivityType.Rebate, true);
        }
        #endregion

        #region tips of the day
        /// <summary>
        /// True while a screen opened from a tip is still shown.
        /// </summary>
        public bool CheckActivityTip()
        {
            if (string.IsNullOrEmpty(mShowingTip))
            {
                return false;
            }
            // The screen is found again from the tip's id through GetPanelById, so it is the same
            // screen TryDequeueActivityTip opened.
            return PanelManage.me.getPanelById(GetPanelById(mShowingTip)).IsVisible();
        }

        /// <summary>
        /// Opens the screen of the next queued tip and gives its id; null when none is queued.
        /// </summary>
        public string TryDequeueActivityTip()
        {
            if (mActivityTips.Count == 0)
            {
                return null;
            }
            // mShowingTip is set before the screen opens, so CheckActivityTip can see it while the
            // screen is shown.
            mShowingTip = mActivityTips.Dequeue();
            OpenActivityPanel(mShowingTip);
            return mShowingTip;
        }

        public void ActivityTipClear()
        {
            // Drops the rest of the day's queue; only the next SetActivities refills it.
            mActivityTips.Clear();
            mShowingTip = null;
        }
        #endregion

        #region tables and gifts
        /// <summary>
        /// The table row of an activity's task; an empty taskId gives the activity's first row,
        /// which carries its title.
        /// </summary>
        public ActivityData GetActivityTableData(string activityId, string taskId)
        {
            // A linear scan in table order; the first row whose ActivityId matches wins.
            List<ActivityData> rows = Singleton<Table<ActivityData>>.me.GetAllDataList();
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].ActivityId == activityId && (string.IsNullOrEmpty(taskId) || rows[i].TaskId == taskId))
                {
                    return rows[i];
                }
            }
            return null;
        }

        public CashProductData GetCashProductTableData(string id)
        {
            List<CashProductData> rows = Singleton<Table<CashProductData>>.me.GetAllDataList();
            // A TitleID match is preferred. Only if none matches is the id compared with the
            // ProductId as text, e.g. "1001" finds ProductId 1001.
            return rows.Find(r => r.TitleID == id) ?? rows.Find(r => r.ProductId.ToString() == id);
        }

        public List<Gift> GetGifts(ActivityData data)
        {
            List<Gift> gifts = new List<Gift>();
            if (data != null)
            {
                // Each of the four slots is checked on its own by AddGift, so a skipped slot does
                // not stop later slots from being added.
                AddGift(gifts, data.GiftType1, data.GiftId1, data.GiftNum1);
                AddGift(gifts, data.GiftType2, data.GiftId2, data.GiftNum2);
                AddGift(gifts, data.GiftType3, data.GiftId3, data.GiftNum3);
                AddGift(gifts, data.GiftType4, data.GiftId4, data.GiftNum4);
            }
            return gifts;
        }

        public List<Gift> GetGifts(CashProductData data)
        {
            List<Gift> gifts = new List<Gift>();
            if (data != null)
            {
                AddGift(gifts, data.ItemType1, data.ItemId1, data.ItemNum1);
                AddGift(gifts, data.ItemType2, data.ItemId2, data.ItemNum2);
                AddGift(gifts, data.ItemType3, data.ItemId3, data.ItemNum3);
                AddGift(gifts, data.ItemType4, data.ItemId4, data.ItemNum4);
            }
            return gifts;
        }

        /// <summary>
        /// An empty cell or a 0 ends the gift list of a row.
        /// </summary>
        private void AddGift(List<Gift> gifts, string type, string itemId, string count)
        {
            int id, num;
            // A slot is skipped when its type is empty, its id or count is not an integer, or its
            // count is 0 or less. A type that is not an integer still passes here and is mapped by
            // GetGiftType.
            if (string.IsNullOrEmpty(type) || !int.TryParse(itemId, out id) || !int.TryParse(count, out num) || num <= 0)
            {
                return;
            }
            gifts.Add(new Gift() { Type = GetGiftType(type), ItemId = id, Count = num });
        }

        /// <summary>
        /// A table's gift type, written as its code or its name, as a gift type code.
        /// </summary>
        public int GetGiftType(string type)
        {
            int code;
            if (int.TryParse(type, out code))
            {
                // A numeric type is returned as is, even one outside 1 to 4; CreateItemByGift then
                // gives null for it.
                return code;
            }
            switch (type)
            {
                case "钻石":
                case "diamond":
                    return GIFT_DIAMOND;
                case "卡牌":
                case "英雄":
                case "card":
                    return GIFT_CARD;
                case "金币":
                case "coin":
                    return GIFT_COIN;
                // Any name not listed, including an unknown word, is treated as a plain item.
                default:
                    return GIFT_ITEM;
            }
        }

        /// <summary>
        /// The item a gift shows as; null for a type that has none.
        /// </summary>
        public Item CreateItemByGift(Gift gift)
        {
            Item item = null;
            switch (gift.Type)
            {
                // Only item gifts read their item row by the gift's ItemId and show the gift's
                // count.
                case GIFT_ITEM:
                    item = new Item();
                    item.ShowName = true;
                    item.count = gift.Count;
                    item.item = Table<ItemData>.me.GetById(gift.ItemId);
                    break;
                case GIFT_DIAMOND:
                    // Diamond and coin gifts ignore ItemId and use only the count.
                    item = Utils.CreateClientItem(gift.Count, 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                    break;
                case GIFT_CARD:
                    item = new Item();
                    // The card name is set on the Clone result, not on the table's row object. A
                    // card gift always shows a count of 1, whatever the gift's Count.
                    item.item = Table<ItemData>.me.GetById(gift.ItemId).Clone();
                    item.item.Name = Table<CardTableData>.me.GetById(gift.ItemId).CardName;
                    item.IsCard = true;
                    item.count = 1;
                    item.ShowName = true;
                    break;
                case GIFT_COIN:
                    item = Utils.CreateClientItem(gift.Count, 100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    break;
            }
            return item;
        }

        /// <summary>
        /// Pressing a gift icon shows its tip (a single card its card tip), releasing hides it.
        /// </summary>
        public void onPressTips(GameObject go, bool pressed)
        {
            UiItemTips tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            UiHeadTips headTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            // Releasing hides both tip screens, whichever one was shown.
            if (!pressed)
            {
                tips.Hide();
                headTips.Hide();
                return;
            }
            Item item = go.GetComponent<BagItem>().ItemData;
            // Only a single card gets the card tip; a card entry with a count other than 1 gets
            // the item tip.
            if (item.IsCard && item.count == 1)
            {
                CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
                headTips.Display(cardData, cardData.Level, go, 120);
            }
            else
            {
                int owned;
                // When the bag has no entry for the id, TryGetValue leaves owned at 0, so the tip
                // shows none owned.
                Singleton<UserData>.me.player.Bag.Item.TryGetValue(item.item.Id, out owned);
                tips.Display(owned, item.item, go, -200);
            }
        }
        #endregion
    }
}
