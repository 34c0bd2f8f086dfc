/*
 * Shows or hides a role's model by switching every renderer and particle emission under it on or
 * off, leaving the GameObjects themselves active. The constructor applies isInBattle at once.
 * onEvent then maps enable, disable, model load and ModelVisible mask changes to SetVisible, and
 * hands role death to OnRoleDeath.
 */
using UnityEngine;
using BattleInterface;

namespace BattleClient
{
    public class UpdateRoleVisible {
        ClientRole m_curRole;

        SwitchModelVisible deathScript=null;

        public UpdateRoleVisible(ClientRole role)
        {
            m_curRole = role;

            Init();
        }

        void Start()
        {
            SetVisible(m_curRole.isInBattle);
        }

        public void Init()
        {
            SetVisible(m_curRole.isInBattle);
        }

        //修改为隐藏渲染器 2013/12/5
        void SetVisible(bool visible)
        {
            // Renderers and particle systems on inactive children are not found, so they keep
            // their current state.
            Renderer[] Renderers = m_curRole.model.GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in Renderers)
            {
                renderer.enabled = visible;
            }

            ParticleSystem[] particles = m_curRole.model.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem particle in particles)
            {
                // Turning emission off stops new particles, while particles already alive play
                // out.
                var emission = particle.emission;
                emission.enabled = visible;
            }
        }

        void OnRoleDeath()
        {
            if (m_curRole.type == RoleType.Monster)
            {
                // Monsters also have the effects at their station hidden.
                BattleClientScene.GetInstance().SetMonsterEffectVisable(m_curRole.statioin, false);
            }


            if (deathScript == null)
            {
                // The wait is 0.2 seconds, plus the death clip's length when the role has no death
                // skill; a 1.3 second clip gives 1.5.
                float deathduation = 0.2f;
                if (!m_curRole.isHaveDeathSkill)
                {
                    AnimationClip anclip = m_curRole.realmodel.GetComponent<Animation>().GetClip("death");
                    // Without a death clip, it logs and returns without starting
                    // SwitchModelVisible, and deathScript stays null so the next death tries
                    // again.
                    if (anclip == null)
                    {
                        Debuger.LogError(m_curRole.realmodel+"====is no death animationclip!");
                        return;
                    }
                    deathduation += anclip.length;
                }

                deathScript = SwitchModelVisible.Begin(m_curRole, deathduation, 0, false,true);
            }
            else
            {
                // Later deaths reuse the first SwitchModelVisible through Reset instead of
                // starting another.
                deathScript.Reset();
            }
        }

        public void onEvent(BattleEvent evt)
        {
            if (evt.eventType == BattleEventType.RoleEnable)
            {
                SetVisible (true);
            } else if (evt.eventType == BattleEventType.RoleDisable)
            {

                SetVisible (false);
            }else if (evt.eventType == BattleEventType.RoleModelLoaded)
            {
                // A newly loaded model brings new renderers, so the current in-battle state is
                // applied to them.
                SetVisible (m_curRole.isInBattle);
            }else if (evt.eventType == BattleEventType.RoleMaskChanged)
            {
                BattleEvent_RoleMaskChanged evt_roleMaskChanged = evt as BattleEvent_RoleMaskChanged;

                if (evt_roleMaskChanged.mask == RoleMask.ModelVisible) {
                    SetVisible(evt_roleMaskChanged.gainlose == BattleInterface.GainLose.Gain?true:false);
                }
            }else if (evt.eventType == BattleEventType.RoleDeath)
            {
                OnRoleDeath();
            }
        }
    }
}
