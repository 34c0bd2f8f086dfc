/*
 * Lists the cards returned by the tower data's getBuffListData as rows in a scroll view, reusing
 * row objects across openings. Each time the panel is shown, CreateList grows or shrinks the
 * pooled rows to match the card count, fills each row and then resets the scroll view and grid
 * layout.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using DataMgr;
using Client.Data;

namespace UI
{
    public class UiQCTSelectHeroPanel : PanelBase
    {
        private const PanelID id = PanelID.QCTHeroList;
        private GameObject item;
        private UIScrollView view;
        private UIGrid grid;
        private UIDragScrollView dragView;
        /// <summary>
        /// Rows are kept between showings and reused, so only the difference in count is created or
        /// destroyed.
        /// </summary>
        List<QCTHeroListItem> items = new List<QCTHeroListItem>();

        public override PanelID GetPanelID()
        {
            return PanelID.QCTHeroList;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            item=prefabs[1];
            SetVisible(false);
            view = PanelTools.Find<UIScrollView>(Root, "ScrollView");
            grid = PanelTools.Find<UIGrid>(Root, "ScrollView/Grid");
            dragView = PanelTools.Find<UIDragScrollView>(Root, "ScrollView");
        }

        protected override void onShow()
        {
            base.onShow();
            GameUIManager.me.SetUIPanelDepth(view.gameObject);
            CreateList();
        }

        void CreateList()
        {
            List<Card> cards = DataManager.getQCTdata().getBuffListData();
            Debuger.Log("英雄数量："+cards.Count+"显示数量："+items.Count);
            // Adds or removes rows to match, e.g. 8 cards and 5 rows adds 3, while 3 cards and 5
            // rows destroys the first 2.
            if (cards.Count > items.Count)
            {
                int addCount = cards.Count - items.Count;
                for (int i = 0; i < addCount; i++)
                {
                    QCTHeroListItem _item = new QCTHeroListItem();
                    // Each new row receives the panel's close handler as its callback.
                    _item.Init(PanelTools.AddChild(grid.gameObject.gameObject, item), OnCloseBtnClick);
                    items.Add(_item);
                }
            }
            else
            {
                int destoryCount = items.Count - cards.Count;
                for (int i = 0; i < destoryCount; i++)
                {
                    items[0].DesThis();
                    items.RemoveAt(0);
                }
            }

            // Dragging is turned on only above six rows; each row is also told whether scrolling
            // is active.
            dragView.enabled = items.Count <= 6 ? false : true;
            for (int i = 0; i < items.Count; i++)
            {
                // Rows and cards are paired by index, which the resizing above makes equal in
                // count.
                items[i].UpdateShow(cards[i], items.Count > 6);
            }

            // The scroll position is reset before the grid is repositioned; repositionNow asks the
            // grid to lay out again as well.
            view.ResetPosition();
            grid.Reposition();
            grid.repositionNow = true;
        }
    }
}
