/*
 * Drives a battle one step at a time through the Battle, ResultQueue, ExecQueue and
 * GodAnimalController singletons. InitBattle must run first, since both camp builders read the
 * roles in inputData. ProcessFirstStep and ProcessOneStep each bracket their work between
 * ResultQueue.StartStep and EndStep. ProcessOneStep climbs a ladder of flags kept on Battle: camps
 * placed, camps entered, passives released, battle started. After that, each step checks in turn
 * for battle over, round over, god animal leave or enter, or else a shot. Subclasses override the
 * virtual phase methods to change win rules or passive buffs.
 */
using System.Collections.Generic;
using BattleInterface;

namespace BattleHost
{
	class BattleFlowController
	{
		/// <summary>
		/// Set by InitBattle; every Generate call reads its roles dictionary, which is keyed by
		/// station number.
		/// </summary>
		public InputData inputData;

		/// <summary>
		/// Put back to 0 by Reset; BattleStatsController reads it through FlowCtrlSelector to build
		/// stats keys for role indexes of 9 and above.
		/// </summary>
		public int banch;
		
		public BattleFlowController ()
		{
			Reset();
		}

		/// <summary>
		/// Passes the same input to Battle, so Battle's own setup and this controller's camp
		/// generation work from one data set.
		/// </summary>
		public virtual void	InitBattle(InputData inputData){

			this.inputData  =  inputData;
			Singleton<Battle>.me.InitBattle(inputData);	 
		}

		public virtual void	ProcessFirstStep()
		{
			// A finished battle turns the step into a no-op, and no result bracket is opened.
			if (Singleton<Battle>.me.hasBattleOver){ return; }

			Singleton<Battle>.me.ResetStep();
			
			Singleton<ResultQueue>.me.StartStep();
			
			// Camps must be placed before either enter-battle loop, because those loops read
			// Battle.roles by station and skip empty slots.
			GenerateOurCamp();
			
			GenerateAnimyCamp();
			
			OurCampEnterBattle();
			
			AnimyCampEnterBattle();
			
			Singleton<ResultQueue>.me.EndStep();

			Singleton<Battle>.me.ResetShotQueue();

			Singleton<Battle>.me.ResetRound();
		}
		
		public virtual void	GenerateOurCamp()
		{
			// The hasOurCamp flag means later calls add nothing, so ProcessOneStep can call both
			// generators when only one camp is missing.
			if (!Singleton<Battle>.me.hasOurCamp){
				// Our side accepts keys PlayerIndex0 up to but not including PlayerAnimal1; null role
				// entries are skipped.
				foreach(KeyValuePair<int,RoleData> pair in inputData.roles)
				{
					if(pair.Value != null && (int)BattleInterface.Stations.PlayerIndex0<=pair.Key && pair.Key<(int)BattleInterface.Stations.PlayerAnimal1)
					{
						Singleton<Battle>.me.AddRole((BattleInterface.Stations)pair.Key, new Role(pair.Value,(BattleInterface.Stations)pair.Key));
					}

				}

				Singleton<Battle>.me.hasOurCamp = true;
			}
		}
		
		public virtual void	GenerateAnimyCamp()
		{
			if (!Singleton<Battle>.me.hasAnimyCamp){
				// Enemy keys run from MonsterIndex0 up to but not including MonsterAnimal1, which mirrors
				// the range used for our side.
				foreach(KeyValuePair<int,RoleData> pair in inputData.roles)
				{
					if(pair.Value != null && (int)Stations.MonsterIndex0<=pair.Key && pair.Key<(int)Stations.MonsterAnimal1)
					{
						Singleton<Battle>.me.AddRole((BattleInterface.Stations)pair.Key, new Role(pair.Value,(BattleInterface.Stations)pair.Key));
					}
				}
				Singleton<Battle>.me.hasAnimyCamp = true;
			}
		}
		
