using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using DataMgr;

/// <summary>
/// A card cell of the line-up screens (prefab UiGrid1Item): in the card list and in the slots of
/// the line-up. It shows the card's head, frame, level and stars, whether it is in the line-up
/// (and where), the health and energy it has left in the expedition and the tower, and the
/// counter mark of the check-team screen; a click hands the card to the screen's ClickDelegate.
/// </summary>
public class UIGrid1Item : MonoBehaviour
{
    /// <summary>The cell's place: its index in the list, or the slot of the line-up it stands for.</summary>
    public int id;

    /// <summary>The kind of card the cell holds (1 hero, 2 spirit).</summary>
    public int Type;

    /// <summary>Set by the KOF line-up, whose cells take clicks while dragged.</summary>
    public bool IsClick;

    private Card m_card;
    private bool m_isBattle;
    private bool m_isDead;
    private UI.ClickDelegate m_onClick;

    /// <summary>The card shown; null for an empty slot.</summary>
    public Card Card
    {
        get { return m_card; }
        set { m_card = value; }
    }

    /// <summary>Whether the card is in the line-up.</summary>
    public bool IsBattle
    {
        get { return m_isBattle; }
    }

    /// <summary>
    /// Holds card and the screen's handler of its clicks (the hero lists pass isHero true, the
    /// spirit list false; both cells look the same).
    /// </summary>
    public void InitData(Card card, UI.ClickDelegate onClick = null, bool isHero = false)
    {
        m_card = card;
        m_onClick = onClick;
        if (card != null)
        {
            Type = card.data.Type;
        }
        UIEventListener.Get(gameObject).onClick = OnClickCard;
    }

    /// <summary>Hands the card to the screen: the cell, its id, whether it is dead, whether it is in the line-up.</summary>
    public void OnClickCard(GameObject go)
    {
        if (m_onClick != null)
        {
            m_onClick(gameObject, id, m_isDead, m_isBattle);
        }
    }

    /// <summary>
    /// Shows card: quality frame, head, level, stars; isShowTuiJian marks it recommended; isGod
    /// shows it in the spirit slot; isShowLevel shows its level.
    /// </summary>
    public void SetShow(Card card, bool isShowTuiJian, bool isGod, bool isShowLevel)
    {
        m_card = card;
        SetEmpty(card == null, isGod);
        if (card == null)
        {
            return;
        }
        Type = card.data.Type;
        ShowCard(gameObject, card);
        SetActiveChild("Level", isShowLevel);
        SetActiveChild("TuiJian", isShowTuiJian);
    }

    /// <summary>
    /// Shows card on a card head (this cell or GridItem's): quality frame, head, profession,
    /// level and stars.
    /// </summary>
    public static void ShowCard(GameObject cell, Card card)
    {
        UISprite frame = UI.PanelTools.FindChild<UISprite>(cell, "Sprite");
        if (frame != null)
        {
            frame.spriteName = CardUtils.getQualityBoxName(card.card.Quality);
        }
        ParameterDef.SetHeadAtlasAndIcon(UI.PanelTools.FindChild<UISprite>(cell, "ItemHead"), card.GetCard2DFigurelName());
        UISprite prof = UI.PanelTools.FindChild<UISprite>(cell, "ProIcon");
        if (prof != null)
        {
            prof.spriteName = CardUtils.GetProfIconName(card.data.CardProf);
        }
        UILabel level = UI.PanelTools.Find<UILabel>(cell, "Level/lvLbl");
        if (level != null)
        {
            level.text = card.card.Level.ToString();
        }
        // Spirits (type 2) show no stars.
        GameObject stars = UI.PanelTools.Find(cell, "Stars");
        if (stars != null)
        {
            stars.SetActive(card.card.Type != 2);
            if (card.card.Type != 2)
            {
                List<GameObject> starList = new List<GameObject>();
                for (int i = 0; i < 6; i++)
                {
                    starList.Add(UI.PanelTools.Find(cell, "Stars/Star" + i));
                }
                CardUtils.CardStarView(starList, card.card.Star, stars, new Vector3(-45, -45, 0), 0, 20);
            }
        }
    }

