/*
 * Decides follow-up attacks on a target knocked into the air. On each RoleBeDamage event it checks
 * whether the damaged role may be pursued, then picks one pursuer from the opposing camp by
 * pursuit type and priority. It rolls that pursuit's chance and schedules the pursuit skill after
 * a delay worked out from animation and release timings. FlyStatusSettlement decides how a hit
 * changes the target's airborne state, and that state selects which pursuit types are eligible
 * next. indexOfBePursuitRole pins the pursued role for one step and must be cleared with ResetStep
 * every step.
 */
using System.Collections.Generic;

using BattleInterface;

namespace BattleHost
{    
	class PursuitController : BattleController, EventReceiver
	{
		public delegate bool PursuitFilter(Role r);
		
		/// <summary>
		/// Station of the role locked as this step's pursuit target, or -1 when none is locked.
		/// </summary>
		public int indexOfBePursuitRole=-1;

        public PursuitController()
        {

        }

        public void Reset()
        {
            
        }

		public void ResetStep()
		{
			indexOfBePursuitRole = -1;
		}
		
        public static void AdjustDamage(ref long damage, Skill skill, Role attacker, Role definder)
        {
            if(skill.index == 7 || skill.index == 8)
            {
                // Skills 7 and 8 deal 70 percent, e.g. 1000 becomes 700 and 999 becomes 699;
                // multiplying first keeps precision under integer division.
                damage = damage * 7000 / 10000;
            }
        }
		private bool FilterPursuitRoleWithOnlyType3(Role role)
		{
			if(role == null) {
				return false; 
			}
            
			if (role.pursuit3 != null && role.pursuit4 == null) {
				return true;
			}
			
			return false;
		}
		
		public bool FilterPursuitRoleWithOnlyType4(Role role)
		{
			if(role == null) {
				return false; 
			}
			
			if (role.pursuit4 != null && role.pursuit3 == null) {
				return true;
			}
			
			return false;
		}

		public bool FilterPursuitRoleBothType3AndType4(Role role)
		{
			if(role == null) {
				return false; 
			}
			
			if (role.pursuit3 != null && role.pursuit4 != null) {
				return true;
			}
			
			return false;
		}
		
        public void AddPursuitRoleToCandidate(ref List<Role> candidate, Camp camp, PursuitFilter filter)
        {
            // Scans stations 0 to 5 of the camp and keeps roles that are alive, have not acted,
            // can attack and pass the filter.
            for(int index=0; index<6; index++)
            {
                Role r = camp.GetRoleByIndex(index);
                if(r != null && r.isAlive && !r.hasSkilled && r.CanAttack() && filter(r) == true)
                {
                    candidate.Add(r);
                }
            }
        }
		public Pair<Role, PursuitSkill> GetPursuitRoleAndSkill(FlyStatus flyStatus, Camp camp)
		{
			// Only airborne states can be pursued.
			if(flyStatus != FlyStatus.Fly && flyStatus != FlyStatus.RepeatFly)
				return null;
			List<Role> result = new List<Role>();
			Role role = null;
			PursuitSkill pursuitSkill = null;

            // From Fly, roles with only a type 3 pursuit come first, then roles with both (using
            // type 3), then roles with only type 4. The candidate list can be shared across tiers
            // because a tier is only tried when the earlier ones added nothing.
            if(flyStatus == FlyStatus.Fly)
            {
                if(role == null)
                {
                    AddPursuitRoleToCandidate(ref result, camp, this.FilterPursuitRoleWithOnlyType3);
                    if(result.Count > 0)
                    {
                        Battle.SortRoleListByType(result, 0);
                        role = result[0];
                        pursuitSkill = role.pursuit3;
                    }
                }
                if(role == null)
                {
                    AddPursuitRoleToCandidate(ref result, camp, this.FilterPursuitRoleBothType3AndType4);
                    if(result.Count > 0)
                    {
                        Battle.SortRoleListByType(result, 0);
                        role = result[0];
                        pursuitSkill = role.pursuit3;
                    }
                }
                if(role == null)
                {
                    AddPursuitRoleToCandidate(ref result, camp, this.FilterPursuitRoleWithOnlyType4);
                    if(result.Count > 0)
                    {
                        Battle.SortRoleListByType(result, 0);
                        role = result[0];
                        pursuitSkill = role.pursuit4;
                    }
                }
            }
            else if(flyStatus == FlyStatus.RepeatFly)
            {
                // From RepeatFly only type 4 pursuits apply: roles with only type 4 first, then
                // roles with both.
                if(role == null)
                {
                    AddPursuitRoleToCandidate(ref result, camp, this.FilterPursuitRoleWithOnlyType4);
                    if(result.Count > 0)
                    {
                        Battle.SortRoleListByType(result, 0);
                        role = result[0];
                        pursuitSkill = role.pursuit4;
                    }
                }
                if(role == null)
                {
                    AddPursuitRoleToCandidate(ref result, camp, this.FilterPursuitRoleBothType3AndType4);
                    if(result.Count > 0)
                    {
                        Battle.SortRoleListByType(result, 0);
                        role = result[0];
                        pursuitSkill = role.pursuit4;
                    }
                }
            }

			if(role != null)
			{
                // Param[0] of the chosen pursuit is its hit rate; a failed roll returns null, and
                // no other candidate is tried.
                int rate = pursuitSkill.pursuitData.Param[0];
                if(RandomHelper.me.IsRandomHit(rate))
				    return new Pair<Role, PursuitSkill>(role, pursuitSkill);
			}
			return null;
		}
		
