/*
 * Holds the state behind the card advancement screen: which card is shown, its position in a
 * shared card list, the active tab, and a cloned snapshot of the card. Navigation writes the
 * position back to `Singleton<UiCardData>.me.index` and re-fetches the card from `CardList` by id,
 * so other screens see the same selection. The `mType` getter decides between the TuPo and
 * CardQuality views from the shown card. It also answers red-dot, collectability and
 * quality-colour queries for the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Client;

namespace Client.Data
{
    public class UiCardAdvancedData
    {
        /// <summary>
        /// Position in `getHeroListCards()`, kept equal to `UiCardData.index` after each move.
        /// </summary>
        private int index = 0;
        public Card m_showCard;//当前展示脚色的详细信息
        private TupoData m_tupoData;
        private StrengthenData m_strData;
        private EnchantData m_enchantData;
        public int ItemIndex = 1;//当前展示阶数
        /// <summary>
        /// Five colours, chosen by `getColorIndex`, so the array must keep exactly five entries.
        /// </summary>
        private Color[] colors = new Color[]{Color.white,new Color(0.7058824f,1f,0.3137255f),new Color(0.3137255f,0.9019608f,1f),new Color(0.9019608f,0.3372549f,1f),new Color(1f,0.84313726f,0.3137255f)};

        public bool isMaster;
        private Card copyCard;
        public int fp;
        public UiCardAdvancedData()
        { 
        }

        //由进化去弹界面，就让弹界面变为强化
        public void ChangeStrengthRed()
        {
            m_showCard.enchantRed = true;
        }


        /// <summary>
        /// Snapshots the shown card and its `Fp` so they can be compared later; `getCopyCard`
        /// returns null until this has run.
        /// </summary>
        public void setCopyCard()
        {
            copyCard = m_showCard.Clone();
            fp = m_showCard.card.Fp;
        }

        public Card getCopyCard()
        {
            return copyCard;
        }

        private UiAdvancedType mtype;

        //如果不能突破，那么显示为进化界面
        public UiAdvancedType mType
        {
            set 
            {
                mtype = value; 
            }
            get
            {
                if(mtype == UiAdvancedType.TuPo || mtype == UiAdvancedType.CardQuality)
                {
                    if (TupoData.isCanTuPo(DataMgr.DataManager.getUiCardAdvancedData().m_showCard))
                    {
                        return UiAdvancedType.CardQuality;
                    }
                    else
                    {
                        return UiAdvancedType.TuPo;
                    }
                }
                return mtype;
            }
        }

        public void Init()
        {
            m_tupoData = new TupoData();
            m_strData = new StrengthenData();
            m_enchantData = new EnchantData();
            // Goes through the setter, so the stored tab is TuPo, but reads still resolve through
            // the card check.
            mType = UiAdvancedType.TuPo;
        }

        public TupoData getTupoData()
        {
            return m_tupoData;
        }

        public StrengthenData getStrengthenData()
        {
            return m_strData;
        }

        public EnchantData getEnchantData()
        {
            return m_enchantData;
        }

        public List<Card> getHeroListCards()
        {
            return Singleton<UiCardData>.me.m_FixCardList;
        }

        public void initIndex()
        {
            index = Singleton<UiCardData>.me.index;
        }

        public void setIndex(int index)
        {
            this.index = index;
        }

        /// <summary>
        /// Wraps forward. With 5 cards, index 4 becomes 5 and then 0.
        /// </summary>
        public void NextIndex()
        {
            index++;
            if (index >= getHeroListCards().Count)
            {
                index = 0;
            }
            Singleton<UiCardData>.me.index = index;
            getShowCard();
        }

        /// <summary>
        /// Wraps backward. With 5 cards, index 0 becomes -1 and then 4.
        /// </summary>
        public void PreIndex()
        {
            index--;
            if (index < 0)
            {
                index = getHeroListCards().Count-1;
            }
            Singleton<UiCardData>.me.index = index;
            getShowCard();
        }

        //获取点前显示的表
        public Card getShowCard()
        {
            // A -1 left by `updatreShowCard`'s `IndexOf` is clamped to the first card here.
            if (index < 0)
            {
                index = 0;
            }
            // Only the id is taken from the list entry; the returned card comes from `CardList`.
            int id = getHeroListCards()[index].data.Id;
            m_showCard = Singleton<CardList>.me.GetSingleCard(id);
            return m_showCard;
        }

        //刷新之后根据ID获取显示脚色
        public Card updatreShowCard()
        {
            // The list is rebuilt before `IndexOf`, so the index is looked up in the fresh list.
            // It is -1 when the fetched card is not an element of it.
            m_showCard = Singleton<CardList>.me.GetSingleCard(m_showCard.data.Id);
            UPdateCardList();
            index = getHeroListCards().IndexOf(m_showCard);
            Debuger.Log("updatreShowCard:-----index-----:" + index);
            Singleton<UiCardData>.me.index = index;
            return m_showCard;
        }


        //更新脚色列表
        public void UPdateCardList()
        {
            // Copies the current `CardList.cards` into a new list, so later changes to that
            // collection do not reorder the navigation list until this runs again.
            Singleton<UiCardData>.me.m_FixCardList =new List<Card>(Singleton<CardList>.me.cards);
        }

        public Color getColorValue(int quality)
        {
            // Example: quality 5 maps to index 2, which returns `colors[2]`.
            return colors[getColorIndex(quality)];
        }

        /// <summary>
        /// True if any of the player's instance keys has a row whose `Drop1`–`Drop5` table lists
        /// the item. It stops at the first match and returns false when the player has no
        /// instances.
        /// </summary>
        public bool IsCanCollect(int itemid)
        {
            List<int> keys = new List<int>(Singleton<UserData>.me.player.Instance.Instances.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                BattleClient.InstanceData data = Singleton<Table<BattleClient.InstanceData>>.me.GetById(keys[i]);
                if (isContainsDropID(data.Drop1, itemid))
                {
                    return true;
                }
                else if (isContainsDropID(data.Drop2, itemid))
                {
                    return true;
                }
                else if (isContainsDropID(data.Drop3, itemid))
                {
                    return true;
                }
                else if (isContainsDropID(data.Drop4, itemid))
                {
                    return true;
                }
                else if (isContainsDropID(data.Drop5, itemid))
                {
                    return true;
                }
            }
            return false;
        }

        //判断进化强化附模界面红点
        public bool CheckRedPoint(Card _card, UiAdvancedType m_type)
        {
            if (m_type == UiAdvancedType.Strengthen)
            {
                return StrengthenData.IsShowRedPoint(_card);
            }
            for (int i = 1; i <= 4; i++)
            {
                if (m_type == default(UiAdvancedType))
                {
                    if (TupoData.IsShowRedPoint(_card, i) || EnchantData.IsShowRedPoint(_card, i))
                    {
                        return true;
                    }
                }
                else if (m_type == UiAdvancedType.TuPo)
                {
                    if (TupoData.IsShowRedPoint(_card, i))
                    {
                        return true;
                    }
                }
                else
                {
                    if (EnchantData.IsShowRedPoint(_card, i))
                    {
                        return true;
                    }
                }
            }
            if (m_type == default(UiAdvancedType) && StrengthenData.IsShowRedPoint(_card))
            {
                return true;
            }
            return false;
        }

        private bool isContainsDropID(int dropid,int itemid)
        {
            // A drop id with no table row counts as not containing the item.
            DropItemData data = Singleton<Table<DropItemData>>.me.GetById(dropid);
            if (data != null)
            {
                for (int i = 0; i < data.Items.Length; i++)
                {
                    if (data.Items[i] == itemid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The ranges are: below 2 gives 0, 2–3 gives 1, 4–6 gives 2, 7–10 gives 3, and 11 or more
        /// gives 4.
        /// </summary>
        public int getColorIndex(int quality)
        {
            if (quality < 2)
            {
                return 0;
            }
            if (quality < 4)
            {
                return 1;
            }
            if (quality < 7)
            {
                return 2;
            }
            if (quality < 11)
            {
                return 3;
            }
            return 4;
        }
    }
}
