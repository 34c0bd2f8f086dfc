/*
 * Shows a list of text lines one after another. ShowAnimation hides the current labels and returns
 * them to a pool, then prepares one hidden label per string, stacked 40 units apart and queued
 * from the last string to the first. Each update call reveals the next queued label once more than
 * 0.1 seconds of unscaled time has passed. Every label's SkillEffectTips receives its index and a
 * completion callback, and the panel hides when the label with index 0 reports completion. onHide
 * returns the labels to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UITextTipsPanel : PanelBase
    {
        private const PanelID id = PanelID.UITextTipsPanel;

        private GameObject m_subitem;

        /// <summary>
        /// The effects.
        /// </summary>
        private List<GameObject> m_effects;
        private List<GameObject> m_effectsPool;

        private Queue<GameObject> m_qEffects;
        private int m_overTimes;

        /// <summary>
        /// Unscaled time is used so the reveal timing ignores Time.timeScale.
        /// </summary>
        private float m_fEffectPlayTime;

        public override string GetResPath()
        {
            return "UITextTipsPanel.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.UITextTipsPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_subitem = prefabs[1];
            m_qEffects = new Queue<GameObject>();
            m_effects = new List<GameObject>();
            m_effectsPool = new List<GameObject>();
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
        }

        public void ShowAnimation(List<string> descList)
        {
            for (int i = 0; i < m_effects.Count; i++)
            {
                m_effects[i].SetActive(false);
                m_effectsPool.Add(m_effects[i]);
            }
            m_effects.Clear();
            m_qEffects.Clear();
            m_overTimes = descList.Count - 1;
            // The loop runs backwards, so the string with the highest index, placed highest at y =
            // i*40, is queued first. With 3 strings, the labels at y = 80, 40 and 0 appear in that
            // order.
            for (int i = descList.Count - 1; i >= 0; i--)
            {
                GameObject go = GetObjPool();
                // Pooled labels may carry an old transform, so position, rotation and scale are
                // all reset.
                go.transform.localPosition = new Vector3(0f, i * 40f, 0f);
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                go.GetComponent<UILabel>().text = descList[i];
                // Labels stay hidden until update dequeues them; this also hides pooled labels
                // that onHide returned while they were still active.
                go.SetActive(false);
                m_effects.Add(go);
                m_qEffects.Enqueue(go);
                SkillEffectTips skillEffectTips = go.GetComponent<SkillEffectTips>();
                skillEffectTips.index = i;
                skillEffectTips.mAnimationCompleteHandle = onCompleteHandle;
            }
        }

        void onCompleteHandle(int index)
        {
            // The label with index 0 is queued last, and its completion hides the panel.
            if (index <= 0)
            {
                SetVisible(false);
            }
        }

        GameObject GetObjPool()
        {
            GameObject go;
            if (m_effectsPool.Count > 0)
            {
                // Pooled labels are taken from the front of the list and parented back under Root
                // before reuse.
                go = m_effectsPool[0];
                m_effectsPool.RemoveAt(0);
                go.transform.parent = this.Root.transform;
                return go;
            }
            go = PanelTools.AddChild(this.Root, m_subitem);
            return go;
        }

        public override void update()
        {
            m_fEffectPlayTime += Time.unscaledDeltaTime;
            // At most one label is revealed per call, and the timer restarts from zero each time a
            // label is revealed.
            if (m_qEffects.Count > 0 && m_fEffectPlayTime > 0.1f)
            {
                m_fEffectPlayTime = 0f;
                GameObject go = m_qEffects.Dequeue();
                go.SetActive(true);
            }
        }

        protected override void onHide()
        {
            base.onHide();
            // Labels go back to the pool without being deactivated, and the queue is emptied so
            // nothing more is revealed.
            for (int i = 0; i < m_effects.Count; i++)
            {
                m_effectsPool.Add(m_effects[i]);
            }
            m_effects.Clear();
            m_qEffects.Clear();
        }
    }
}
