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
        UIGrid1Item.ShowCard(gameObject, card);
        GameObject boss = UI.PanelTools.FindChild(gameObject, "BossIcon");
        if (boss != null)
        {
            boss.SetActive(card.data.IsBoss);
        }
    }
}
