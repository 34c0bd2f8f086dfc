/*
 * Non-forced guide for upgrading a card skill. It is eligible once instance 10205 is in the
 * player's instance data and the flag is unset, with one of these showing: the instance panel on
 * that instance, or the main, hero list or card panel. ProcessGuide checks those panels in that
 * order and passes 1040 to each navigation helper. On the card panel it highlights the skill tab
 * first and then the skill button.
 */
using Client.Data;
using UI;
using UnityEngine;

public class GuideUpSkill : GuideBase
{
    /// <summary>
    /// Counts completed skill clicks in this object. At exactly 1, IsFitCondition accepts the card
    /// panel even though the flag is set by then, which allows a second pass; at 2 that path
    /// closes.
    /// </summary>
    private int upSkillTime;

    public GuideUpSkill(GuideNotForced eGuideType) : base(eGuideType)
    {
    }

    public override bool IsFitCondition()
    {
        bool bIsCondition = false;
        if (this.upSkillTime == 1 && PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
        {
            bIsCondition = true;
        }
        else
        {
            if (!Utils.getGuideValue((int)m_eGuideType))
            {
                if (UserData.me.player.Instance.Instances.ContainsKey(10205))
                {
                    if (PanelManage.me.IsVisiblePanelById(PanelID.InstancePanel))
                    {
                        // While the instance panel is showing, only instance 10205 being the
                        // current one qualifies; the other panels are not checked in that case.
                        if (GameData.Ins.currentInsanceId == 10205)
                        {
                            bIsCondition = true;
                        }
                    }
                    else if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
                    {
                        bIsCondition = true;
                    }
                    else if (PanelManage.me.IsVisiblePanelById(PanelID.HeroListPanel))
                    {
                        bIsCondition = true;
                    }
                    else if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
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
        if (PanelManage.me.IsVisiblePanelById(PanelID.InstancePanel))
        {
            this.m_GuidePanel.SetVisible(true);
            this.m_GuidePanel.IsSendSave = true;
            Singleton<GuideManager>.me.GoToQuickCardBtn(1040, Singleton<StringManager>.me.GetById(StringIndex.Name1305));
            return;
        }
        if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
        {
            this.m_GuidePanel.SetVisible(true);
            this.m_GuidePanel.IsSendSave = true;
            Singleton<GuideManager>.me.GotoMainHeroBtn(1040, null);
            return;
        }
        if (PanelManage.me.IsVisiblePanelById(PanelID.HeroListPanel))
        {
            this.m_GuidePanel.SetVisible(true);
            this.m_GuidePanel.IsSendSave = true;
            Singleton<GuideManager>.me.GoToListheroAppointHero(1040);
            return;
        }
        if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
        {
            this.m_GuidePanel.SetVisible(true);

            UiCard _cardSkill = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);

            // When the skill tab is not selected, tab 1 is highlighted and the method returns; the
            // skill button waits for the next pass.
            if (UiCardData.me.tab != UiCardData.Tab.SkillArea)
            {
                this.m_GuidePanel.IsSendSave = true;
                this.m_GuidePanel.updatePosAlpha(uiPositionTranslate(_cardSkill.uiCardTab.GetGoById(1)), _cardSkill.uiCardTab.GetGoById(1),

                    delegate()
                    {
                        this.m_GuidePanel.SetVisible(false);
                        _cardSkill.uiCardTab.OnTabClick(1);
                        _cardSkill.updateGuide();
                    }, string.Empty
                    );
                return;
            }
            this.m_GuidePanel.updatePosAlpha(uiPositionTranslate(_cardSkill.uiCardSkill.guideGetGameObj()), _cardSkill.uiCardSkill.guideGetGameObj(),

                delegate()
                {
                    this.m_GuidePanel.SetVisible(false);
                    _cardSkill.uiCardSkill.GuideClick(0);
                    // Sets and saves the flag after the click, then the increment below opens the
                    // second-pass path in IsFitCondition.
                    Utils.setGuideValue((int)m_eGuideType);
                    Singleton<GuideManager>.me.SendToSeverSave(false);
                    this.upSkillTime++;
                    _cardSkill.updateGuide();
                }, string.Empty
                );
            this.m_GuidePanel.IsSendSave = true;
        }
    }
}
