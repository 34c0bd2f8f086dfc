/*
 * Sets up the crusade formation panel on top of UIGridBase. Hero and god lists come from CardList,
 * and the working grid array m_gridTempArr is seeded from the player's Expd.Embattle. Five upper
 * hero slots are built once and refilled by UpdateInstanceUpGridHero from consecutive grid
 * entries, while god-animal slots map to grid indexes 6 to 10. Clicks on list items go through
 * OnClickCard, which stops dead cards before the base placement logic. Drag-drop events land in
 * OnGridDrogLaterUpdate, which refreshes the slots or switches the tab buttons, and on show at
 * most one of two aid-hero guides is started.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using SLG;

namespace UI
{
    /// <summary>
    /// 十字军副本布阵
    /// </summary>
	public class UIGrid1Crusade : UIGridBase
	{
        const PanelID id = PanelID.GridCrusadePanel;

        public UIGrid1Crusade ()
        {
		}
        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.GridCrusadePanel;
        }

        protected override void initCardList()
        {
            // Recommendation markers are off here, and the formation is read from the player's
            // crusade embattle data rather than from a saved local layout.
            isShowTuiJian = false;
            pListAllGodCards = new List<Card>(Singleton<CardList>.me.mGodCards.ToArray());
            pListAllCards = new List<Card>(Singleton<CardList>.me.cards.ToArray());
            // Only the hero list is sorted; god cards keep the order they have in CardList.
            pListAllCards.Sort (Utils.CompareByHeroCards);
            GameData.Ins.m_gridTempArr = UtilsGrid.GetBattleGrids(Singleton<UserData>.me.player.Expd.Embattle);
        }

        //====================================================================
        // 实例化出属于自己的卡片
        protected override void InitGridItems(bool isShowLock)
        {
            // Builds the five fixed upper slots; they start empty, their drag component neither
            // clones nor drags, and a click on them switches to the hero tab.
            for (int i = 0; i < 5; i++) {
                GameObject item = PanelTools.AddChild(m_gridUpCardParent, m_prefab_0);
                item.name = "herocard" + i;
                item.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                item.transform.position = UpGridCardPos [i].transform.position;
                // The position is copied in world space from the anchor, then raised 10 local
                // units.
                item.transform.localPosition += new Vector3 (0, 10, 0);
                item.GetComponent<UIGrid1Item> ().ResetForDrag (false);
                UiGridDragDropItem di = item.AddComponent<UiGridDragDropItem>();
                di.cloneOnDrag = false;
                di.IsDragDrop = false;

                UpGridCard.Add(item);
                UIEventListener.Get(item).onClick = ChangeTabToHero;
            }
        }

        //====================================================================
        // 清扫副本之后，的布阵页面
        protected override void onShow()
        {
            base.onShow();
            GuideAidCardOne guidBase = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroOne) as GuideAidCardOne;
            guidBase.setGridBase(this);
            // Only one guide runs, because the second aid guide is checked only when the first
            // does not fit its conditions.
            if (guidBase.IsFitCondition())
                guidBase.ProcessGuide();
            else
            {
                GuideAidCardTwo guidTwo = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroTwo) as GuideAidCardTwo;
                guidTwo.setGridBase(this);
                if (guidTwo.IsFitCondition())
                    guidTwo.ProcessGuide();
            }
        }

        //====================================================================
        // 英灵格子的添加
        protected override void Additem(Card pCard,int index)
        {
            GameObject item = PanelTools.AddChild(m_scrollGrid, m_prefab_0);
            item.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            // Six-column layout spaced 120 apart horizontally and 170 vertically; for example,
            // index 7 lands in column 1, row 1, at (-170, -120).
            item.transform.localPosition = new Vector3(-290 + 120 * (index % 6), 50 - 170 * (index / 6), 0);
            item.name = "UiGridItem_" + pCard.data.Id;
            item.AddComponent<UIDragScrollView>();
            UIGrid1Item uiGridItem = item.GetComponent<UIGrid1Item>();
            uiGridItem.InitData(pCard,OnClickCard,true);
            uiGridItem.SetShow(pCard,isShowTuiJian,false,true);
            uiGridItem.SetShowForCrusade(pCard,false);
            uiGridItem.SetCLickBattle(getIsExsit(pCard.data.Id),getType(pCard.data.Id));
            // Keyed by card id, so a repeated id replaces the earlier entry; OnGridDrogLaterUpdate
            // scans this map.
            AllCreateItem[pCard.data.Id] = item;
        }

        // 点击上阵的回调
        protected override void OnClickCard(GameObject go, int id, bool isDead, bool isBattle)
        {
            UIGrid1Item itemCurret = go.GetComponent<UIGrid1Item>();
            // Dead cards are never passed to the base, so they cannot be placed; the tip text
            // depends on whether the card type is 2.
            if (isDead)
            {
                if (itemCurret.Card.data.Type == 2)
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name157), 2);
                else
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name158), 2);
            }
            else
            {
                int[] ArrGrid;
                ArrGrid = GameData.Ins.m_gridTempArr;
                base.OnClickCard(go, id, isDead, isBattle);
            }
        }

        // 刷新上面英雄卡牌
        protected override void UpdateInstanceUpGridHero()
        {
            UpdatePower();
            int[] arr = GameData.Ins.m_gridTempArr;
            int[] idArr = GetGridInts(arr);
            // Every slot of both kinds is hidden first, so after the refresh only the current
            // tab's slots are visible.
            for (int i = 0; i < m_godAnimalGrid.Count; i++)
            {
                m_godAnimalGrid[i].SetActive(false);
            }

            for (int j = 0; j < UpGridCard.Count; j++)
            {
                UpGridCard[j].SetActive(false);
            }
            if (m_tabType == Tabtype.godAnimal)
            {
                // God slots read grid indexes 6 to 10, so m_godAnimalGrid[0] shows idArr[6],
                // m_godAnimalGrid[4] shows idArr[10].
                for (int id = 6; id < 11; id++)
                {
                    m_godAnimalGrid[id-6].SetActive(true);
                    UIGrid1Item item = m_godAnimalGrid[id-6].GetComponent<UIGrid1Item>();
                    item.id = id;
                    Card card = Singleton<CardList>.me.GetSingleGodCard(idArr[id]);
                    InitGodUpGrid(card, m_godAnimalGrid[id-6]);
                }
                setGodAnimalSelect();
            }
            else
            {
                // Hero slots read five consecutive grid entries from the tab's start index; with
                // start s, slot i shows idArr[s + i], and a zero entry clears that slot.
                int m_index = getStartIndex(m_currentTabType);
                for (int i = 0; i < 5; i++)
                {
                    UpGridCard[i].SetActive(true);
                    UIGrid1Item item = UpGridCard[i].GetComponent<UIGrid1Item>();
                    item.id = i;
                    if (idArr[m_index] != 0)
                    {
                        Card card = Singleton<CardList>.me.GetSingleCard(idArr[m_index]);
                        item.Card = card;
                        item.SetShow(card,isShowTuiJian,false,true);
                        item.SetShowForCrusade(card,false);
                    }
                    else
                    {
                        item.Card = null;
                        item.ResetForDrag(false);
                    }
                    m_index++;
                    // Upper slots always have their battle mark cleared, whether they are filled
                    // or empty.
                    item.SetCLickBattle(false,0);
                }
            }
            setGodAnimalHeadIcon();
        }

        protected override bool OnGridDrogLaterUpdate(SLG.EventArgs msg)
        {
            if (IsVisible())
            {
                // A positive m_obj is taken as the id of a card that moved; zero or below only
                // triggers a refresh.
                if ((int)msg.m_obj > 0)
                {
                    int tPanelIndex1 = m_currentTabType == (int)Tabtype.hero ? (int)Tabtype.hero : (int)Tabtype.godAnimal;
                    // When the event's panel type differs from the current tab, the tab buttons
                    // are updated with that type minus one instead of refreshing the slots.
                    if (msg.m_type != tPanelIndex1)
                        updateBtnState(msg.m_type - 1);
                    else
                        UpdateInstanceUpGridHero();
                    // Clears the battle mark on list items whose card id matches the moved id.
                    foreach (KeyValuePair<int, GameObject> kvp in AllCreateItem)
                    {
                        GameObject test = kvp.Value;
                        UIGrid1Item item = test.GetComponent<UIGrid1Item>();
                        if (item.Card.data.Id == (int)msg.m_obj)
                            item.SetCLickBattle(false, 0);
                    }
                }
                else
                    UpdateInstanceUpGridHero();
            }
            // Reports the event as handled whether or not the panel is visible.
            return true;
        }

	}
}
