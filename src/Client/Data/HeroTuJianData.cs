/*
 * Holds the state behind the hero catalogue view. It keeps a cache of card table rows of type 1, a
 * list of hero cards copied from UiListHeroData, and which entry of that list is shown. Init must
 * run before the other methods because it creates the dictionary and the list. InitCardData(int)
 * or NextOrPreData sets showCard and nIndex over the cards list, and IsMax reports whether the
 * index is at either end so that paging stops there.
 */
using System.Collections;
using System.Collections.Generic;
using Common;

namespace Client.Data
{
    public class HeroTuJianData
    {
        /// <summary>
        /// Card table rows keyed by Id. getData fills it once with Type 1 rows only, and Add throws
        /// if two such rows share an Id.
        /// </summary>
        public Dictionary<int, CardTableData> allCards;

        public bool IsFromHeroList = false;

        public Card showCard;

        public Card curCard;

        public List<Card> cards;

        /// <summary>
        /// Position of showCard within cards. InitCardData(int) sets it and NextOrPreData moves it
        /// one step at a time.
        /// </summary>
        public int nIndex; 

        public void Init()
        {
            allCards = new Dictionary<int, CardTableData>();
            cards = new List<Card>();
        }

        public void getData()
        {
            // The table is read only while the cache is empty, so later calls reuse the first
            // load.
            if (allCards.Count == 0)
            {
                ArrayList data =  Singleton<Table<CardTableData>>.me.GetAllData();
                for (int i = 0; i < data.Count; i++)
                {
                    CardTableData card = data[i] as CardTableData;
                    if (card.Type.Equals(1))
                    {
                        allCards.Add(card.Id, card);
                    }
                }
            }
        }

        public void getCards()
        {
            cards.Clear();
            // An empty hero list gets Select(1,false) first, and whatever the list then holds is
            // copied.
            if (Singleton<UiListHeroData>.me.mHerolist.Count == 0)
            {
                Singleton<UiListHeroData>.me.Select(1,false);
            }
            // Heroes come first and fragments after, so indices at or past mHerolist.Count point
            // into fragment entries.
            cards.AddRange(Singleton<UiListHeroData>.me.mHerolist);
            cards.AddRange(Singleton<UiListHeroData>.me.m_HeroFraglist);
        }

        public void InitCardData(Card card)
        {
            showCard = card;
            // This changes the passed Card itself: a card whose card.Id is 0 gets Quality 1.
            if (showCard.card.Id == 0)
            {
                showCard.card.Quality = 1;
            }
        }

        public void InitCardData(int cardid)
        {
            getCards();
            // If no entry's data.Id matches, showCard and nIndex keep their previous values.
            for (int i = 0; i < cards.Count; i++)
            {
                if (cardid == cards[i].data.Id)
                {
                    showCard = cards[i];
                    nIndex = i;
                    break;
                }
            }
        }

        public Card GetShowCard(int cardid)
        {
            getCards();
            for (int i = 0; i < cards.Count; i++)
            {
                if (cardid == cards[i].data.Id)
                {
                    curCard = cards[i];
                    return curCard;
                }
            }
            return null;
        }

        /// <summary>
        /// Moves nIndex one step and shows that card, or returns false without moving when already
        /// at the end in that direction. Example: with 3 cards and nIndex 2, a next call finds
        /// IsMax(true) true and returns false.
        /// </summary>
        public bool NextOrPreData(bool _next)
        {
            if (_next)
            {
                if (IsMax(true))
                {
                    return false;
                }
                nIndex++;
                InitCardData(cards[nIndex]);
                return true;
            }
            else
            {
                if (IsMax(false))
                {
                    return false;
                }
                nIndex--;
                InitCardData(cards[nIndex]);
                return true;
            }
        }

        /// <summary>
        /// true tests for the last index (Count-1) and false for index 0. With an empty list the
        /// last index is -1.
        /// </summary>
        public bool IsMax(bool ismax)
        {
            if (ismax)
            {
               return nIndex == cards.Count-1; 
            }
            return nIndex == 0;
        }
   
    }
}
