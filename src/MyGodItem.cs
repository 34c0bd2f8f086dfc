/*
 * Drives a single beast icon in a selectable list. Init stores the card id and talent and caches
 * the button, red dot, training label, selection sprite, quality sprite and background found under
 * this object. Each of the four Update methods refreshes one of those from shared god data or
 * player data, so Init has to run before any of them, and callers re-run whichever one matches the
 * state that changed.
 */
using UI;
using UnityEngine;
using Client;
using Client.Data;

public class MyGodItem : MonoBehaviour
{
    public int cardid = 0;
    private int m_talent;//资质
    private GameObject redPoint;
    private GameObject xiulian;
    private UISprite m_quality;
    private UIButton icon;
    private UISprite spIcon;
    private GameObject select;
    public void Init(int cardid, int talent)
    {
        this.m_talent = talent;
        this.cardid = cardid;
        icon = gameObject.GetComponent<UIButton>();
        redPoint = PanelTools.Find(gameObject, "RedPoint");
        xiulian = PanelTools.Find(gameObject, "Label");
        select = PanelTools.Find(gameObject, "Sprite");
        m_quality = PanelTools.Find<UISprite>(gameObject, "ZiZhi/Num0");
        spIcon = PanelTools.FindChild<UISprite>(gameObject, "Background");
    }
    /// <summary>
    /// 更新icon显示
    /// </summary>
    public void UpdateIcon()
    {
        // Owned beasts get the coloured atlas and others the grey one; the sprite name set below
        // is the same in both, so only the atlas swap changes the look.
        spIcon.atlas = (DataMgr.DataManager.getGodData().IsHaveGod(cardid)) ? Game.Ins.m_atlasALlPrefab.atlasGodAnimal : Game.Ins.m_atlasALlPrefab.atlasGodAnimalGrey;
        icon.normalSprite = "TouXiang/" + IconId();
        m_quality.spriteName = Utils.GetgodTalentIcon(cardid);
        m_quality.MakePixelPerfect();
    }
    /// <summary>
    /// 更新选中状态
    /// </summary>
    public void UpdateState()
    {
        select.SetActive(DataMgr.DataManager.getGodData().showGodId == cardid);
    }
    /// <summary>
    /// 获取神兽icon 
    /// </summary>
    /// <returns></returns>
    private string IconId()
    {
        string iconId = string.Empty;
        switch (cardid)
        {
            case 100001:
                iconId = "01";
                break;
            case 100002:
                iconId = "05";
                break;
            case 100003:
                iconId = "03";
                break;
            case 100004:
                iconId = "07";
                break;
            case 100005:
                iconId = "09";
                break;
            default:
                break;
        }
        return iconId;
    }
    /// <summary>
    /// 更新红点状态
    /// </summary>
    public void UpdateRedPoint()
    {
        redPoint.SetActive(DataMgr.DataManager.getGodData().CheckRed(cardid));
    }
    /// <summary>
    /// 更新修炼状态
    /// </summary>
    public void UpdateXiuLian()
    {
        xiulian.SetActive(UserData.me.player.AnimalTraining == cardid);
    }

}
