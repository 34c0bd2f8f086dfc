/*
 * Decides when the card enchant guide may run and drives it one step per call. IsFitCondition
 * requires the enchant system to be unlocked, this guide's saved flag to be unset and one of four
 * panels to be visible. ProcessGuide checks the same panels in the same order and takes the step
 * that belongs to the first visible one, so the condition and the step always agree on which panel
 * is current.
 */
using UnityEngine;

using Client.Data;
using DataMgr;
using UI;

public class GuideCardEnchant : GuideBase
{
    public GuideCardEnchant(GuideNotForced eGuideType)
        : base(eGuideType)
    {
    }
    public override bool IsFitCondition()
    {
        bool isFit = false;
        if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardEnhant, false) && !Utils.getGuideValue((int)m_eGuideType))
        {
            if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
                isFit = true;
            else if (PanelManage.me.IsVisiblePanelById(PanelID.HeroListPanel))
                isFit = true;
            else if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
                isFit = true;
            else if (PanelManage.me.IsVisiblePanelById(PanelID.UICardAdvancedPanel))
                isFit = true;
        }
        return isFit;
    }
    public override void ProcessGuide()
    {
        if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
        {
            m_GuidePanel.SetVisible(true);
            m_GuidePanel.IsSendSave = true;
            Singleton<GuideManager>.me.GotoMainHeroBtn(Singleton<StringManager>.me.GetById(StringIndex.Name1309));
        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.HeroListPanel))
        {
            m_GuidePanel.SetVisible(true);
            Singleton<GuideManager>.me.GotoListHeroByIndex(0);
            m_GuidePanel.IsSendSave = true;
        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
        {
            m_GuidePanel.SetVisible(true);
            Singleton<GuideManager>.me.GoToCardAdvancePanel(1);
            m_GuidePanel.IsSendSave = true;
        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.UICardAdvancedPanel))
        {
            m_GuidePanel.SetVisible(true);
            // Inside the advanced panel the steps go in this order: switch to the enchant tab,
            // then select item 1 while ItemIndex is not 2, then press the enchant button.
            if (DataManager.getUiCardAdvancedData().mType != UiAdvancedType.Enchant)
            {
                m_GuidePanel.IsSendSave = true;
                Singleton<GuideManager>.me.ClickTianFuEnchantTag();
            }
            else
            {
                if (DataManager.getUiCardAdvancedData().ItemIndex != 2)
                {
                    m_GuidePanel.IsSendSave = true;
                    Singleton<GuideManager>.me.ClickTianFuItem(1);
                }
                else
                {
                    // This last step is the only one that leaves IsSendSave unset.
                    Singleton<GuideManager>.me.ClickCardFuMo();
                }
            }
        }
    }
}
