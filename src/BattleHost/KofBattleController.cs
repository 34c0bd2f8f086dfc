/*
 * Runs a one-on-one relay battle in which each side has one fighter on the field at a time,
 * starting from selfIndex and targetIndex. A fighter is replaced by the next station when it dies,
 * or when the round counter reaches 10. ProcessOneStep runs one phase per call: entry, passive
 * setup, start, end checks, relay switches, round ends or shots. It then updates events and the
 * execution queue. selfRole and targetRole hold the fighters on the field and must stay equal to
 * roles[selfIndex] and roles[targetIndex]. CanBattleOver is tested before CanKofRoundOver, so the
 * pairings it matches end the battle instead of switching.
 */
using System.Collections.Generic;

using BattleInterface;

namespace BattleHost
{    
    using RoleProperty = BattleInterface.RoleProperty;
	class KofBattleController : PvpBattleController
	{
		/// <summary>
		/// Mp saved from an outgoing fighter in ProcessKofRoundOver and applied to its replacement.
		/// </summary>
		public long selfMp;
		public long targetMp;
		public int KOFStep = 10;
		/// <summary>
		/// Count of completed relay switches, copied into the output data of every step.
		/// </summary>
		public int KOFRound = 0;
		/// <summary>
		/// Station index of each side's current fighter; each one only grows, by one per switch.
		/// </summary>
		public int targetIndex = (int)Stations.MonsterIndex0;
		public int selfIndex = (int)Stations.PlayerIndex0;
        /// <summary>
        /// Fighters on the field, set in ProcessOneStep once the camps exist and replaced in
        /// ProcessKofRoundOver.
        /// </summary>
        Role selfRole;
        Role targetRole;

        public KofBattleController()
            : base()
        {
        }

        public override BattleResult GetBattleResult()
        {
            // Only winlose is overridden here: the three loss cases are tried in order, and the
            // player wins only if none of them applies.
            BattleResult result = Battle.me.GetBattleResult();
            // Reaching round 10 on the last pairing (PlayerIndex2 against MonsterIndex2) counts as a loss
            // even when both fighters are alive.
            if (Battle.me.round >= 10 && selfIndex == (int)Stations.PlayerIndex2 && targetIndex == (int)Stations.MonsterIndex2)
            {
                result.winlose = false;
                
            }
            else if (selfIndex > (int)Stations.PlayerIndex2)
            {
                // Our side has moved past its last station, so it has no fighters left.
                result.winlose = false;
            }
            else if (Battle.me.roles[selfIndex].isDeath)
            {
                // Our current fighter is dead and no switch followed, so the final pairing was
                // lost.
                result.winlose = false;
            }
            else
            {
                result.winlose = true;
            }
            return result;
        }


		public override void OurCampEnterBattle()
		{
            // Only the current fighter enters, not the whole camp.
            selfRole = Battle.me.roles[selfIndex];
            selfRole.EnterBattle();
            Battle.me.hasOurCampInBattle = true;
		}	
        
		public override void AnimyCampEnterBattle()
		{
            targetRole = Battle.me.roles[targetIndex];
            targetRole.EnterBattle();
            Battle.me.hasAnimyCampInBattle = true;
		}
        
