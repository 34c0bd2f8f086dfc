/*
 * Non-forced guide that leads the player through finishing a main-line quest in three steps,
 * tracked by m_iStep. Step one highlights the task button on the main panel, step two a finishable
 * task item in the task panel, and step three shows a message once the mail reward panel is
 * active. Each step runs only while its panel is showing and the step before it has been reached.
 */
using Client.Data;
using DataMgr;
using UI;
using UnityEngine;

public class GuideMainTask : GuideBase
{
    /// <summary>
    /// Held only in this object: 0 at start, 1 after the task button, 2 after the task item, 3
    /// after the final message, at which point no ProcessGuide branch matches.
    /// </summary>
    private int m_iStep;

    public GuideMainTask(GuideNotForced eGuideType) : base(eGuideType)
    {
    }

    public override bool IsFitCondition()
    {
        bool bIsCondition = false;

        if (!Utils.getGuideValue((int)m_eGuideType)
            && Singleton<UserData>.me.player.TeamLevel >= 9)
        {
            // From step 2 onward the quest red-point check is skipped, so the guide stays eligible
            // until the mail reward step.
            if (DataManager.getQuestData().CheckZhuXianRedP() || m_iStep >= 2)
            {
                bIsCondition = true;
            }
        }

        return bIsCondition;
    }

    public override void ProcessGuide()
    {
        Debuger.Log("GuideMainTask.ProcessGuide:m_iStep(" + m_iStep + ")");

        if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel)
            && m_iStep == 0)
        {
            m_iStep = 1;

            m_GuidePanel.SetVisible(true);

            UiMain MainPanel = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);

            m_GuidePanel.updatePosAlpha(uiPositionTranslate(MainPanel.m_TaskBtn), MainPanel.m_TaskBtn, delegate()
            {
                m_GuidePanel.SetVisible(false);

                MainPanel.OnMenuClickHandle(MainPanel.m_TaskBtn);

            }, Singleton<StringManager>.me.GetById(StringIndex.Name375));

        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.TaskPanel)
            && m_iStep == 1)
        {
            m_iStep = 2;

            m_GuidePanel.SetVisible(true);

            UiTask TaskPanel = PanelManage.me.GetPanel<UiTask>(PanelID.TaskPanel);

            GameObject goItem = TaskPanel.GetFixTaskItemByFinish();

            m_GuidePanel.updatePosAlpha(uiPositionTranslate(goItem), goItem, delegate()
            {
                m_GuidePanel.SetVisible(false);

                goItem.GetComponent<TaskItemdata>().onToFiniSh(null);


            }, string.Empty);

            m_GuidePanel.IsSendSave = true;
        }
        else if (PanelManage.me.getPanelById(PanelID.MailRewardPanel).Root.activeSelf
            && m_iStep == 2)
        {
            m_iStep = 3;

            m_GuidePanel.SetVisible(true);

            // Marks Guide17 done and saves before the message appears, not when the message is
            // dismissed.
            Utils.setGuideValue((int)GuideNotForced.Guide17);

            Singleton<GuideManager>.me.SendToSeverSave(false);

            m_GuidePanel.updatePosAlphaGuid(Vector3.zero, null, delegate()
            {
                m_GuidePanel.SetVisible(false);

            }, false, false, Singleton<StringManager>.me.GetById(StringIndex.Name376));
        }
    }
}
