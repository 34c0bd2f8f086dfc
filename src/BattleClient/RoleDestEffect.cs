/*
 * After m_fDelay, shows the big-skill destination effect once on each side of the field that holds
 * a skill target, then removes itself after m_fDuation.
 */
using UnityEngine;

namespace BattleClient
{
    public class RoleDestEffect : MonoBehaviour
    {
        public SkillProcessData skillProcessData = null;
        public float m_fDuation;
        public float m_fDelay;
        public string m_strEffectLeft;
        public string m_strEffectRight;
        public float m_fStartTime;
        public float m_fEndTime;
        public bool m_bFirst;

        void Start()
        {
            m_fStartTime = Time.time + m_fDelay;
            m_fEndTime = m_fStartTime + m_fDuation;
            m_bFirst = true;
        }

        void Update()
        {
            // Spawning needs a frame strictly inside the window; m_bFirst limits it to one call.
            if (Time.time > m_fStartTime && Time.time < m_fEndTime && m_bFirst)
            {
                PlaceEffect();
                m_bFirst = false;
            }
            if (Time.time > m_fEndTime)
            {
                Destroy(this);
            }
        }

        private void PlaceEffect()
        {
            // With no targets, nothing is shown.
            if (skillProcessData.skillTargets != null)
            {
                //Effect需要分布于左和右
                bool buleft = false;
                bool buRight = false;
                for (int i = 0; i < skillProcessData.skillTargets.Length; i++)
                {
                    ClientRole curTarg = skillProcessData.skillTargets[i];
                    // roleIndex up to 8 counts as the left side and higher as the right; e.g.
                    // targets 3 and 12 show both effects, while targets 1 and 2 show only the left
                    // one.
                    if (curTarg.roleIndex <= 8)
                    {
                        buleft = true;
                    }
                    else
                    {
                        buRight = true;
                    }
                }
                if (buleft)
                {
                    BattleClientScene.GetInstance().ShowBigSkillDestEffect(true, m_strEffectLeft);
                }
                if (buRight)
                {
                    BattleClientScene.GetInstance().ShowBigSkillDestEffect(false, m_strEffectRight);
                }
            }
        }

        private void EndEffect()
        {
            BattleClientScene.GetInstance().ProcessCollectBigDestEffect();
        }
    }
}