        /// <summary>
        /// Restores the relay counters and the station indices; selfRole and targetRole are set
        /// again by ProcessOneStep.
        /// </summary>
        public override void Reset()
        {
			selfMp      = 0;
			targetMp    = 0;
            KOFStep     = 10;
            KOFRound    = 0;
			selfIndex   = 0;
			targetIndex = 9;
        }
        //初始化角色
        public override void InitRoles(InputData inputData)
        {
            // Every non-null entry is added at the station given by its key, but only the two
            // starting fighters enter battle here.
            foreach (KeyValuePair<int, RoleData> kvp in inputData.roles)
            {
                if (kvp.Value != null)
                {
                    Battle.me.AddRole((Stations)kvp.Key, new Role(kvp.Value, (Stations)kvp.Key));
                }
            }
            Battle.me.roles[selfIndex].EnterBattle();
            Battle.me.roles[targetIndex].EnterBattle();
        }
        //判断战斗是否结束
        public override bool CanBattleOver()
        {
			
			if (ExecQueue.me.counter > 10000)//超限，强制终止
			{
				return true;
			}
			if (Battle.me.step > 1000)//超限，强制终止
			{
				return true;
			}

			// targetIndex reaches MonsterIndex3 only after MonsterIndex2 has been replaced, which means
			// every enemy fighter has been used.
			if( targetIndex == (int)Stations.MonsterIndex3 )
			{
				return true;
			}
			else if ( selfIndex == 3 ) 
			{
				return true;
			}
			else if(selfIndex == (int)Stations.PlayerIndex2 && Battle.me.roles[selfIndex].isDeath == true && targetIndex == (int)Stations.MonsterIndex2 && Battle.me.roles[targetIndex].isDeath == true)
            {
                // Both last-station fighters died in the same exchange.
                return true;
			}
			else if (selfIndex == (int)Stations.PlayerIndex2 && Battle.me.roles[selfIndex].isDeath == true && Battle.me.roles[targetIndex].isDeath == false)
			{
				// Our last fighter died while the enemy fighter still stands.
				return true;
			}
			else if ( targetIndex == (int)Stations.MonsterIndex2 && Battle.me.roles[targetIndex].isDeath == true && Battle.me.roles[selfIndex].isDeath == false) 
			{
				// The enemy's last fighter died and ours survives.
				return true;
			}
			else if (Battle.me.round >= 10 && selfIndex == (int)Stations.PlayerIndex2 && targetIndex == (int)Stations.MonsterIndex2)
			{
				// Round limit reached on the last pairing; GetBattleResult scores this as a loss.
				return true;
			}

			return false;
        }
        public override void ProcessBattleOver()
        {
            // The battle is ended before the result is built and pushed as an output record.
            Battle.me.EndBattle();

            OutBattleResult result = new OutBattleResult();
            result.result = this.GetBattleResult();
            ResultQueue.me.PushOutBase(result);            
        }
        //判断波次是否结束
        public bool CanKofRoundOver()
        {
			// A pairing ends at the 10-round limit or when either fighter dies; ProcessOneStep
			// only reaches this after CanBattleOver has returned false.
			if (Battle.me.round >= 10 || Battle.me.roles[selfIndex].isDeath || Battle.me.roles[targetIndex].isDeath)
			{
				return true;
			}

			
			return false;
        }
        //波次切换时，数据进出场处理
        public void ProcessKofRoundOver()
        {
			// At the round limit or after a double knockout, both sides switch: both fighters are
			// killed and removed and both indices advance. For example, at round 10 with selfIndex
			// 0, the next pairing is station 1 against targetIndex + 1.
			if (Battle.me.round >= 10 || (selfRole.isDeath && targetRole.isDeath))
			{
				// Mp is read before Death and LeaveBattle, so the carried value is what the
				// fighter had on the field.
				selfMp = selfRole.data.Mp;
				targetMp = targetRole.data.Mp;

				selfRole.Death();
				targetRole.Death();

				selfRole.LeaveBattle();
				targetRole.LeaveBattle();

				// The increments happen inside the index expression, so the index fields and the
				// fighter references advance together.
				selfRole = Battle.me.roles[selfIndex += 1];
				targetRole = Battle.me.roles[targetIndex += 1];

                // Only this branch checks for an empty station; a replacement also gets its branch
                // state reset and its passive buffs applied, as at battle start.
                if (selfRole != null)
                {
                    selfRole.EnterBattle();
                    selfRole.ChangePropertity(RoleProperty.Mp, selfMp, null);
                    selfRole.ResetBanch();
                    Battle.me.InitPassiveBuff(selfRole);
                }
                if (targetRole != null)
                {
                    targetRole.EnterBattle();
                    targetRole.ChangePropertity(RoleProperty.Mp, targetMp, null);
                    targetRole.ResetBanch();
                    Battle.me.InitPassiveBuff(targetRole);
                }

			}
			else if(Battle.me.roles[selfIndex].isDeath)
			{
				// Only our fighter is replaced; the surviving enemy keeps its state apart from the
				// Hp change below.
				selfMp = selfRole.data.Mp;
				
				selfRole.LeaveBattle();

				selfRole = Battle.me.roles[selfIndex += 1];
				selfRole.EnterBattle();
				selfRole.ChangePropertity(RoleProperty.Mp, selfMp, null);

				// The survivor gets an Hp change of a tenth of its MaxHp, for example 500 for a
				// MaxHp of 5000.
				targetRole.ChangePropertity(RoleProperty.Hp, Battle.me.roles[targetIndex].data.MaxHp / 10, null);
				selfRole.ResetBanch();
                Battle.me.InitPassiveBuff(selfRole);
			}
			else if(Battle.me.roles[targetIndex].isDeath)
			{
                
                // The mirror of the branch above with the sides swapped: the enemy fighter is
                // replaced and our survivor gets the Hp change.
                targetMp = targetRole.data.Mp;

                targetRole.LeaveBattle();

				targetRole = Battle.me.roles[targetIndex += 1];
				targetRole.EnterBattle();
				targetRole.ChangePropertity(RoleProperty.Mp, targetMp, null);

				selfRole.ChangePropertity(RoleProperty.Hp, Battle.me.roles[selfIndex].data.MaxHp / 10, null);
				targetRole.ResetBanch();
                Battle.me.InitPassiveBuff(targetRole);
			}


			// Every switch restarts the round counter at 1, so the 10-round limit applies afresh
			// to the new pairing; tiredness is cleared as well.
			Battle.me.round = 1;
			Battle.me.tiredLevel = BattleInterface.BattleTiredLevel.None;

			// The counter is bumped after the switch and reported with a switch marker in the
			// current step's output.
			KOFRound++;
			ResultQueue.me.curStepData.flowSwitchType = BattleFlowSwitchType.SwitchKofRound;
			ResultQueue.me.curStepData.kofround = KOFRound;
        }

