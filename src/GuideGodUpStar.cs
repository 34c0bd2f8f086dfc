/*
 * Guides the player to raise a god card's star, advancing one click per ProcessGuide call based on
 * the visible panel. It is eligible once both god systems are unlocked, the guide flag is not set
 * and CardList holds god card 100001. From the main panel, GuideManager points at the god button;
 * on the god panel it first switches to the up-star tab, then highlights the practice button.
 * IsFitCondition also accepts the breakthrough panel on its own, but ProcessGuide acts on that
 * panel only while the god panel is visible and on the up-star tab. Only the one-time break
 * button's callback sets and saves the guide flag, so the earlier clicks leave the guide eligible.
 */
using UI;
using UnityEngine;

public class GuideGodUpStar : GuideBase
{
    public GuideGodUpStar(GuideNotForced eGuideType)
        : base(eGuideType)
    {
    }

    public override bool IsFitCondition()
    {
        bool retvalue = false;
        if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSystemOpen)
            && Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodUpStar)
            && !Utils.getGuideValue((int)m_eGuideType)
            && null != Singleton<Client.Data.CardList>.me.GetSingleGodCard(100001))
        {
            if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
            {
                retvalue = true;
            }
            else if (PanelManage.me.IsVisiblePanelById(PanelID.GodPanel))
            {
                retvalue = true;
            }
            else if (PanelManage.me.IsVisiblePanelById(PanelID.GodTuPoPanel))
            {
                retvalue = true;
            }
        }
        return retvalue;
    }

    public override void ProcessGuide()
    {
        if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
        {
            m_GuidePanel.SetVisible(true);
            m_GuidePanel.IsSendSave = true;
            Singleton<GuideManager>.me.GotoMainGodBtn(Singleton<StringManager>.me.GetById(StringIndex.Name1308));
        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.GodPanel))
        {
            m_GuidePanel.SetVisible(true);
            // Switching the tab comes first; the next call, with the tab now on UpStar, takes one
            // of the branches below.
            if (DataMgr.DataManager.getGodData().showTag != GodTag.UpStar)
            {
                m_GuidePanel.IsSendSave = true;
                Singleton<GuideManager>.me.ClickGodUpStarTag();
            }
            else if (PanelManage.me.IsVisiblePanelById(PanelID.GodTuPoPanel))
            {
                // Reached only when the god panel shows the up-star tab and the breakthrough panel
                // is visible too.
                UiGodTuPoPanel godTuPo = PanelManage.me.GetPanel<UiGodTuPoPanel>(PanelID.GodTuPoPanel);
                m_GuidePanel.updatePosAlpha(uiPositionTranslate(godTuPo.m_practicingOnceBtn), godTuPo.m_practicingOnceBtn,
                                        (() =>
                                        {
                                            this.m_GuidePanel.SetVisible(false);
                                            godTuPo.OnOnceBreakClick(null);
                                            // The flag is set after the break click, so
                                            // IsFitCondition fails for this guide from then on.
                                            Utils.setGuideValue((int)m_eGuideType);
                                            Singleton<GuideManager>.me.SendToSeverSave(false);
                                        }), string.Empty);
                m_GuidePanel.IsSendSave = true;
            }
            else
            {
                // With no breakthrough panel open, the practice button is highlighted; its
                // callback sets no flag, so the guide stays eligible.
                UiNewGodPanel godpanel = PanelManage.me.GetPanel<UiNewGodPanel>(PanelID.GodPanel);
                m_GuidePanel.updatePosAlpha(uiPositionTranslate(godpanel.mUpStarLevelPanel.xiulianbtn), godpanel.mUpStarLevelPanel.xiulianbtn,
                                        (() =>
                                        {
                                            this.m_GuidePanel.SetVisible(false);
                                            godpanel.mUpStarLevelPanel.OnPracticingHandler(null);
                                        }), string.Empty);
                m_GuidePanel.IsSendSave = true;
            }
        }
    }
}
