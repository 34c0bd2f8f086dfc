/*
 * Handles one ranking tab. It turns its toggle's switch to on into a selection, stores its ranking
 * type as the shared showType, and then runs the fetch action given by the panel.
 */
using System;
using UnityEngine;
using Client.Data;

public class UiRankingTag : MonoBehaviour
{
    public UiRankingPanelData.RankingType tagType;
    public UIToggle uiToggle;
    private UILabel name;
    private Action clickDo;

    public void Init(GameObject go, string tagName, Action clickDo, UiRankingPanelData.RankingType tagType)
    {
        this.tagType = tagType;
        uiToggle = UI.PanelTools.FindChild<UIToggle>(go, "Toggle");
        name = UI.PanelTools.FindChild<UILabel>(uiToggle.gameObject, "Label");
        uiToggle.onChange.Add(new EventDelegate(CallBack));
        this.clickDo = clickDo;
        name.text = tagName;
    }

    private void CallBack()
    {
        // Only the switch to on acts, so the tab being switched off triggers nothing.
        if (uiToggle.value == true)
        {
            // showType must be written before clickDo runs, because the panel's fetch reads it.
            DataMgr.DataManager.getRankingData().showType = tagType;
            Debuger.Log("Show Ranking Type--------" + tagType);
            if (clickDo != null)
                clickDo();
        }
    }

    public void SetTag(bool b)
    {
        uiToggle.Set(b);
    }
}