		/// <summary>
		/// Removes every station in the placement range and clears all three flags for this side,
		/// so the next ProcessOneStep rebuilds it from inputData, enters it again and gives it its
		/// buffs again.
		/// </summary>
		public virtual void	DestroyOurCamp()
		{
			for (int i = (int)BattleInterface.Stations.PlayerIndex0; i < (int)BattleInterface.Stations.PlayerAnimal1; ++i){
				Singleton<Battle>.me.RemoveRole((BattleInterface.Stations)i);
			}
			Singleton<Battle>.me.hasOurCampReady = false;
			Singleton<Battle>.me.hasOurCampInBattle = false;
			Singleton<Battle>.me.hasOurCamp = false;
		}
		
		public virtual void	DestroyAnimyCamp()
		{
			for (int i = (int)Stations.MonsterIndex0; i < (int)Stations.MonsterAnimal1; ++i){
				Singleton<Battle>.me.RemoveRole((Stations)i);
			}
			Singleton<Battle>.me.hasAnimyCampReady = false;
			Singleton<Battle>.me.hasAnimyCampInBattle = false;
			Singleton<Battle>.me.hasAnimyCamp = false;
		}
		
		/// <summary>
		/// Sets hasOurCampInBattle even when every slot is empty, so the ladder in ProcessOneStep
		/// still moves on.
		/// </summary>
		public virtual void	OurCampEnterBattle()
		{
			// Only PlayerIndex0..PlayerIndex5 enter battle. PlayerAnimal0 is placed but stays out of battle,
			// unlike the passive loops, which reach further.
			for (int i = (int)BattleInterface.Stations.PlayerIndex0; i < (int)BattleInterface.Stations.PlayerAnimal0; ++i){
				Role role = Singleton<Battle>.me.roles[i];
				if(role != null)
				{
					role.EnterBattle();
				}
			}
			
			Singleton<Battle>.me.hasOurCampInBattle = true;
		}
		
		public virtual void	AnimyCampEnterBattle()
		{
			for (int i = (int)Stations.MonsterIndex0; i < (int)Stations.MonsterAnimal0; ++i){
				Role role = Singleton<Battle>.me.roles[i];
				if(role != null)
				{
					role.EnterBattle();
				}
			}
			
			Singleton<Battle>.me.hasAnimyCampInBattle = true;
		}
		
		/// <summary>
		/// Walks the same station range as OurCampEnterBattle and clears the flag, so
		/// ProcessOneStep would enter this side again on its next step.
		/// </summary>
		public virtual void	OurCampLeaveBattle()
		{
			for (int i = (int)BattleInterface.Stations.PlayerIndex0; i < (int)BattleInterface.Stations.PlayerAnimal0; ++i){
				Role role = Singleton<Battle>.me.roles[i];
				if(role != null)
				{
					role.LeaveBattle();
				}
			}
			
			Singleton<Battle>.me.hasOurCampInBattle = false;
		}
		
		
		public virtual void	AnimyCampLeaveBattle()
		{
			for (int i = (int)Stations.MonsterIndex0; i < (int)Stations.MonsterAnimal0; ++i){
				Role role = Singleton<Battle>.me.roles[i];
				if (role != null)
				{
					role.LeaveBattle();
				}
			}
			
			Singleton<Battle>.me.hasAnimyCampInBattle = false;
		}
		
		
		/// <summary>
		/// Setting hasOurCampReady lets ProcessOneStep move on to the enemy passives in its next
		/// step.
		/// </summary>
		public virtual void	ReleaseOurCampsPassive()
		{
			// This loop runs up to MonsterIndex0, so every placed role on our side, PlayerAnimal0 included,
			// gets its passive buffs.
			for (int i = (int)Stations.PlayerIndex0; i < (int)Stations.MonsterIndex0; ++i){
				Role role = Singleton<Battle>.me.roles[i];
				if (role != null)
				{
					Singleton<Battle>.me.InitPassiveBuff(role);
				}
			}
			Singleton<Battle>.me.hasOurCampReady = true;
		}
		
