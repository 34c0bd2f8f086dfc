/*
 * Confirmation panel for quitting. The cancel button is registered as the close button and only
 * hides the panel, while the confirm button calls Application.Quit. onShow does not call the base
 * implementation; it resets the depth counter and puts the root on top at depth 30.
 */
using UnityEngine;

namespace UI {
    /// <summary>
    /// 退出面板
    /// </summary>
    public class UIQuit : PanelBase {
        // 自己的ID
        private const PanelID id = PanelID.UIQUIT;

        public override string GetResPath() {
            return "UiQuit.prefab";
        }

        public override PanelID GetPanelID() {
            return PanelID.UIQUIT;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs) {
            m_clostBtn = PanelTools.FindChild(Root, "QuXiaoButton");
            UIEventListener.Get(PanelTools.FindChild(Root, "QueDingButton")).onClick = CloseApplication;

            SetVisible(false);
        }

        private void CloseApplication(GameObject go) {
            Application.Quit();
        }
        protected override void onShow() {
            // The depth change is skipped until the panel has been initialised.
            if (isInit) {
                mDepthCount = 0;
                Singleton<Common.GameUIManager>.me.SetTopPanelDepth(Root, 30);
            }
        }
        protected override void OnCloseBtnClick(GameObject go) {
            SetVisible(false);
        }
    }
}
