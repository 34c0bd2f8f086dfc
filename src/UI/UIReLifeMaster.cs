/*
 * Runs a tabbed rebirth and smelting screen whose state lives in the shared UiRelifeData from
 * DataManager.getRelifiData(): the open tab, the picked goods, the hero in the slot and the
 * pending confirmation type. Initimp finds the parts, binds each tab button to ShowTab and hides
 * the panel, and onShow reopens the stored tab. On a smelting tab, Reset draws Data._itemList.
 * OnSmeltClick then sends at once or opens the rebirth tip, and SendMSG posts the request, clears
 * the picks and redraws. On the hero tab, ChaK switches between the slot and the hero list.
 * OnRebornClick asks for confirmation, and HeroSendMsg posts the rebirth, refreshes cards and
 * returns to the list.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The rebirth and smelting screen (prefab UiEquip2/UIReLifeMaster with bag items and hero
    /// cards). Its tabs: hero fragments, equipment and artifacts to smelt (picked in the smelting
    /// picker, which lists the goods of the open tab), a hero to be reborn (picked from the hero
    /// list), and a gem to break down (UIResolveGemCommon). Gold fragments and rebirths are
    /// confirmed in the rebirth tip, which calls SendMSG / HeroSendMsg back. The bag opens it on
    /// the gem, equipment or artifact tab.
    /// </summary>
    public class UIReLifeMaster : PanelBase
    {
        const PanelID id = PanelID.UIRelifeMaster;

        /// <summary>The hero list the rebirth picks from.</summary>
        public GameObject heroRoot;

        /// <summary>
        /// Row prefab for the picked goods, also handed to the gem component.
        /// </summary>
        private GameObject m_bagItemPrefab;
        private GameObject m_heroPrefab;
        private GameObject m_rongLian;
        private GameObject m_pickedGrid;
        private GameObject m_hero;
        private GameObject m_heroSlot;
        private GameObject m_heroGrid;
        private UIResolveGemCommon m_gemCommon;
        /// <summary>
        /// Rows made by Reset, kept so the next Reset can destroy them.
        /// </summary>
        private List<GameObject> m_items = new List<GameObject>();

        /// <summary>
        /// Read from DataManager on each access. The state is not held in the panel, so it survives
        /// hiding.
        /// </summary>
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
            // Prefab 1 is the bag item row and prefab 2 is the hero cell.
            m_bagItemPrefab = prefabs[1];
            m_heroPrefab = prefabs[2];
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            m_rongLian = PanelTools.FindChild(Root, "RongLian");
            m_pickedGrid = PanelTools.Find(m_rongLian, "ScrollView/Grid");
            UIEventListener.Get(PanelTools.FindChild(m_rongLian, "ButtonSelect")).onClick = OnSelectClick;
            UIEventListener.Get(PanelTools.FindChild(m_rongLian, "ButtonRelife")).onClick = OnSmeltClick;
            m_hero = PanelTools.FindChild(Root, "HeroRelife");
            m_heroSlot = PanelTools.FindChild(m_hero, "HeroSlot");
            heroRoot = PanelTools.FindChild(m_hero, "HeroList");
            m_heroGrid = PanelTools.Find(heroRoot, "ScrollView/Grid");
            UIEventListener.Get(PanelTools.FindChild(m_hero, "ButtonRelife")).onClick = OnRebornClick;
            GameObject gem = PanelTools.FindChild(Root, "GemResolve");
            // Reuses an existing UIResolveGemCommon on GemResolve or adds one, then initialises it
            // with the bag item row.
            m_gemCommon = gem.GetComponent<UIResolveGemCommon>() ?? gem.AddComponent<UIResolveGemCommon>();
            m_gemCommon.Initimp(m_bagItemPrefab);
            UIEventListener.Get(PanelTools.Find(Root, "Tab/SuiPian")).onClick = delegate (GameObject go) { ShowTab(TapType.suiPian); };
            UIEventListener.Get(PanelTools.Find(Root, "Tab/Equip")).onClick = delegate (GameObject go) { ShowTab(TapType.equip); };
            UIEventListener.Get(PanelTools.Find(Root, "Tab/Artifact")).onClick = delegate (GameObject go) { ShowTab(TapType.artifact); };
            UIEventListener.Get(PanelTools.Find(Root, "Tab/HeroRelife")).onClick = delegate (GameObject go) { ShowTab(TapType.heroRelife); };
            UIEventListener.Get(PanelTools.Find(Root, "Tab/GemResolve")).onClick = delegate (GameObject go) { ShowTab(TapType.GemResolve); };
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Reopens the stored tab. Because the tab is unchanged, ShowTab keeps the earlier
            // picks.
            ShowTab(Data._tapType);
        }

        /// <summary>The bag's gem: it becomes the gem to break down.</summary>
        public void GemResolveHandle()
        {
            // If the bag's detail item is not a GemStone, the earlier gemStoneData stays, and the
            // gem tab opens anyway.
            GemStone gem = Singleton<UiBagData>.me.detailArea.item as GemStone;
            if (gem != null)
            {
                Data.gemStoneData = gem;
            }
            ShowTab(TapType.GemResolve);
        }

        /// <summary>Opened from the bag's equipment: the equipment smelting tab.</summary>
        public void SetRongLianHandel()
        {
            ShowTab(TapType.equip);
        }

        /// <summary>Opened from the bag's artifact: the artifact smelting tab.</summary>
        public void SetArtifactTapHandle()
        {
            ShowTab(TapType.artifact);
        }

        private void ShowTab(TapType type)
        {
            // Picks are cleared only on a change of tab, e.g. equipment picks never reach an
            // artifact smelt. Reopening the same tab keeps them.
            if (type != Data._tapType)
            {
                Data._itemList.Clear();
            }
            Data._tapType = type;
            // The three smelting tabs share the RongLian part and differ only in the stored tab.
            bool rongLian = type == TapType.suiPian || type == TapType.equip || type == TapType.artifact;
            m_rongLian.SetActive(rongLian);
            m_hero.SetActive(type == TapType.heroRelife);
            m_gemCommon.gameObject.SetActive(type == TapType.GemResolve);
            if (type == TapType.heroRelife)
            {
                // A kept hero shows in the slot; with none, the hero list is rebuilt.
                ChaK(Data._tempCard != null, Data._tempCard);
            }
            else if (type == TapType.GemResolve)
            {
                m_gemCommon.UpdateUi();
            }
            else
            {
                // The smelting tabs redraw their picks.
                Reset();
            }
        }

        /// <summary>Shows the goods picked to smelt.</summary>
        public void Reset()
        {
            // Old rows go first, so rows never pile up across calls.
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
            for (int i = 0; i < Data._itemList.Count; i++)
            {
                GameObject go = PanelTools.AddChild(m_pickedGrid, m_bagItemPrefab);
                go.GetComponent<BagItem>().InitShow(Data._itemList[i], false);
                m_items.Add(go);
            }
            // Lays out the rows after all of them are added.
            m_pickedGrid.GetComponent<UIGrid>().Reposition();
        }

        private void OnSelectClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipRongLianSelect, null, true);
        }

        /// <summary>
        /// With show, card becomes the hero to be reborn and stands in the slot; else the slot
        /// empties and the hero list shows again.
        /// </summary>
        public void ChaK(bool show, Card card)
        {
            // Data._tempCard is set before the parts change, since OnRebornClick and HeroSendMsg
            // read it.
            Data._tempCard = show ? card : null;
            m_heroSlot.SetActive(show);
            heroRoot.SetActive(!show);
            if (show)
            {
                PanelTools.FindChild<UILabel>(m_heroSlot, "Name").text = card.data.CardName;
                PanelTools.FindChild<UILabel>(m_heroSlot, "Level").text = card.card.Level.ToString();
                // Returns here, so the hero list is not rebuilt while a hero is in the slot.
                return;
            }
            PanelTools.DestroyGameObject(m_heroGrid);
            List<Card> cards = Singleton<CardList>.me.cards;
            // One cell per card in CardList.cards, each given its card and id. A name is set only
            // when the cell has a CardName label.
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

        /// <summary>Gold hero fragments among the picked ones are confirmed first.</summary>
        private void OnSmeltClick(GameObject go)
        {
            if (Data._itemList.Count == 0)
            {
                // With nothing picked, no request is sent and no tip opens.
                return;
            }
            if (Data._tapType == TapType.suiPian)
            {
                // Called before the check because the check reads Data._fp5.
                Data.Get5FPCard();
                // Any picked item whose id is in _fp5 sends the flow to the tip instead of
                // smelting at once.
                if (Data._itemList.Exists(p => Data._fp5.Contains(p.item.Id)))
                {
                    // Records which confirmation the tip is for.
                    Data._sType = SusType.suipianA;
                    PanelManage.me.GetPanel<TipRelife>(PanelID.UIRelifeTip).SetString(StringManager.me.GetById(StringIndex.Name1285));
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeTip, null, true);
                    return;
                }
            }
            // Other tabs, and fragment picks with no match, smelt without confirmation.
            SendMSG();
        }

        private void OnRebornClick(GameObject go)
        {
            // With no hero in the slot, the button does nothing.
            if (Data._tempCard == null)
            {
                return;
            }
            Data._sType = SusType.heroRelifFpG;
            PanelManage.me.GetPanel<TipRelife>(PanelID.UIRelifeTip).SetString(StringManager.me.GetById(StringIndex.Name1286));
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeTip, null, true);
        }

        /// <summary>
        /// Smelts the picked goods of the open tab: fragments as item ids with their counts,
        /// equipment and artifacts by their own ids ("id-id").
        /// </summary>
        public void SendMSG()
        {
            // ids and counts are parallel: item i fills entry i of both.
            List<string> ids = new List<string>();
            List<string> counts = new List<string>();
            for (int i = 0; i < Data._itemList.Count; i++)
            {
                Item item = Data._itemList[i];
                // Equip and Artifact are checked before the plain item id. Traced: two equipments
                // with ids 101 and 102, count 1 each, send ids "101-102" and counts "1-1".
                if (item is Equip)
                {
                    ids.Add(((Equip)item).equip.Id.ToString());
                }
                else if (item is Artifact)
                {
                    ids.Add(((Artifact)item).artifect.Id.ToString());
                }
                else
                {
                    ids.Add(item.item.Id.ToString());
                }
                counts.Add(item.count.ToString());
            }
            // Equipment and artifact tabs have their own URLs, and every other tab uses
            // RESOVE_PUB.
            string url = Data._tapType == TapType.equip ? ReqURL.EQUIP_SMELT : Data._tapType == TapType.artifact ? ReqURL.ARTIGFACT_SMELT : ReqURL.RESOVE_PUB;
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(url, delegate (List<MsgData> listData)
            {
                // On the reply, rewards are handed out, the picks are cleared and the list is
                // redrawn empty.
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
                // Guards against a rebirth with no hero in the slot.
                return;
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.RELIFE_REBORN, delegate (List<MsgData> listData)
            {
                UtilsRewards.ReceiveRewardsCallBack(listData);
                // Cards are refreshed first, so ChaK rebuilds the hero list from the updated
                // cards.
                Singleton<UiCardData>.me.UpdateCard();
                ChaK(false, null);
            }, false, UrlParam.GenParams("id", Data._tempCard.card.Id));
        }
    }
}
