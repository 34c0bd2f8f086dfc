/*
 * Guides the player through a first free diamond summon, choosing the action from whichever panel
 * is visible. IsFitCondition needs this guide's flag unset, the player's one-time select-roll flag
 * not done, and a record for GuideManager's instanceId2_2. It then accepts the instance panel only
 * while that instance is current, or else the main or summon panel. ProcessGuide checks the panels
 * in the same order: from the instance panel it points at the back button, from the main panel at
 * the summon button, and on the summon panel at the diamond button. That last button's callback
 * fills CallRewardData and sends card/guideroll; CallBack then stores the reward, records the
 * guide as done, saves it to the server and opens the reward panel.
 */
using Net;
using System.Collections.Generic;
using Client.Data;
using UI;
using UnityEngine;

public class GuideCallFirstDiamondNoSpend : GuideBase
{
    public GuideCallFirstDiamondNoSpend(GuideNotForced eGuideType)
        : base(eGuideType)
    {
        
    }

    public override bool IsFitCondition()
    {
        bool retvalue = false;
        if ( !Utils.getGuideValue((int)m_eGuideType)
            && !Singleton<UserData>.me.player.OneTime.GuideSelectRollDone
            && Singleton<UserData>.me.player.Instance.Instances.ContainsKey(Singleton<GuideManager>.me.instanceId2_2))
        {
            if (PanelManage.me.IsVisiblePanelById(PanelID.InstancePanel))
            {
                if (GameData.Ins.currentInsanceId == Singleton<GuideManager>.me.instanceId2_2)
                {

                    retvalue = true;
                }
            }
            else if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
            {
                retvalue = true;
            }
            else if (PanelManage.me.IsVisiblePanelById(PanelID.CallHeroPanel))
            {
                retvalue = true;
            }
        }
        return retvalue;
    }

    public override void ProcessGuide()
    {
        Debuger.Log("GuideCallFirstDiamondNoSpend.ProcessGuide:");
        // When none of the three panels is visible, nothing is shown.
        if (PanelManage.me.IsVisiblePanelById(PanelID.InstancePanel))
        {
            m_GuidePanel.SetVisible(true);
            UIInstance _instanceBack = PanelManage.me.GetPanel<UIInstance>(PanelID.InstancePanel);
            m_GuidePanel.updatePosAlpha(uiPositionTranslate(_instanceBack.m_backBtn), _instanceBack.m_backBtn,
                                            (
                                            () =>
                                            {
                                                this.m_GuidePanel.SetVisible(false);
                                                _instanceBack.BackButtonClick(null);
                                            }),
                                            Singleton<StringManager>.me.GetById(StringIndex.Name902));
        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
        {
            m_GuidePanel.SetVisible(true);
            UiMain mainPanel = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            m_GuidePanel.updatePosAlpha(uiPositionTranslate(mainPanel.m_callBtn), mainPanel.m_callBtn,
                                            (() =>
                                            {
                                                this.m_GuidePanel.SetVisible(false);
                                                mainPanel.OnShowCall(null);
                                            }),
                                            Singleton<StringManager>.me.GetById(StringIndex.Name903));
        }
        else if (PanelManage.me.IsVisiblePanelById(PanelID.CallHeroPanel))
        {
            m_GuidePanel.SetVisible(true);
            UiCallHero heroPanel = PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel);
            heroPanel.HideTiShiLabel(false);
            m_GuidePanel.updatePosAlpha(uiPositionTranslate(heroPanel.m_calldiamondBtn), heroPanel.m_calldiamondBtn,
                                            CallFirstDiamondNoSpendCallCardBack,
                                            Singleton<StringManager>.me.GetById(StringIndex.Name904));
        }
    }

    void CallFirstDiamondNoSpendCallCardBack()
    {
        DataMgr.DataManager.getCallRewardData().mSelectId = 2;
        DataMgr.DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name283);
        // The shown cost is " 1 " when the player holds any of item 202, otherwise " 300"; the
        // padding spaces are part of the strings.
        DataMgr.DataManager.getCallRewardData().mShowCoin = GetChallengePropCount( 202 ) > 0 ? " 1 " : " 300" ;
        DataMgr.DataManager.getCallRewardData().callType = false;
        DataMgr.DataManager.getCallRewardData().isShowAgainBtn = true;

        // The request carries id 1040, and CallBack receives the message list that comes back.
        SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("card/guideroll", CallBack, false, new UrlParam[] { UrlParam.GenParams("id", 1040) });
    }

    public int GetChallengePropCount(int id)
    {
        return Singleton<UiBagData>.me.GetDrugCountById(id);
    }

    void CallBack(List<MsgData> jsonData)
    {
        m_GuidePanel.SetVisible(false);
        DataMgr.DataManager.getCallRewardData().OnGetReward(jsonData);

        // Completion is recorded under Guide16 and saved to the server before the summon panel is
        // hidden and the reward panel opens.
        Utils.setGuideValue((int)GuideNotForced.Guide16);
        Singleton<GuideManager>.me.SendToSeverSave(false);
        PanelManage.me.getPanelById(PanelID.CallHeroPanel).SetVisible(false);
        PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = null;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CallRewardPanel);
    }
}
