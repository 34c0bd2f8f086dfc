/*
 * Fires one pooled effect per skill target from the attacker's fire bone and tweens each one to
 * the target's bone. When the window ends, all of them are returned to the pool. Init sets the
 * window from m_fDelay and m_fDuation. Update creates the effects once inside the window, then
 * cleans up and removes the component after it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleClient
{
	public class RoleBulletEffect : MonoBehaviour
	{
		public float m_fDelay = 0.0f;
		public float m_fDuation = 0.0f;
		public float m_fFireStartTime = 0.0f;
		public string m_strEffect;
		public string m_strFireBone;
		public string m_strTargetBone;
		private float m_fStartTime = 0.0f;
		private float m_fEndTime = 0.0f;
		private bool m_bFire = false;
		private List<GameObject> m_listEffects = new List<GameObject>();

		public SkillProcessData m_SkillProcessData = null;

		void Start()
		{
			Init();
		}

		void Update()
		{
			if (Time.time >= m_fStartTime && Time.time < m_fEndTime)
			{
				if (!m_bFire)
				{
					m_bFire = true;
					CreateEffect();
				}
			}
			else if (Time.time >= m_fEndTime)
			{
				ProcessEnd();
				Destroy(this);
			}
		}

		public void Init()
		{
			m_fStartTime = Time.time + m_fDelay;
			m_fEndTime = m_fStartTime + m_fDuation;
			m_bFire = false;
		}

		public void CreateEffect()
		{
			// Starts from an empty list, so only the effects created here are returned in
			// ProcessEnd.
			m_listEffects.Clear();
			// The start and target positions are sampled once here and passed to the tween as
			// fixed points, so the effects do not follow roles that move afterwards.
			Vector3 vecStartPos = m_SkillProcessData.attacker.GetBonePosition(m_strFireBone);
			ClientRole[] roleArray= m_SkillProcessData.skillTargets;
			if(roleArray!=null)
			{
                for (int i = 0; i < roleArray.Length; i++)
				{
					ClientRole role = roleArray[i];
					GameObject effgo = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/", m_strEffect, true);
					// The tween target is this role's bone named m_strTargetBone.
					Transform boneTransform = role.GetBoneTransform(m_strTargetBone);
					effgo.transform.rotation = boneTransform.rotation;
					effgo.transform.position = vecStartPos;
					effgo.SetActive(true);
					// The flight takes m_fFireStartTime seconds; m_fDuation only decides when the
					// effects are returned to the pool.
					mTweenPosition.TweenPosition(effgo,
						m_fFireStartTime,
						vecStartPos,
						boneTransform.position,
						0,
						mTweenPosition.TweenType.FromPosToPos,
						mTweenPosition.CoordinateType.Global,
						true,
						0
						);
					m_listEffects.Add(effgo);
				}
			}
		}

		private void ProcessEnd()
		{
			foreach (GameObject eff in m_listEffects)
			{
				Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(eff, "Effects/", false, false);
				if (eff != null)
				{
					// Each returned effect is moved under the pool container so it no longer
					// follows the target's bone.
					eff.transform.parent = Singleton<ObjectsPoolMgr>.me.GetPoolContainObject().transform;
				}
			}
			m_listEffects.Clear();
		}
	}
}
