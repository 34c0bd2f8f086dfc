/*
 * Drives one animation on a role's UpdateRoleAnimation, either as a one-shot or as a loop for a
 * timed window. It is a plain class: its owner must call OnUpdate every frame and can poll IsEnd
 * and IsControlling.
 */
namespace BattleClient
{
    public class RolePlayAnimationNew
    {
        private ClientRole m_curRole;
        private UpdateRoleAnimation m_curUpdateRoleAnimation;
        private float m_fDuation;
        private float m_fDelay;
        private float m_fStartTime;
        private float m_fEndTime;
        private string m_strAnim;
        private bool m_bIsOnce;
        private bool m_bIsControlling;
        private bool m_bIsEnd;

        public RolePlayAnimationNew(ClientRole curRole, string strAnim, float fDuation, float fDelay)
        {
            m_curRole = curRole;
            m_curUpdateRoleAnimation = curRole.updateRoleAnim;
            m_strAnim = strAnim;
            m_fDuation = fDuation;
            m_fDelay = fDelay;
            // Duration 0 means use the clip's own length and play once; attack-fly and death-skill
            // roles also play once, with the given duration; every other case loops until
            // m_fEndTime.
            if (m_fDuation == 0)
            {
                m_fDuation = m_curUpdateRoleAnimation.GetAnimLength(m_strAnim);
                m_bIsOnce = true;
            }
            else if (m_curRole.IsAttackFlySkill() || m_curRole.isHaveDeathSkill)
            {
                m_bIsOnce = true;
            }
            else
            {
                m_bIsOnce = false;
            }

            // 'win' always gets at least its clip length; e.g. a 1 s request for a 2.5 s clip
            // becomes 2.5 s.
            if(m_strAnim == "win")
            {
                float Orgi_dur = m_curUpdateRoleAnimation.GetAnimLength(m_strAnim);

                if(m_fDuation < Orgi_dur)
                    m_fDuation = Orgi_dur;
            }
            
            m_fStartTime = UnityEngine.Time.time + m_fDelay;
            m_fEndTime = m_fStartTime + m_fDuation;
            m_bIsControlling = false;
            m_bIsEnd = false;
        }

        public void OnUpdate()
        {
            if (m_bIsOnce)
            {
                // One-shot mode ends as soon as it starts, and m_fEndTime plays no part in it;
                // every call after the start repeats PlayOnceAnim.
                if (UnityEngine.Time.time >= m_fStartTime)
                {
                    m_bIsControlling = true;
                    m_curUpdateRoleAnimation.PlayOnceAnim(m_strAnim);
                    m_bIsEnd = true;
                }
            }
            else
            {
                // Loop mode begins strictly after m_fStartTime and calls PlayLoopAnim on every
                // update until m_fEndTime, then stops the clip and ends.
                if (UnityEngine.Time.time > m_fStartTime && UnityEngine.Time.time < m_fEndTime)
                {
                    m_bIsControlling = true;
                    m_curUpdateRoleAnimation.PlayLoopAnim(m_strAnim);
                }
                else if (UnityEngine.Time.time >= m_fEndTime)
                {
                    m_bIsControlling = false;
                    m_curUpdateRoleAnimation.StopAnim(m_strAnim);
                    m_bIsEnd = true;
                }
            }
        }

        public bool IsEnd()
        {
            return m_bIsEnd;
        }

        public bool IsControlling()
        {
            return m_bIsControlling;
        }
    }
}
