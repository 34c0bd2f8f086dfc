/*
 * Drives a role's legacy Animation component each frame. Queued timed animations are updated
 * first. While none of them holds control, the role falls back to run, to idle or debuff, or to a
 * full stop, depending on movement and buffs. Battle events start the death and hit clips, react
 * to model swaps and change clip speeds. The cached Animation has to be read again whenever the
 * model changes, which onEvent does on RoleModelChanged. Query helpers report clip lengths and how
 * long to wait on death-skill or hit clips.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleClient
{
	public class UpdateRoleAnimation
	{
		public ClientRole m_curRole = null;

		/// <summary>
		/// Taken from realmodel. It is null when the model has no Animation, and then the play and
		/// stop helpers do nothing.
		/// </summary>
		private Animation mAnimation;
		
		private bool isMoving;

		/// <summary>
		/// Timed animations added through AddAnim; each is updated every frame and dropped once
		/// IsEnd reports true.
		/// </summary>
		private List<RolePlayAnimationNew> m_listRolePlayAnims = new List<RolePlayAnimationNew>();

		public UpdateRoleAnimation (ClientRole role)
		{
			m_curRole = role;

			Init ();
		}

		void Start ()
		{
		}

		public void Init ()
		{
			mAnimation = m_curRole.realmodel.GetComponent<Animation> ();
			m_listRolePlayAnims.Clear();
		}
		
		//判断是否可以动角色动作
		private bool CanControlRolesAnimation ()
		{
			// A single controlling entry is enough to block the fallback animations.
			for (int k = 0; k < m_listRolePlayAnims.Count; k++) {
				RolePlayAnimationNew rolePlayAnim = m_listRolePlayAnims [k];
				if (rolePlayAnim.IsControlling ()) {
					return false;
				}
			}
			
			return true;
		}
		
		private void ClearRolePalyAnimation ()
		{
		}

		public void OnUpdate ()
		{
			// Dead roles are not updated, so idle never replaces the death clip.
			if (!m_curRole.isAlive) {
				return;
			}
			
			// Updating and pruning the queue first means an entry that just ended no longer blocks
			// the fallback on the same frame.
			OnUpdateRolePlayAnims ();
			
			bool canControlRolesAnimation = CanControlRolesAnimation ();
			
			if (canControlRolesAnimation) {
				if (isMoving) {
					CrossFade ("run", 0.3f);
				} else {
					// Frozen or ShiHua roles have every clip stopped, so they hold their pose.
					if (m_curRole.HasBuffOfType (BattleInterface.BuffStatusType.Frozen) == true
					     || m_curRole.HasBuffOfType (BattleInterface.BuffStatusType.ShiHua) == true) {
						StopAll();
					} else {
						// Idle or debuff starts only when nothing is playing, so a one-shot clip
						// runs to its end first; any one of the five listed buffs selects
						// "debuff".
						if ((mAnimation != null) && (mAnimation.isPlaying == false)) {
							string animName = "idle";
							bool canPlayDebuff = m_curRole.HasBuffOfType (BattleInterface.BuffStatusType.Stagger)
								|| m_curRole.HasBuffOfType (BattleInterface.BuffStatusType.Lifting)
									|| m_curRole.HasBuffOfType (BattleInterface.BuffStatusType.Shufu) 
									|| m_curRole.HasBuffOfType (BattleInterface.BuffStatusType.JinGu)
									|| m_curRole.HasBuffOfType (BattleInterface.BuffStatusType.DingShen);
							if (canPlayDebuff == true) {
								animName = "debuff";
							}
							CrossFade (animName, 0.3f);
						}
					}
				}
			}
		}
		
		public void onEvent(BattleEvent evt)
		{
			if (evt.eventType == BattleEventType.RoleDeath) {
				// Roles with a death skill skip the plain death clip.
				if (!m_curRole.isHaveDeathSkill) {
					CrossFade("death", 0.1f);
				}
			} else if (evt.eventType == BattleEventType.RoleModelChanged) {
				// The previous component belonged to the old model, so it is fetched again from
				// the new one.
				mAnimation = m_curRole.realmodel.GetComponent<Animation> ();
				if (m_curRole.HasBuffOfType (BattleInterface.BuffStatusType.BianShenQiShi) == true) {
					// A fade length of 0 switches to the clip at once.
					CrossFade ("spell03", 0);
				}
			} else if(evt.eventType == BattleEventType.BanchStart) {
			}else if (evt.eventType == BattleEventType.RoleBeDamage){
				if(m_curRole.CanPlayHitAnimation)
				{
					// Stopping everything first cuts off the current clip before behit is played.
					StopAll();
					AnimPlay("behit");
				}	
			} else if (evt.eventType == BattleEventType.RoleAnimationSpeedChange) {
				BattleEvent_RoleAnimationSpeed evt_speed = evt as BattleEvent_RoleAnimationSpeed;
				// Speed changes use the same CanPlayHitAnimation gate; an unknown clip name leaves
				// every speed as it was.
				if (m_curRole.CanPlayHitAnimation)
				{
					mAnimation = m_curRole.realmodel.GetComponent<Animation>();
					if (null != mAnimation[evt_speed.aniName])
					{
						mAnimation[evt_speed.aniName].speed = evt_speed.aniSpeed;
					}
				}
			} else if(evt.eventType == BattleEventType.RoleBuffRemoved){
				
			}
		}
		
		//获取动作长度
		public float GetAnimLength (string strAnim)
		{
			// Returns 0 when there is no Animation component or the clip is missing; a missing
			// clip is also logged as a warning.
			float len = 0.0f;
			if (mAnimation != null) {
			    var ani = mAnimation[strAnim];
				if(null != ani){
       	  len = ani.length;
				}else{
					Debug.LogWarning("Warning GetAnimLength:"+strAnim);
				}
			}
			return len;
		}
		
		
		/// <summary>
		/// Returns the clip's current playback time, not its length, and 0 when it is not playing.
		/// </summary>
		public float GetCurPlayAnimLength (string strAnim)
		{
			float len = 0.0f;
			if (mAnimation != null) {
				
				if(mAnimation.IsPlaying(strAnim))
				{
					len = mAnimation[strAnim].time;
				}
			}
			return len;
		}
			
			/// <summary>
			/// Waits for the elapsed time of a playing deathskill clip, or for the time left until
			/// a behit clip reaches its halfway point. Example: behit has length 1.0 and time 0.2,
			/// so the wait is 0.5 - 0.2 = 0.3; at time 0.6 the wait is 0.
			/// </summary>
			public float GetDelayTimeFromPlayAnim()
			{
				float ret = 0.0f;
				
				if(mAnimation != null)
				{
					string strDeathSkillAnim = "deathskill";
					string strBehitAnim = "behit";
					
					if(mAnimation.IsPlaying(strDeathSkillAnim))
					{
						ret = GetCurPlayAnimLength(strDeathSkillAnim);
					}
					else if(mAnimation.IsPlaying(strBehitAnim))
					{
						float curTime = GetCurPlayAnimLength(strBehitAnim);
						float maxTime = GetAnimLength(strBehitAnim);
						
						if(curTime < maxTime * 0.5f)
						{
							ret = maxTime *0.5f - curTime;
						}
					}
				}
				
				return ret;
			}
		
		
		
		//播动画 循环播
		public void CrossFade(string strAnim, float fFadeLength = 0.3f)
		{
			if (IsExistAnim(strAnim)) {
				
				// idle and run are left out of the log because OnUpdate requests them over and
				// over.
				if(strAnim != "idle" && strAnim != "run")
				{
					Debuger.Log("UpdateRoleAnimation.CrossFade:roleIndex(" + m_curRole.roleIndex
						+ "),strAnim(" + strAnim
					    +"),fFadeLength(" + fFadeLength
					    +")_" + Time.time);	
				}
				mAnimation.CrossFade(strAnim, fFadeLength);
			}
		}
		
		//播动画
		public void AnimPlay(string strAnim)
		{
			if (IsExistAnim(strAnim)) {
				mAnimation.Play(strAnim);
			}
		}
		
		
		public void StopAll()
		{
			if(mAnimation != null)
			{
				mAnimation.Stop();
			}
		}
		
		public void StopAnim(string strAnim)
		{
			if(mAnimation != null)
			{
				mAnimation.Stop(strAnim);
			}
		}
		
		//判断动作是否存在
		public bool IsExistAnim(string strAnim)
		{
			if ((null != mAnimation) && (null != mAnimation[strAnim])) {
				return true;
			} 
			
			return false;
		}
		public void AddAnim(string strAnim, float fDuation, float fDelay)
		{
			RolePlayAnimationNew ani = new RolePlayAnimationNew(m_curRole, strAnim, fDuation, fDelay);
			m_listRolePlayAnims.Add(ani);
		}
		
		private void OnUpdateRolePlayAnims()
		{
			// display animations
			for (int k = 0; k < m_listRolePlayAnims.Count; k++) {
				m_listRolePlayAnims [k].OnUpdate ();
			}
			
			int count = m_listRolePlayAnims.Count;
			// Walking backwards keeps the indices that are still to be visited valid as entries
			// are removed.
			for (int i = count - 1; i >= 0; i--) {
				RolePlayAnimationNew ani = m_listRolePlayAnims[i];
				
				if(ani.IsEnd()){
					m_listRolePlayAnims.Remove(ani);
				}
			}
		}

		
		public void PlayLoopAnim (string strAnim)
		{
			// Calls AnimPlay only when nothing plays or when a clip other than strAnim is playing.
			if (!mAnimation.isPlaying || (!mAnimation.IsPlaying (strAnim))) {
				AnimPlay (strAnim);
			}
		}
		
		public void PlayOnceAnim (string strAnim)
		{
			// Roles with a flying attack or a death skill get a hard stop and restart; other roles
			// have the clip rewound to 0 and then faded in over 0.3 s.
			if (m_curRole.IsAttackFlySkill () || m_curRole.isHaveDeathSkill) {
				StopAnim (strAnim);
				AnimPlay (strAnim);
			} else {
				if (IsExistAnim (strAnim)) {
					mAnimation [strAnim].time = 0;
					CrossFade (strAnim, 0.3f);
				}
			}
		}
	}
}