		/// <summary>
		/// Runs up to MonsterAnimal1, so the enemy animal station gets passive buffs too;
		/// ExpedBattleController and GodAnimalBattleController override this to add extra buffs.
		/// </summary>
		public virtual void	ReleasAnimyCampPassive()
		{
			for (int i = (int)Stations.MonsterIndex0; i < (int)Stations.MonsterAnimal1; ++i){
				Role role = Singleton<Battle>.me.roles[i];
				if (role != null)
				{
					Singleton<Battle>.me.InitPassiveBuff(role);
				}
			}
			Singleton<Battle>.me.hasAnimyCampReady = true;
		}
		
		public virtual BattleResult GetBattleResult()
		{
			return Singleton<Battle>.me.GetBattleResult();
		}

		/// <summary>
		/// GodAnimalController.CanAnimal0Enter reads this when auto battle is off;
		/// RealProcessAnimalEnter and ResetBanch clear it again.
		/// </summary>
		public virtual void ManualCallAnimal()
		{
			Singleton<GodAnimalController>.me.manualCall = true;
		}

		public virtual void Reset()
		{
			banch = 0;
		}

		public virtual void	Init()
		{}

		public virtual void	InitRoles(InputData inputData)
		{}

		/// <summary>
		/// ProcessBattleStart sets hasBattleStart, so this is true only once per battle, after
		/// Battle reports hasInit.
		/// </summary>
		public virtual bool CanStartBattle()
		{
			return Singleton<Battle>.me.hasInit && !Singleton<Battle>.me.hasBattleStart;
		}
		
		/// <summary>
		/// Posting RoundStart here opens the first round; ProcessRoundOver posts the same event for
		/// every later round.
		/// </summary>
		public virtual void	ProcessBattleStart()
		{
			new BattleEvent_RoundStart().post();
			Singleton<Battle>.me.hasBattleStart = true;
		}
		
		public virtual bool CanBattleOver()
		{
			Role animalOur = Singleton<Battle>.me.camps[0].GetCampAnimal ();
			Role animalAnimy = Singleton<Battle>.me.camps[1].GetCampAnimal ();
			// Returning false while our animal is in battle and dead keeps the battle going even
			// when the checks below would end it, so the step falls through to later checks such
			// as CanAnimalLeave.
			if (animalOur != null && animalOur.isInBattle && animalOur.isDeath) {
				return false;
			}

			// Hard caps end the battle no matter who is alive: an exec counter above 10000, or
			// more than 1000 steps.
			if (Singleton<ExecQueue>.me.counter > 10000) { return true; }
			
			if (Singleton<Battle>.me.step > 1000) { return true; }
			
			if (Singleton<Battle>.me.camps[0].HasAlived(false) == false){ return true; }
			
			if (Singleton<Battle>.me.camps[1].HasAlived(false) == false){ return true; }

			// Round 19 continues; round 20 ends the battle.
			if (Singleton<Battle>.me.round>=20) {return true;}

			return false;
		}
		
		public virtual void	ProcessBattleOver()
		{
			Singleton<Battle>.me.EndBattle();

			OutBattleResult resultNoti = new OutBattleResult();
			resultNoti.result = GetBattleResult();
			Singleton<ResultQueue>.me.PushOutBase(resultNoti);
		}

		public virtual bool	CanRoundOver()
		{
			// A round ends only when no shots and no queued big skills remain and buffStep has
			// reached 18; ProcessRoundOver sets buffStep back to 0.
			if (Singleton<Battle>.me.shotQueue.Count == 0 && Singleton<BigSkillQueue>.me.Count == 0 && Singleton<Battle>.me.buffStep >= 18) {
				return true;
			}
			
			return false;
		}
		
