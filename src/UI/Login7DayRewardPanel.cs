/*
 * Shows seven daily login rewards as rows, each with a claim button. Initimp finds the widgets and
 * allocates seven row slots. onShow builds or rebinds rows from the sorted table data, and
 * updateList marks each row as not reached, claimable or claimed, then scrolls to the first
 * claimable row. A claim click sends an HTTP request for that day. The response messages are
 * turned into entries in the mail data's reward list, the rows are refreshed, and the mail reward
 * panel is opened with those entries. EventsItem wraps one row and reuses its three reward slots
 * across refreshes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UI
{
    public class Login7DayRewardPanel : PanelBase
    {
        const PanelID id = PanelID.Login7Day;
        GameObject mOriginItem;
        GameObject mItem;
        UIScrollView mScrollView;
        GameObject mListParent;
        EventsItem[] mItemList;
        /// <summary>
        /// Index of the first claimable row, or -1 when no row is claimable; it drives the scroll
        /// position.
        /// </summary>
        int nScrollIndex;

        public Login7DayRewardPanel()
        {
        }

        public override string GetResPath()
        {
            return "UiEvents.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.Login7Day;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            // The prefab list needs at least three entries: index 1 is the row template and index
            // 2 is the reward slot template placed inside each row.
            mOriginItem = prefabs[1];
            mItem = prefabs[2];
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            mScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            mListParent = PanelTools.FindChild(mScrollView.gameObject, "Grid");
            // Row i holds table row i in sorted order, so the table holds at most seven rows, and
            // updateList reads all seven slots, so each of them must be filled by the time it
            // runs.
            mItemList = new EventsItem[7];
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Common.GameUIManager.me.SetUIPanelDepth(mScrollView.gameObject);
            // CreateList already calls updateList, but the second call re-applies the drag amount
            // after ResetPosition has moved the view.
            CreateList();
            mScrollView.GetComponent<UIScrollView>().ResetPosition();
            updateList();
        }
        void CreateList()
        {
            List<Login7DayData> listData = Table<Login7DayData>.me.GetAllDataList();
            // Sorting by the Utils comparer fixes which table row lands in which slot and at which
            // height.
            listData.Sort(Utils.CompareByLogin7Data);
            for (int i = 0; i < listData.Count; i++)
            {
                Login7DayData data = listData[i];
                if (data != null)
                {
                    // The first show creates the row object; later shows keep it and only rebind
                    // the data and redraw the reward slots.
                    if (mItemList[i] == null)
                    {
                        GameObject obj = PanelTools.AddChild(mListParent, mOriginItem);
                        mItemList[i] = new EventsItem(obj, data, mItem, onClickHandle);
                        // Every row starts in state 0 here, and updateList then sets the real
                        // state.
                        mItemList[i].UpdateState(0);
                        // Rows stack downward 120 units apart: y = 40 - 120 * i, so row 0 sits at
                        // 40 and row 3 at -320.
                        obj.transform.localPosition = new Vector3(-16, -i * 120 + 40, 0);
                    }
                    else
                    {
                        mItemList[i].UpdateUi(data);
                        mItemList[i].UpdateState(0);
                    }
                }
            }
            updateList();
        }
        void onClickHandle(EventsItemClick evt)
        {
            // The request carries the clicked row's Days value as the "day" parameter; the reply
            // is handled by onHttpBackHandle.
            Net.HttpMgr.me.SendMsg("event/seven", onHttpBackHandle, false, Net.UrlParam.GenParams("day", evt.id));
        }
        void onHttpBackHandle(List<Net.MsgData> listData)
        {
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);
            // The shared mail reward list is cleared first so the reward panel lists only what
            // this claim returned.
            DataMgr.DataManager.getMailData().mItemList.Clear();

            // Each reply message is dispatched by its MsgId; ids not matched below are skipped.
            for (int i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                if (msgId == Convert.ToInt32(Net.MsgId.ACK_ITEM))
                {
                    // An item reward becomes an entry for the table item with the changed amount
                    // as its count.
                    Net.Data.Item itemData = Net.MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);

                    Client.Data.Item itemTemp = new Client.Data.Item()
                    {
                        ShowName = true,
                        count = itemData.Changed,
                        item = Table<ItemData>.me.GetById(itemData.Id)
                    };
                    Utils.AddToArrayList(itemTemp, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_DIAMOND))
                {
                    Net.Data.BaseNetData baseData = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
                    // Diamonds and coins have no item row of their own here, so fixed ids, a
                    // string-table name and an icon name describe them.
                    Client.Data.Item itemTemp = Utils.CreateClientItem(baseData.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                    Utils.AddToArrayList(itemTemp, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_COIN))
                {
                    Net.Data.BaseNetData baseData = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
                    Client.Data.Item itemTemp = Utils.CreateClientItem(baseData.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    Utils.AddToArrayList(itemTemp, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_NEW_CARD))
                {
                    // A new card is also appended to the call-reward card list, besides being
                    // shown as a reward.
                    var newCard = Net.MsgJson.JsonDeserializeObject<Net.Data.NewCard>(listData[i].Data);
                    DataMgr.DataManager.getCallRewardData().mCardList.Add(newCard);
                    Client.Data.Item cardCItem = new Client.Data.Item();
                    // The card's display name is set on the result of Clone(), not on the table
                    // lookup itself, and the entry is marked as a card with count 1.
                    cardCItem.item = Table<ItemData>.me.GetById(newCard.Card.Id).Clone();
                    cardCItem.item.Name = Table<CardTableData>.me.GetById(newCard.Card.Id).CardName;
                    cardCItem.count = 1;
                    cardCItem.ShowName = true;
                    cardCItem.IsCard = true;
                    DataMgr.DataManager.getMailData().mItemList.Add(cardCItem);
                }
                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_GEMCOIN))
                {
                    Net.Data.BaseNetData baseData = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
                    // Gem coins are listed only when the amount changed by more than zero.
                    if (baseData.Changed > 0)
                    {
                        Client.Data.Item itemTemp = Utils.CreateClientItem(baseData.Changed, 100101, Singleton<StringManager>.me.GetById(StringIndex.Name1506), "ZhanBu20", 10101, true, 1);
                        Utils.AddToArrayList(itemTemp, DataMgr.DataManager.getMailData().mItemList);
                    }
                }
                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_GEMTOKEN))
                {
                    Net.Data.BaseNetData baseData = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
                    // Gem tokens follow the same rule: a change of zero or less adds no entry.
                    if (baseData.Changed > 0)
                    {
                        Client.Data.Item itemTemp = Utils.CreateClientItem(baseData.Changed, 100102, Singleton<StringManager>.me.GetById(StringIndex.Name1551), "21", 10101, true, 1);
                        Utils.AddToArrayList(itemTemp, DataMgr.DataManager.getMailData().mItemList);
                    }
                }

                else if (msgId == Convert.ToInt32(Net.MsgId.ACK_NEW_EQUIP))
                {
                    // An equipment reward keeps the received equip data together with its item
                    // table row, with count 1.
                    Net.Data.NewEquip newEquip = Net.MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(listData[i].Data);
                    Client.Data.Equip newEquipItem = new Client.Data.Equip();
                    newEquipItem.equip = newEquip.Equip;
                    newEquipItem.item = Table<ItemData>.me.GetById(newEquip.Equip.EquipId);
                    newEquipItem.count = 1;
                    newEquipItem.ShowName = true;
                    DataMgr.DataManager.getMailData().mItemList.Add(newEquipItem);
                }
            }


            // Rows and their states are rebuilt before the reward panel opens over this panel.
            CreateList();
            var reward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            // The reward panel is cleared and refilled from the mail list filled above, then
            // switched to as the only panel.
            reward.ClearUI();
            reward.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
            // The action panel's red point for the seven-day event is refreshed after the claim.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(Client.Data.ActivityType.SevenBags);
        }
        void updateList()
        {
            // State rules per row: a nonzero claim record for its day gives 2 (claimed); otherwise
            // LoginDays at or above the row's Days gives 1 (claimable); otherwise 0.
            nScrollIndex = -1;
            for (int i = 0; i < mItemList.Length; i++)
            {
                if (DataMgr.DataManager.getMainActivityData().getDaysForSeven(mItemList[i].mData.Days) != 0)
                {
                    mItemList[i].UpdateState(2);
                }
                else
                {
                    if (Client.Data.UserData.me.player.Other.LoginDays >= mItemList[i].mData.Days)
                    {
                        mItemList[i].UpdateState(1);
                        // Only the first claimable row in slot order is kept as the scroll target.
                        if (nScrollIndex < 0)
                        {
                            nScrollIndex = i;
                        }
                    }
                    else
                    { 
                        mItemList[i].UpdateState(0);
                    }
                }
            }
            // Scroll mapping: no claimable row or index 0 or 1 keeps the top; 5 or 6 goes to the
            // bottom; 2 to 4 scroll proportionally, so index 3 gives 3/7, about 0.43.
            if (nScrollIndex == -1 || nScrollIndex == 0 || nScrollIndex == 1)
            {
                mScrollView.SetDragAmount(0, 0, false);
            }
            else if (nScrollIndex == 5 || nScrollIndex == 6)
            {
                mScrollView.SetDragAmount(0, 1, false);
            }
            else
            {
                mScrollView.SetDragAmount(0, (nScrollIndex) / 7f, false);
            }

        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // Closing this panel also closes the action panel.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }
    }

    /// <summary>
    /// One reward row: a day label, three reward slots, a claim button, and three state markers,
    /// one for each state. Slots are created on the first draw and reinitialized on later ones.
    /// </summary>
    class EventsItem
    {
        public GameObject Root;
        public Login7DayData mData;
        Action<EventsItemClick> mClickHandler;
        UILabel mDaysLable;
        GameObject mUnHaveGet;
        GameObject mCanGetAward;
        GameObject mHanveGetAward;
        GameObject mUnHanveGetAward;
        GameObject item1;
        GameObject item2;
        GameObject item3;
        GameObject _listParent;
        GameObject itemPre;
        /// <summary>
        /// Labels are picked with Days - 1, so Days must be between 1 and 7.
        /// </summary>
        string[] days = new string[] { Singleton<StringManager>.me.GetById(StringIndex.Name434), Singleton<StringManager>.me.GetById(StringIndex.Name435), Singleton<StringManager>.me.GetById(StringIndex.Name436), Singleton<StringManager>.me.GetById(StringIndex.Name437), Singleton<StringManager>.me.GetById(StringIndex.Name438), Singleton<StringManager>.me.GetById(StringIndex.Name439), Singleton<StringManager>.me.GetById(StringIndex.Name440) };
        public EventsItem(GameObject go, Login7DayData data, GameObject item, Action<EventsItemClick> backClick)
        {
            this.Root = go;
            this.mData = data;
            this.mClickHandler = backClick;
            mUnHaveGet = PanelTools.Find(Root, "BiaoQian/1");
            mCanGetAward = PanelTools.FindChild(Root, "KeLingQu");
            mHanveGetAward = PanelTools.FindChild(Root, "YiLingQu");
            mUnHanveGetAward = PanelTools.FindChild(Root, "LingQuHui");
            mDaysLable = PanelTools.Find<UILabel>(Root, "BiaoQian/TianShu");
            _listParent = PanelTools.FindChild(Root, "ScrollView");
            itemPre = item;
            // The slots are drawn in this order: main reward at x 0, diamonds at x 90, coins or
            // item at x 180.
            UpdateShow();
            // Only the claimable marker is clickable, and clicking it reports this row's day.
            UIEventListener.Get(mCanGetAward).onClick = onClickHandler;
        }

        public void UpdateShow()
        {
            mDaysLable.text = days[mData.Days - 1];
            createItem(_listParent, itemPre);
            createDiamondItem(_listParent, itemPre);
            createCoinItem(_listParent, itemPre);
        }


        /// <summary>
        /// Rebinds the row to new table data and redraws the label and the existing reward slots in
        /// place.
        /// </summary>
        public void UpdateUi(Login7DayData data)
        {
            this.mData = data;
            UpdateShow();
        }

        void createDiamondItem(GameObject _listParent, GameObject item)
        {
            // An existing slot is only reinitialized, so the press handler is attached just once.
            if (item1 != null)
            {
                var _tempBagItem = item1.GetComponent<BagItem>();
                Client.Data.Item itemTemp = Utils.CreateClientItem(mData.Diamond, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, false, 1);
                _tempBagItem.InitShow(itemTemp);
            }
            else
            {
                // A new slot is kept inactive while it is placed and initialized, then activated.
                var _item = PanelTools.AddChild(_listParent, item);
                item1 = _item;
                _item.SetActive(false);
                _item.transform.localPosition = new Vector3(90, 0, 0);
                var _tempBagItem = _item.GetComponent<BagItem>();
                Client.Data.Item itemTemp = Utils.CreateClientItem(mData.Diamond, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, false, 1);
                _tempBagItem.InitShow(itemTemp);
                UIEventListener.Get(_item).onPress = onTipsPressHandle;
                _item.SetActive(true);
            }
        }
        void createCoinItem(GameObject _listParent, GameObject item)
        {
            if (item2 != null)
            {
                var _tempBagItem = item2.GetComponent<BagItem>();
                Client.Data.Item itemTemp = new Client.Data.Item();
                // When the row grants no coins, this slot shows the row's Item with ItemCount
                // instead.
                if (mData.Coin == 0)
                {
                    itemTemp.item = Table<ItemData>.me.GetById(mData.Item);
                    itemTemp.count = mData.ItemCount;
                }
                else
                {
                    itemTemp = Utils.CreateClientItem(mData.Coin, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, false, 1);
                }
                _tempBagItem.InitShow(itemTemp);
            }
            else
            {
                var _item = PanelTools.AddChild(_listParent, item);
                item2 = _item;
                _item.SetActive(false);

                _item.transform.localPosition = new Vector3(180, 0, 0);

                var _tempBagItem = _item.GetComponent<BagItem>();
                Client.Data.Item itemTemp = new Client.Data.Item();
                if (mData.Coin == 0)
                {
                    itemTemp.item = Table<ItemData>.me.GetById(mData.Item);
                    itemTemp.count = mData.ItemCount;
                }
                else
                {
                    itemTemp = Utils.CreateClientItem(mData.Coin, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, false, 1);
                }
                _tempBagItem.InitShow(itemTemp);
                UIEventListener.Get(_item).onPress = onTipsPressHandle;
                _item.SetActive(true);
            }
        }
        /// <summary>
        /// Draws the first reward slot: a card when Card is nonzero, otherwise the row's Item.
        /// </summary>
        void createItem(GameObject _listParent, GameObject item)
        {
            if (item3 != null)
            {
                var _tempBagItem = item3.GetComponent<BagItem>();
                Client.Data.Item itemTemp = new Client.Data.Item();
                // A card reward is looked up in the item table by the card id and shown with count
                // 1, flagged as a card.
                if (mData.Card != 0)
                {
                    itemTemp.item = Table<ItemData>.me.GetById(mData.Card).Clone();
                    itemTemp.count = 1;
                    itemTemp.IsCard = true;
                }
                else
                {
                    itemTemp.item = Table<ItemData>.me.GetById(mData.Item).Clone();
                    itemTemp.count = mData.ItemCount;
                }
                _tempBagItem.InitShow(itemTemp);
            }
            else
            {
                var _item = PanelTools.AddChild(_listParent, item);
                item3 = _item;
                _item.SetActive(false);
                _item.transform.localPosition = new Vector3(0, 0, 0);
                var _tempBagItem = _item.GetComponent<BagItem>();
                Client.Data.Item itemTemp = new Client.Data.Item();
                if (mData.Card != 0)
                {
                    itemTemp.item = Table<ItemData>.me.GetById(mData.Card).Clone();
                    itemTemp.count = 1;
                    itemTemp.IsCard = true;
                }
                else
                {
                    itemTemp.item = Table<ItemData>.me.GetById(mData.Item).Clone();
                    itemTemp.count = mData.ItemCount;
                }
                _tempBagItem.InitShow(itemTemp);
                UIEventListener.Get(_item).onPress = onTipsPressHandle;
                _item.SetActive(true);
            }
        }
        void onClickHandler(GameObject go)
        {
            // With no handler set, a click does nothing.
            if (mClickHandler != null)
            {
                var evt = new EventsItemClick();
                evt.id = mData.Days;
                mClickHandler(evt);
            }
        }

        /// <summary>
        /// State 0 shows the not-reached marker, 1 shows the claim button, and any other value
        /// shows the claimed marker; all three are hidden first so only one stays visible.
        /// </summary>
        public void UpdateState(int state)
        {
            mCanGetAward.SetActive(false);
            mHanveGetAward.SetActive(false);
            mUnHanveGetAward.SetActive(false);
            if (state == 0)
            {
                mUnHanveGetAward.SetActive(true);
            }
            else if (state == 1)
            {
                mCanGetAward.SetActive(true);
            }
            else
            {
                mHanveGetAward.SetActive(true);
            }
        }
        /// <summary>
        /// Pressing a slot shows a tip and releasing hides it; the kind of tip depends on the
        /// slot's content.
        /// </summary>
        void onTipsPressHandle(GameObject go, bool isPress)
        {
            var item = go.GetComponent<BagItem>();
            // A card entry with count 1 gets the card head tip; every other entry gets the item
            // tip.
            if (item.ItemData.IsCard && item.ItemData.count == 1)
            {
                var panel = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
                if (isPress)
                {
                    var card = Table<CardTableData>.me.GetById(item.ItemData.item.Id);
                    // The fetched card record has Level set to 1 before it is displayed.
                    card.Level = 1;
                    panel.Display(card, card.Level,go , 120);
                }
                else
                {
                    panel.Hide();
                }
            }
            else
            {
                var tipspanel = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
                if (isPress)
                {
                    // The tip shows how many of this item the player owns, or 0 when the bag has
                    // no entry for its id.
                    int equipnum = Client.Data.UserData.me.player.Bag.Item.ContainsKey(item.ItemData.item.Id) ? Client.Data.UserData.me.player.Bag.Item[item.ItemData.item.Id] : 0;
                    tipspanel.Display(equipnum, item.ItemData.item.Name, item.ItemData.item.NeedLevel, item.ItemData.item.Desc, item.ItemData.item.SellCoin, item.ItemData.item.Icon, item.ItemData.item.ItemType, go, item.ItemData.item.Quality,0, 40);
                    tipspanel.Display(equipnum, item.ItemData.item, go, 0, 40,false);
                }
                else
                {
                    tipspanel.Hide();
                }
            }           
        }
    }

    /// <summary>
    /// Click payload passed from a row to the panel; id holds the row's day number.
    /// </summary>
    class EventsItemClick
    {
        public int id;
    }
}
