using System.Collections.Generic;

namespace Client.Data
{
    /// <summary>
    /// Friendship bonds that a newly gained card takes part in, queued for the activation panel,
    /// which shows and drops them one at a time.
    /// </summary>
    public class UiFriendShipData
    {
        /// <summary>
        /// One partner of a bond: the card, whether the goal is open, and the property it raises
        /// with the value for each quality of the partner.
        /// </summary>
        public class ShipItem
        {
            public int ShipIsOpen;
            public int ShipCardId;
            public int ShipPropertyType;
            public int[] ShipPropertyValue;
        }

        /// <summary>
        /// One bond group of a card the player owns.
        /// </summary>
        public class SingleFriendShip
        {
            public int MainCardId;
            public string ShipName;
            public List<ShipItem> items = new List<ShipItem>();
        }

        public List<SingleFriendShip> FriendShipActiveItems = new List<SingleFriendShip>();

        public void Init()
        {
            FriendShipActiveItems.Clear();
        }

        /// <summary>
        /// Queues every open bond group of an owned card that the card cardId belongs to (as the
        /// main card or as a partner); true when there is any to show.
        /// </summary>
        public bool CheckIsShowFriendActivity(int cardId)
        {
            FriendShipActiveItems.Clear();
            List<Card> cards = Singleton<CardList>.me.cards;
            for (int c = 0; c < cards.Count; c++)
            {
                int mainId = cards[c].data.Id;
                FriendShipManager fm = new FriendShipManager(mainId);
                for (int g = 0; g < fm.friendList.Length; g++)
                {
                    if (!fm.FriendShipIsOpenByGroup(g))
                    {
                        continue;
                    }
                    bool involved = mainId == cardId;
                    SingleFriendShip single = new SingleFriendShip();
                    single.MainCardId = mainId;
                    foreach (Friend friend in fm.friendList[g])
                    {
                        if (!friend.FriendShipIsOpen)
                        {
                            continue;
                        }
                        involved |= friend.TargetId == cardId;
                        single.ShipName = friend.Name;
                        single.items.Add(new ShipItem()
                        {
                            ShipIsOpen = friend.TargetOpen,
                            ShipCardId = friend.TargetId,
                            ShipPropertyType = friend.TargetType,
                            ShipPropertyValue = friend.TargetValues
                        });
                    }
                    if (involved)
                    {
                        FriendShipActiveItems.Add(single);
                    }
                }
            }
            return FriendShipActiveItems.Count > 0;
        }
    }
}
