/*
 * Runs the same chained tutorial as the first aid slot, but for aid tag 3 and with two screens: a
 * text prompt, then a highlight whose callback updates button 3's state before moving on.
 * setGridBase must be called before step 1, since that screen reads gridBase.
 */
using UI;
using UnityEngine;

public class GuideAidCardTwo : GuideBase
{
    int step = 0;
    public UIGridBase gridBase;

    public GuideAidCardTwo(GuideNotForced eGuideType)
        : base(eGuideType)
    {
        
    }

    public override bool IsFitCondition()
    {
        // The guide is offered only while the grid data reports a positive unlockAidTwoNums and
        // this guide's saved flag is not set.
        bool bflag = false;
        if (DataMgr.DataManager.getGridData().unlockAidTwoNums > 0 && !Utils.getGuideValue((int)this.m_eGuideType))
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
                this.m_GuidePanel.updatePosAlphaGuid(Vector3.zero, null, mbackAction, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name1360));
                m_GuidePanel.IsSendSave = true;
                break;
            case 1:
                this.m_GuidePanel.updatePosAlpha(uiPositionTranslate(gridBase.getAidTag(3)), gridBase.getAidTag(3), mbackAction1, null);
                m_GuidePanel.IsSendSave = true;
                break;
            default:
                // Setting -1 here makes the increment below bring step back to 0, so the next call
                // after the hide starts the sequence again.
                step = -1;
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
        gridBase.updateBtnState(3);
        ProcessGuide();
    }
}
