/*
 * Holds a result item's level, star and experience widgets and animates the experience slider.
 */
using UnityEngine;
using UI;
using Client.Data;
using System.Collections.Generic;

public class UiwinItem : MonoBehaviour {
    public UILabel LevelLbl;
    public List<GameObject> stars;
    public GameObject levelUpEffect;
    public UISlider expSlider;

    public void ExpFromTo(float from,float to)
    {
        // iTween calls UpdateExp by name on every update during 3 seconds of linear interpolation,
        // so renaming that method stops the slider from moving.
        iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", 3f, "onupdate", "UpdateExp", "easetype", iTween.EaseType.linear));
    }

    public void UpdateExp(float exp)
    {
        if (expSlider != null)
        {
            expSlider.value = exp;
        }
    }

    public void SetStars(int num)
    {
        CardUtils.CardStarView(stars, num, PanelTools.FindChild(gameObject, "Stars"), new Vector3(0, -40, 0), 1, 20);
    }

}
