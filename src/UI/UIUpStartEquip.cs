/*
 * Runs a panel with three tabs that switches between the UpStar, Strength and Refine sub-panels,
 * keyed by UpEquipType. Initimp looks up the textures, sub-panels and tab objects under Root,
 * registers the sub-panels in a dictionary and routes every tab click to TabClick. Both onShow and
 * a successful tab switch go through UpdateUI, which shows the sub-panel for mType and then has
 * ShowTab light that tab's "Highlight" child. mType is kept across closes, so the panel reopens on
 * the last chosen tab.
 */
using Client.Data;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
public class UIUpStartEquip : PanelBase
{
    /// <summary>
    /// The current tab. It starts at UpStar and is changed only by TabClick, so a later onShow
    /// restores whatever was last picked.
    /// </summary>
    public UpEquipType mType=UpEquipType.UpStar;
    const PanelID id = PanelID.EquipUpStar;
    public UiCommonEquipUpStar upStarComm;
    UiEquipStrength strengthCom;
    /// <summary>
    /// Filled once in Initimp; Dictionary.Add throws on a duplicate key, so running Initimp twice
    /// on one instance would fail here.
    /// </summary>
    Dictionary<UpEquipType,UiCommon> panels= new Dictionary<UpEquipType, UiCommon>();
    GameObject upStarTab;
    GameObject strengthTab;
    GameObject refineTab;
    UITexture m_tex;
    UITexture m_tex2;
    UITexture m_tex1;

    public override PanelID GetPanelID()
    {
        return PanelID.EquipUpStar;
    }

    public override string GetResPath()
    {
        return "UiEquipUpStar.prefab";
    }

    protected override void Initimp(List<GameObject> prefabs)
    {
        m_tex = PanelTools.Find<UITexture>(Root, "Bg/Texture");
        m_tex1 = PanelTools.Find<UITexture>(Root, "JingLian/Texture");
        m_tex2 = PanelTools.Find<UITexture>(Root, "UpStar/Texture");

        Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");
        Singleton<ResourceManager>.me.SetTexture(m_tex1, "UiTexUseCode/Card/ShengXing", "ShengXing");
        Singleton<ResourceManager>.me.SetTexture(m_tex2, "UiTexUseCode/Card/ShengXing", "ShengXing");
        m_clostBtn = PanelTools.Find(Root, "CloseButton");
        // Root is deactivated after its children have been found, so the panel stays hidden until
        // it is shown.
        Root.SetActive(false);
        upStarComm = PanelTools.Find<UiCommonEquipUpStar>(Root, "UpStar");
        strengthCom = PanelTools.Find<UiEquipStrength>(Root, "Strength");
        panels.Add(UpEquipType.UpStar, upStarComm);
        panels.Add(UpEquipType.Strength, strengthCom);
        panels.Add(UpEquipType.Refine, PanelTools.Find<UiEquipJingLianPanel>(Root,"JingLian"));
       
        // Tab object names do not follow the enum order: Tab3 is UpStar, Tab1 is Strength and Tab2
        // is Refine. TabClick's switch matches these exact names.
        upStarTab = PanelTools.Find(Root, "Tab3");
        strengthTab = PanelTools.Find(Root, "Tab1");
        refineTab = PanelTools.Find(Root, "Tab2");
        // One handler serves all three tabs and tells them apart by the clicked object's name.
        UIEventListener.Get(upStarTab).onClick = TabClick;
        UIEventListener.Get(strengthTab).onClick = TabClick;
        UIEventListener.Get(refineTab).onClick = TabClick;
    }

    protected override void OnCloseBtnClick(GameObject go)
    {
        SetVisible(false);
        // Only the Strength sub-panel is hidden here; the others stay as they are until the next
        // UpdateUI hides them all.
        if (mType ==UpEquipType.Strength)
        {
            panels[mType].Hide();
        }
        
    }

    protected override void onShow()
    {
        base.onShow();
        mDepthCount += 1;
        UpdateUI();
    }

    void UpdateUI()
    {
        // Every sub-panel is hidden first, so at most one is visible afterwards. If mType has no
        // entry, none is shown, but ShowTab still runs.
        foreach (var pa in panels.Values)
        {
            pa.Hide();
        }
        if (panels.ContainsKey(mType))
        {
            panels[mType].Show();    
        }
        
        ShowTab();
    }

    void TabClick(GameObject go)
    {
        Debuger.Log(mType);
        // Clicking the tab that is already active does nothing. Strength switches without a check,
        // while UpStar and Refine also need CanOpen for their unlock type. When that fails, mType
        // and the view stay unchanged.
        switch (go.name)
        {
            case "Tab1":
                if (mType != UpEquipType.Strength)
                {
                    mType =UpEquipType.Strength;
                    UpdateUI();
                }
                
                break;
            case "Tab3":
                if (mType != UpEquipType.UpStar && Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.EquipStarOpen))
                {
                    mType =UpEquipType.UpStar;
                    UpdateUI();
                }
                break;
            case "Tab2":
                if (mType != UpEquipType.Refine && Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.EquipRefine))
                {
                    mType = UpEquipType.Refine;
                    UpdateUI();
                }
                break;
            default:
                break;
        }
    }

    void ShowTab()
    {
        
        // If mType matches none of the three values, every highlight is left as it was.
        if (mType == UpEquipType.Strength)
        {
            PanelTools.FindChild(strengthTab, "Highlight").SetActive(true);
            PanelTools.FindChild(upStarTab, "Highlight").SetActive(false);
            PanelTools.FindChild(refineTab, "Highlight").SetActive(false);
        }
        else if(mType ==UpEquipType.UpStar)
        {
            PanelTools.FindChild(strengthTab, "Highlight").SetActive(false);
            PanelTools.FindChild(upStarTab, "Highlight").SetActive(true);
            PanelTools.FindChild(refineTab, "Highlight").SetActive(false);
        }
        else if(mType ==UpEquipType.Refine)
        {
            PanelTools.FindChild(strengthTab, "Highlight").SetActive(false);
            PanelTools.FindChild(upStarTab, "Highlight").SetActive(false);
            PanelTools.FindChild(refineTab, "Highlight").SetActive(true);
        }
    }

}
}
