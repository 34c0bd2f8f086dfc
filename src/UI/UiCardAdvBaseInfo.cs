/*
 * Drives the base info area of a card advancement panel: name, level, power, master button and
 * four slot items. The card and mode are read from DataManager's advanced-card data every time
 * they are needed, so only cardid is remembered between calls. UpdateShow refreshes everything.
 * UpdateNetBack refreshes after a reply, touching the name area only in TuPo mode. Each
 * AdvancedItem is one slot numbered 1 to 4. Clicking a slot either opens the advanced panel in
 * TuPo mode on that slot, or switches the selected slot when the panel is already open.
 */
using UnityEngine;
using DataMgr;
using UI;
using Client.Data;

namespace UI
{
    public class UiCardAdvBaseInfo
    {
        private UiCardModel m_cardModel;
        private UILabel lblLevel;
        private UILabel lblCardName;
        private GameObject daShiBtn;
        private UILabel lblDaShiLv;
        private UILabel lblFp;
        public AdvancedItem[] advItems;
        /// <summary>
        /// Id of the card last handled by UpdateFp. 0 means none, so the next UpdateFp writes the
        /// power text directly, with no rolling.
        /// </summary>
        int cardid;
        public UiCardAdvBaseInfo(GameObject root)
        {
            m_cardModel = PanelTools.FindChild<UiCardModel>(root, "UiCardModel");
            // The model here is for display only, so its collider is turned off.
            m_cardModel.SetColliderEnable(false);
            lblLevel = PanelTools.FindChild<UILabel>(root, "Level");
            lblCardName = PanelTools.FindChild<UILabel>(root, "HeroName");
            lblFp = PanelTools.FindChild<UILabel>(root, "ZhanDouLi");
            lblDaShiLv = PanelTools.Find<UILabel>(root, "DaShiButton/Label");
            daShiBtn = PanelTools.FindChild(root, "DaShiButton");

            advItems = new AdvancedItem[4];
            for (var i = 0; i < advItems.Length; i++)
            {
                // Slots are numbered 1 to 4. AdvancedItem uses that number as a bit of Step, as an
                // index minus one into the per-slot arrays, and to match ItemIndex.
                advItems[i] = new AdvancedItem(PanelTools.Find(root, "TalentChoose/Talent" + (i + 1)), i + 1, true);
            }

            m_cardModel.setPos(new Vector3(26, 416, 0));

            lblFp.text = "0";
        }

        public void HideRedPoint()
        {
            for (var i = 0; i < advItems.Length; i++)
            {
                advItems[i].redPoint.SetActive(false);
            }
        }

        public void UpdateNetBack()
        {
            int index= DataManager.getUiCardAdvancedData().ItemIndex;
            // The name area is refreshed only in TuPo mode; power, master button and slots are
            // refreshed in every mode.
            if (DataManager.getUiCardAdvancedData().mType == UiAdvancedType.TuPo)
            {
                UpdateTuPoArea();  
            }
            UpdateFp();
         
            UpdateDaShiBtn();
            UpdateItem();
        }

        /// <summary>
        /// 突破区域显示；
        /// </summary>
        public void UpdateTuPoArea()
        {
            lblCardName.text = card.data.CardName + CardUtils.JinjieNum(card.card.Quality);
            // The colour set must hold at least three entries: the top and bottom of the name
            // gradient, then its effect colour.
            Color[] colors = Singleton<UiCardData>.me.GetColorsByQuality(card.card.Quality);
            lblCardName.gradientTop = colors[0];
            lblCardName.gradientBottom = colors[1];
            lblCardName.effectColor = colors[2];
        }

        UiAdvancedType aType { get { return DataManager.getUiCardAdvancedData().mType; } }
        /// <summary>
        /// Both properties read DataManager on each access, so every update uses the current card
        /// and mode.
        /// </summary>
        Card card { get { return DataManager.getUiCardAdvancedData().m_showCard; } }

        public void UpdateShow()
        {
            m_cardModel.UpdateUi(card.data);
            lblLevel.text = "LV." + card.card.Level;
            UpdateTuPoArea();
            UpdateItem();
            UpdateFp();
            UpdateDaShiBtn();
        }