        //命中时传入
        public static FlyStatus FlyStatusSettlement(Skill skill, Role attacker, Role definder, bool isLastHit )
        {
			
            //非最后一击的话浮空为normal
			if(isLastHit == false)
				return FlyStatus.Normal;
			//被挑飞了之后，无法再挑了
			if(definder.CanBeHitFly() == false)
				return FlyStatus.Normal;

			//不能是追打或者雷辉
			//在Normal的情况下挑飞，普通技能
			if(  !skill.IsPursuitSkill() && skill.index != 2 && definder.flyStatus == FlyStatus.Normal)
			{
			    // pusuit2 fires on fixed rounds listed in its Param, without a roll; e.g. Param
			    // {2, 5} launches the target on round 5.
			    if (attacker.pusuit2 != null)
			    {
				    int[] R = attacker.pusuit2.Param;
                    if (R != null && R.Length > 0)
                    {
                        for (int i = 0; i < R.Length; i++)
                        {
                            //第几回合触发
                            if (R[i] == Battle.me.round)
                            {
                                return FlyStatus.Fly;
                            }
                        }
                    }
			    }
				// Otherwise pusuit1 can launch only on skill index 0, with Param[0] as its chance.
				if(  attacker.pusuit1 != null && skill.index == 0 && RandomHelper.me.IsRandomHit(attacker.pusuit1.Param[0]) )
				{
					return FlyStatus.Fly;
				}
				else
				{
					return FlyStatus.Normal;
				}
					
			}
			
			
			//在fly的情况下，普通技能或者超大不变，追打2变repeatfly，追打4变hitdown（下砸）
			//另外，在fly的情况下，追打3和追打4是无法发的，所以不考虑该情况
			
			if(definder.flyStatus == FlyStatus.Fly && skill.IsPursuitSkill())
			{
				// The pursuit's SkillType decides the next state: 3 gives RepeatFly and 4 gives
				// HitDown; any other combination falls through to Normal.
				PursuitSkill pskill = skill as PursuitSkill;
				if(pskill.pursuitData.SkillType == 3)
				{
					return FlyStatus.RepeatFly;
				}
				else if(pskill.pursuitData.SkillType == 4)
				{
					return FlyStatus.HitDown;
				}
			}
			else if(definder.flyStatus == FlyStatus.RepeatFly && skill.IsPursuitSkill())
			{
				PursuitSkill pskill = skill as PursuitSkill;
				if(pskill.pursuitData.SkillType == 4)
				{
					return FlyStatus.HitDown;
				}
				
			}

			return FlyStatus.Normal;
        }
		
