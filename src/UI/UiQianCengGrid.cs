/*
 * Adapts the shared hero-grid panel for the tower mode, where only cards whose profession is in
 * the tower's OnlyProf list may be used. initCardList builds the card lists and the working
 * formation in GameData.Ins.m_gridTempArr, clearing slots that hold a disallowed profession. The
 * overrides restrict tab switching, create the five upper slots and the scroll items, block dead
 * cards, and reapply the tower display after base refreshes. Drag-drop events go to
 * OnGridDrogLaterUpdate, which refreshes the slots or switches tab, then clears the battle mark on
 * the matching item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Client.Data;
using Common;

namespace UI
{
    public class UiQianCengGrid : UIGridBase
    {
        const PanelID id = PanelID.GridQianCengTa;
        List<int> OnlyType;
        public UiQianCengGrid()
            : base()
        {

        }

        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GridQianCengTa;
        }

        protected override void initCardList()
        {
            isShowTuiJian = false;
            // God cards are copied without the profession filter; only regular cards are filtered.
            pListAllGodCards = new List<Card>(Singleton<CardList>.me.mGodCards.ToArray());
            pListAllCards = new List<Card>();
            OnlyType = new List<int>(Singleton<UserData>.me.player.Tower.OnlyProf);
            List<Card> pListCards = Singleton<CardList>.me.cards;
            for (int i = 0; i < pListCards.Count;i++ )
            {
                if (OnlyType.Contains(pListCards[i].data.CardProf))
                {
                    pListAllCards.Add(pListCards[i]);
                }
            }
            pListAllCards.Sort(Utils.CompareByHeroCards);
            if (Singleton<UserData>.me.player.Tower.Embattle != null)
            {
                GameData.Ins.m_gridTempArr = UtilsGrid.GetBattleGrids(Singleton<UserData>.me.player.Tower.Embattle);
            }
            else
            {
                // Without a saved formation the working array starts as 21 zeros, and a zero means
                // no card in that slot.
                GameData.Ins.m_gridTempArr = new int[21];
            }

            // Only the first six entries are checked. Any card there whose profession is not
            // allowed is removed from the formation.
            for (int i = 0; i < 6;i++ )
            {
                if (GameData.Ins.m_gridTempArr[i] != 0)
                {
                    CardTableData carddata =  Singleton<Table<CardTableData>>.me.GetById(GameData.Ins.m_gridTempArr[i]);
                    if (!OnlyType.Contains(carddata.CardProf))
                    {
                        GameData.Ins.m_gridTempArr[i] = 0;
                    }
                }
            }

        }

        public override void onLeftTabClick(GameObject go)
        {
            _taskLeftBtn = go.GetComponent<GridLeftBtn>();
            // Tab id 0 is always allowed. Any other tab must match an allowed profession,
            // otherwise a tip is shown and the tab stays unchanged.
            if (!OnlyType.Contains(_taskLeftBtn.id)&&_taskLeftBtn.id!=0)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1073));
                return;
            }
            m_itemGo = null;
            m_scrollView.ResetPosition();
            updateLeftBtnState(_taskLeftBtn.id);
        }
        protected override void onShow()
        {
            base.onShow();
            
            // The second guide is considered only when the first guide's condition fails, so at
            // most one of them runs per show.
            GuideAidCardOne guideone = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroOne) as GuideAidCardOne;
            guideone.setGridBase(this);
            if (guideone.IsFitCondition())
            {
                guideone.ProcessGuide();
            }
            else
            {
                GuideAidCardTwo guidetwo = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroTwo) as GuideAidCardTwo;
                guidetwo.setGridBase(this);
                if (guidetwo.IsFitCondition())
                {
                    guidetwo.ProcessGuide();
                }
            }

        }
        protected override void InitGridItems(bool isShowLock)
        {
            // Creates five upper slots at 0.8 scale, each placed at the matching UpGridCardPos
            // world position and then raised 10 local units. Drag-drop is turned off on them, and
            // a click calls ChangeTabToHero.
            for (int i = 0; i < 5; i++)
            {
                GameObject itemToday = PanelTools.AddChild(m_gridUpCardParent, m_prefab_0);
                itemToday.name = "herocard" + i;
                itemToday.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                itemToday.transform.position = UpGridCardPos[i].transform.position;
                itemToday.transform.localPosition += new Vector3(0, 10, 0);
                UIGrid1Item uiitem = itemToday.GetComponent<UIGrid1Item>();
                uiitem.ResetForDrag(false);
                UiGridDragDropItem tmpDrag = itemToday.AddComponent<UiGridDragDropItem>();
                tmpDrag.cloneOnDrag = false;
                tmpDrag.IsDragDrop = false;
                UpGridCard.Add(itemToday);
                UIEventListener.Get(itemToday).onClick = ChangeTabToHero;
            }
        }

        protected override void Additem(Card pCard, int index)
        {
            GameObject item = PanelTools.AddChild(m_scrollGrid, m_prefab_0);
            item.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            // Items are laid out six per row, 120 apart horizontally and 170 apart vertically.
            // Index 7 lands in column 1, row 1, at (-170, -120).
            item.transform.localPosition = new Vector3(-290 + 120 * (index % 6), 50 - 170 * ((index / 6)), 0);
            item.name = "UiGridItem_" + pCard.data.Id;
            item.AddComponent<UIDragScrollView>();
            UIGrid1Item script = item.GetComponent<UIGrid1Item>();

            script.InitData(pCard, OnClickCard, true);
            script.SetShow(pCard, false, false, true);
            script.SetShowForQianCengTa(pCard, false);
            script.SetCLickBattle(getIsExsit(pCard.data.Id), getType(pCard.data.Id));
            // Items are keyed by card id, so a second card with the same id replaces the stored
            // object.
            AllCreateItem[pCard.data.Id] = item;
        }

        protected override void OnClickCard(GameObject go, int id, bool isDead, bool isBattle)
        {
            UIGrid1Item item = go.GetComponent<UIGrid1Item>();
            // A dead card shows a tip chosen by its Type and never reaches the base click
            // handling.
            if (isDead)
            {
                if (item.Card.data.Type == 2)
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name157), 2);
                }
                else
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name158), 2);
                }
                return;
            }
            base.OnClickCard(go, id, isDead, isBattle);
        }

         protected override void UpdateInstanceUpGridHero()
        {
            base.UpdateInstanceUpGridHero();
            // After the base refresh, each slot that holds a card gets the tower display applied
            // again.
            for (int i = 0; i < UpGridCard.Count; i++)
            {
                UIGrid1Item item = UpGridCard[i].GetComponent<UIGrid1Item>();
                if (item.Card != null)
                {
                    item.SetShowForQianCengTa(item.Card, false);
                }
            }
        }

        protected override bool OnGridDrogLaterUpdate(SLG.EventArgs msg)
        {
            if (IsVisible())
            {
                // A positive m_obj is read as a card id. If the event type differs from the
                // current tab type (2 for tab 2, otherwise 1), the tab switches to m_type minus 1;
                // if not, only the slots refresh. Either way, the matching scroll item then loses
                // its battle mark.
                if ((int)msg.m_obj > 0)
                {
                    int type = m_currentTabType == 2 ? 2 : 1;
                    if (msg.m_type != type)
                    {
                        updateBtnState(msg.m_type - 1);
                    }
                    else
                    {
                        UpdateInstanceUpGridHero();
                    }
                    foreach (var item in AllCreateItem)
                    {
                        GameObject obj = item.Value;
                        UIGrid1Item script = obj.GetComponent<UIGrid1Item>();
                        if (script.Card.data.Id == (int)msg.m_obj)
                        {
                            script.SetCLickBattle(false, 0);
                        }
                    }
                    
                }
                else
                {
                    UpdateInstanceUpGridHero();
                }
            }
            // Returns true in every case, including when the panel is hidden.
            return true;
        }
    } 
}