        /// <summary>
        /// The nested ifs give three paths. With cardid 0, the text is set directly. With a
        /// different card, the poserLabel child is hidden, any NumberRolling is reset and the text
        /// is set. With the same card, the old label value is parsed and, if above 0 and different,
        /// rolled to the new power. For example, label "1200" and new Fp 1350 call PlayEffect from
        /// 1200 to 1350. Text that doesn't parse leaves oldfp at 0, so the text is set directly.
        /// </summary>
        public void UpdateFp()
        {
            if (cardid!=0)
            if(cardid==card.card.Id)
            {
                int oldfp = 0;
                int.TryParse(lblFp.text,out oldfp);
                if(oldfp>0) 
                {
                    if (oldfp != card.card.Fp)
                    {
                        Utils.PlayEffect(lblFp, oldfp, card.card.Fp);
                    }
                }
                else
                    lblFp.text = UserData.getPowerStr(card.card.Fp);
            }
            else
            {
                GameObject go = PanelTools.FindChild(lblFp.gameObject,"poserLabel");
                if(go!=null)
                go.SetActive(false);
                NumberRolling nr = lblFp.GetComponent<NumberRolling>();
                if (nr != null)
                {
                    nr.Reset();
                }
                lblFp.text = UserData.getPowerStr (card.card.Fp);
            }
            else
            lblFp.text = UserData.getPowerStr(card.card.Fp);
            // Remembered so the next call can tell a repeat of this card from a switch to another.
            cardid = card.card.Id;
        }
        public void ResetId()
        {
            // Makes the next UpdateFp take the direct path, with no rolling effect.
            cardid = 0;
        }
        public void UpdateDaShiBtn()
        {
            UiAdvancedType tp = DataManager.getUiCardAdvancedData().mType;

            // Shown only in Enchant or Strengthen mode; the label then shows that mode's master
            // growth level for the card.
            daShiBtn.SetActive(tp == UiAdvancedType.Enchant || tp == UiAdvancedType.Strengthen);
            if (daShiBtn.activeSelf)
            {
                if (tp == UiAdvancedType.Enchant)
                {
                    lblDaShiLv.text = "LV." + DataManager.getUiCardAdvancedData().getEnchantData().getMasterGrowthLevel(card);
                }
                if (tp == UiAdvancedType.Strengthen)
                {
                    lblDaShiLv.text = "LV." + DataManager.getUiCardAdvancedData().getStrengthenData().getMasterGrowthLevel(card);
                }
            }
        }

        public void UpdateItem()
        {
            for (var i = 0; i < advItems.Length; i++)
            {
                // UpdateShow must run first, because it stores the card that setRedPoint reads.
                advItems[i].UpdateShow(aType, card);
                advItems[i].setRedPoint(aType);
            }
        }

        public void updatexuanzhong()
        {
            for (var i = 0; i < advItems.Length; i++)
            {
                advItems[i].UpdateXuanZhongState();
            }
        }
    }

    public class AdvancedItem
    {
        /// <summary>
        /// Five star markers, Stars/Star1 to Star5; at most one shows, and only in Enchant mode.
        /// </summary>
        private readonly GameObject[] mStars = new GameObject[5];
        private UISprite sprKuang;
        private UISprite sprIcon;
        private UISprite sprDi;
        private UILabel lblLv;
        public GameObject redPoint;
        private int index;
        public GameObject Root;
        GameObject xuanzhong;
        GameObject collectObj;
        bool isShowCollect;
        /// <summary>
        /// Set by UpdateShow and read by setRedPoint.
        /// </summary>
        Card showCard;
        public AdvancedItem(GameObject root, int _index, bool isShowCollect)
        {
            index = _index;
            this.isShowCollect = isShowCollect;
            Root = root;
            sprKuang = PanelTools.FindChild<UISprite>(root, "IconBianKuang");
            sprIcon = PanelTools.FindChild<UISprite>(root, "Icon");
            lblLv = PanelTools.FindChild<UILabel>(root, "SkillLv");
            redPoint = PanelTools.FindChild(root, "RedPoint");
            for (var i = 0; i < mStars.Length; i++)
            {
                mStars[i] = PanelTools.Find(root, "Stars/Star" + (i + 1));
            }
            UIEventListener.Get(root).onClick = OnItemClick;
            xuanzhong = PanelTools.FindChild(root, "XuanZhong");
            collectObj = PanelTools.FindChild(root, "KeShouJi");
        }

        public void UpdateXuanZhongState()
        {
            // The marker is on only for the slot whose index equals the selected ItemIndex.
            xuanzhong.SetActive( DataManager.getUiCardAdvancedData().ItemIndex == index);
        }

