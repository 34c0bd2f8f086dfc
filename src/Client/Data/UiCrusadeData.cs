/*
 * Turns Expd chest responses into display rewards, resets the player's Expd state through the
 * server, opens the YIJISHOP shop and decides whether the Expd shop refresh hour has been crossed.
 * OnTreasureHandle empties the mail item list and the call-reward card list, then walks the
 * response in order, turning each known message into an entry of those lists, and finally hands
 * the whole response to the win data. AddCarditem is also called from the dial code for new cards.
 * SendResetMsg stores a callback that OnResetAllHandle runs once the new Expd state is in place.
 */
using EnumType;
namespace Client.Data
{
    using Client;
    using Net;
    using Convert = System.Convert;
    using Net.Data;
    using System;
    using System.Collections.Generic;

    public class UiCrusadeData
    {
        public int ShopRefJiFen;
        public List<Client.Data.Item> mItemList;
        public const int SYSTEM_REF_ID = 0x10;
        public int mFlag;
        private int m_boxRewardId;
        private int m_flag;
        public string RefreshTime;
        public PvpData mExpdEnemyCards;
        public Dictionary<int, ExpdCardsInfo> mExpdEnemyCardsHP;
        public int mId;
        /// <summary>
        /// Hour of day, 21, at which the shop refresh checked by CalcTime falls due.
        /// </summary>
        private int nTimeRefresh = 0x15;
        /// <summary>
        /// Set by SendResetMsg and invoked by OnResetAllHandle for each ACK_EXPD_INFO message in
        /// the reply.
        /// </summary>
        private Action ReSetSucceed;

        public void Init()
        {
            this.mItemList = new List<Client.Data.Item>();
        }