		public virtual void	ProcessRoundOver()
		{
			// Tiredness is checked before round is raised, so it applies to the round just
			// finished. For the six listed types, rounds 8, 12 and 16 set levels one, two and
			// three. KOF skips level one, reaching level two at round 6 and level three at round
			// 8. Other battle types never get tired.
			switch(Singleton<Battle>.me.battleType)
			{
			case BattleType.BattleType_EscortLand:
			case BattleType.BattleType_EscortShip:
			case BattleType.BattleType_ArenaOnLine:
			case BattleType.BattleType_GuildMineAttack:
			case BattleType.BattleType_Jiewel_Capture:
			case BattleType.BattleType_Arena:
				if (Singleton<Battle>.me.round == 8){
					Singleton<Battle>.me.tiredLevel = BattleTiredLevel.TiredLevelOne;
					Singleton<ResultQueue>.me.PushOutBase(new OutBattleTired(Singleton<Battle>.me.tiredLevel));
				}
				else if (Singleton<Battle>.me.round == 12){
					Singleton<Battle>.me.tiredLevel = BattleTiredLevel.TiredLevelTwo;
					Singleton<ResultQueue>.me.PushOutBase(new OutBattleTired(Singleton<Battle>.me.tiredLevel));
				}
				else if (Singleton<Battle>.me.round == 16){
					Singleton<Battle>.me.tiredLevel = BattleTiredLevel.TiredLevelThree;
					Singleton<ResultQueue>.me.PushOutBase(new OutBattleTired(Singleton<Battle>.me.tiredLevel));
				}
				break;
			case BattleType.BattleType_KOF:
				if(Singleton<Battle>.me.round == 6)
				{
					Singleton<Battle>.me.tiredLevel = BattleTiredLevel.TiredLevelTwo;
					Singleton<ResultQueue>.me.PushOutBase(new OutBattleTired(Singleton<Battle>.me.tiredLevel));
				}
				else if(Singleton<Battle>.me.round == 8)
				{
					Singleton<Battle>.me.tiredLevel = BattleTiredLevel.TiredLevelThree;
					Singleton<ResultQueue>.me.PushOutBase(new OutBattleTired(Singleton<Battle>.me.tiredLevel));
				}
				break;
			}
			
			// Shots, buffStep and round state are reset before RoundStart is posted, so handlers
			// of that event already see the new round number.
			Singleton<Battle>.me.ResetShotQueue();
			Singleton<Battle>.me.round++;
			Singleton<Battle>.me.buffStep = 0;
			Singleton<Battle>.me.ResetRound();
			new BattleEvent_RoundStart().post();
		}
		
		/// <summary>
		/// Animal skill requests and a pending leave-step skill are queued before the next shot is
		/// taken, so they reach ExecQueue in this same step.
		/// </summary>
		public virtual void	ProcessShot()
		{
			Singleton<GodAnimalController>.me.AutoAnimalSkills();

			//如果怒气召唤的神兽下一步就要消失，则先抛出技能释放执行。
			Singleton<GodAnimalController>.me.ProcessAnimalLeaveBigSkill ();

			ShotData shot = Singleton<Battle>.me.GetShot();
			if (shot != null) {
				// A non-manual shot is preceded by a buff step, and a manual one is pushed alone;
				// with no shot at all, only the buff step is queued.
				if(!shot.isManual)
				{
					Singleton<ExecQueue>.me.Push(new ExecBuffStep(Singleton<Battle>.me.timer));
				}
				Singleton<ExecQueue>.me.Push(new ExecShot(Singleton<Battle>.me.timer, shot));
			} else {
				Singleton<ExecQueue>.me.Push(new ExecBuffStep(Singleton<Battle>.me.timer));
			}
		}

		/// <summary>
		/// Pending entries in tailQueue make ProcessOneStep run an extra ExecQueue.Update at the
		/// start of the step, before the phase ladder.
		/// </summary>
		public virtual bool HaveDebugerOper()
		{
			return Singleton<ExecQueue>.me.tailQueue.Count != 0;
		}
		
		public virtual void DealDebugerOper()
		{
			Singleton<ExecQueue>.me.Update();
		}

