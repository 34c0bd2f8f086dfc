/*
 * Shows friendship activations one at a time from a queue held by the friendship data. Each show
 * removes the first queued entry and displays its main card. The entry's partner cards go into up
 * to three ActiveItem slots. The bonuses of the owned partners are totalled per property type and
 * shown as one line. A message is chosen by whether every partner is owned. Closing shows this
 * panel again while entries remain, and otherwise calls ac.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;

using UnityEngine;

namespace UI
{
    public class UIFriendActive : PanelBase
    {
        private const PanelID id = PanelID.UiFriendActivationPanel;

        private UILabel labelName;
        private GameObject labelActive;
        private GameObject labelActiveAll;
        private UILabel labelBeActiveCard;
        private UILabel labelAllAddValue;

        private GameObject objContent;

        private GameObject objCard2;
        private GameObject objCard3;
        private GameObject objCard4;

        private UISprite spIcon1;
        private UISprite spKuang1;
        private UILabel labelName1;

        /// <summary>
        /// Wrappers for the Card2 to Card4 slots; SetUiShow indexes them by item position, so an
        /// entry can hold at most three items.
        /// </summary>
        private ActiveItem[] activeItems = new ActiveItem[3];
        private UITexture m_tex;
        /// <summary>
        /// Invoked by OnCloseBtnClick once the activation queue is empty, so it must be assigned
        /// before that close.
        /// </summary>
        public System.Action ac;

        #region Abstract function
        public override string GetResPath()
       {
        return "UiBindingActivation.prefab";
       }

        public override PanelID GetPanelID()
        {
            return id;
        }
        #endregion

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_tex = PanelTools.Find<UITexture>(Root, "Tatel/Texture");
            // The texture is set once at init, not on each show.
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Card/ChiBang", "ChiBang");
            labelName = PanelTools.Find<UILabel>(Root, "Name/Name1");
            labelActive = PanelTools.Find(Root, "Name/Activate");
            labelActiveAll = PanelTools.Find(Root, "Name/ActivateAll");
            labelBeActiveCard = PanelTools.Find<UILabel>(Root, "Acquire/HuoDe");
            labelAllAddValue = PanelTools.Find<UILabel>(Root, "ZongShuXing/ShuXing1");
            objContent = PanelTools.FindChild(Root, "3");

            objCard2 = PanelTools.Find(Root, "3/Card2");
            objCard3 = PanelTools.Find(Root, "3/Card3");
            objCard4 = PanelTools.Find(Root, "3/Card4");

            spIcon1 = PanelTools.Find<UISprite>(Root, "3/Card1/Icon");
            spKuang1 = PanelTools.Find<UISprite>(Root, "3/Card1/Kuang");
            labelName1 = PanelTools.Find<UILabel>(Root, "3/Card1/Name");
            activeItems[0] = new ActiveItem(objCard2);
            activeItems[1] = new ActiveItem(objCard3);
            activeItems[2] = new ActiveItem(objCard4);
            m_clostBtn = PanelTools.FindChild(Root, "Di");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            SetUiShow();
        }

        private void SetUiShow()
        {
            // Each show takes the queue head and removes it, so the queue must be non-empty when
            // the panel opens, and every show consumes exactly one entry.
            UiFriendShipData.SingleFriendShip single = DataManager.getFriendShipData().FriendShipActiveItems[0];
            DataManager.getFriendShipData().FriendShipActiveItems.RemoveAt(0);
            Card mainCardData = CardList.me.GetSingleCard(single.MainCardId);

            labelName.text = single.ShipName;
            spIcon1.spriteName = UiCardData.me.GetCardIconName(mainCardData.data.Id, mainCardData.data.Card2DFigure);
            labelName1.text = mainCardData.data.CardName;
            spKuang1.spriteName = CardUtils.getQualityBoxName(mainCardData.card.Quality);

            Dictionary<int, int> addValue = new Dictionary<int, int>();
            bool isAllActive = true;
            string noActiveCardNames = string.Empty;
            for (int i = 0; i < single.items.Count; i++)
            {
                string cardName;
                int value = activeItems[i].SetUIShow(single.items[i].ShipIsOpen, single.items[i].ShipCardId, single.items[i].ShipPropertyType, single.items[i].ShipPropertyValue, out cardName);
                // A positive value adds to the running total for its property type; for example,
                // two type-3 partners worth 50 and 30 give addValue[3] = 80. A zero value means
                // the partner card is not owned, so the all-active flag is cleared.
                if (value > 0)
                {
                    addValue[single.items[i].ShipPropertyType] = addValue.ContainsKey(single.items[i].ShipPropertyType) ? addValue[single.items[i].ShipPropertyType] + value : value;
                }
                else if (value == 0)
                {
                    isAllActive = false;
                }

                // SetUIShow returns an empty name for unowned cards, so this list collects only
                // the owned partner names, joined with "、".
                if (cardName != string.Empty)
                    noActiveCardNames += noActiveCardNames == string.Empty ? cardName : "、" + cardName;
            }

            // Slots beyond the entry's item count are hidden.
            for (int i = single.items.Count; i < 3; i++)
            {
                activeItems[i].SetUIShowHide();
            }

            // Shifts the row right by 90 for each missing slot: three items give x = 0, two give
            // 90 and one gives 180.
            objContent.transform.localPosition = new Vector3(90 * (3 - single.items.Count), 6, 0);
            string proname = string.Empty;
            foreach (KeyValuePair<int, int> v in addValue)
            {
                // Types 7 and 6 are divided by 100 and shown as a percentage (250 becomes "2.5%
                // "); other types are shown as the raw value. Each part ends with a space.
                proname += UserData.me.GetpropertyById(v.Key) + "+" + ((v.Key == 7 || v.Key == 6) ? (v.Value / 100f).ToString() + "% " : v.Value + " ");
            }
            labelAllAddValue.text = proname;

            // String Name1333 is used when every partner is owned and Name1332 otherwise; both are
            // filled with the collected names and the main card's name.
            labelBeActiveCard.text = isAllActive ? string.Format(StringManager.me.GetById(StringIndex.Name1333), noActiveCardNames, mainCardData.data.CardName) : string.Format(StringManager.me.GetById(StringIndex.Name1332), noActiveCardNames, mainCardData.data.CardName);
            labelActive.SetActive(!isAllActive);
            labelActiveAll.SetActive(isAllActive);
        }


        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            // Switching back to this same panel shows it again, and that show consumes the next
            // queued entry.
            if (DataManager.getFriendShipData().FriendShipActiveItems.Count > 0)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UiFriendActivationPanel);
            }
            else
            {
                ac();
            }
        }

        private class ActiveItem
        {
            private GameObject go;
            private UISprite spIcon2;
            private UISprite spKuang2;
            private UILabel labelName2;
            private UILabel labelAdd2;
            private GameObject labelAddNo2;

            public ActiveItem(GameObject go)
            {
                this.go = go;
                spIcon2 = PanelTools.FindChild<UISprite>(go, "Icon");
                spKuang2 = PanelTools.FindChild<UISprite>(go, "Kuang");
                labelName2 = PanelTools.FindChild<UILabel>(go, "Name");
                labelAdd2 = PanelTools.FindChild<UILabel>(go, "ShuXing");
                labelAddNo2 = PanelTools.FindChild(go, "Zi");
            }

            /// <summary>
            /// An unowned card is drawn from table data with the grey head atlas and the quality-1
            /// frame, and returns 0 with an empty name. An owned card uses the normal atlas and its
            /// own quality frame, and returns addvalue[Quality - 1]; for example, quality 3 reads
            /// index 2.
            /// </summary>
            public int SetUIShow(int isopen, int cardId, int addtype, int[] addvalue, out string haveCardName)
            {
                go.SetActive(true);
                int value = 0;
                Card addCard = CardList.me.GetSingleCard(cardId);
                if (addCard == null)
                {
                    CardTableData card1 = Singleton<Table<CardTableData>>.me.GetById(cardId);
                    spIcon2.spriteName = UiCardData.me.GetCardIconName(card1.Id, card1.Card2DFigure);
                    spIcon2.atlas = Game.Ins.m_atlasALlPrefab.atlasCardheadGrey;
                    spKuang2.spriteName =CardUtils.getQualityBoxName(1);
                    labelName2.text = card1.CardName;
                    labelAddNo2.SetActive(true);
                    value = 0;
                    haveCardName = string.Empty;
                }
                else
                {
                    spIcon2.spriteName = UiCardData.me.GetCardIconName(addCard.data.Id, addCard.data.Card2DFigure);
                    spIcon2.atlas = Game.Ins.m_atlasALlPrefab.atlasCardhead;
                    spKuang2.spriteName =CardUtils.getQualityBoxName(addCard.card.Quality);
                    labelName2.text = addCard.data.CardName;
                    value = addvalue[addCard.card.Quality - 1];
                    labelAddNo2.SetActive(false);
                    haveCardName = addCard.data.CardName;
                }
                // The per-slot bonus label is hidden whether or not the card is owned.
                labelAdd2.gameObject.SetActive(false);
                return value;
            }

            public void SetUIShowHide()
            {
                go.SetActive(false);
            }
        }
    }
}