        public override void ProcessOneStep()
        {
			// Once the battle is over, further calls do nothing and emit no step.
			if (Battle.me.hasBattleOver)
			{
				return;
			}

			// Each call opens a step record and stamps the relay count on it, then closes the
			// record at the end, whatever phase ran.
			Battle.me.ResetStep();
			ResultQueue.me.StartStep();
			ResultQueue.me.curStepData.kofround = KOFRound; 
			if ( HaveDebugerOper() )
			{
				DealDebugerOper();
			}

			//先生成双方角色对象
			if(!Battle.me.hasOurCamp || !Battle.me.hasAnimyCamp)
			{
				// Camps are generated once; the fighter references are then taken straight from
				// the current indices.
				GenerateOurCamp();
				GenerateAnimyCamp();
                selfRole = Battle.me.roles[selfIndex];
                targetRole = Battle.me.roles[targetIndex];
			}

			// Exactly one phase runs per call: our fighter enters, then the enemy fighter, then
			// each side's passive buffs, all before any fighting.
			if(!Battle.me.hasOurCampInBattle)
			{
                selfRole.EnterBattle();
                Battle.me.hasOurCampInBattle = true;
                
			}
			else if(!Battle.me.hasAnimyCampInBattle)
			{
				targetRole.EnterBattle();
                Battle.me.hasAnimyCampInBattle = true;
			}
			else if(!Battle.me.hasOurCampReady)
			{
				Battle.me.InitPassiveBuff(selfRole);
                Battle.me.hasOurCampReady = true;

                
			}
			else if(!Battle.me.hasAnimyCampReady)
			{
				Battle.me.InitPassiveBuff(targetRole);
                Battle.me.hasAnimyCampReady = true;

                
			}
            else if (CanStartBattle())
            {
                ProcessBattleStart();
            }
            else if (CanBattleOver())
            {
                ProcessBattleOver();
            }
            else if (CanKofRoundOver())
            {
                ProcessKofRoundOver();
            }
            else if (CanRoundOver())
            {
                ProcessRoundOver();                
            }
            else
            {
                ProcessShot();                
            }

            // Events and queued executions advance only while the battle continues, so the step
            // that ends it runs neither.
            if (!Battle.me.hasBattleOver)
            {
                BattleEventSystem.me.Update();
                ExecQueue.me.Update();
            }
            ResultQueue.me.EndStep();
        }
	}
}
