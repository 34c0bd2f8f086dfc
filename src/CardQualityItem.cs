using System.Collections.Generic;
using UnityEngine;
using UI;
using Client.Data;

/// <summary>
/// One side of the quality-raise prompt: the card drawn at its quality ("before") or at the next
/// quality ("after"), with the stats the advancement table gives that quality.
/// </summary>
public class CardQualityItem
{
    private bool isafter;
    private UILabel _name;
    private UILabel _attackLbl;
    private UILabel _hpLbl;
    private UILabel _mdLbl;
    private UILabel _pdLbl;
    private UISprite _headIcon;
    private UISprite _headQualityBox;
    private List<GameObject> _starList = new List<GameObject>();
    private GameObject _starParent;

    public CardQualityItem(GameObject go, bool isafter)
    {
        this.isafter = isafter;
        _name = PanelTools.Find<UILabel>(go, "TiTle/Name");
        _attackLbl = PanelTools.Find<UILabel>(go, "Data/Hit/Num");
        _hpLbl = PanelTools.Find<UILabel>(go, "Data/Hp/Num");
        _mdLbl = PanelTools.Find<UILabel>(go, "Data/MoFang/Num");
        _pdLbl = PanelTools.Find<UILabel>(go, "Data/WuFang/Num");
        _headIcon = PanelTools.Find<UISprite>(go, "Hero/Icon");
        _headQualityBox = PanelTools.Find<UISprite>(go, "Hero/Quality");
        _starParent = PanelTools.Find(go, "Hero/Star");
        for (int i = 1; i <= 5; i++)
        {
            _starList.Add(PanelTools.FindChild(_starParent, "Star" + i));
        }
    }

    /// <summary>
    /// The stat arrays are indexed from zero by quality: quality 3 reads ApValue[2].
    /// </summary>
    public void UpdateItem(Card card, CardAdvancedData carddata, Vector3 starPos)
    {
        int quality = isafter ? card.card.Quality + 1 : card.card.Quality;
        _headIcon.spriteName = card.GetCard2DFigurelName();
        _headQualityBox.spriteName = CardUtils.getQualityBoxName(quality);
        _name.text = card.data.CardName + CardUtils.JinjieNum(quality);
        _attackLbl.text = ValueAt(carddata.ApValue, quality);
        _hpLbl.text = ValueAt(carddata.HealthValue, quality);
        _mdLbl.text = ValueAt(carddata.DmpValue, quality);
        _pdLbl.text = ValueAt(carddata.DppValue, quality);
        CardUtils.CardStarView(_starList, card.card.Star, _starParent, starPos, 1, 20);
    }

    private static string ValueAt(int[] values, int quality)
    {
        return values != null && quality >= 1 && quality <= values.Length ? values[quality - 1].ToString() : string.Empty;
    }
}
