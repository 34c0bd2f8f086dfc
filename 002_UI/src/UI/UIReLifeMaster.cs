using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The rebirth and smelting screen (prefab UiEquip2/UIReLifeMaster with bag items and hero
    /// cards): hero fragments picked to smelt, a hero picked from the hero list to be reborn,
    /// and a gem to break down (UIResolveGemCommon). Gold fragments and rebirths are confirmed
    /// in the rebirth tip, which calls SendMSG / HeroSendMsg back.
    /// </summary>
    public class UIReLifeMaster : PanelBase
    {
        const PanelID id = PanelID.UIRelifeMaster;

        /// <summary>The hero list the rebirth picks from.</summary>
        public GameObject heroRoot;

        private GameObject m_bagItemPrefab;
        private GameObject m_heroPrefab;
        private GameObject m_suiPian;
        private GameObject m_suiPianGrid;
        private GameObject m_hero;
        private GameObject m_heroSlot;
        private GameObject m_heroGrid;
        private UIResolveGemCommon m_gemCommon;
        private List<GameObject> m_items = new List<GameObject>();

        private UiRelifeData Data
        {
            get { return DataManager.getRelifiData(); }
        }

        public override string GetResPath()
        {
            return "UIReLifeMaster.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_bagItemPrefab = prefabs[1];
            m_heroPrefab = prefabs[2];
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            m_suiPian = PanelTools.FindChild(Root, "SuiPian");
            m_suiPianGrid = PanelTools.Find(m_suiPian, "ScrollView/Grid");
            UIEventListener.Get(PanelTools.FindChild(m_suiPian, "ButtonRelife")).onClick = OnSmeltClick;
            m_hero = PanelTools.FindChild(Root, "HeroRelife");
            m_heroSlot = PanelTools.FindChild(m_hero, "HeroSlot");
            heroRoot = PanelTools.FindChild(m_hero, "HeroList");
            m_heroGrid = PanelTools.Find(heroRoot, "ScrollView/Grid");
            UIEventListener.Get(PanelTools.FindChild(m_hero, "ButtonRelife")).onClick = OnRebornClick;
            GameObject gem = PanelTools.FindChild(Root, "GemResolve");
            m_gemCommon = gem.GetComponent<UIResolveGemCommon>() ?? gem.AddComponent<UIResolveGemCommon>();
            m_gemCommon.Initimp(m_bagItemPrefab);
            UIEventListener.Get(PanelTools.Find(Root, "Tab/SuiPian")).onClick = delegate (GameObject go) { ShowTab(TapType.suiPian); };
            UIEventListener.Get(PanelTools.Find(Root, "Tab/HeroRelife")).onClick = delegate (GameObject go) { ShowTab(TapType.heroRelife); };
            UIEventListener.Get(PanelTools.Find(Root, "Tab/GemResolve")).onClick = delegate (GameObject go) { ShowTab(TapType.GemResolve); };
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            ShowTab(Data._tapType);
        }

        private void ShowTab(TapType type)
        {
            Data._tapType = type;
            m_suiPian.SetActive(type == TapType.suiPian);
            m_hero.SetActive(type == TapType.heroRelife);
            m_gemCommon.gameObject.SetActive(type == TapType.GemResolve);
            if (type == TapType.heroRelife)
            {
                ChaK(Data._tempCard != null, Data._tempCard);
            }
            else if (type == TapType.GemResolve)
            {
                m_gemCommon.UpdateUi();
            }
            else
            {
                Reset();
            }
        }

        /// <summary>Shows the fragments, the picked ones marked.</summary>
        public void Reset()
        {
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
            List<Item> souls = Singleton<UiBagData>.me.GetAllItemsByItemType((int)ItemTypeEnum.ITEM_TYPE_HEROSOUL);
            for (int i = 0; i < souls.Count; i++)
            {
                Item soul = souls[i];
                GameObject go = PanelTools.AddChild(m_suiPianGrid, m_bagItemPrefab);
                go.GetComponent<BagItem>().InitShow(soul, false);
                GameObject mark = PanelTools.FindChild(go, "XuanZhong");
                mark.SetActive(Data._itemList.Exists(p => p.item.Id == soul.item.Id));
                UIEventListener.Get(go).onClick = delegate (GameObject b)
                {
                    Data.UpdateSingleItem(soul, false);
                    mark.SetActive(!mark.activeSelf);
                };
                m_items.Add(go);
            }
            m_suiPianGrid.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// With show, card becomes the hero to be reborn and stands in the slot; else the slot
        /// empties and the hero list shows again.
        /// </summary>
        public void ChaK(bool show, Card card)
        {
            Data._tempCard = show ? card : null;
            m_heroSlot.SetActive(show);
            heroRoot.SetActive(!show);
            if (show)
            {
                PanelTools.FindChild<UILabel>(m_heroSlot, "Name").text = card.data.CardName;
                PanelTools.FindChild<UILabel>(m_heroSlot, "Level").text = card.card.Level.ToString();
                return;
            }
            PanelTools.DestroyGameObject(m_heroGrid);
            List<Card> cards = Singleton<CardList>.me.cards;
            for (int i = 0; i < cards.Count; i++)
            {
                GameObject go = PanelTools.AddChild(m_heroGrid, m_heroPrefab);
                HeroCard hero = go.GetComponent<HeroCard>();
                hero._card = cards[i];
                hero.CardId = cards[i].card.Id;
                if (hero.CardName != null)
                {
                    hero.CardName.text = cards[i].data.CardName;
                }
            }
            m_heroGrid.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>Gold fragments among the picked ones are confirmed first.</summary>
        private void OnSmeltClick(GameObject go)
        {
            if (Data._itemList.Count == 0)
            {
                return;
            }
            Data.Get5FPCard();
            if (Data._itemList.Exists(p => Data._fp5.Contains(p.item.Id)))
            {
                Data._sType = SusType.suipianA;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeTip, null, true);
                return;
            }
            SendMSG();
        }

        private void OnRebornClick(GameObject go)
        {
            if (Data._tempCard == null)
            {
                return;
            }
            Data._sType = SusType.heroRelifFpG;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeTip, null, true);
        }

        /// <summary>Smelts the picked items ("id-id", "count-count").</summary>
        public void SendMSG()
        {
            List<string> ids = new List<string>();
            List<string> counts = new List<string>();
            for (int i = 0; i < Data._itemList.Count; i++)
            {
                ids.Add(Data._itemList[i].item.Id.ToString());
                counts.Add(Data._itemList[i].count.ToString());
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.RESOVE_PUB, delegate (List<MsgData> listData)
            {
                UtilsRewards.ReceiveRewardsCallBack(listData);
                Data._itemList.Clear();
                Reset();
            }, false, UrlParam.GenParams("ids", string.Join("-", ids.ToArray())), UrlParam.GenParams("counts", string.Join("-", counts.ToArray())));
        }

        /// <summary>Rebirths the hero in the slot.</summary>
        public void HeroSendMsg()
        {
            if (Data._tempCard == null)
            {
                return;
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.RELIFE_REBORN, delegate (List<MsgData> listData)
            {
                UtilsRewards.ReceiveRewardsCallBack(listData);
                Singleton<UiCardData>.me.UpdateCard();
                ChaK(false, null);
            }, false, UrlParam.GenParams("id", Data._tempCard.card.Id));
        }
    }
}
