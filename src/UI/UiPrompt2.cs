/*
 * Shows a confirm dialog whose confirm button acts on the error id given with the text.
 * SetPromopt2 sets the message and error id and hides the buy-times line, and SetBuyTimesDesc
 * shows that line in red or green. Confirming with E_TO_LOGIN ends any running battle, hides and
 * clears panels, and opens the login screen that matches Game.Ins.m_eLoginType. E_TO_COINHAND
 * opens the coin exchange panel. Any other id hides the dialog and sends PormoptCloseMsg. The
 * close button only hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Net;
using Common;
 
namespace UI
{
    public class UiPrompt2 : PanelBase
    {
        const PanelID id = PanelID.PromptPanel2;
        public UILabel label;
        public UIButton btnConfim;
        public UIButton btnClose;

        private MessageBoxMgr.ShowMessageBoxEvent m_showMessageBoxEvent;
        ErrorID errorId;

        public UILabel labelBuyTimes;

        public override string GetResPath()
        {
            return "UiPromopt2.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            label = PanelTools.Find<UILabel>(Root, "Sprite/TipsLabel");
            m_clostBtn = PanelTools.Find(Root, "Sprite/ButtonClose");

            labelBuyTimes = PanelTools.Find<UILabel>(Root, "Sprite/BuyTimesLabel");
            // The buy-times line is hidden at init and only appears after SetBuyTimesDesc.
            // SetPromopt2 hides it again.
            labelBuyTimes.gameObject.SetActive(false);

            UIEventListener.Get(PanelTools.Find(Root, "Sprite/ButtonConfirm")).onClick = OnClose;

            SetVisible(false);
        }

        public void SetPromopt2(string _prompt, ErrorID _id)
        {
            errorId = _id;
            label.text = _prompt;
            labelBuyTimes.gameObject.SetActive(false);
        }

        public void SetBuyTimesDesc(string desc,bool isRed,bool isHidePanel = true)
        {
            labelBuyTimes.text = desc;
            labelBuyTimes.gameObject.SetActive(true);
            labelBuyTimes.color = isRed? Color.red:Color.green;
        }

        void OnClose(GameObject go)
        {
            if (errorId == ErrorID.E_TO_LOGIN)
            {
                // Battle cleanup runs only when a BattleClientSystem instance exists, so returning
                // to login outside a battle skips it.
                if (BattleClient.BattleClientSystem.GetInstance != null)
                {
                    BattleClient.BattleClientSystem.GetInstance.OnEventBattleExit();//清理上一场战斗留下的东西
                    Singleton <BattleClient.BattleClient>.me.QuitBattle();
                }
                PanelManage.me.HideAll();
                PanelManage.me.ClearOpenPanels();
                // Each listed login type opens its own entry panel. A type with no case here opens
                // none.
                switch (Game.Ins.m_eLoginType)
                {
                    case ELoginType.UseDefault:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginPanel,null,true);
                        break;
                    case ELoginType.UseU8SDK:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LoginSDKPanel, null, true);
                        break;
                    case ELoginType.UseOther:
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaMainPanel, null, true);
                        break;
                }

                PanelManage.me.ClearOpenPanels();
            }
            else if (errorId == ErrorID.E_TO_COINHAND)
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin,null,true);
            }
            else
            {
                SetVisible(false);
                // Only this branch sends PormoptCloseMsg; the login branch, the coin branch and
                // the close button do not.
                ObserverEvent.SendEvent(SLG.eEventType.PormoptCloseMsg, null);
            }
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        protected override void onShow()
        {
            // The depth reset and the move to the top at depth 25 apply only after the panel has
            // been initialised.
            if (isInit)
            {
                mDepthCount = 0;
                Singleton<GameUIManager>.me.SetTopPanelDepth(Root,25);
            }
        }
    }
}
