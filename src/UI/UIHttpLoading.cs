/*
 * Runs a loading overlay panel. Initimp hides the panel and finds its background and spinner.
 * onShow raises the panel to the top depth and restarts a timer. Each update hides the background
 * once the battle client reports it has initialised. Until then, the background stays visible and
 * the spinner appears after one second.
 */
using System.Collections.Generic;
using BattleClient;
using Common;
using UnityEngine;



namespace UI
{
    public class UIHttpLoading : PanelBase
    {
        private const PanelID id = PanelID.LoadingHttp;

        private GameObject background;
        private GameObject m_loading;
        private float m_prevTime;

        public override string GetResPath()
        {
            return "UIHttploading.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LoadingHttp;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            SetVisible(false);

            background = PanelTools.FindChild(Root, "Background");
            m_loading = PanelTools.FindChild(Root, "Sprite");
            
        }

        protected override void onShow()
        {
            if (isInit == false)
            {
                return;
            }
            // Unscaled time keeps the one-second delay counting even when the game's time scale is
            // slowed or zero.
            m_prevTime = Time.unscaledTime;
            m_loading.SetActive(false);
            mDepthCount = 0;

            Singleton<Common.GameUIManager>.me.SetTopPanelDepth(Root, 10);
        }
        public override void update()
        {
            if (Singleton<BattleClient.BattleClient>.me.hasInit)
            {
                background.SetActive(false);
                return;
            }
            else{
                background.SetActive(true);
            }
            if (Time.unscaledTime - m_prevTime > 1 && !m_loading.activeSelf)
            {
                m_loading.SetActive(true);
            }

            
        }

    }
}
