/*
 * Drives two reward flows against the HTTP layer: the timed online reward and the first-charge
 * gift packs. Each request method stores a callback in a field and sends a request. The matching
 * handler, passed to HttpMgr.SendMsg, parses the reply and later calls that stored callback. Table
 * rows and server gift entries become client Item objects in the shared mItemList. Claim replies
 * instead refill the global mail item list and the call-reward card list, then show the mail
 * reward panel. Init must run first, because every list builder clears mItemList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Net.Data;
using UnityEngine;
using Net;

namespace Client.Data
{
    //定义在线奖励数据
    public class UiOnlineData
    {
        /// <summary>
        /// Length in seconds of the current online-reward step, taken from the table's Online value
        /// times 60. Zero means not yet computed, and GetRemainTime fills it in lazily.
        /// </summary>
        public int TotalTime;
        public long m_onlineTime;
        /// <summary>
        /// Latched to true once the countdown reaches zero. While it is true, GetRemainTime returns
        /// 0 without recomputing, until onRewardHandle resets it for the next step.
        /// </summary>
        public bool mIsCanGetReward=false;
        /// <summary>
        /// 历史充值
        /// </summary>
        public Net.Data.GiftsFirstCharge[] mRewardList;
        /// <summary>
        /// One list instance that getData, onRewardsHandle and onInfosHandle clear and refill. The
        /// same reference goes to callbacks and to the mail data, so a later call changes lists
        /// that callers already hold. It stays null until Init runs.
        /// </summary>
        private List<Item> mItemList;
        private Item _item;
        private ItemData _iData;
        private OnlineData _data;
        /// <summary>
        /// Each of these four callbacks is set by its request method and invoked by the matching
        /// handler. A second request sent before the first reply arrives replaces the stored
        /// callback.
        /// </summary>
        private Action<List<Item>> mBackUpdate;
        private Action<List<Item>, int, int> mCalback;
        private Action HidePanelBack;
        private Action GetRewardCalBack;
        /// <summary>
        /// Must be called before getData or the gift handlers, since they call Clear on mItemList.
        /// </summary>
        public void Init()
        {
            mItemList = new List<Item>();
        }

        /// <summary>
        /// Sends the online-reward claim, and onRewardHandle processes the reply.
        /// </summary>
        public void GetReward()
        {
            HttpMgr.me.SendMsg("event/onlinereward", onRewardHandle);
        }

        /// <summary>
        /// Ignores allData and reads the step from player state instead. A step of -1 means no
        /// further reward, so TotalTime is left as is. Otherwise the countdown is reset for the new
        /// step; for example, Online 5 gives TotalTime 300.
        /// </summary>
        public void onRewardHandle(List<MsgData> allData)
        {
            if (Singleton<UserData>.me.player.Event.OnlineReward.Step != -1)
            {
                TotalTime = GetIdByData(Singleton<UserData>.me.player.Event.OnlineReward.Step).Online * 60;
                mIsCanGetReward = false;
            }

            // Hides the online reward panel first, then rebuilds the mail reward panel and
            // switches to it alone. The main panel's red point is refreshed last.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, UI.PanelID.OnlineRewardPanel);
            UI.UIMailReward rewardPanel = UI.PanelManage.me.GetPanel<UI.UIMailReward>(UI.PanelID.MailRewardPanel);
            rewardPanel.ClearUI();
            rewardPanel.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.MailRewardPanel);
            UI.UiMain mainPanel = UI.PanelManage.me.GetPanel<UI.UiMain>(UI.PanelID.MainPanel);
            mainPanel.RefreshRedPoint();
        }

        /// <summary>
        /// Returns the seconds left as TotalTime − (OnlineTime + serverTime − BeginTime). For
        /// example, TotalTime 300, OnlineTime 120, BeginTime 1000 and serverTime 1100 give 220
        /// elapsed and 80 left. Step -1 and a latched flag both give 0.
        /// </summary>
        public long GetRemainTime()
        {
            if (Singleton<UserData>.me.player.Event.OnlineReward.Step ==-1)
            {
                return 0;
            }
            if (!mIsCanGetReward)
            { 
                // The table must hold a row whose GiftSeq equals the current step, because the
                // row's Online field is read directly.
                if(TotalTime == 0)
                {
                    TotalTime = GetIdByData(Singleton<UserData>.me.player.Event.OnlineReward.Step).Online * 60;
                }

                long tempTime = TotalTime - (Singleton<UserData>.me.player.Event.OnlineReward.OnlineTime + ServerTime.me.serverTime - Singleton<UserData>.me.player.Event.OnlineReward.BeginTime);
                // Reaching zero or going below latches mIsCanGetReward, so later calls skip the
                // arithmetic until the next step resets it.
                if(tempTime<=0)
                {
                    mIsCanGetReward = true;
                    return 0;
                }
                else
                {
                    return tempTime;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Scans the whole OnlineData table and returns the first row whose GiftSeq matches. If no
        /// row matches, it returns null.
        /// </summary>
        public OnlineData GetIdByData(int id)
        {
            OnlineData[] data = Table<OnlineData>.me.datas;
            for (int i=0;i< data.Length;i++)
            {
                if(data[i].GiftSeq == id)
                 return data[i];
            }
            return null;
        }

        /// <summary>
        /// Builds the reward list for the current step's table row. Coin, diamond and up to three
        /// items are each added only when nonzero. For example, Coin 500, Diamond 0 and ItemId1 7
        /// give two entries. The row for the step must exist.
        /// </summary>
        public List<Item> getData()
        {
            _data = GetIdByData(Singleton<UserData>.me.player.Event.OnlineReward.Step);
            mItemList.Clear();
            if (_data.Coin != 0)
            {
                _item = Utils.CreateClientItem(_data.Coin, 100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                Utils.AddToArrayList(_item, mItemList, false);
            }
            if (_data.Diamond != 0)
            {

                _item = Utils.CreateClientItem(_data.Diamond, 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                Utils.AddToArrayList(_item, mItemList, false);
            }
            if (_data.ItemId1 != 0)
            {
                _item = new Item();
                _item.ShowName = true;
                _item.count = _data.ItemNum1;
                _item.item = Table<ItemData>.me.GetById(_data.ItemId1);
                Utils.AddToArrayList(_item, mItemList, false);
            }
            if (_data.ItemId2 != 0)
            {
                _item = new Item();
                _item.ShowName = true;
                _item.count = _data.ItemNum2;
                _item.item = Table<ItemData>.me.GetById(_data.ItemId2);
                Utils.AddToArrayList(_item, mItemList, false);
            }
            if (_data.ItemId3 != 0)
            {
                _item = new Item();
                _item.ShowName = true;
                _item.count = _data.ItemNum3;
                _item.item = Table<ItemData>.me.GetById(_data.ItemId3);
                Utils.AddToArrayList(_item, mItemList, false);
            }
            // The mail data and this class now share one list, so the next Clear here also empties
            // the mail panel's list.
            DataMgr.DataManager.getMailData().mItemList = mItemList;
            return mItemList;
        }



        //双倍充值->
        public void GetGiftsInfo(Action<List<Item>> backFun)
        {
            // The callback is stored before the request goes out, so onInfosHandle can call it
            // when the reply arrives.
            mBackUpdate = backFun;
            HttpMgr.me.SendMsg("event/fcgiftsinfo", onInfosHandle);
        }

        public void GetRewardGiftsInfo(Action<List<Item>,int,int> backFun)
        {
            mCalback = backFun;
            HttpMgr.me.SendMsg("event/fcrewardsinfo", onRewardsHandle);
        }

        /// <summary>
        /// Processes only the first ACK_EVENT_FIRSTCHARGES_GIFTS message. If none arrives, s and
        /// state stay -1 and mItemList keeps its previous contents.
        /// </summary>
        public void onRewardsHandle(List<MsgData> allData)
        {
            int s = -1;
            int state = -1;
            for (int i = 0; i < allData.Count; i++)
            {
                int id = allData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_EVENT_FIRSTCHARGES_GIFTS))
                {
                    RewardsFirstCharge rewardsFirstCharge = MsgJson.JsonDeserializeObject<RewardsFirstCharge>(allData[i].Data);
                    mRewardList = null;
                    // Takes the first entry whose state is 0 or 1 and builds items from its gifts.
                    // Because s and state are written before the test, when nothing matches they
                    // end up holding the last entry's Index and State.
                    foreach(var item in rewardsFirstCharge.List)
                    {
                        s = item.Index;
                        state = item.State;
                        if(item.State == 0 || item.State == 1)
                        {
                            mItemList.Clear();
                            mRewardList = item.Gifts;
                            for (int j = 0; j < mRewardList.Length; j++)
                            {
                                _item = CreateItemByGift(mRewardList[j]);
                                if (_item != null)
                                {
                                    Utils.AddToArrayList(_item, mItemList, false);
                                }
                            }
                            break;
                        }
                    }
                    //兼容旧版本
                    if (mRewardList == null)
                    {
                        // This branch runs when no entry had state 0 or 1, and it falls back to
                        // the last entry's gifts. For example, three entries all with state 2 give
                        // entry 3's gifts, that entry's Index, and state 2. The List array must
                        // not be empty.
                        mRewardList = rewardsFirstCharge.List[rewardsFirstCharge.List.Length - 1].Gifts;
                        mItemList.Clear();
                        for (int j = 0; j < mRewardList.Length; j++)
                        {
                            _item = CreateItemByGift(mRewardList[j]);
                            if (_item != null)
                            {
                                Utils.AddToArrayList(_item, mItemList, false);
                            }
                        }
                    }
                    break;
                }
            }
            AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);

            // Requires GetRewardGiftsInfo to have set mCalback, and passes the shared mItemList.
            mCalback(mItemList, s, state);
        }

        /// <summary>
        /// Maps a gift entry to an Item by its Type. Type 1 is a table item with the given count, 2
        /// is diamonds, 3 is a card, and 4 is coins. The result is also stored in _item.
        /// </summary>
        public Item CreateItemByGift(Net.Data.GiftsFirstCharge _gifts)
        {
            if (_gifts.Type == 1)
            {
                _item = new Item();
                _item.ShowName = true;
                _item.count = _gifts.Count;
                _item.item = Table<ItemData>.me.GetById(_gifts.ItemId);
                _item.IsCard = false;
            }
            else if (_gifts.Type == 2)
            {
                _item = Utils.CreateClientItem(_gifts.Count, 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
            }
            else if (_gifts.Type == 3)
            {
                _item = new Item();
                // The id must exist in both ItemData and CardTableData. The display name comes
                // from the card row, and the count is fixed at 1 whatever Count says.
                _item.item = Table<ItemData>.me.GetById(_gifts.ItemId).Clone();
                _item.item.Name = Table<CardTableData>.me.GetById(_gifts.ItemId).CardName;
                _item.IsCard = true;
                _item.count = 1;
                _item.ShowName = true;
            }
            else if (_gifts.Type == 4)
            {
                _item = Utils.CreateClientItem(_gifts.Count, 100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
            }
            return _item;
        }


        /// <summary>
        /// Uses the same Type mapping as CreateItemByGift, written inline, and skips entries whose
        /// Type is outside 1–4. Only the first ACK_EVENT_FIRSTCHARGE_GIFTS message is used, and a
        /// sound plays before the callback.
        /// </summary>
        public void onInfosHandle(List<MsgData> allData)
        {
            for (int i = 0; i < allData.Count; i++)
            {
                int id = allData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_EVENT_FIRSTCHARGE_GIFTS))
                {
                    FirstCharge first = MsgJson.JsonDeserializeObject<FirstCharge>(allData[i].Data);
                    mRewardList = first.Gifts;

                    mItemList.Clear();
                    for (int j = 0; j < mRewardList.Length; j++)
                    {
                        if (mRewardList[j].Type == 1)
                        {
                            _item = new Item();
                            _item.ShowName = true;
                            _item.count = mRewardList[j].Count;
                            _item.item = Table<ItemData>.me.GetById(mRewardList[j].ItemId);
                            _item.IsCard = false;
                            Utils.AddToArrayList(_item, mItemList, false);
                        }
                        else if (mRewardList[j].Type == 2)
                        {
                            _item = Utils.CreateClientItem(mRewardList[j].Count, 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                            Utils.AddToArrayList(_item, mItemList, false);
                        }
                        else if (mRewardList[j].Type == 3)
                        {
                            _item = new Item();
                            _item.item = Table<ItemData>.me.GetById(mRewardList[j].ItemId).Clone();
                            _item.item.Name = Table<CardTableData>.me.GetById(mRewardList[j].ItemId).CardName;
                            _item.IsCard = true;
                            _item.count = 1;
                            _item.ShowName = true;
                            Utils.AddToArrayList(_item, mItemList, false);
                        }
                        else if (mRewardList[j].Type == 4)
                        {
                            _item = Utils.CreateClientItem(mRewardList[j].Count, 100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                            Utils.AddToArrayList(_item, mItemList, false);
                        }
                    }
                    break;
                }
            }
            AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);

            // Requires GetGiftsInfo to have set mBackUpdate, and hands it the shared mItemList.
            mBackUpdate(mItemList);
        }

        public void SendGetGifts(Action backFun)
        {
            // Stored so onSendGetGiftsHandle can run it before showing the claimed rewards.
            GetRewardCalBack = backFun;
            HttpMgr.me.SendMsg("event/claimfcreward", onSendGetGiftsHandle);
        }


        /// <summary>
        /// Both global lists are emptied and then rebuilt in reply order, one entry per recognised
        /// message. Items, equipment, diamonds and coins go to the mail item list. New cards go to
        /// the crusade data and to the reward card list.
        /// </summary>
        public void onSendGetGiftsHandle(List<MsgData> listData)
        {
            //关闭面板
            GetRewardCalBack();
            //数据初始化
            DataMgr.DataManager.getMailData().mItemList.Clear();
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();
            //填数据
            for (int i = 0;i< listData.Count; i++)
            {
                int id = listData[i].MsgId;
                //道具
                if (id == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item data = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    Item item = new Item();
                    item.count = data.Changed;
                    item.ShowName = true;
                    item.item = Table<ItemData>.me.GetById(data.Id);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, false);
                }
                //装备
                else if (id == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    Net.Data.NewEquip equipData = MsgJson.JsonDeserializeObject<NewEquip>(listData[i].Data);
                    Equip item = new Equip();
                    item.equip = equipData.Equip;
                    item.item = Table<ItemData>.me.GetById(equipData.Equip.EquipId);
                    item.count = 1;
                    item.ShowName = true;
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, false);
                }
                //卡牌
                else if (id == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    Net.Data.NewCard cardData = MsgJson.JsonDeserializeObject<NewCard>(listData[i].Data);
                    // The second argument passed to AddCarditem is true.
                    DataMgr.DataManager.getCrusadeData().AddCarditem(cardData, true);
                    DataMgr.DataManager.getCallRewardData().mCardList.Add(cardData);
                }
                //奖励钻石
                else if (id == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    Net.Data.BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    Item diamond = Utils.CreateClientItem(data.Changed, 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                    Utils.AddToArrayList(diamond, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    Net.Data.BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    Item diamond = Utils.CreateClientItem(data.Changed, 100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    Utils.AddToArrayList(diamond, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                {
                    Net.Data.BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // A transform message only changes an item that an earlier message in this
                    // reply already added with the same id. That item is flagged as a card, and a
                    // card entry carrying the item's count is added. If no such item exists, the
                    // message has no effect.
                    for(int j=0;j< DataMgr.DataManager.getMailData().mItemList.Count; j++)
                    {
                        if(DataMgr.DataManager.getMailData().mItemList[j].item.Id == data.Id)
                        {
                            DataMgr.DataManager.getMailData().mItemList[j].IsCard = true;
                            Net.Data.NewCard card = new NewCard();
                            card.Card = new Net.Data.Card();
                            card.Card.Id = data.Id;
                            card.Card.Changed = DataMgr.DataManager.getMailData().mItemList[j].count;
                            DataMgr.DataManager.getCallRewardData().mCardList.Add(card);
                            break;
                        }
                    }

                }
            }
            //刷新界面
            UI.UiMain mainPanel = UI.PanelManage.me.GetPanel<UI.UiMain>(UI.PanelID.MainPanel);
            // The activity button and its position are refreshed before the reward panel is
            // rebuilt and shown alone.
            mainPanel.UpdateActivityBtnShow();
            mainPanel.UpdateActivityPos();
            UI.UIMailReward rewardPanel = UI.PanelManage.me.GetPanel<UI.UIMailReward>(UI.PanelID.MailRewardPanel);
            rewardPanel.ClearUI();
            rewardPanel.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.MailRewardPanel);
        }
        //双倍充值<-

        public void GetGifts(Action backFun)
        {
            // Stores the callback, then requests event/getfcgifts.
            HidePanelBack = backFun;
            HttpMgr.me.SendMsg("event/getfcgifts", onFirstChargeHandle);
        }

        /// <summary>
        /// Follows the same parse-and-show steps as onSendGetGiftsHandle, but for the getfcgifts
        /// reply, and runs HidePanelBack first.
        /// </summary>
        public void onFirstChargeHandle(List<MsgData> listData)
        { 
            HidePanelBack();
            //数据初始化
            DataMgr.DataManager.getMailData().mItemList.Clear();
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();
            //填数据
            for (int i = 0; i < listData.Count; i++)
            {
                int id = listData[i].MsgId;
                //道具
                if (id == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item data = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    Item item = new Item();
                    item.count = data.Changed;
                    item.ShowName = true;
                    item.item = Table<ItemData>.me.GetById(data.Id);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, false);
                }
                //装备
                else if (id == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    Net.Data.NewEquip equipData = MsgJson.JsonDeserializeObject<NewEquip>(listData[i].Data);
                    Equip item = new Equip();
                    item.equip = equipData.Equip;
                    item.item = Table<ItemData>.me.GetById(equipData.Equip.EquipId);
                    item.count = 1;
                    item.ShowName = true;
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, false);
                }
                //卡牌
                else if (id == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    Net.Data.NewCard cardData = MsgJson.JsonDeserializeObject<NewCard>(listData[i].Data);
                    DataMgr.DataManager.getCrusadeData().AddCarditem(cardData, true);
                    DataMgr.DataManager.getCallRewardData().mCardList.Add(cardData);
                }
                //奖励钻石
                else if (id == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    Net.Data.BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    Item diamond = Utils.CreateClientItem(data.Changed, 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                    Utils.AddToArrayList(diamond, DataMgr.DataManager.getMailData().mItemList, false);
                }
                //奖励金币
                else if (id == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    Net.Data.BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    Item diamond = Utils.CreateClientItem(data.Changed, 100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    Utils.AddToArrayList(diamond, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                {
                    Net.Data.BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // As in the claim handler, this depends on the matching item message appearing
                    // earlier in listData than the transform message.
                    for (int j = 0; j < DataMgr.DataManager.getMailData().mItemList.Count; j++)
                    {
                        if (DataMgr.DataManager.getMailData().mItemList[j].item.Id == data.Id)
                        {
                            DataMgr.DataManager.getMailData().mItemList[j].IsCard = true;
                            Net.Data.NewCard card = new NewCard();
                            card.Card = new Net.Data.Card();
                            card.Card.Id = data.Id;
                            card.Card.Changed = DataMgr.DataManager.getMailData().mItemList[j].count;
                            DataMgr.DataManager.getCallRewardData().mCardList.Add(card);
                            break;
                        }
                    }

                }
            }
            //刷新界面
            UI.UiMain mainPanel = UI.PanelManage.me.GetPanel<UI.UiMain>(UI.PanelID.MainPanel);
            mainPanel.UpdateActivityBtnShow();
            mainPanel.UpdateActivityPos();
            UI.UIMailReward rewardPanel = UI.PanelManage.me.GetPanel<UI.UIMailReward>(UI.PanelID.MailRewardPanel);
            rewardPanel.ClearUI();
            rewardPanel.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.MailRewardPanel);
        }

        /// <summary>
        /// 是否显示双倍充值
        /// </summary>
        /// <returns></returns>
        public bool GetShowFirstCharge()
        {
            // Returns true only when the player's Product collection is non-null and holds at
            // least one element.
            if(Singleton<UserData>.me.player.Product != null && Singleton<UserData>.me.player.Product.Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
