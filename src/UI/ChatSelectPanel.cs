/*
 * Shows three toggles for world, guild and system chat. onShow loads their values from UiMainData.
 * The confirm button writes them back to UiMainData and PlayerPrefs and then closes the panel.
 */
using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The chat settings of the main screen (prefab Team/UiChatSet): which channels (world,
    /// guild, system) its chat feed shows. The choice is kept under the keys UiMainData reads.
    /// </summary>
    public class ChatSelectPanel : PanelBase
    {
        private UIToggle m_world;
        private UIToggle m_labour;
        private UIToggle m_system;

        public override string GetResPath()
        {
            return "UiChatSet.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChatSelect;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // m_clostBtn is the field PanelBase uses for its close button.
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_world = PanelTools.FindChild<UIToggle>(Root, "World");
            m_labour = PanelTools.FindChild<UIToggle>(Root, "Labour");
            m_system = PanelTools.FindChild<UIToggle>(Root, "System");
            UIEventListener.Get(PanelTools.FindChild(Root, "QueDing")).onClick = OnSureClick;
            m_IsCanSetDepth = true;
            // The panel is built hidden and only appears when it is shown.
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UiMainData data = DataMgr.DataManager.getUiMainData();
            // The toggles are reloaded on every show, so changes closed without confirming are
            // dropped.
            m_world.value = data.isShowWorld;
            m_labour.value = data.isShowLabour;
            m_system.value = data.isShowSystem;
        }

        private void OnSureClick(GameObject go)
        {
            UiMainData data = DataMgr.DataManager.getUiMainData();
            data.isShowWorld = m_world.value;
            data.isShowLabour = m_labour.value;
            data.isShowSystem = m_system.value;
            // Each flag is stored as 1 for true and 0 for false.
            PlayerPrefs.SetInt("world", data.isShowWorld ? 1 : 0);
            PlayerPrefs.SetInt("labour", data.isShowLabour ? 1 : 0);
            PlayerPrefs.SetInt("system", data.isShowSystem ? 1 : 0);
            // Confirming closes through the same path as the close button.
            OnCloseBtnClick(go);
        }
    }
}
