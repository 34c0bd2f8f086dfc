/*
 * Turns a batch of server reward messages into client reward lists and, when asked, shows the mail
 * reward panel. ReceiveRewardsCallBack empties the shared reward item list and new card list, then
 * handles each message in turn by its id, deserializes its JSON and feeds items, experience
 * entries, new cards and gems into DataManager stores. Card transform messages rewrite entries
 * added earlier in the same batch, so message order matters. Afterwards it may run a callback and
 * open the panel, then it clears the input list. AddCarditem builds a one-count card entry from
 * the item and card tables.
 */
using Client.Data;
using Net;
using Net.Data;
using System;
using System.Collections.Generic;
using BelvaVex;

using DataMgr;
using Card = Net.Data.Card;

namespace UI
{
    public class UtilsRewards
    {
        /// <summary>
        /// A callback that runs once, just before the reward panel opens.
        /// </summary>
        public delegate void AddScore();

        /// <summary>
        /// allData is emptied at the end. If isShowRewardPanel is false, the call only fills the
        /// data stores. If showType is Reapt, repeat handling in AddToArrayList is turned on for
        /// the item and experience entries.
        /// </summary>
        public static void ReceiveRewardsCallBack(List<MsgData> allData, bool isShowRewardPanel = true, AddScore addHandle = null, UtilsRewardType showType = UtilsRewardType.Normal)
        {
            // The mail item list is not cleared here, so it keeps whatever it held before this
            // call.
            DataManager.getUtilsRewardData().ClearItemList();
            DataManager.getCallRewardData().mCardList.Clear();

            bool isReceiveRepeat = false;
            if (showType == UtilsRewardType.Reapt)
            {
                isReceiveRepeat = true;
            }

            for (int k = 0; k < allData.Count; k++)
            {
                MsgData msgData = allData[k];
                int _id = msgData.MsgId;
                if (_id == System.Convert.ToInt32(MsgId.ACK_ARENA_POS))
                {
                    ArenaPosReward _ArenaPosReward = MsgJson.JsonDeserializeObject<ArenaPosReward>(msgData.Data);
                }
                else if (_id == System.Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item _item = MsgJson.JsonDeserializeObject<Net.Data.Item>(msgData.Data);
                    // Only a non-negative Changed value makes an entry, so a zero change still
                    // adds an entry with count 0.
                    if (_item.Changed >= 0)
                    {
                        Client.Data.Item _clienItem = Utils.GetItem(_item.Id, 1);
                        // The count shown is the amount changed, so Changed 50 gives an entry
                        // showing 50.
                        _clienItem.count = _item.Changed;
                        _clienItem.ShowName = true;
                        DataManager.getUtilsRewardData().AddToArrayList(_clienItem, isReceiveRepeat);

                        // The same item also goes into the mail list, and that list decides below
                        // whether the panel opens.
                        Utils.AddToArrayList(_clienItem, DataManager.getMailData().mItemList);
                    }
                }
                else if (_id == System.Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    CardLevelAndExp _heroLevel = MsgJson.JsonDeserializeObject<CardLevelAndExp>(msgData.Data);
                    // Experience is shown as a built item whose count is the amount changed.
                    // Unlike item rewards, it is not added to the mail list, so experience alone
                    // does not open the panel.
                    Client.Data.Item _clienItem = Utils.CreateClientItem(_heroLevel.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true);
                    DataManager.getUtilsRewardData().AddToArrayList(_clienItem, isReceiveRepeat);
                }
                else if (_id == System.Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                {
                    CardLevelAndExp _heroLevelExt = MsgJson.JsonDeserializeObject<CardLevelAndExp>(msgData.Data);
                    // Builds the same kind of entry as card experience, from the team level
                    // message.
                    Client.Data.Item _clienItem = Utils.CreateClientItem(_heroLevelExt.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true);
                    DataManager.getUtilsRewardData().AddToArrayList(_clienItem, isReceiveRepeat);
                }
                else if (_id == System.Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    NewCard _heroCard = MsgJson.JsonDeserializeObject<NewCard>(msgData.Data);
                    // The card goes both into the reward item list and into the new card list.
                    AddCarditem(_heroCard);
                    DataManager.getCallRewardData().AddNewCardList(_heroCard);
                }
                else if (_id == System.Convert.ToInt32(MsgId.ACK_GET_GEM_STATUS))
                {
                    GemStoneStatus _gemStoneStatus = MsgJson.JsonDeserializeObject<GemStoneStatus>(msgData.Data);

                    // Gems with Status 2 are skipped; any other status is added to the gem list.
                    if (_gemStoneStatus.Status != 2)
                    {
                        DataManager.getCallRewardData().AddGemItem(_gemStoneStatus.Gem);
                    }
                }
                else if (_id == System.Convert.ToInt32(MsgId.ACK_STAR_PRIZE))
                {
                    InstanceStarMsg _msg = MsgJson.JsonDeserializeObject<InstanceStarMsg>(msgData.Data);
                    Singleton<UserData>.me.player.Instance.StarPrize[_msg.Id] = _msg.Value;
                }
                else if (_id == System.Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                {
                    BaseNetData _netMsg = MsgJson.JsonDeserializeObject<BaseNetData>(msgData.Data);
                    // The first Star value is the count used to find the matching reward entry.
                    CardStarData _data = Singleton<Table<CardStarData>>.me.GetById(_netMsg.Id);
                    int _num = _data.Star[0];

                    List<Client.Data.Item> _itemList = DataManager.getUtilsRewardData().GetItemList();
                    // Searches entries added earlier in this batch for the same id. A match needs
                    // a count equal to Star[0] or its integer half: Star[0] 30 matches 30 or 15,
                    // and Star[0] 5 matches 5 or 2.
                    for (int i = 0; i < _itemList.Count; i++)
                    {
                        Client.Data.Item _temp = _itemList[i];
                        if (_temp.item.Id == _netMsg.Id)
                        {
                            if (_temp.count == _num || _temp.count == _num / 2)
                            {
                                // Marks the entry as a card, renames it from the item table and
                                // records it as a new card with the entry's count; the break stops
                                // at the first match.
                                _itemList[i].IsCard = true;
                                _itemList[i].item.Name = Singleton<Table<ItemData>>.me.GetById(_netMsg.Id).Name;

                                NewCard _heroCard = new NewCard();
                                _heroCard.Card = new Card();
                                _heroCard.Card.Id = _netMsg.Id;
                                _heroCard.Card.Changed = _itemList[i].count;

                                DataManager.getCallRewardData().mCardList.Add(_heroCard);

                                break;
                            }
                        }
                    }
                }
                else if (_id == System.Convert.ToInt32(MsgId.ACK_GEMCOIN))
                {
                    BaseNetData _gemCoinData = MsgJson.JsonDeserializeObject<BaseNetData>(allData[k].Data);
                    // Only positive gem coin gains count, and they go only into the mail list, not
                    // into the reward item list.
                    if (_gemCoinData.Changed > 0)
                    {
                        Client.Data.Item _clienItem = Utils.CreateClientItem(_gemCoinData.Changed, 100101, Singleton<StringManager>.me.GetById(StringIndex.Name1506), "ZhanBu20", 10101, true);
                        Utils.AddToArrayList(_clienItem, DataManager.getMailData().mItemList);
                    }
                }
            }

            if (isShowRewardPanel == true)
            {
                // Only items that reached the mail list can open the panel; card and gem entries
                // never do.
                if (DataManager.getMailData().mItemList.Count > 0)
                {
                    if (addHandle != null)
                    {
                        // The callback runs before the panel is fetched and shown. Setting
                        // addHandle to null only clears the local parameter.
                        addHandle();
                        addHandle = null;
                    }
                    UIMailReward cacheRecord = PanelManage.me.GetPanel<UIMailReward>(UI.PanelID.MailRewardPanel);
                    // The panel is cleared before the switch and its list is refreshed after it.
                    cacheRecord.ClearUI();

                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
                    cacheRecord.UpdateUIList();
                }
            }

            // Empties the caller's list, so its contents must not be read after this call.
            allData.Clear();
        }

        public static void AddCarditem(NewCard newCard)
        {
            Client.Data.Item _cardItem = new Client.Data.Item();
            // Starts from a Clone of the item row, then sets the id, the card's quality and the
            // name from the card table.
            _cardItem.item = Singleton<Table<ItemData>>.me.GetById(newCard.Card.Id).Clone();
            _cardItem.item.Id = newCard.Card.Id;
            _cardItem.item.Quality = newCard.Card.Quality;
            _cardItem.item.Name = Singleton<Table<CardTableData>>.me.GetById(newCard.Card.Id).CardName;
            _cardItem.count = 1;
            _cardItem.ShowName = true;

            _cardItem.IsCard = true;
            // Always passes true for repeat handling, while the item branches follow showType.
            DataManager.getUtilsRewardData().AddToArrayList(_cardItem, true);
        }

    }
}