        public void UpdateShow(UiAdvancedType type, Card _card)
        {
            showCard = _card;
            // When Utils.getBitValue reports this slot's bit set in Step, the frame uses the next
            // quality up; for example, quality 3 shows the quality 4 frame.
            int quality = Utils.getBitValue(index, _card.card.Step) ? _card.card.Quality + 1 : _card.card.Quality;
            sprKuang.spriteName = CardUtils.getQualityBoxName(quality);
            var data = Client.Data.TupoData.getCardQualityLevelData(index, false);
            sprIcon.spriteName = data.StepIcon;
            lblLv.text = _card.card.StepEnhanceLevel[index - 1].ToString();

            for (var i = 0; i < mStars.Length; i++)
            {
                if (type == UiAdvancedType.Enchant)//附魔状态下显示星级.
                {
                    // Only the star at position StepEnchantLevel shows. Level 3 lights Star3
                    // alone, while level 0 or a level above 5 lights none.
                    mStars[i].SetActive(i == _card.card.StepEnchantLevel[index - 1] - 1);
                }
                else
                {
                    mStars[i].SetActive(false);
                }
            }

            // The collect marker is off by default and is turned on only in TuPo mode, on an item
            // built to show it.
            collectObj.SetActive(false);
            if (isShowCollect && type == UiAdvancedType.TuPo)
            {
                bool canCollect = false;
                for (var i = 0; i < data.Item.Length; i++)
                {
                    int ownNum;
                    // TryGetValue leaves ownNum at 0 when the item isn't in the bag.
                    Singleton<UserData>.me.player.Bag.Item.TryGetValue(data.Item[i], out ownNum);
                    // One required item that is short and can be collected is enough; for example,
                    // needing 5 while owning 3 shows the marker.
                    if (data.ItemNum[i] > ownNum && DataManager.getUiCardAdvancedData().IsCanCollect(data.Item[i]))
                    {
                        canCollect = true;
                        break;
                    }
                }
                collectObj.SetActive(canCollect);
                if (canCollect)
                {
                    // The marker's tween restarts from its beginning each time the marker is
                    // shown.
                    collectObj.GetComponent<UITweener>().ResetToBegin();
                }
            }
        }

        /// <summary>
        /// 设置小红点显示；
        /// </summary>
        public void setRedPoint(UiAdvancedType type)
        {
            switch (type)
            {
                case UiAdvancedType.Null:
                    // With no mode, the enchant red point wins. Failing that, a card that can TuPo
                    // as a whole shows none here, and only then does the slot's own TuPo rule
                    // decide.
                    if (Client.Data.EnchantData.IsShowRedPoint(showCard, index))
                    {
                        redPoint.SetActive(true);
                    }
                    else if (Client.Data.TupoData.isCanTuPo(showCard))
                    {
                        redPoint.SetActive(false);
                    }
                    else
                    {
                        redPoint.SetActive(Client.Data.TupoData.IsShowRedPoint(showCard, index));
                    }
                    break;
                case UiAdvancedType.TuPo:
                    redPoint.SetActive(Client.Data.TupoData.IsShowRedPoint(showCard, index));
                    break;
                case UiAdvancedType.Enchant:
                    redPoint.SetActive(Client.Data.EnchantData.IsShowRedPoint(showCard, index));
                    break;
                default:
                    redPoint.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// When the advanced panel is hidden, a click opens it in TuPo mode on this slot and hides
        /// the card panel. When it is open, a click on another slot selects that slot and refreshes
        /// the panel and the selection markers. A click on the already selected slot does nothing.
        /// </summary>
        public void OnItemClick(GameObject go)
        {
            if (!PanelManage.me.getPanelById(PanelID.UICardAdvancedPanel).IsVisible())
            {
                DataManager.getUiCardAdvancedData().ItemIndex = index;
                DataManager.getUiCardAdvancedData().mType = UiAdvancedType.TuPo;
                PanelManage.me.getPanelById(PanelID.CardPanel).SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UICardAdvancedPanel);
            }
            else
            {
                if (DataManager.getUiCardAdvancedData().ItemIndex != index)
                {
                    DataManager.getUiCardAdvancedData().ItemIndex = index;
                    var cardnewPanel = PanelManage.me.GetPanel<UiCardAdvancedPanel>(PanelID.UICardAdvancedPanel);
                    cardnewPanel.UpdateCommon();
                    cardnewPanel.baseInfoCommon.updatexuanzhong();
                }
            }
        }
    }
}
