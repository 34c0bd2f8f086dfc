/*
 * Shows a pooled effect for a set time while a blocking panel is up. Once the time is over it
 * removes the effect, hides itself and fires a one-shot callback. SetEffectName stores the path,
 * name, duration and scale, then restarts ShowEffect on Game.Ins. A callback given earlier through
 * SetClick is used up when that run ends.
 */
using System;
using System.Collections;
using Client;
using UnityEngine;
using Common;

namespace UI
{
    public class UiDenseFog : PanelBase
    {
        private const string EFFECT_NAME = "UI_Effect_BattleInformations";
        private const float EFFECT_TIME = 2.1f;
        private const PanelID id = PanelID.FullScreenEffectPanel;

        private Action CallBack;
        private GameObject effectParent;
        private GameObject denseFogEffect;
        private string m_strEffectPath;
        private string m_strEffectName;
        private float m_fEffectTime;
        private Vector3 m_vecScale;
        private Coroutine m_effectRoutine;

        public override string GetResPath()
        {
            return "UiUnClickPanel.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.FullScreenEffectPanel;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            effectParent = PanelTools.Find(Root, "Parent");
            m_clostBtn = null;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();

            GameUIManager.me.SetTopPanelDepth(Root, 3);

        }

        public void SetEffectName(string effectPath, string effectName, float dailyTime, Vector3 scale)
        {
            m_strEffectPath = effectPath;
            m_strEffectName = effectName;
            m_fEffectTime = dailyTime;
            m_vecScale = scale;
            // Without this stop, the older routine would later destroy the newer effect early and
            // hide the panel partway through the new run.
            if (m_effectRoutine != null)
            {
                Game.Ins.StopCoroutine(m_effectRoutine);
            }
            m_effectRoutine = Game.Ins.StartCoroutine(ShowEffect());

        }

        public void SetClick(Action callBack)
        {
            CallBack = callBack;
        }

        private IEnumerator ShowEffect()
        {
            // Removes any effect left by a run that was stopped before it could clean up.
            Destroy(denseFogEffect);
            // UnClickPanel stays up for the whole effect and is hidden again once the wait ends.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UnClickPanel, null, true);
            denseFogEffect = ObjectsPoolMgr.me.CreateEffectObject(m_strEffectPath, m_strEffectName, false);
            denseFogEffect.transform.parent = effectParent.transform;
            // The scale is applied to the parent, so the effect keeps its own transform.
            effectParent.transform.localScale = m_vecScale;
            denseFogEffect.ResetTransform();
            yield return new WaitForSeconds(m_fEffectTime);
            Destroy(denseFogEffect);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.UnClickPanel, null, true);
            if (CallBack != null)
            {
                // Clearing before invoking makes the callback fire once, and lets it register a
                // new one through SetClick without that being wiped.
                Action callBack = CallBack;
                CallBack = null;
                callBack();
            }
            SetVisible(false);
        }


    }
}