    /// <summary>
    /// Marks whether the card is in the line-up (the mask over its head, the same wherever it
    /// stands: type 1 hero, 3 assist, 4 second assist).
    /// </summary>
    public void SetCLickBattle(bool isBattle, int type)
    {
        m_isBattle = isBattle;
        SetActiveChild("tipsIcon/MaskHead", isBattle);
    }

    /// <summary>Empties the cell (a slot without card); isGod shows the spirit slot's mark.</summary>
    public void ResetForDrag(bool isGod)
    {
        m_card = null;
        m_isBattle = false;
        m_isDead = false;
        SetEmpty(true, isGod);
    }

    /// <summary>Health and energy left in the expedition (of an opponent's card when isEnemy).</summary>
    public void SetShowForCrusade(Card card, bool isEnemy)
    {
        if (card == null)
        {
            return;
        }
        System.Collections.Generic.Dictionary<int, Net.Data.ExpdCardsInfo> infos = isEnemy
            ? DataManager.getCrusadeData().mExpdEnemyCardsHP
            : UserData.me.player.Expd.CardsInfo;
        Net.Data.ExpdCardsInfo info;
        if (infos != null && infos.TryGetValue(card.data.Id, out info))
        {
            // the player's own record holds no MaxHp (the client keeps only Hp and Mp): its hero's full hp is its FinalHp
            int maxHp = isEnemy ? info.MaxHp : card.data.FinalHp;
            SetHpMp(maxHp > 0 ? (float)info.Hp / maxHp : 0f, info.Mp / 1000f);
            // a fallen hero shows neither bar, only its fallen mark
            SetActiveChild("Hp", !m_isDead);
            SetActiveChild("Mp", !m_isDead);
        }
        else
        {
            SetHpMp(1f, 0f);
        }
    }

    /// <summary>Health and energy left in the tower (an opponent's card keeps them full).</summary>
    public void SetShowForQianCengTa(Card card, bool isEnemy)
    {
        if (card == null)
        {
            return;
        }
        Net.Data.Tower tower = UserData.me.player.Tower;
        Net.Data.TowerCardInfo info;
        if (!isEnemy && tower.CardsInfo != null && tower.CardsInfo.TryGetValue(card.card.Id, out info))
        {
            SetHpMp(card.data.FinalHp > 0 ? (float)info.Hp / card.data.FinalHp : 0f, info.Mp / 1000f);
        }
        else
        {
            SetHpMp(1f, 0f);
        }
    }

    /// <summary>Shows the counter mark (up when isUp: this card counters the one it faces).</summary>
    public void ShowKeZi(bool isUp)
    {
        SetActiveChild("KeZhi", true);
        SetActiveChild("KeZhi/Up", isUp);
        SetActiveChild("KeZhi/Down", !isUp);
    }

    public void HideKeZhi()
    {
        SetActiveChild("KeZhi", false);
    }

    private void SetHpMp(float hp, float mp)
    {
        m_isDead = hp <= 0f;
        UISlider hpBar = UI.PanelTools.FindChild<UISlider>(gameObject, "Hp");
        if (hpBar != null)
        {
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;
        }
        UISlider mpBar = UI.PanelTools.FindChild<UISlider>(gameObject, "Mp");
        if (mpBar != null)
        {
            mpBar.gameObject.SetActive(true);
            mpBar.value = mp;
        }
        SetActiveChild("ZhenWang", m_isDead);
    }

    private void SetEmpty(bool isEmpty, bool isGod)
    {
        SetActiveChild("ItemHead", !isEmpty);
        SetActiveChild("ProIcon", !isEmpty);
        SetActiveChild("Stars", !isEmpty);
        SetActiveChild("Level", !isEmpty);
        SetActiveChild("GodTag", isEmpty && isGod);
        if (isEmpty)
        {
            SetActiveChild("tipsIcon/MaskHead", false);
            SetActiveChild("Hp", false);
            SetActiveChild("Mp", false);
            SetActiveChild("ZhenWang", false);
        }
    }

    private void SetActiveChild(string path, bool active)
    {
        GameObject child = UI.PanelTools.Find(gameObject, path);
        if (child != null)
        {
            child.SetActive(active);
        }
    }
}
