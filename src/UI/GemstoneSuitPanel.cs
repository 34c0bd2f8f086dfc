/*
 * Pop-up that lists the gems of one gem suit that are fitted to the card held in GemStoneData. It
 * picks the current suit from the card's GemSuit ids, shows the two, three or four slot layout
 * that matches the suit's NeedNumber, and fills the slots in stone order with the fitted stones
 * that belong to the suit. Up to three property lines are read from GemStoneSuit rows whose ids
 * are derived from the suit id. Clicking the background hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
namespace UI
{
    public class GemstoneSuitPanel : PanelBase
    {
        PanelID id = PanelID.GemSuit;
        /// <summary>
        /// One slot group per suit size. UpdateShow picks a group by comparing NeedNumber with
        /// these array lengths, 2, 3 and 4.
        /// </summary>
        GemSuitShowItem[] twoSuits = new GemSuitShowItem[2];
        GemSuitShowItem[] threeSuits = new GemSuitShowItem[3];
        GemSuitShowItem[] fourSuits = new GemSuitShowItem[4];
        GameObject twoObj, threeObj, fourObj;
        GameObject[] suitProperObjs = new GameObject[3];
        UILabel[] suitProperLbls = new UILabel[3];

        GameObject close;

        Client.Data.GemStoneData m_gemData;
        public Client.Data.GemStoneData GemData
        {
            get
            {
                if (m_gemData == null)
                    m_gemData = DataMgr.DataManager.getGemData();
                return m_gemData;
            }
        }

        public override string GetResPath()
        {
            return "GemSuitPanel.prefabs";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            twoObj = PanelTools.Find(Root, "TotalHead/GemSuit/Two");
            threeObj = PanelTools.Find(Root, "TotalHead/GemSuit/Three");
            fourObj = PanelTools.Find(Root, "TotalHead/GemSuit/Four");
            for (int i = 0; i < twoSuits.Length; i++)
            {
                twoSuits[i] = new GemSuitShowItem(PanelTools.Find(twoObj, (i + 1).ToString()));
            }
            for (int i = 0; i < threeSuits.Length; i++)
            {
                threeSuits[i] = new GemSuitShowItem(PanelTools.Find(threeObj, (i + 1).ToString()));
            }
            for (int i = 0; i < fourSuits.Length; i++)
            {
                fourSuits[i] = new GemSuitShowItem(PanelTools.Find(fourObj, (i + 1).ToString()));
            }
            for (int i = 0; i < suitProperObjs.Length; i++)
            {
                suitProperObjs[i] = PanelTools.Find(Root, "TotalHead/GemSuit/Suit/" + (i + 1));
            }
            for (int i = 0; i < suitProperLbls.Length; i++)
            {
                suitProperLbls[i] = PanelTools.Find<UILabel>(suitProperObjs[i], "Label");
            }
            SetVisible(false);
            close = PanelTools.Find(Root, "Bg");
            UIEventListener.Get(close).onClick = ((GameObject go) => { CloseHandle(go); });

        }

        private void CloseHandle(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onHide()
        {
            base.onHide();
        }

        protected override void onShow()
        {
            base.onShow();
            // GemData._card must already be set when the panel is shown. mCard is stored here and
            // then read by UpdateShow.
            mCard = GemData.GetCard(GemData._card.card.Id);
            int[] suitIds = mCard.card.GemSuit;

            // GetCurrentSuit picks one id from the card's suit list, and that suit drives the
            // whole display.
            int suitId = GemData.GetCurrentSuit(suitIds);
            UpdateShow(suitId);
        }


        public void UpdateShow(int suitId)
        {
            // suitData is kept for isInSuit and GetPropter. An unknown id returns before anything
            // changes, leaving the previous content.
            suitData = Singleton<Table<GemStoneSuit>>.me.GetById(suitId);
            if (suitData == null)
                return;
            int needNum = suitData.NeedNumber;
            // Only the group whose size equals NeedNumber is activated. For a NeedNumber of 5, all
            // three groups are hidden.
            threeObj.SetActive(needNum == threeSuits.Length);
            twoObj.SetActive(needNum == twoSuits.Length);
            fourObj.SetActive(needNum == fourSuits.Length);
            Client.Data.GemStone[] stones = GemData.GetCardGemStones(mCard);
            // The list is rebuilt on every call. It keeps the order of the card's stone array and
            // skips null stones and stones whose item id is not in the suit's group.
            gems.Clear();

            if (stones != null)
            {
                for (int i = 0; i < stones.Length; i++)
                {
                    if (stones[i] != null)
                    {
                        if (isInSuit(stones[i].item.Id))
                            gems.Add( stones[i]);
                    }
                }
                
            }
            

            if (threeObj.activeSelf)
            {
                for (int i = 0; i < threeSuits.Length; i++)
                {
                    // Slots past the number of matching stones receive null, and UpdateItem
                    // returns at once for null.
                    threeSuits[i].UpdateItem(i < gems.Count ? gems[i] : null);
                }
            }
            if (twoObj.activeSelf)
            {
                for (int i = 0; i < twoSuits.Length; i++)
                {
                    twoSuits[i].UpdateItem(i < gems.Count ? gems[i] : null);
                }
            }
            if (fourObj.activeSelf)
            {
                for (int i = 0; i < fourSuits.Length; i++)
                {
                    fourSuits[i].UpdateItem(i < gems.Count ? gems[i] : null);
                }
            }
            for (int i = 0; i < suitProperObjs.Length; i++)
            {
                if (i < needNum - 1)
                {
                    suitProperObjs[i].SetActive(true);
                    suitProperLbls[i].text = GetPropter(i);
                }
                else
                {
                    suitProperObjs[i].SetActive(false);
                }
            }
        }


        bool isInSuit(int gemId)
        {
            // A linear search of the suit's GemstoneGroup ids.
            if (suitData == null)
                return false;
            for (int i = 0; i < suitData.GemstoneGroup.Length; i++)
            {
                if (suitData.GemstoneGroup[i] == gemId)
                    return true;
            }
            return false;
        }

        string GetPropter(int index)
        {
            int value = suitData.SuitId;
           int id=0;
            switch (index)
            {
                case 0:
                   id =  value * 10 + 2;
                    break;
                case 1:
                    id = value * 10 + 3;
                    break;
                case 2:
                    id = value * 10 + 4;
                    break;
                default:
                    break;
            }
            // A missing row gives an empty label.
            GemStoneSuit gemStoneSuit=Singleton<Table<GemStoneSuit>>.me.GetById(id);
            if (gemStoneSuit != null)
                return gemStoneSuit.Desc;
            return string.Empty;

        }
        GemStoneSuit suitData;

        Client.Data.GemStone gemStone;
        Client.Data.GemStone gemStoneData;
        Client.Data.Card mCard;
        List<Client.Data.GemStone> gems = new List<GemStone>();
    }
    public class GemSuitShowItem
    {
        public GameObject root;
        UISprite talent;
        UISprite mIcon, mKuang;
        UILabel mName;
        public GemSuitShowItem(GameObject obj)
        {
            root = obj;
            talent = PanelTools.Find<UISprite>(obj, "ZiZhi");
            mIcon = PanelTools.Find<UISprite>(obj, "Icon");
            mKuang = PanelTools.Find<UISprite>(obj, "Com");
            mName = PanelTools.Find<UILabel>(obj, "Name");
       
        }

        /// <summary>
        /// 更新宝石
        /// </summary>
        /// <param name="gemStone"></param>
        public void UpdateItem(Client.Data.GemStone gemStone)
        {
            // On null the slot is left as it was.
            if(gemStone==null)
            {
                return;
            }
            ParameterDef.SetItemAtlasAndIcon(this.mIcon, gemStone.item.Icon);
            this.mKuang.spriteName = CardUtils.getQualityBoxName(gemStone.item.Quality);
            this.talent.spriteName = Utils.GemStoneTalent(gemStone.gemStone.Quality);
            this.mName.text = gemStone.item.Name;


        }


    }
}
