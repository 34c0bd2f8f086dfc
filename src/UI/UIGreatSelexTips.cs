/*
 * Shows a tips panel for the selected seaway defender, filled from the `SelectWays` message in the
 * seaway data. `Initimp` binds the name, level and labour labels, binds six card slots and the
 * background click, then hides the root. Every time the panel is shown, `onShow` calls
 * `UpdateGridList` to rebuild the content from the current message. Type-1 cards fill slots 0–4 in
 * the order they arrive, and a type-2 card takes slot 5. Clicking the background hides the panel
 * again.
 */
namespace UI
{
    using Client.Data;
    using Net.Data;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Client;

    public class UIGreatSelexTips : PanelBase
    {
        private const PanelID id = PanelID.GreatSelectWayTips;
        private UILabel Name;
        private UILabel level;
        private UILabel labour;

        /// <summary>
        /// Indices 0–4 hold type-1 cards in arrival order; index 5 is kept for the type-2 card.
        /// </summary>
        private GridItem[] carditem = new GridItem[6];
		public UIGreatSelexTips() : base()
		{
		}

        public override string GetResPath()
        {
            return "UiSeawaySelectWayTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GreatSelectWayTips;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            this.Name = PanelTools.Find<UILabel>(this.Root, "Name");
            this.level = PanelTools.Find<UILabel>(this.Root, "DengJi");
            this.labour = PanelTools.Find<UILabel>(this.Root, "GongHui");
            for (int i = 0; i < 6; i++)
            {
                // Child names are 1-based, so UiGridItem1..UiGridItem6 map to indices 0..5.
                this.carditem[i] = PanelTools.Find<GridItem>(this.Root, "ZhenRong/UiGridItem" + (i + 1));
            }
            UIEventListener.Get(PanelTools.Find(this.Root, "clickbg")).onClick = new UIEventListener.VoidDelegate(this.OnBgClick);
            this.Root.SetActive(false);
        }

        protected override void onShow()
        {
            base.onShow();
            this.UpdateGridList();
        }

        public void UpdateGridList()
        {
            int index = 0;
            bool flag = false;
            // The message is read again on every show, so `SelectWays` must already hold the
            // defender to display before the panel becomes visible.
            SeawayIslandDefendmsg msg = DataMgr.DataManager.getSeawayData().SelectWays;
            Net.Data.Card[] cards = msg.PVP.Cards;
            this.Name.text = msg.Island.Nick;
            // For example, a `TeamLevel` of 12 is shown as "LV.12".
            this.level.text = $"LV.{msg.Island.TeamLevel}";
            // Both null and empty count as having no labour value and show the fixed text
            // `Name770`; otherwise `Name771` is used as a prefix to the value.
            if (msg.Island.Labour == string.Empty || msg.Island.Labour == null)
            {
                this.labour.text = Singleton<StringManager>.me.GetById(StringIndex.Name770);
            }
            else
            {
                this.labour.text = Singleton<StringManager>.me.GetById(StringIndex.Name771) + msg.Island.Labour;
            }
            // `index` counts only the type-1 cards placed so far, so null entries and other types
            // leave no gaps among slots 0–4.
            for (int i = 0; i < cards.Length; i++)
            {
                Net.Data.Card card = cards[i];
                if (card != null)
                {
                    if (card.Type == 1)
                    {
                        Client.Data.Card data = new Client.Data.Card();
                        this.carditem[index].gameObject.SetActive(true);
                        data.card = card;
                        data.data = Singleton<Table<CardTableData>>.me.GetById(card.Id);
                        this.carditem[index].UpdateEnemyDis(data);
                        index++;
                    }
                    if (card.Type == 2)
                    {
                        Client.Data.Card card3 = new Client.Data.Card();
                        this.carditem[5].gameObject.SetActive(true);
                        CardTableData data2 = Singleton<Table<CardTableData>>.me.GetById(card.Id);
                        card3.card = card;
                        card3.data = data2;
                        this.carditem[5].UpdateEnemyDis(card3);
                        flag = true;
                    }
                }
            }
            // Slots are reused between shows, so leftover slots are hidden to clear old cards;
            // with three type-1 cards, slots 3 and 4 are hidden.
            for (int j = index; j < 5; j++)
            {
                this.carditem[j].gameObject.SetActive(false);
            }
            // `flag` is set only when a type-2 card was placed, so slot 5 is hidden otherwise.
            if (flag == false)
            {
                this.carditem[5].gameObject.SetActive(false);
            }
        }

        private void OnBgClick(GameObject go)
        {
            base.SetVisible(false);
        }
    }
}
