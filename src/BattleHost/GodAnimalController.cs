/*
 * Tracks the god animal: which camp's animal has entered, the one animal now on the field, and
 * when it must leave. BattleFlowController.ProcessOneStep asks CanAnimalLeave before
 * CanAnimalEnter and calls the matching Process method; ProcessShot calls AutoAnimalSkills and
 * ProcessAnimalLeaveBigSkill. Entering swaps the animal in for its camp's heroes and spends 6000
 * Efb. Leaving brings the living heroes back and resets the input queue. State persists across
 * steps until Reset.
 */
using System;
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
	class GodAnimalController:Singleton<GodAnimalController>,BattleController,EventReceiver
	{
		/// <summary>
		/// Set on entry and cleared only by Reset, so each camp's animal enters at most once until
		/// then.
		/// </summary>
		public Role hasInBattleAnimal0 = null;
		public Role hasInBattleAnimal1 = null;
		/// <summary>
		/// Only one animal is on the field at a time; CanAnimalEnter refuses while this is set.
		/// </summary>
		public Role animalInBattle = null;
		/// <summary>
		/// Remembers the last skill the animal was asked to use, so AutoAnimalSkills can alternate.
		/// </summary>
		public Skill lastSkill = null;

		int roundOfBattleEnter = 0;

		public bool manualCall = false;

		/// <summary>
		/// When set, replaces the default entry check for our camp's animal;
		/// delegateProcessAnimalEnter likewise replaces RealProcessAnimalEnter.
		/// </summary>
		public DelegateCanAnimal0Enter delegateCanAnimal0Enter = null;

		public DelegateProcessAnimalEnter delegateProcessAnimalEnter = null;

		/// <summary>
		/// Set by ProcessAnimalLeave and consumed by the next ProcessAnimalLeaveBigSkill.
		/// </summary>
		private bool m_bIsAnimalLeaveStep = false;

		public GodAnimalController()
		{
		}

		public void Reset()
		{
			hasInBattleAnimal0 = null;
			hasInBattleAnimal1 = null;
			animalInBattle = null;
			lastSkill = null;
			roundOfBattleEnter = 0;
			manualCall = false;

			delegateCanAnimal0Enter = null;
			delegateProcessAnimalEnter = null;

			m_bIsAnimalLeaveStep = false;
		}

		public void ResetStep()
		{
		}

		public void ResetBanch()
		{
			manualCall = false;
		}

		public void AutoAnimalSkills()
		{
			//玩家阵营自动战斗后要释放
			if (animalInBattle == null) {
				return;
			}
			// Our animal is driven only in auto battle; the enemy's is always driven.
			if (animalInBattle.camp.campIndex == 0 && !Singleton<Battle>.me.isAutoBattle) {
				return;
			}

			// Alternates starting with the big skill: a null lastSkill counts as index 1 and is
			// flipped to 2, after a big skill comes 1, then 2 again. lastSkill changes only when
			// the chosen skill is usable, so a skill that isn't ready is tried again on the next
			// call.
			int skillindex = (lastSkill != null ? lastSkill.index : 1);
			skillindex = (skillindex == 1 ? 2 : 1);

			bool res = (skillindex == 1 ? animalInBattle.CanUseSmallSkill() : animalInBattle.CanUseBigSkill());
			if (res) {
				lastSkill = animalInBattle.GetSkill(skillindex);
				ManualInputData manualData = new ManualInputData(animalInBattle.roleIndex,skillindex,true);
				Singleton<Battle>.me.EnqueueInputData(manualData);
			}
		}
		
		public bool CanAnimalEnter()
		{
			if (animalInBattle != null) {
				return false;
			}

			// No animal enters once either camp has no one alive; our animal is tried first, so it
			// wins when both qualify in the same step.
			if (!Singleton<Battle>.me.camps[0].HasAlived (false)) {
				return false;
			}

			if (!Singleton<Battle>.me.camps[1].HasAlived (false)) {
				return false;
			}

			if( CanAnimal0Enter())
			{
				return true;
			}

			if(CanAnimal1Enter ())
			{
				return true;
			}

			return false;
		}

		public bool CanAnimal0Enter()
		{
			if (delegateCanAnimal0Enter != null) {
				return delegateCanAnimal0Enter ();
			}

			Role animal = Singleton<Battle>.me.camps[0].GetCampAnimal ();
			// Our animal needs Efb of at least 6000, must be alive with Hp above 0 and must not
			// have entered yet, plus either auto battle or a manual call.
			if (animal != null && animal.data.Efb >= 6000 && animal.isAlive && animal.data.Hp>0 && hasInBattleAnimal0 == null) {
				if (Singleton<Battle>.me.isAutoBattle)
				{
					return true;
				}
				if(manualCall)
				{
					return true;
				}
			}
			return false;
		}

		public bool CanAnimal1Enter()
		{
			Role animal = Singleton<Battle>.me.camps[1].GetCampAnimal ();
			// The enemy animal has the same conditions, but it enters without auto battle or a
			// manual call.
			if(animal != null && animal.data.Efb >= 6000 && animal.isAlive && animal.data.Hp>0 && hasInBattleAnimal1 == null)
			{
				return true;
			}
			return false;
		}

		public bool CanAnimalLeave()
		{	
			if (animalInBattle == null) {
				return false;
			}

			if (!Singleton<Battle>.me.camps [0].HasAlived (false)) {
				return true;
			}

			if (!Singleton<Battle>.me.camps [1].HasAlived (false)) {
				return true;
			}

			Role animalOur = Singleton<Battle>.me.camps[0].GetCampAnimal();
			Role animalAnimy = Singleton<Battle>.me.camps[1].GetCampAnimal();
			if(animalOur != null && !animalOur.isAlive && animalOur.isInBattle )
			{
				return true;
			}

			if(animalAnimy != null && !animalAnimy.isAlive && animalAnimy.isInBattle )
			{
				return true;
			}

			// Time limit: an animal that entered in round 5 stays through round 6 (6-5+1 = 2) and
			// leaves in round 7 (3 > 2).
			if(Singleton<Battle>.me.round - roundOfBattleEnter +1 > 2)
			{
				return true;
			}
			
			return false;
		}

		public void ProcessAnimalEnter()
		{
			if (delegateProcessAnimalEnter != null) {
				delegateProcessAnimalEnter ();
			} else {
				RealProcessAnimalEnter ();
			}
		}

		/// <summary>
		/// Relies on CanAnimalEnter having returned true, as ProcessOneStep ensures before calling;
		/// it runs the same checks again to pick the camp, ours first.
		/// </summary>
		public Role RealProcessAnimalEnter()
		{
			lastSkill = null;

			Role animal = null;
			if (CanAnimal0Enter()) {
				animal = Singleton<Battle>.me.camps[0].GetCampAnimal ();
				hasInBattleAnimal0 = animal;
			} else if (CanAnimal1Enter ()) {
				animal = Singleton<Battle>.me.camps[1].GetCampAnimal ();
				hasInBattleAnimal1 = animal;
			}
				
			animalInBattle = animal;
			roundOfBattleEnter = Singleton<Battle>.me.round;

			// The six hero slots of the animal's camp lose their Normal buffs and are taken out of
			// battle before the animal enters.
			for (int i = 0; i < 6; ++i) {
				Role role = animal.camp.GetRoleByIndex (i);
				if (role != null) {
					role.ClearBuffByType (BuffType.Normal, true);//神兽可以免疫掉神兽释放技能之前施加的控制技能
					role.LeaveBattle ();
				}
			}

			animal.EnterBattle();
			Singleton<ResultQueue>.me.PushOutBase(new OutAnimalEnter(Singleton<Battle>.me.timer, animal.roleIndex));

			// Entry spends the 6000 Efb needed to qualify, so 7500 would drop to 1500.
			animal.TryChangePropertity (RoleProperty.Efb, -6000, null);

			manualCall = false;
			return animal;
		}
		
		public void ProcessAnimalLeave()
		{
			// The leave notice is pushed before animalInBattle is cleared, since it needs the role
			// index.
			Singleton<ResultQueue>.me.PushOutBase(new OutAnimalLeave(Singleton<Battle>.me.timer, animalInBattle.roleIndex));
			animalInBattle.LeaveBattle();
			
			for(int i=0; i<6; ++i)
			{
				Role role = animalInBattle.camp.GetRoleByIndex(i);
				// Dead heroes stay out; only living ones enter battle again.
				if(role != null && role.isAlive)
				{
					role.EnterBattle();
				}
			}

			animalInBattle = null;

			// Resets the battle's input queue, which AutoAnimalSkills feeds through
			// EnqueueInputData.
			Singleton<Battle>.me.inputQueue.Reset();

			//标记正在离场，即将离场的神兽可以释放最后一次技能
			m_bIsAnimalLeaveStep = true;
		}

		/// <summary>
		/// An animal that enters battle fires skill2 at once; an animal struck by the last hit of a
		/// non-big skill answers with skill0 if it can.
		/// </summary>
		public void onEvent(BattleEvent evt)
		{
			if (evt.eventType == BattleEventType.RoleEnterBattle)
			{
				BattleEvent_RoleEnterBattle realevt = evt as BattleEvent_RoleEnterBattle;
				if(realevt.role.isAnimal)
				{
					Singleton<ExecQueue>.me.Push(new ExecFireSkill(Singleton<Battle>.me.timer,realevt.role.skill2, null, true));
				}
			}
			else if(evt.eventType == BattleEventType.RoleBeDamage)
			{
				BattleEvent_RoleBeDamage realevt = evt as BattleEvent_RoleBeDamage;
				if (realevt.role.isAnimal 
				    && realevt.data.isLastHit 
				    && realevt.data.skill.data.Type!=SkillType.Big
				    &&realevt.role.CanUseNormalSkill())
				{
					Singleton<ExecQueue>.me.Push(new ExecFireSkill(Singleton<Battle>.me.timer,realevt.role.skill0, null, false));
				}
			}
		}

		/// <summary>
		/// 在神兽离场前，执行怒气执行队列代码
		/// </summary>
		public void ProcessAnimalLeaveBigSkill()
		{
			// Runs once per leave, on the next ProcessShot; the big-skill queue switch happens
			// only if no other animal has entered meanwhile, but the flag is cleared either way.
			if (m_bIsAnimalLeaveStep)
			{
				//神兽离开后，如果神兽怒气执行队列中有自动战斗的技能，则立即执行
				if (animalInBattle == null)
				{
					Singleton<BigSkillQueue>.me.OnSwitchAutoBattle();
				}

				m_bIsAnimalLeaveStep = false; 
			}
		}

		/// <summary>
		/// Delegate types for the two hooks above that can replace the default entry logic.
		/// </summary>
		public delegate bool DelegateCanAnimal0Enter();
		public delegate void DelegateProcessAnimalEnter();
	}
}
