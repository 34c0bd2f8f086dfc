/*
 * Fills and arranges one selectable entry in a beast list: setLable writes its name, portrait and
 * not-owned tag, setDepth stacks its widgets, setMaskVisble toggles the mask and setPosition moves
 * it sideways.
 */
using UnityEngine;
using DataMgr;
using Client.Data;
using UI;

public class GodItem : UiCommon
{
    public int id;
    public UISprite m_bgSprite;
    public UILabel m_nameLabel;
    public UISprite m_bottomSprite;
    public UISprite m_qualitySprite;
    public UISprite m_dituSprite;
    public UISprite m_maskSprite;
    public UISprite m_unHaveTag;
    public GameObject m_GodRedPoint;
    [HideInInspector]
    public bool m_isHave;
   

    public string des;
    public CardTableData cardData;

    /// <summary>
    /// The bool b shows or hides the not-owned tag.
    /// </summary>
    public void setLable(string text, string des, int id,bool b)
    {
        this.des = des;
        m_nameLabel.text = text;
        // The portrait sprite name is the id under "TouXiang/".
        m_bgSprite.spriteName = "TouXiang/" + id;
        m_unHaveTag.gameObject.SetActive(b);
    }


    /// <summary>
    /// Widgets stack upward from the bottom sprite, so a base of 10 puts the mask on top at 16.
    /// </summary>
    public void setDepth(int depth)
    {

        m_bottomSprite.depth=depth;
        m_bgSprite.depth= depth + 1;
        m_qualitySprite.depth = depth + 2;
        m_dituSprite.depth = depth + 3;
        m_nameLabel.depth = depth + 4;
        m_unHaveTag.depth = depth + 5;
        m_maskSprite.depth = depth + 6;
    }

    public void setMaskVisble(bool b)
    {
        m_maskSprite.gameObject.SetActive(b);
    }

    #region 设置位置参数
    /// <summary>
    /// Only x changes; y and z are kept.
    /// </summary>
    public void setPosition(int x)
    {
        Vector3 v = base.gameObject.transform.localPosition;
        v.x = x;
        base.gameObject.transform.localPosition = v;
    }
    #endregion


}
