/*
 * Drives the dial panel: it requests roulette info and item info, both answered through
 * onOpenDialPanel, sends a spin for a given gptype, and turns the spin reply into reward items.
 * OnReadMailBackHandle empties the reward item list, then for each message updates the player's
 * roulette index and daily count, fills the five-spin slots or adds display items, and triggers
 * the dial panel's roll animations. GetDailyTime and CheckRedPointForMain derive the remaining
 * free spins from normalMaxTime and the player's LuckDraw count.
 */
namespace Client.Data
{
    using Net;
    using Convert = System.Convert;
    using Net.Data;
    using System;
    using System.Collections.Generic;

    public class UiDialData
    {
        /// <summary>
        /// Free spins allowed per day; GetDailyTime subtracts the day's LuckDraw count from it.
        /// </summary>
        public int normalMaxTime = 1;
        public string[] logs;
        public int firstIndex;
        /// <summary>
        /// Five slots filled from the five-spin reply by key; the entry at index 4 supplies the
        /// final roulette index.
        /// </summary>
        public RouletteFive[] m_FiveRoulettes = new RouletteFive[5];
        public DialRollType m_DialType;

        public void Init()
        {
        }

        /// <summary>
        /// With normalMaxTime 1, LuckDraw 0 gives 1 and LuckDraw 1 gives 0; a count above the
        /// maximum gives a negative number.
        /// </summary>
        public int GetDailyTime()
        {
            return (this.normalMaxTime - Singleton<UserData>.me.player.DailyTimes.LuckDraw);
        }

        public void SendPanelOpen()
        {
            HttpMgr.me.SendMsg("event/rouletteinfo", new MsgCallBackHandler(this.onOpenDialPanel), false, new UrlParam[0]);
        }

        public void SendRoulItemInfo()
        {
            HttpMgr.me.SendMsg("event/rouletteitem", new MsgCallBackHandler(this.onOpenDialPanel), false, new UrlParam[0]);
        }

        /// <summary>
        /// Shared by both request methods; it checks every message id, so one reply can update logs
        /// and icons together. The info branch also resets m_DialType to One.
        /// </summary>
        private void onOpenDialPanel(List<MsgData> jsonList)
        {
            for (int i = 0; i < jsonList.Count; i++)
            {
                if (jsonList[i].MsgId == Convert.ToInt32(MsgId.ACK_EVENT_LUCKDRAWINFO))
                {
                    DialInfo info = MsgJson.JsonDeserializeObject<DialInfo>(jsonList[i].Data);
                    this.logs = info.Info;
                    this.firstIndex = info.First;
                    this.m_DialType = DialRollType.One;
                    UI.PanelManage.me.GetPanel<UI.UIDial>(UI.PanelID.DialMain).UpdateLogs();
                }
                else if (jsonList[i].MsgId == Convert.ToInt32(MsgId.ACK_EVENT_LUCKDRAWITEM))
                {
                    RoulItemInfoNet itemInfo = MsgJson.JsonDeserializeObject<RoulItemInfoNet>(jsonList[i].Data);
                    UI.PanelManage.me.GetPanel<UI.UIDial>(UI.PanelID.DialMain).UpdateIconInfo(itemInfo.Info);
                }
            }
        }

        /// <summary>
        /// v is sent unchanged as the gptype parameter; the reply goes to OnReadMailBackHandle.
        /// </summary>
        public void SendClickRoll(int v)
        {
            HttpMgr.me.SendMsg("event/roulette", new MsgCallBackHandler(this.OnReadMailBackHandle), false, new UrlParam[] { UrlParam.GenParams("gptype", v) });
        }

