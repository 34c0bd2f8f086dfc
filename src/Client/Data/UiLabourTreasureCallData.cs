/*
 * Collects the rewards of a treasure call from a batch of server messages into two lists that the
 * reward panel reads: mDropItem holds the entries to display and mCardList holds the cards
 * received. OnGetReward clears both lists, then walks the messages in order and deserializes each
 * one by its MsgId. Depending on the message, it updates the player's daily roll counters or adds
 * display entries through the Add helpers. Init has to run before OnGetReward, because the
 * constructor leaves both lists null.
 */
using System;
using System.Collections.Generic;
using DataMgr;
using Net;
using Net.Data;

namespace Client.Data
{
    public class UiLabourTreasureCallData
    {
        /// <summary>
        /// Display entries are kept in the order their messages arrived. Item, card, equip and coin
        /// entries are all added through Utils.AddToArrayList.
        /// </summary>
        public List<Item> mDropItem;
        public List<NewCard> mCardList;

        public UiLabourTreasureCallData()
        {

        }

        public void Init()
        {
            mDropItem = new List<Item>();
            mCardList = new List<NewCard>();
        }

        /// <summary>
        /// Message order matters here: a card-transform message only affects an item entry that an
        /// earlier message in the same batch already added.
        /// </summary>
        public void OnGetReward(List<MsgData> jsonData)
        {
            mCardList.Clear();
            mDropItem.Clear();
            for (int i = 0; i < jsonData.Count; i++)
            {
                MsgData temp = jsonData[i];
                if (temp.MsgId == Convert.ToInt32(MsgId.ACK_ROLL_CARD_STATE))
                {
                    FreeGoldRoll m = MsgJson.JsonDeserializeObject<FreeGoldRoll>(temp.Data);
					Singleton<UserData>.me.player.DailyCDS.RollCardCD = m.CDTime;
					Singleton<UserData>.me.player.DailyTimes.RollCard = m.Times;
                }
                else if (temp.MsgId == Convert.ToInt32(MsgId.ACK_ROLL_CARD_CD))
                {
                    FreeDiamondRoll m = MsgJson.JsonDeserializeObject<FreeDiamondRoll>(temp.Data);
					Singleton<UserData>.me.player.DailyTimes.DiamondRollCard = m.Times;
                }
                else if (temp.MsgId == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item m = MsgJson.JsonDeserializeObject<Net.Data.Item>(temp.Data);
                    Item temp2 = Additem(m);
                    if (temp2 != null)
                    {
                    }
                }
                else if (temp.MsgId == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                {
                    BaseNetData m = MsgJson.JsonDeserializeObject<BaseNetData>(temp.Data);
                    // The search runs from the end, so the most recently added entry with the
                    // matching id becomes the card. Example: with two entries of id 7, only the
                    // second is marked, and its count becomes the new card's Changed. If nothing
                    // matches, the message changes nothing.
                    for (int j = mDropItem.Count - 1; j >= 0; j--)
                    {
                        if (mDropItem[j].item.Id == m.Id)
                        {
                            mDropItem[j].IsCard = true;
                            mDropItem[j].item.Name = Singleton<Table<ItemData>>.me.GetById(m.Id).Name;
                            NewCard t = new NewCard();
                            t.Card = new Net.Data.Card();
                            t.Card.Id = m.Id;
                            t.Card.Changed = mDropItem[j].count;
                            mCardList.Add(t);
                            break;
                        }
                    }
                }
                else if (temp.MsgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    NewCard m = MsgJson.JsonDeserializeObject<NewCard>(temp.Data);
                    // A new card goes into both lists: as a card record here, and as a one-count
                    // display entry named from the card table.
                    mCardList.Add(m);
                    AddCarditem(m, true);
                }
                else if (temp.MsgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    NewEquip m = MsgJson.JsonDeserializeObject<NewEquip>(temp.Data);
                    AddEquipitem(m.Equip);
                }
                else if (temp.MsgId == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    Coin m = MsgJson.JsonDeserializeObject<Coin>(temp.Data);
                    // Coin changes become client-side entries with a fixed item id, name string
                    // and icon name; only the amount comes from the message.
                    Item t = Utils.CreateClientItem(m.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    Utils.AddToArrayList(t, mDropItem, true);
                }
                else if (temp.MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_COIN))
                {
                    Coin m = MsgJson.JsonDeserializeObject<Coin>(temp.Data);
                    Item t = Utils.CreateClientItem(m.Changed, 100004, Singleton<StringManager>.me.GetById(StringIndex.Name587), "GongHuiBi01", 10000, true, 1);
                    Utils.AddToArrayList(t, mDropItem, true);
                }
            }
        }

        /// <summary>
        /// Builds a display entry for one card with count 1. When b is true, the name comes from
        /// the card table and the entry is flagged as a card; otherwise it keeps the item table's
        /// name.
        /// </summary>
        public void AddCarditem(NewCard newCard, bool b = false)
        {
            Item v = new Item();
			v.item = Singleton<Table<ItemData>>.me.GetById(newCard.Card.Id).Clone();
            if (b)
            {
                v.item.Name = Singleton<Table<CardTableData>>.me.GetById(newCard.Card.Id).CardName;
            }
            v.count = 1;
            v.ShowName = true;
            v.IsCard = b;
            Utils.AddToArrayList(v, mDropItem, true);
        }

        /// <summary>
        /// Builds a display entry from the item table row, using the changed amount as its count.
        /// It adds the entry to mDropItem and also returns it to the caller.
        /// </summary>
        public Item Additem(Net.Data.Item item)
        {
            Item temp = new Item();
			temp.item = Singleton<Table<ItemData>>.me.GetById(item.Id);
            temp.count = item.Changed;
            temp.ShowName = true;
            Utils.AddToArrayList(temp, mDropItem, true);
            return temp;
        }


        /// <summary>
        /// Pairs a received equip with its item table row, looked up by EquipId, and adds it as a
        /// one-count display entry.
        /// </summary>
        public void AddEquipitem(Net.Data.Equip item)
        {
            Equip equip = new Equip();
            equip.equip = item;
			equip.item = Singleton<Table<ItemData>>.me.GetById(item.EquipId);
            equip.count = 1;
            equip.ShowName = true;
            Utils.AddToArrayList(equip, mDropItem, true);
        }
    }
}
