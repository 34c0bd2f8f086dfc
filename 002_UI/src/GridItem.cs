using System.Collections.Generic;
using UnityEngine;
using Client.Data;

/// <summary>
/// A card head (prefab UiGridItem1) that shows an opponent's or a boss's card: quality frame,
/// head, profession, level, stars and the boss mark.
/// </summary>
public class GridItem : MonoBehaviour
{
    public void UpdateEnemyDis(Card card)
    {
        UISprite frame = UI.PanelTools.FindChild<UISprite>(gameObject, "Sprite");
        if (frame != null)
        {
            frame.spriteName = CardUtils.getQualityBoxName(card.card.Quality);
        }
        ParameterDef.SetHeadAtlasAndIcon(UI.PanelTools.FindChild<UISprite>(gameObject, "ItemHead"), card.GetCard2DFigurelName());
        UISprite prof = UI.PanelTools.FindChild<UISprite>(gameObject, "ProIcon");
        if (prof != null)
        {
            prof.spriteName = CardUtils.GetProfIconName(card.data.CardProf);
        }
        UILabel lv = UI.PanelTools.Find<UILabel>(gameObject, "Level/lvLbl");
        if (lv != null)
        {
            lv.text = card.card.Level.ToString();
        }
        GameObject boss = UI.PanelTools.FindChild(gameObject, "BossIcon");
        if (boss != null)
        {
            boss.SetActive(card.data.IsBoss);
        }
        GameObject stars = UI.PanelTools.Find(gameObject, "Stars");
        if (stars != null)
        {
            // Spirits (type 2) show no stars.
            stars.SetActive(card.card.Type != 2);
            if (card.card.Type != 2)
            {
                List<GameObject> starList = new List<GameObject>();
                for (int i = 0; i < 6; i++)
                {
                    starList.Add(UI.PanelTools.Find(gameObject, "Stars/Star" + i));
                }
                CardUtils.CardStarView(starList, card.card.Star, stars, new Vector3(-45, -45, 0), 0, 20);
            }
        }
    }
}
