/*
 * Runs a three-screen, non-forced tutorial for the first unlocked aid slot of a grid panel,
 * showing one screen per ProcessGuide call. The step counter rises on every call, and each
 * screen's callback hides the panel and calls ProcessGuide again, so the screens chain. The order
 * is a text prompt, a highlight of aid tag 2 (whose callback also updates that button's state), a
 * second text prompt, and then a hide. setGridBase must be called before step 1, since that screen
 * reads gridBase.
 */
using UI;
using UnityEngine;

public class GuideAidCardOne : GuideBase
{
    int step = 0;
    public UIGridBase gridBase;

    public GuideAidCardOne(GuideNotForced eGuideType)
        : base(eGuideType)
    {
        
    }

    public override bool IsFitCondition()
    {
        // The guide is offered only while the grid data reports a positive unlockAidOneNums and
        // this guide's saved flag is not set.
        bool bflag = false;
        if ( DataMgr.DataManager.getGridData().unlockAidOneNums > 0 && !Utils.getGuideValue((int)this.m_eGuideType))
        {
            bflag = true;
        }
        return bflag;
    }

    public void setGridBase(UIGridBase gbase)
    {
        gridBase = gbase;
    }

    public override void ProcessGuide()
    {
        this.m_GuidePanel.SetVisible(true);
        
        switch (step)
        {
            case 0:
                this.m_GuidePanel.updatePosAlphaGuid(Vector3.zero, null, mbackAction, false, false,Singleton<StringManager>.me.GetById(StringIndex.Name1358));
                m_GuidePanel.IsSendSave = true;
                break;
            case 1:
                this.m_GuidePanel.updatePosAlpha(uiPositionTranslate(gridBase.getAidTag(2)), gridBase.getAidTag(2), mbackAction1, null);
                m_GuidePanel.IsSendSave = true;
                break;
            case 2:
                this.m_GuidePanel.updatePosAlphaGuid(Vector3.zero, null, mbackAction, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name1359));
                m_GuidePanel.IsSendSave = true;
                break;
            // Once step passes 2, calls only hide the panel and step keeps rising, so the screens
            // never replay on this object.
            default:
                this.m_GuidePanel.SetVisible(false);
                break;
        }
        step++;
    }

    void mbackAction()
    {
        this.m_GuidePanel.SetVisible(false);
        ProcessGuide();
    }

    void mbackAction1()
    {
        this.m_GuidePanel.SetVisible(false);
        gridBase.updateBtnState(2);
        ProcessGuide();
    }
}
