/*
 * Panel that previews a card's star-up. It shows the current star and the next star side by side
 * with their computed stats, plus the required level and coin. onShow reads the selected card from
 * UiCardData each time it appears and colours each requirement red when it is not met. The upgrade
 * button hides the panel and sends card/upstar. The reply opens the success panel and plays a
 * sound, and the back button only hides the panel. CardUpstarItem draws one column and caches its
 * widgets on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using UI;
using Net;
using DataMgr;

public class UICardUpstarView : PanelBase
{
    private const PanelID id = PanelID.UICardUpstarView;
    private CardUpstarItem m_upstarItem1;
    private CardUpstarItem m_upstarItem2;
    private UILabel _needCoin;
    private UILabel _needCardLevel;


    /// <summary>
    /// Both buttons go through touchClickHandle. max has no case and falls to default.
    /// </summary>
    private enum touchType
    {
        close,

        upstar,

        max,
    }

    public UICardUpstarView()
        : base()
    {
    }

    public override PanelID GetPanelID()
    {
        return PanelID.UICardUpstarView;
    }

    public override string GetResPath()
    {
        return "UiUpStarPreview.prefab";
    }

    /// <summary>
    /// The buttons are bound once here, and the panel starts hidden.
    /// </summary>
    protected override void Initimp(List<GameObject> prefabs)
    {
        UIEventListener.Get(PanelTools.FindChild(Root, "ButtonBack")).onClick = OnCloseHandle;
        UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = OnUpstarHandle;
        m_upstarItem1 = new CardUpstarItem(PanelTools.FindChild(Root, "UpStarbefore"));
        m_upstarItem2 = new CardUpstarItem(PanelTools.FindChild(Root, "UpStarAfter"));
        SetVisible(false);
    }

    /// <summary>
    /// Exposes the upgrade button for the guide system.
    /// </summary>
    public GameObject getGuideObj()
    {
        return PanelTools.FindChild(Root, "Button");
    }
    protected override void onShow()
    {
        base.onShow();
        // The left column shows the current star and the right column shows star + 1 for the same
        // card.
        m_upstarItem1.UpdateItem(UiCardData.me.card.card.Star, UiCardData.me.card);
        m_upstarItem2.UpdateItem(UiCardData.me.card.card.Star + 1, UiCardData.me.card);
        // Both requirement labels are looked up on the first show and then reused.
        if (_needCoin == null)
        {
            _needCoin = PanelTools.Find<UILabel>(Root, "TiaoJian/Coin/Num");
        }
        if (_needCardLevel == null)
        {
            _needCardLevel = PanelTools.Find<UILabel>(Root, "TiaoJian/LV/Num");
        }


        // NeedLevel and NeedCoin are indexed by the card's current star value. The number is
        // wrapped in an NGUI colour tag, red when unmet and white otherwise. For example, needing
        // level 30 at level 25 shows red.
        int needLevel = UiCardData.me.card.cardStarData.NeedLevel[UiCardData.me.card.card.Star];
        if (needLevel > UiCardData.me.card.card.Level)
        {
            _needCardLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1224), "[FF0000] " + needLevel + " [-]");
        }
        else
        {
            _needCardLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1224), "[FFFFFF] " + needLevel + " [-]");
        }

        int needCoin = UiCardData.me.card.cardStarData.NeedCoin[UiCardData.me.card.card.Star];
        // The coin requirement is compared with the player's current coin total.
        if (needCoin > UserData.me.player.Coin)
        {
            _needCoin.text = "[FF0000]" + needCoin + "[-]";
        }
        else
        {
            _needCoin.text = "[FFFFFF]" + needCoin + "[-]";
        }
        // Asks the guide manager to start GuideStep104. Its return value leads to no action.
        CheckGuide();
    }

    void CheckGuide()
    {
        if (!GuideManager.me.StartGuide(GuideType.GuideStep104))
        {
        }
    }


    public void OnUpstarHandle(GameObject go)
    {
        touchClickHandle(touchType.upstar);
    }

    private void OnCloseHandle(GameObject go)
    {
        touchClickHandle(touchType.close);
    }

    private void touchClickHandle(touchType type)
    {
        switch (type)
        {
            case touchType.close:
                {
                    Debuger.Log("touchType.close");
                    SetVisible(false);
                }
                break;
            case touchType.upstar:
                {
                    Debuger.Log("touchType.upstar");
                    upstarHandle();
                }
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// The panel hides before the request goes out. Only the card id is sent.
    /// </summary>
    void upstarHandle()
    {
        SetVisible(false);
        HttpMgr.me.SendMsg("card/upstar", UpStargradCallBack, false, UrlParam.GenParams("id", UiCardData.me.card.card.Id));
    }
    /// <summary>
    /// The reply data is not read. The success panel shows the card held in the advanced card
    /// data's m_showCard.
    /// </summary>
    public void UpStargradCallBack(List<MsgData> allData)
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIUpSuccess, null, true);
        PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).SetShow(UpType.UpStar, DataManager.getUiCardAdvancedData().m_showCard, null, 0, MasterGrowthType.EquipUpStar, 0);
        AudioManager.me.Play("Audios/ui/U_0009");

    }



    /// <summary>
    /// One preview column. Its widgets are looked up on the first UpdateItem and kept for later
    /// calls.
    /// </summary>
    class CardUpstarItem
    {
        private GameObject m_go;
        private Card m_card;
        private UILabel _name;
        private UILabel _attackLbl;
        private UILabel _hpLbl;
        private UILabel _mdLbl;
        private UILabel _pdLbl;
        private UISprite _headIcon;
        private UISprite _headQualityBox;
        private List<GameObject> _starList;
        private GameObject _starParent;
        public CardUpstarItem(GameObject go)
        {
            m_go = go;
        }

        public void UpdateItem(int needShowStarLevel, Card card)
        {
            m_card = card;
            if (_name == null)
            {
                _name = PanelTools.Find<UILabel>(m_go, "TiTle/Name");
            }
            if (_attackLbl == null)
            {
                _attackLbl = PanelTools.Find<UILabel>(m_go, "Data/Hit/Num");
            }
            if (_hpLbl == null)
            {
                _hpLbl = PanelTools.Find<UILabel>(m_go, "Data/Hp/Num");
            }
            if (_mdLbl == null)
            {
                _mdLbl = PanelTools.Find<UILabel>(m_go, "Data/MoFang/Num");
            }
            if (_pdLbl == null)
            {
                _pdLbl = PanelTools.Find<UILabel>(m_go, "Data/WuFang/Num");
            }
            if (_headIcon == null)
            {
                _headIcon = PanelTools.Find<UISprite>(m_go, "Hero/Icon");
            }
            if (_headQualityBox == null)
            {
                _headQualityBox = PanelTools.Find<UISprite>(m_go, "Hero/Quality");
            }
            _headIcon.spriteName = card.GetCard2DFigurelName();
            _headQualityBox.spriteName = CardUtils.getQualityBoxName(card.card.Quality);
            _name.text = m_card.data.CardName + "(" + CardUtils.CardStarLevelLogic(needShowStarLevel) + ")";

            // The star-up row is keyed by the card id. Its stat arrays are indexed by star - 1,
            // and the level is passed as level - 1. For example, level 10 at star 3 passes level 9
            // and reads element 2.
            CardUpstarData upstaDatar = Singleton<Table<CardUpstarData>>.me.GetById(card.card.Id);
            int level = card.card.Level - 1;
            int tempShowStarLevel = needShowStarLevel - 1;
            _attackLbl.text = BattleClient.Formula.StarUpValue(level, needShowStarLevel, m_card.data.ApGrowth, upstaDatar.ApValue[tempShowStarLevel]).ToString();
            _hpLbl.text = BattleClient.Formula.StarUpValue(level, needShowStarLevel, m_card.data.HealthGrowth, upstaDatar.HealthValue[tempShowStarLevel]).ToString();
            _mdLbl.text = BattleClient.Formula.StarUpValue(level, needShowStarLevel, m_card.data.DmpGrowth, upstaDatar.DmpValue[tempShowStarLevel]).ToString();
            _pdLbl.text = BattleClient.Formula.StarUpValue(level, needShowStarLevel, m_card.data.DppGrowth, upstaDatar.DppValue[tempShowStarLevel]).ToString();
            setStarView(needShowStarLevel);
        }


        /// <summary>
        /// The five star objects are found once and set to zero scale at the origin.
        /// CardUtils.CardStarView then arranges them for starCount, with an offset of (0, -40, 0).
        /// </summary>
        private void setStarView(int starCount)
        {
            if (_starParent == null)
            {
                _starParent = PanelTools.Find(m_go, "Hero/Star");
            }

            if (_starList == null)
            {
                _starList = new List<GameObject>();
                for (int i = 1; i <= 5; i++)
                {
                    _starList.Add(PanelTools.FindChild(_starParent, "Star" + i));
                    _starList[i - 1].transform.localScale = Vector3.zero;
                    _starList[i - 1].transform.localPosition = new Vector3(0f, 0f, 0f);
                }
            }
            CardUtils.CardStarView(_starList, starCount, _starParent, new Vector3(0f, -40f, 0f), 1, 20);
        }
    }
}
