/*
 * Non-forced guide for upgrading a god skill. It is eligible when both god systems are unlocked,
 * god card 100001 exists above level 1, the flag is unset, and the main or god panel is showing.
 * From the main panel it points to the god button. On the god panel it first switches to the
 * skill-upgrade tag, then highlights the first skill in the left grid.
 */
using Client.Data;
using DataMgr;
using UI;
using UnityEngine;

public class GuideUpGodSkill : GuideBase
{
    public GuideUpGodSkill(GuideNotForced eGuideType)
        : base(eGuideType)
    {
    }

    public override bool IsFitCondition()
    {
        bool bIsCondition = false;

        if (SystemUnlockShowData.me.CanOpen(SystemUnlockType.GodSystemOpen)
            && SystemUnlockShowData.me.CanOpen(SystemUnlockType.GodSrtengthOpen))
        {
            Card card = CardList.me.GetSingleGodCard(100001);

            if (card != null && card.card.Level > 1
                && !Utils.getGuideValue((int)m_eGuideType)
                && CardList.me.GetSingleGodCard(100001) != null)
            {
                if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
                {
                    bIsCondition = true;
                }
                else
                {
                    if (PanelManage.me.IsVisiblePanelById(PanelID.GodPanel))
                    {
                        bIsCondition = true;
                    }
                }
            }
        }

        return bIsCondition;
    }


    public override void ProcessGuide()
    {
        if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
        {
            m_GuidePanel.SetVisible(true);
            m_GuidePanel.IsSendSave = true;
            Singleton<GuideManager>.me.GotoMainGodBtn(Singleton<StringManager>.me.GetById(StringIndex.Name1307));
        }
        else
        {
            ///神灵主页面
            if (PanelManage.me.IsVisiblePanelById(PanelID.GodPanel))
            {
                m_GuidePanel.SetVisible(true);

                // Switching the tag is a step of its own; the skill highlight comes on a later
                // ProcessGuide, once showTag is UpSkill.
                if (DataManager.getGodData().showTag != GodTag.UpSkill)
                {
                    m_GuidePanel.IsSendSave = true;
                    Singleton<GuideManager>.me.ClickGodUpskillTag();
                }
                else
                {
                    UiNewGodPanel godpanel = PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel);

                    m_GuidePanel.updatePosAlpha(uiPositionTranslate(godpanel.mGodSkillPanel.gridLeft.getIndexObj(0)), godpanel.mGodSkillPanel.gridLeft.getIndexObj(0), delegate()
                    {
                        m_GuidePanel.SetVisible(false);
                        GameObject gameObj = godpanel.mGodSkillPanel.gridLeft.getIndexObj(0);
                        UiGodSkillItem godSkilItem = gameObj.GetComponent<UiGodSkillItem>();

                        godSkilItem.OnBtnClick(null);
                        // The flag is set and saved only after the player clicks the skill, so
                        // leaving before that keeps the guide eligible.
                        Utils.setGuideValue((int)m_eGuideType);
                        Singleton<GuideManager>.me.SendToSeverSave(false);
                    }, string.Empty);
                    m_GuidePanel.IsSendSave = true;
                }
            }
        }
    }
}