		/// <summary>
		/// Queues at most one big-skill request per call. In auto battle our first ready hero from
		/// PlayerIndex0 is chosen; the first ready monster is asked only when no hero was picked,
		/// either because none is ready or because auto battle is off.
		/// </summary>
		public void AutoReleaseSkill()
		{
			bool hasReleaseCardSkill = false;
			if (Singleton<Battle>.me.isAutoBattle)
			{
				hasReleaseCardSkill = AutoReleaseCardSkill();
			}
			if (!hasReleaseCardSkill)
			{
				AutoReleaseMonsterSkill();
			}
		}
		
		public void AutoReleaseMonsterSkill()
		{
			// The bound is inclusive, so MonsterIndex5 is checked; the loop stops at the first
			// role whose big skill is ready and requests skill index 2.
			for (int i = (int)BattleInterface.Stations.MonsterIndex0; i <= (int)BattleInterface.Stations.MonsterIndex5; ++i)
			{
				Role role = Singleton<Battle>.me.roles[i];
				if (role != null && role.CanUseBigSkill())
				{
					ManualInputData manualData = new ManualInputData(role.roleIndex,2,true);
					Singleton<Battle>.me.EnqueueInputData(manualData);
					break;
				}
			}
		}
		
		public bool AutoReleaseCardSkill()
		{
			for (int i = (int)BattleInterface.Stations.PlayerIndex0; i <= (int)BattleInterface.Stations.PlayerIndex5; ++i)
			{
				Role role = Singleton<Battle>.me.roles[i];
				if (role != null && role.CanUseBigSkill())
				{
					ManualInputData manualData = new ManualInputData(role.roleIndex,2,true);
					Singleton<Battle>.me.EnqueueInputData(manualData);
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Each call does at most one ladder action, so after ProcessFirstStep one call releases
		/// our passives, the next the enemy's, and the next starts the battle. The order of the
		/// ladder sets priority: battle over beats round over, which beats animal leave, then
		/// animal enter, then a shot.
		/// </summary>
		public virtual void	ProcessOneStep()
		{
			if (Singleton<Battle>.me.hasBattleOver){ return; }

			Singleton<Battle>.me.ResetStep();
			
			Singleton<ResultQueue>.me.StartStep();


			if(HaveDebugerOper())
			{
				DealDebugerOper();
			}
			
			// If either camp is missing, both generators are called; the flag inside each keeps
			// the camp already present from being added twice.
			if (!Singleton<Battle>.me.hasOurCamp || !Singleton<Battle>.me.hasAnimyCamp){
				GenerateOurCamp();
				
				GenerateAnimyCamp();
			}
			
			
			
			if (!Singleton<Battle>.me.hasOurCampInBattle){
				OurCampEnterBattle();
				
			}else if (!Singleton<Battle>.me.hasAnimyCampInBattle){
				AnimyCampEnterBattle();
				
			}else if (!Singleton<Battle>.me.hasOurCampReady){
				ReleaseOurCampsPassive();
			}else if (!Singleton<Battle>.me.hasAnimyCampReady){
				ReleasAnimyCampPassive();
			}else if (CanStartBattle()){
				ProcessBattleStart();
			}else if (CanBattleOver()) {
				ProcessBattleOver();
			}
			else if (CanRoundOver()){
				ProcessRoundOver();
			}
			else if (Singleton<GodAnimalController>.me.CanAnimalLeave())
			{
				Singleton<GodAnimalController>.me.ProcessAnimalLeave();
			}
			else if (Singleton<GodAnimalController>.me.CanAnimalEnter())
			{
				Singleton<GodAnimalController>.me.ProcessAnimalEnter();
			}
			else{
				ProcessShot();
			}
			
			// Once hasBattleOver is set, events and exec entries are no longer processed, but
			// EndStep still closes the bracket opened by StartStep.
			if (!Singleton<Battle>.me.hasBattleOver)
			{
				Singleton<BattleEventSystem>.me.Update();

				Singleton<ExecQueue>.me.Update();
			}
			Singleton<ResultQueue>.me.EndStep();
		}
	}
}
