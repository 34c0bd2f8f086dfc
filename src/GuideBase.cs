/*
 * Base for tutorial guides: it stores the guide type and fetches the guide panel at construction.
 * Subclasses get default hooks (always eligible, no processing) and screen-position conversion
 * through GuideManager.
 */
using UI;
using UnityEngine;

public class GuideBase
{
    public UIGuidePanel m_GuidePanel;

    public GuideNotForced m_eGuideType;
    public int m_iCurStep;

    public GuideBase(GuideNotForced eGuideType)
    {
        this.m_eGuideType = eGuideType;
        if (m_GuidePanel == null)
        {
            this.m_GuidePanel = PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel);
        }
        this.m_iCurStep = 0;
    }

    public virtual bool IsFitCondition()
    {
        return true;
    }

    public virtual void ProcessGuide()
    {
    }

    public Vector3 uiPositionTranslate(GameObject go)
    {
        return Singleton<GuideManager>.me.uiPositionTranslate(go);
    }
}
