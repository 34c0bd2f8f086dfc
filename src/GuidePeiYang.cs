/*
 * Non-forced guide for card cultivation. It is eligible once cultivation is unlocked and its flag
 * is unset, with the main, hero list or card panel showing. ProcessGuide checks those panels in
 * that order. The main panel leads to the hero button and the hero list to its first hero. On the
 * card panel it first leads to the cultivation tab, then to the train button, and after that click
 * to the exchange button.
 */
using UnityEngine;
using UI;
using Client.Data;

public class GuidePeiYang : GuideBase
{

    public GuidePeiYang(GuideNotForced eGuideType) 
        : base(eGuideType)
    {

    }



    public override bool IsFitCondition()
    {
        bool bIsCondition = false;

        if (!SystemUnlockShowData.me.CanOpen(SystemUnlockType.CardPeiYang))
        {
            return false;
        }

        if (Utils.getGuideValue((int)m_eGuideType) != false)
        {
            return false;
        }

        if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
        {
            ///主界面
            bIsCondition = true;
        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.HeroListPanel))
        {
            ///将军列表
            bIsCondition = true;
        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
        {
            ///卡牌
            bIsCondition = true;
        }
        return bIsCondition;
    }

    public override void ProcessGuide()
    {
        if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
        {
            m_GuidePanel.SetVisible(true);
            m_GuidePanel.IsSendSave = true;
            Singleton<GuideManager>.me.GotoMainHeroBtn(Singleton<StringManager>.me.GetById(StringIndex.Name1306));
        }
        else if(PanelManage.me.IsVisiblePanelById(PanelID.HeroListPanel))
        {
            m_GuidePanel.SetVisible(true);
            Singleton<GuideManager>.me.GotoListHeroByIndex(0);
            m_GuidePanel.IsSendSave = true;
        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
        {
            m_GuidePanel.SetVisible(true);

            UiCard _cardSkill = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);

            if (UiCardData.me.tab != UiCardData.Tab.Cultivate)
            {
                // After the tab click, updateGuide is called on the card panel; the return below
                // leaves the train and exchange steps for a later pass.
                m_GuidePanel.updatePosAlpha(uiPositionTranslate(_cardSkill.uiCardTab.GetGoById(2)), _cardSkill.uiCardTab.GetGoById(2), delegate()
                {
                    m_GuidePanel.SetVisible(false);

                    _cardSkill.uiCardTab.OnTabClick(2);
                    _cardSkill.updateGuide();
                }, string.Empty);
                m_GuidePanel.IsSendSave = true;
                return;
            }
            // The flag is set and saved before the train and exchange highlights, so from here on
            // IsFitCondition rejects this guide even if the player leaves partway.
            Utils.setGuideValue((int)m_eGuideType);
            Singleton<GuideManager>.me.SendToSeverSave(false);

            UiChallengePanel challenge = _cardSkill.uiCardPeiYangComm;
            m_GuidePanel.updatePosAlpha(uiPositionTranslate(challenge.trainBtn), challenge.trainBtn, delegate()
            {
                m_GuidePanel.SetVisible(false);

                challenge.OnTrainHandle(null);

                OnTiHuanClick();

            }, string.Empty);
            m_GuidePanel.IsSendSave = true;
        }



    }


    /// <summary>
    /// Called from the train-button callback. It highlights the exchange button and runs its
    /// handler when the player clicks it.
    /// </summary>
    void OnTiHuanClick()
    {
        m_GuidePanel.SetVisible(true);

        UI.UiCard _cardSkill = UI.PanelManage.me.GetPanel<UI.UiCard>(UI.PanelID.CardPanel);

        UiChallengePanel challenge = _cardSkill.uiCardPeiYangComm;
        m_GuidePanel.updatePosAlpha(uiPositionTranslate(challenge.exchangeBtn), challenge.exchangeBtn, delegate()
        {
            m_GuidePanel.SetVisible(false);

            challenge.OnExchangeHandle(null);

        }, string.Empty);
        m_GuidePanel.IsSendSave = true;
    }

}
