/*
 * Picks the cards currently being collected and the card ids their friendships need. Init sorts
 * the card list with Utils.CompareByHeroCardsFp, refreshes grid lock data, and keeps as many
 * leading cards as there are unlocked slots. It then rebuilds friendNeedCard. IsCollecting and
 * IsFriend only read those results, so Init must run first.
 */
using System;
using System.Collections.Generic;

public class SingletonShopItem : Singleton<SingletonShopItem>
{
    public List<Client.Data.Card> collectCard;
    public List<int> friendNeedCard = new List<int>();
    public SingletonShopItem() : base()
    {
    }

    public void Init()
    {
        List<Client.Data.Card> card = Singleton<Client.Data.CardList>.me.cards;
        // Sort reorders the list returned by cards in place.
        card.Sort(Utils.CompareByHeroCardsFp);

        // Lock state is refreshed before the unlock counts are read below.
        DataMgr.DataManager.getGridData().UpdateGridAidHeroTwoLock();
        DataMgr.DataManager.getGridData().UpdateGridLock();
        int tmpum = DataMgr.DataManager.getGridData().unlockAidOneNums+DataMgr.DataManager.getGridData().unlockAidTwoNums + DataMgr.DataManager.getGridData().unlockNums;
        // For example, 2 + 1 + 5 = 8 unlocked slots with 6 cards keeps all 6; with 10 cards, only
        // the first 8 in sort order are kept.
        int count = card.Count >= tmpum ? tmpum : card.Count;
        collectCard  = card.GetRange(0, count);
        InitFriendShipDatas();
    }
    public bool IsCollecting(int cardid)
    {
        for (int i = 0; i < collectCard.Count; i++)
        {
            if (collectCard[i].card.Id == cardid)
            {
                return true;
            }
        }
        return false;
    }
    void InitFriendShipDatas()
    {
        friendNeedCard.Clear();
        for (int i = 0; i < collectCard.Count; i++)
        {
            // Only cards that GetSingleCard does not find add their six friendship targets, and
            // each id is kept once.
            Client.Data.Card tmp = Singleton<Client.Data.CardList>.me.GetSingleCard(collectCard[i].card.Id);
            if (tmp == null)
            {
                BattleClient.FriendshipData friend = Singleton<Table<BattleClient.FriendshipData>>.me.GetById(collectCard[i].card.Id);
                if (!friendNeedCard.Contains(friend.Target1_1Id))
                {
                    friendNeedCard.Add(friend.Target1_1Id);
                }
                if (!friendNeedCard.Contains(friend.Target1_2Id))
                {
                    friendNeedCard.Add(friend.Target1_2Id);
                }
                if (!friendNeedCard.Contains(friend.Target1_3Id))
                {
                    friendNeedCard.Add(friend.Target1_3Id);
                }
                if (!friendNeedCard.Contains(friend.Target2_1Id))
                {
                    friendNeedCard.Add(friend.Target2_1Id);
                }
                if (!friendNeedCard.Contains(friend.Target2_2Id))
                {
                    friendNeedCard.Add(friend.Target2_2Id);
                }
                if (!friendNeedCard.Contains(friend.Target2_3Id))
                {
                    friendNeedCard.Add(friend.Target2_3Id);
                }
            }
        }
    }
    public bool IsFriend(int cardid)
    {
        return friendNeedCard.Contains(cardid);
    }
}