        private void OnReadMailBackHandle(List<MsgData> listData)
        {
            // Only the reward item list is cleared here; mItemCountList and the call-reward card
            // list keep whatever they held.
            DataMgr.DataManager.getRewardBaseData().mItemList.Clear();
            for (int i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                if (msgId == Convert.ToInt32(MsgId.ACK_EVENT_LUCKDRAW))
                {
                    RouletteId roulette = MsgJson.JsonDeserializeObject<RouletteId>(listData[i].Data);
                    Singleton<UserData>.me.player.Event.Roulette.Index = roulette.Index;
                    Singleton<UserData>.me.player.DailyTimes.LuckDraw = roulette.Times;
                    this.m_DialType = DialRollType.One;
                    // Daily count and index are stored before the panel is refreshed and told to
                    // roll.
                    UI.PanelManage.me.GetPanel<UI.UIDial>(UI.PanelID.DialMain).UpdateDailyTime();
                    UI.PanelManage.me.GetPanel<UI.UIDial>(UI.PanelID.DialMain).BeginRoll();
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_EVENT_LUCKDRAWFIVE))
                {
                    RouletteIdFive five = MsgJson.JsonDeserializeObject<RouletteIdFive>(listData[i].Data);
                    // Each key must be 0 to 4 to fit the array; slots not named in this reply keep
                    // their earlier value.
                    foreach (KeyValuePair<int, RouletteFive> pair in five.FiveInfo)
                    {
                        this.m_FiveRoulettes[pair.Key] = pair.Value;
                    }
                    // Requires slot 4 to be filled, by this reply or an earlier one.
                    Singleton<UserData>.me.player.Event.Roulette.Index = this.m_FiveRoulettes[4].Index;
                    this.m_DialType = DialRollType.Five;
                    UI.PanelManage.me.GetPanel<UI.UIDial>(UI.PanelID.DialMain).BeginRollFive();
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_EVENT_LUCKDRAWINFO))
                {
                    DialInfo info = MsgJson.JsonDeserializeObject<DialInfo>(listData[i].Data);
                    this.logs = info.Info;
                    this.firstIndex = info.First;
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    Client.Data.Item rewardItem = new Client.Data.Item();
                    rewardItem.ShowName = true;
                    rewardItem.count = item.Changed;
                    rewardItem.item = Singleton<Table<ItemData>>.me.GetById(item.Id);
                    Utils.AddToArrayList(rewardItem, DataMgr.DataManager.getRewardBaseData().mItemList, true);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    NewEquip newEquip = MsgJson.JsonDeserializeObject<NewEquip>(listData[i].Data);
                    // Equipment is added to both the item list and the count list, unlike the
                    // other rewards.
                    Client.Data.Equip equipItem = new Client.Data.Equip();
                    equipItem.equip = newEquip.Equip;
                    equipItem.item = Singleton<Table<ItemData>>.me.GetById(newEquip.Equip.EquipId);
                    equipItem.count = 1;
                    equipItem.ShowName = true;
                    Utils.AddToArrayList(equipItem, DataMgr.DataManager.getRewardBaseData().mItemList, true);
                    Utils.AddToArrayList(equipItem, DataMgr.DataManager.getRewardBaseData().mItemCountList, true);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    BaseNetData diamondData = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // A diamond change of zero or less adds no item; coins below are added
                    // whatever their amount.
                    if (diamondData.Changed > 0)
                    {
                        Client.Data.Item diamondItem = Utils.CreateClientItem(diamondData.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                        Utils.AddToArrayList(diamondItem, DataMgr.DataManager.getRewardBaseData().mItemList, true);
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    BaseNetData coinData = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    Client.Data.Item coinItem = Utils.CreateClientItem(coinData.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    Utils.AddToArrayList(coinItem, DataMgr.DataManager.getRewardBaseData().mItemList, true);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    NewCard newCard = MsgJson.JsonDeserializeObject<NewCard>(listData[i].Data);
                    // The card goes into the mail list through the crusade data and, as a separate
                    // item from the item table, into the reward list.
                    DataMgr.DataManager.getCrusadeData().AddCarditem(newCard, true);
                    DataMgr.DataManager.getCallRewardData().mCardList.Add(newCard);
                    Client.Data.Item cardItem = new Client.Data.Item();
                    cardItem.ShowName = true;
                    cardItem.count = 1;
                    cardItem.item = Singleton<Table<ItemData>>.me.GetById(newCard.Card.Id);
                    cardItem.IsCard = true;
                    Utils.AddToArrayList(cardItem, DataMgr.DataManager.getRewardBaseData().mItemList, true);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                {
                    BaseNetData transformData = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    List<Client.Data.Item> rewardList = DataMgr.DataManager.getRewardBaseData().mItemList;
                    // Searches from the end, so the most recently added item with the transformed
                    // id is the one marked; its name is reloaded from the item table and a card
                    // entry with its count goes to the call-reward list.
                    for (int j = rewardList.Count - 1; j >= 0; j--)
                    {
                        if (rewardList[j].item.Id == transformData.Id)
                        {
                            rewardList[j].IsCard = true;
                            rewardList[j].item.Name = Singleton<Table<ItemData>>.me.GetById(transformData.Id).Name;
                            NewCard newCard = new NewCard();
                            newCard.Card = new Net.Data.Card();
                            newCard.Card.Id = transformData.Id;
                            newCard.Card.Changed = rewardList[j].count;
                            DataMgr.DataManager.getCallRewardData().mCardList.Add(newCard);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True while at least one free spin remains, that is, while LuckDraw is below
        /// normalMaxTime.
        /// </summary>
        public bool CheckRedPointForMain()
        {
            return (this.GetDailyTime() > 0);
        }
    }
}
