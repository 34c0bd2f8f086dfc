using System.Collections.Generic;
using UnityEngine;
using Client.Data;

/// <summary>
/// A small card head of the arena, KOF and card-list screens: quality frame, head, profession,
/// level, stars, and the mask that says the card is in the line-up.
/// </summary>
public class GridCardItem : MonoBehaviour
{
    public Card Card;
    public int id;
    /// <summary>The list the card-list screen shows (its Id).</summary>
    public int Type;
    public bool IsBattle;

    public void SetCLickBattle(bool isBattle)
    {
        IsBattle = isBattle;
        GameObject mask = UI.PanelTools.Find(gameObject, "tipsIcon/MaskHead");
        if (mask != null)
        {
            mask.SetActive(isBattle);
        }
    }

    /// <summary>
    /// Shows the head icon on the frame of quality, the profession and level; hideDiTu hides the
    /// backing, isGrey greys the head.
    /// </summary>
    public void SetHead(string icon, int quality, int cardProf, int level, bool hideDiTu = false, bool isGrey = false)
    {
        UISprite frame = UI.PanelTools.FindChild<UISprite>(gameObject, "Sprite");
        if (frame != null)
        {
            frame.spriteName = CardUtils.getQualityBoxName(quality);
        }
        ParameterDef.SetHeadAtlasAndIcon(UI.PanelTools.FindChild<UISprite>(gameObject, "ItemHead"), icon, isGrey);
        GameObject diTu = UI.PanelTools.FindChild(gameObject, "DiTu");
        if (diTu != null)
        {
            diTu.SetActive(!hideDiTu);
        }
        UISprite prof = UI.PanelTools.FindChild<UISprite>(gameObject, "ProIcon");
        if (prof != null)
        {
            prof.spriteName = CardUtils.GetProfIconName(cardProf);
        }
        UILabel lv = UI.PanelTools.Find<UILabel>(gameObject, "Level/lvLbl");
        if (lv != null)
        {
            lv.text = level.ToString();
        }
    }

    /// <summary>SetHead for card, which the cell then holds.</summary>
    public void SetHead(string icon, int quality, int cardProf, int level, bool hideDiTu, Card card, bool isGrey)
    {
        Card = card;
        SetHead(icon, quality, cardProf, level, hideDiTu, isGrey);
    }

    /// <summary>Shows num stars (a spirit, type 2, shows none).</summary>
    public void SetStars(int num)
    {
        GameObject stars = UI.PanelTools.Find(gameObject, "Stars");
        if (stars == null)
        {
            return;
        }
        if (Card != null && Card.card.Type == 2)
        {
            stars.SetActive(false);
            return;
        }
        stars.SetActive(true);
        List<GameObject> starList = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            starList.Add(UI.PanelTools.Find(gameObject, "Stars/Star" + i));
        }
        CardUtils.CardStarView(starList, num, stars, new Vector3(-45, -45, 0), 0, 20);
    }
}
