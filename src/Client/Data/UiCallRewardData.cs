/*
 * Turns a batch of server reward messages into data the summon and reward screens can show. It
 * also updates the player's daily roll counters and cooldown from those messages. OnGetReward
 * walks the batch and fills mDropItem, mCardList and two score lists. The Add helpers look each id
 * up in the item table and append entries through Utils.AddToArrayList. Init must run before
 * OnGetReward or any Add method, because it creates the lists those methods clear and append to.
 * CheckRedPoint reads the same player counters, plus server time, to decide whether a free roll is
 * available.
 */
using System;
using System.Collections.Generic;
using Net;
using Net.Data;

namespace Client.Data
{
    public class UiCallRewardData
    {
        /// <summary>
        /// Holds the absolute size of each nonzero enchant coin change in the latest batch, so a
        /// Changed of -30 is stored as 30.
        /// </summary>
        public List<int> _enchantScore = new List<int>();
        /// <summary>
        /// Holds the absolute size of each nonzero glory coin change in the latest batch, filled
        /// the same way as _enchantScore.
        /// </summary>
        public List<int> _artifactScore = new List<int>();

        public UiCallRewardData()
        {
        }

        public void Init()
        {
            mDropItem = new List<Item>();
            _tempDropItem = new List<Item>();
            mCardList = new List<NewCard>();
        }

        /// <summary>
        /// Clears the card, drop and score lists first, so the result reflects only this batch.
        /// _tempDropItem is not cleared here. Messages are handled in list order, and ids matched
        /// by no branch are ignored.
        /// </summary>
        public void OnGetReward(List<MsgData> jsonData)
        {
            mCardList.Clear();
            mDropItem.Clear();
            _enchantScore.Clear();
            _artifactScore.Clear();

            for (var i = 0; i < jsonData.Count; i++)
            {
                var rold = jsonData[i];
                if (rold.MsgId == Convert.ToInt32(MsgId.ACK_ROLL_CARD_STATE))
                {
                    var jData = MsgJson.JsonDeserializeObject<FreeGoldRoll>(rold.Data);
                    Singleton<UserData>.me.player.DailyCDS.RollCardCD = jData.CDTime;
                    Singleton<UserData>.me.player.DailyTimes.RollCard = jData.Times;
                }
                else if (rold.MsgId == Convert.ToInt32(MsgId.ACK_ROLL_CARD_CD))
                {
                    var jData = MsgJson.JsonDeserializeObject<FreeDiamondRoll>(rold.Data);
                    Singleton<UserData>.me.player.DailyTimes.DiamondRollCard = jData.Times;
                }
                else if (rold.MsgId == Convert.ToInt32(MsgId.ACK_SOUL_COIN))
                {
                    var jData = MsgJson.JsonDeserializeObject<Coin>(rold.Data);
                    // Soul coins are shown only when Changed is positive. A zero or negative
                    // change adds no entry, whereas the enchant and glory branches record any
                    // nonzero change.
                    if (jData.Changed > 0)
                    {
                        var item = Utils.CreateClientItem(jData.Changed, 100008, Singleton<StringManager>.me.GetById(StringIndex.Name995),
                            "LingHunShi01", 10000, true, 1);
                        Utils.AddToArrayList(item, mDropItem, true);
                    }
                }
                else if (rold.MsgId == Convert.ToInt32(MsgId.ACK_ENCHANT_COIN))
                {
                    var jData = MsgJson.JsonDeserializeObject<BaseNetData>(rold.Data);
                    if (jData.Changed != 0)
                        _enchantScore.Add(Math.Abs(jData.Changed));
                }
                else if (rold.MsgId == Convert.ToInt32(MsgId.ACK_GLORY_COIN))
                {
                    var jData = MsgJson.JsonDeserializeObject<BaseNetData>(rold.Data);
                    if (jData.Changed != 0)
                        _artifactScore.Add(Math.Abs(jData.Changed));
                }
                else if (rold.MsgId == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    var jData = MsgJson.JsonDeserializeObject<Net.Data.Item>(rold.Data);
                    Additem(jData);
                }
                else if (rold.MsgId == Convert.ToInt32(MsgId.ACK_CARD_TRANSFORM))
                {
                    var jData = MsgJson.JsonDeserializeObject<BaseNetData>(rold.Data);
                    // Order within the batch matters here: mDropItem was cleared at the start, so
                    // this search can only find an entry added earlier in the same batch. It scans
                    // from the end and stops at the first match, so only the latest entry with
                    // that id is changed.
                    for (var q = mDropItem.Count - 1; q >= 0; q--)
                    {
                        if (mDropItem[q].item.Id == jData.Id)
                        {
                            // From a trial, the entry stays a plain item and no NewCard is
                            // recorded. Otherwise the entry becomes a card, and a card with that
                            // id and the item's count is added to mCardList.
                            mDropItem[q].IsCard = isShiKongShiLian ? false : true;
                            mDropItem[q].item.Name = Singleton<Table<ItemData>>.me.GetById(jData.Id).Name;
                            var nc = new NewCard();
                            nc.Card = new Net.Data.Card();
                            nc.Card.Id = jData.Id;
                            nc.Card.Changed = mDropItem[q].count;
                            if (!isShiKongShiLian)
                            {
                                mCardList.Add(nc);
                            }
                            break;
                        }
                    }
                }
                else if (rold.MsgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    // A new card is both recorded in mCardList and shown as a drop entry that
                    // carries its card name and quality.
                    var jData = MsgJson.JsonDeserializeObject<NewCard>(rold.Data);
                    mCardList.Add(jData);
                    AddCarditem(jData, true);
                }
                else if (rold.MsgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    var jData = MsgJson.JsonDeserializeObject<NewEquip>(rold.Data);
                    AddEquipitem(jData.Equip);
                }
            }
        }
        public void AddNewCardList(NewCard newCard)
        {
            mCardList.Add(newCard);
        }