        public void OnTreasureHandle(List<MsgData> listData)
        {
            // Both lists are emptied first so they hold only this response's rewards; the
            // transform step below searches only entries added earlier in this same loop.
            DataMgr.DataManager.getMailData().mItemList.Clear();
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();
            for (int i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                if (msgId == Convert.ToInt32(MsgId.ACK_EXPD_GETCHEST))
                {
                    LoveRoll roll = MsgJson.JsonDeserializeObject<LoveRoll>(listData[i].Data);
                    // The chest reply only updates Expd progress; no display item is made for it.
                    Singleton<UserData>.me.player.Expd.Progress = roll.State;
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    Client.Data.Item clientItem = new Client.Data.Item();
                    clientItem.count = item.Changed;
                    clientItem.ShowName = true;
                    clientItem.item = Singleton<Table<ItemData>>.me.GetById(item.Id);
                    Utils.AddToArrayList(clientItem, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    BaseNetData coinData = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // Coins have no table row, so an ItemData is built on the spot with the
                    // changed amount shown as its name and count left at 0.
                    Client.Data.Item coinItem = new Client.Data.Item();
                    coinItem.ShowName = true;
                    coinItem.count = 0;
                    ItemData coinItemData = new ItemData();
                    coinItemData.Id = 0x186a2;
                    coinItemData.Quality = 1;
                    coinItemData.Name = coinData.Changed.ToString();
                    coinItemData.Icon = "JinBi01";
                    coinItem.item = coinItemData;
                    Utils.AddToArrayList(coinItem, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    NewEquip newEquip = MsgJson.JsonDeserializeObject<NewEquip>(listData[i].Data);
                    Client.Data.Equip equipItem = new Client.Data.Equip();
                    equipItem.equip = newEquip.Equip;
                    equipItem.item = Singleton<Table<ItemData>>.me.GetById(newEquip.Equip.EquipId);
                    equipItem.count = 1;
                    equipItem.ShowName = true;
                    Utils.AddToArrayList(equipItem, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    NewCard newCard = MsgJson.JsonDeserializeObject<NewCard>(listData[i].Data);
                    this.AddCarditem(newCard, true);
                    DataMgr.DataManager.getCallRewardData().mCardList.Add(newCard);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_EXPD_SCORE))
                {
                    BaseNetData scoreData = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // Same pattern as coins, with its own id and icon.
                    Client.Data.Item scoreItem = new Client.Data.Item();
                    scoreItem.count = 0;
                    scoreItem.item = new ItemData();
                    scoreItem.item.Id = 0x186a3;
                    scoreItem.item.Icon = "ZhanZhengJiFen01";
                    scoreItem.item.Quality = 1;
                    scoreItem.item.Name = scoreData.Changed.ToString();
                    scoreItem.ShowName = true;
                    Utils.AddToArrayList(scoreItem, DataMgr.DataManager.getMailData().mItemList, false);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                {
                    BaseNetData transformData = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // Marks the first earlier item with the same id as a card and records a card
                    // entry whose Changed is that item's count; if the transform arrives before
                    // its item, nothing matches and nothing is recorded.
                    for (int j = 0; j < DataMgr.DataManager.getMailData().mItemList.Count; j++)
                    {
                        if (DataMgr.DataManager.getMailData().mItemList[j].item.Id == transformData.Id)
                        {
                            DataMgr.DataManager.getMailData().mItemList[j].IsCard = true;
                            NewCard newCard = new NewCard();
                            newCard.Card = new Net.Data.Card();
                            newCard.Card.Id = transformData.Id;
                            newCard.Card.Changed = DataMgr.DataManager.getMailData().mItemList[j].count;
                            DataMgr.DataManager.getCallRewardData().mCardList.Add(newCard);
                            break;
                        }
                    }
                }
            }
            // Runs after the loop, once both lists are filled.
            DataMgr.DataManager.getWinData().OnFinishInstance(listData, EnumType.SceneTypeEnum.Battle_Result_To_Crusade);
        }

        /// <summary>
        /// Builds one display item for a new card and adds it to the mail item list; b is copied
        /// into IsCard.
        /// </summary>
        public void AddCarditem(NewCard newCard, bool b = false)
        {
            Client.Data.Item item = new Client.Data.Item();
            // Ids above 10000 get a fresh ItemData with quality 4 and no name; ids up to 10000
            // reuse the item table row and have its Name set from the card table's CardName.
            if (newCard.Card.Id > 0x2710)
            {
                item.item = new ItemData();
                item.item.Id = newCard.Card.Id;
                item.item.Quality = 4;
            }
            else
            {
                item.item = Singleton<Table<ItemData>>.me.GetById(newCard.Card.Id);
                item.item.Name = Singleton<Table<CardTableData>>.me.GetById(newCard.Card.Id).CardName;
            }
            item.count = 1;
            item.ShowName = true;
            item.IsCard = b;
            Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, true);
        }

        /// <summary>
        /// isHard is sent as hard=1 or hard=0; ac replaces any earlier stored callback.
        /// </summary>
        public void SendResetMsg(Action ac, bool isHard)
        {
            this.ReSetSucceed = ac;
            HttpMgr.me.SendMsg("expd/reset", new MsgCallBackHandler(this.OnResetAllHandle), false, new UrlParam[] { UrlParam.GenParams("hard", isHard ? 1 : 0) });
        }

        private void OnResetAllHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                if (msgId == Convert.ToInt32(MsgId.ACK_EXPD_INFO))
                {
                    ExpdResetmsg msg = MsgJson.JsonDeserializeObject<ExpdResetmsg>(listData[i].Data);
                    // The local expdBitSet is saved before Expd is replaced and put back on the
                    // new object; if the old or new Expd is null, nothing is carried over.
                    Bit.BitSet expdBitSet = null;
                    if (Singleton<UserData>.me.player.Expd != null)
                    {
                        expdBitSet = Singleton<UserData>.me.player.Expd.expdBitSet;
                    }
                    Singleton<UserData>.me.player.Expd = msg.Expd;
                    if ((expdBitSet != null) && (Singleton<UserData>.me.player.Expd != null))
                    {
                        Singleton<UserData>.me.player.Expd.expdBitSet = expdBitSet;
                    }
                    // Called after the bit set is restored, so it sees the combined state.
                    Singleton<UserData>.me.SerializationExpdToBytes();
                    if (this.ReSetSucceed != null)
                    {
                        this.ReSetSucceed();
                    }
                }
            }
            // Runs once per reply, whether or not an ACK_EXPD_INFO message was present.
            Singleton<ExpedBeforeBattle>.me.StartExpedMain(false);
        }

        public void OpenCrusadeSHop()
        {
            DataMgr.DataManager.getShopDataManager().OpenShop(NewShopType.YIJISHOP);
        }

        /// <summary>
        /// Returns true when the last shop refresh was on another calendar day, or today before
        /// 21:00 while server time is now 21:00 or later. Example: last refresh today at 20:30 and
        /// server time 21:10 gives 20 &lt; 21 and 21 &gt;= 21, so true; a last refresh today at
        /// 21:05 gives false.
        /// </summary>
        private bool CalcTime()
        {
            DateTime now = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
            string[] nowParts = string.Format("{0:HH:mm:ss}", now).Split(new char[] { ':' });
            string nowDate = now.ToString("yyyy-MM-dd");
            int nowHour = int.Parse(nowParts[0]);
            DateTime lastRef = Utils.GetTime(Singleton<UserData>.me.player.ExpdShop.LastRefTime.ToString());
            string lastRefText = string.Format("{0:HH:mm:ss}", lastRef);
            string lastRefDate = lastRef.ToString("yyyy-MM-dd");
            int lastRefHour = int.Parse(lastRefText.Split(new char[] { ':' })[0]);
            return ((((nowDate.Equals(lastRefDate) && (nowHour >= this.nTimeRefresh)) && (lastRefHour < this.nTimeRefresh)) || !nowDate.Equals(lastRefDate)) ? true : false);
        }
    }
}
