/*
 * Shows the selected card's four gem slots, read from UiCardData's mainPanel.gems, and lets the
 * user page between cards with left and right buttons. Each slot is a UINewGemItem, which handles
 * its own locked, empty and filled states and click routing.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
namespace UI
{
    /// <summary>
    /// 宝石的页面
    /// </summary>
    public class GemstoneShowPanel : PanelBase
    {
        PanelID id = PanelID.GemStoneShow;

        UITexture modelTexture;
        UINewGemItem[] gemItems;
        GameObject btnButtonLeft, btnButtonRight;

        public override string GetResPath()
        {
            return "GemstoneMain1";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            // Four slots, bound to children ItemIcon1 to ItemIcon4 with slot index 0 to 3.
            gemItems = new UINewGemItem[4];
            for (int i = 0; i < gemItems.Length; i++)
            {
                gemItems[i] = new UINewGemItem(PanelTools.Find(Root, "ItemIcon" + (i + 1)), i,false);
            }
            m_clostBtn = PanelTools.Find(Root, "ButtonBack");
            modelTexture = PanelTools.Find<UITexture>(Root, "CardModa");

            btnButtonLeft = PanelTools.Find(Root, "ButtonLeft");
            btnButtonRight = PanelTools.Find(Root, "ButtonRight");

            UIEventListener.Get(btnButtonLeft).onClick = ((GameObject go) => { BtnChangeHandle(go); });
            UIEventListener.Get(btnButtonRight).onClick = ((GameObject go) => { BtnChangeHandle(go); });
            
          
            SetVisible(false);
         }

        protected override void onShow()
        {
            base.onShow();
            UpdateGems();
        }

        Card card
        {
            get
            {
                return Singleton<UiCardData>.me.card;
            }
        }
        public void UpdateGems()
        {
          
            for (int i = 0; i < gemItems.Length; i++)
            {
                // mainPanel.gems must hold at least four entries. A null entry shows the slot as
                // empty, or as locked if the card's level is too low.
                Client.Data.GemStone gem = Singleton<UiCardData>.me.mainPanel.gems[i];

                gemItems[i].SetGemStone(i, gem, UiCardData.GetmStoneRedType.none,Client.Data.ItemType.CardMainType);
            }
        }
        void BtnChangeHandle(GameObject go)
        {
            // After UiCardData moves to the previous or next card, the gem data's card is synced
            // before the slots are redrawn, since the slots compare that card's level with each
            // unlock level.
            if (go == btnButtonLeft.gameObject)
            {
                Singleton<UiCardData>.me.SetPrev();
            }
            else if (go == btnButtonRight.gameObject)
            {
                Singleton<UiCardData>.me.SetNext();
            }
            DataMgr.DataManager.getGemData()._card = Singleton<UiCardData>.me.card;
            Singleton<UiCardData>.me.UpdateCard();
            UpdateGems();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // Sets the button type to NEquipType before the base close runs.
            Singleton<UiCardData>.me.buttonType = UiCardData.NButtonType.NEquipType;
            base.OnCloseBtnClick(go);
        }

    }
}