		public bool CanBePursuit(Role role)
		{
			// Roles without expression group 11 are never pursued.
			if(role.expGroupSet.groups.ContainsKey(11) == false)
			{
				return false;
			}

			// The first airborne role checked in a step claims the lock; later calls in that step
			// succeed only for the same station, even if that role has landed.
			if(indexOfBePursuitRole == -1)
			{
                if (role.flyStatus == FlyStatus.Fly|| role.flyStatus == FlyStatus.RepeatFly)
				{
					indexOfBePursuitRole = role.roleIndex;
					return true;
				}
				
			}
			if(indexOfBePursuitRole == role.roleIndex)
			{
				return true;
			}
			
            return false;
		}
		
        public bool GetPursuitDelay(ref long delay, Skill skill, Role attacker, Role definder)
        {
			

			// The defender's group is 11 when Fly and 12 otherwise; the hit time of its
			// PlayAnimation entry is scaled by 10000 into the units added to Battle.me.timer.
			int KeyID = (definder.flyStatus == FlyStatus.Fly) ? 11 : 12;
			
            SkillExpParserGroup defenderExpGroup = definder.expGroupSet.Get(KeyID);
            SkillExp_PlayAnimation actor = defenderExpGroup == null ? null : defenderExpGroup.GetByType(SkillExpType.PlayAnimation) as SkillExp_PlayAnimation;
            if(defenderExpGroup == null || actor == null)
            {
                return false;
            }
            long observeDelay = (long)(actor.m_fHitTime * 10000);

            //开枪的情况
            int ReleaseSkillKey = skill.index == 7 ? 7 : 8;
            SkillExpParserGroup expGroup = attacker.expGroupSet.Get(ReleaseSkillKey);
            long releaseDelay = 0;
            SkillExp_ReleaseSkill expRelease = expGroup == null ? null : expGroup.GetByType(SkillExpType.ReleaseSkill) as SkillExp_ReleaseSkill;

            if (expGroup == null || expRelease == null)
            {
                SkillExp_FireBullet expBullet = expGroup == null ? null : expGroup.GetByType(SkillExpType.FireBullet) as SkillExp_FireBullet;

                if (expBullet == null)
                {
                    return false;
                }
                else
                {
                    releaseDelay = expBullet.delay;
                }
                
            }
            else
            {
                releaseDelay = expRelease.delay;
            }

        


            // The offset is the hit time less the release delay; e.g. a hit time of 0.5 gives
            // 5000, and with a release delay of 2000 the skill fires at timer + 3000.
            delay = observeDelay - releaseDelay;
            return true;
        }
		
        public void onEvent(BattleEvent evt)
        {
            //flow-追打, 聚焦到该角色身上，当要追打该角色时，尝试寻找追打者追打(优先追打力量更大的）
            if (evt.eventType == BattleEventType.RoleBeDamage)
            {
                BattleEvent_RoleBeDamage beEvt = evt as BattleEvent_RoleBeDamage;

                if (CanBePursuit(beEvt.role))
                {
                    Pair<Role, PursuitSkill> agent = GetPursuitRoleAndSkill(beEvt.role.flyStatus, beEvt.role.foeCamp);
                    if(agent != null)
                    {
	                    Role attacker = agent.first;
	                    Role definder = beEvt.role;

	                    long delay = 0;
	                    bool res = this.GetPursuitDelay(ref delay, agent.second, attacker, definder);
	                  
	                    if(res == true)
	                    {   
	                        // At most one pursuit is scheduled per event, aimed at the damaged
	                        // role; nothing is scheduled when timing data is missing.
	                        ExecQueue.me.Push(new ExecFireSkill(Battle.me.timer + delay, agent.second, new Role[] { beEvt.role }, true));
	                    }
                     }
                }
            }
        }
    }
}