        /// <summary>
        /// Gems are appended to the mail data's item list rather than to mDropItem.
        /// </summary>
        public void AddGemItem(Net.Data.GemStone gemStone)
        {
            var item = new GemStone();
            item.gemStone = gemStone;
            item.item = Singleton<Table<ItemData>>.me.GetById(gemStone.GemId);
            item.count = 1;
            item.ShowName = true;
            Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, true);
        }

        public void AddCarditem(NewCard newCard,bool b = false)
        {
            var i = new Item();
            // Name and Quality are overwritten on the object returned by Clone, not on the object
            // the table lookup returned. They change only when b is true.
            i.item = Singleton<Table<ItemData>>.me.GetById(newCard.Card.Id).Clone();
            if (b)
            {
                i.item.Name = Singleton<Table<CardTableData>>.me.GetById(newCard.Card.Id).CardName;
                i.item.Quality = newCard.Card.Quality;
            }
            i.count = 1;
            i.ShowName = true;
            i.IsCard = b;
            Utils.AddToArrayList(i, mDropItem, true);
        }
        public Item Additem(Net.Data.Item item)
        {
            var i = new Item();
            // The displayed count is the server's Changed value for this item.
            i.item = Singleton<Table<ItemData>>.me.GetById(item.Id);
            i.count = item.Changed;
            i.ShowName = true;
            Utils.AddToArrayList(i, mDropItem, true);
            return i;
        }

        public void AddEquipitem(Net.Data.Equip item)
        {
            var i = new Equip();
            i.equip = item;
            i.item = Singleton<Table<ItemData>>.me.GetById(item.EquipId);
            i.count = 1;
            i.ShowName = true;
            Utils.AddToArrayList(i, mDropItem, true);
        }

        /// <summary>
        /// 检查是否有免费抽卡
        /// </summary>
        public bool CheckRedPoint()
        {
            // The first branch reports a free roll once 300 time units have passed since
            // RollCardCD and roll times remain. With serverTime 1000 and RollCardCD 800, time is
            // 300 - 200 = 100, so this branch does not return. With RollCardCD 650, time is -50
            // and the method returns true.
            var time = 0;
            if (Singleton<UserData>.me.player.DailyTimes.RollCard > 0)
            {
                time = Convert.ToInt32(300L - (Singleton<ServerTime>.me.serverTime - Singleton<UserData>.me.player.DailyCDS.RollCardCD));
                if (time <= 0)
                {
                    return true;
                }
            }
            if (Singleton<UserData>.me.player.DailyTimes.DiamondRollCard > 0)
            {
                return true;
            }
            // While the CardEnhant system cannot open, the method returns false here, so the
            // artifact check below is never reached.
            if (Singleton<UI.SystemUnlockShowData>.me.CanOpen(UI.SystemUnlockType.CardEnhant, false))
            {
                if (Singleton<UserData>.me.player.DailyTimes.EnchantRoll <= 0)
                {
                    return true;
                }
            }
            else
            {
                return false;
            }

            if (Singleton<UI.SystemUnlockShowData>.me.CanOpen(UI.SystemUnlockType.AttactArtifact, false))
            {
                if (Singleton<UserData>.me.player.DailyTimes.ArtifactRoll <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        //展示道具
        public List<Item> mDropItem;


        public List<Item> _tempDropItem;
        //按钮的显示文本
        public string mShowCoin;
        public string mButtonName;
        //是否显示再来一次按钮
        public bool isShowAgainBtn;
        //选择的道具Id
        public int mSelectId;
        //手动召唤的数据

        public SoulBox m_souBoxData;
        /// <summary>
        /// Holds cards received in the latest batch; callers can also append to it through
        /// AddNewCardList.
        /// </summary>
        public List<NewCard> mCardList;

        //是否是试炼过来的
        public bool isShiKongShiLian;

        public bool callType;
    }
}
