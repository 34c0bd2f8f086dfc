/*
 * Panel for PanelID.LoginSelectPanel, built from LoginSelectRole.prefab. Initimp finds the input
 * field, binds the qqBtn and wxBtn clicks to OnQQHandle and OnWxHandle, and hides the panel. Once
 * the panel is initialized, onShow lifts it to top depth 21.
 */
using DataMgr;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Net;
using Client.Data;
using Client;
using Net.Data;


namespace UI
{
    public class UiLoginSelect : PanelBase
    {
        private const PanelID id = PanelID.LoginSelectPanel;
        //玩家输入框
        private UIInput input;


        public UiLoginSelect()
        {

        }

        public override string GetResPath()
        {
            return "LoginSelectRole.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LoginSelectPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            //玩家输入框
            input = PanelTools.FindChild<UIInput>(this.Root, "Input");
            UIEventListener.Get(PanelTools.FindChild(this.Root, "qqBtn")).onClick = OnQQHandle;
            UIEventListener.Get(PanelTools.FindChild(this.Root, "wxBtn")).onClick = OnWxHandle;
            this.SetVisible(false);
        }

        protected override void onShow()
        {
            // The depth change is skipped while PanelBase still reports the panel as
            // uninitialized.
            if (isInit == true)
            {
                Singleton<GameUIManager>.me.SetTopPanelDepth(Root, 21);

            }
        }

        void OnQQHandle(GameObject go)
        {

        }

        void OnWxHandle(GameObject go)
        {

        }
    }
}
