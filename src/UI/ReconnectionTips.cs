/*
 * Reconnection prompt panel. It is hidden after initialisation and raised to the top depth layer
 * when shown. Its one button hides it again and asks HttpMgr to resend the request.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;

namespace UI
{
    /// <summary>
    /// 重连提示
    /// </summary>
    public class ReconnectionTips : PanelBase
    {
        private const PanelID id = PanelID.ReconnectionTipsPanel;

        public override string GetResPath()
        {
            return "UiHttpChongLian.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ReconnectionTipsPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Assigning onClick replaces any handler already on the button rather than adding to
            // it.
            UIEventListener.Get(PanelTools.FindChild(Root, "ButtonChongLian")).onClick = OnReconnectionHandle;
            SetVisible(false);
        }

        protected override void onShow()
        {
            if (isInit)
            {
                mDepthCount = 0;
                // The depth count is cleared first, then Root is placed with 40 as the top-depth
                // argument.
                Singleton<Common.GameUIManager>.me.SetTopPanelDepth(Root, 40);
            }
        }

        /// <summary>
        /// 重连按钮
        /// </summary>
        /// <param name="go"></param>
        void OnReconnectionHandle(GameObject go)
        {
            SetVisible(false);
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.ReconnectionSendMsg();
        }
    }
}
