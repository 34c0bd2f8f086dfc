/*
 * Drives a wave-based battle against monsters, with each ProcessOneStep call running one phase.
 * The phases cover camp generation and entry, passives and start, then end checks, animal leave
 * and entry, wave ends, round ends and shots. Each wave's monsters come from a block of input keys
 * and are mapped onto one shared set of enemy stations. When the enemy camp dies on a non-final
 * wave, ProcessBanchOver tears it down and restores our side, and on the next step
 * ProcessBanchStart loads the next wave and resets rounds and queues. After every step,
 * CheckReleaseMonsterSkill may give one monster Mp.
 */
using System;
using System.Collections.Generic;

using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    class PveBattleController : BattleFlowController
    {
		/// <summary>
		/// Set when a wave ends; it makes the next step start the following wave and keeps
		/// CanBanchOver false until then.
		/// </summary>
		public bool canBanchStart = false; 
		private bool hasAddMonsterBigSkil = false;

        public PveBattleController() : base()
        {
            
        }

        public override void GenerateAnimyCamp()
        {
            if (!Battle.me.hasAnimyCamp)
            {
                foreach (KeyValuePair<int, RoleData> kvp in inputData.roles)
                {
                     // Wave banch uses keys (banch+1)*9 to (banch+1)*9+6, shifted down by banch*9.
                     // Wave 0 keys 9 to 15 stay 9 to 15, and wave 1 keys 18 to 24 become 9 to 15,
                     // so every wave fills the same stations.
                     if (kvp.Value != null && kvp.Key >= ((this.banch+1)) * 9 && kvp.Key < ((this.banch+1)) * 9 + 7)
                    {
                        Stations station = (Stations)(kvp.Key - (banch * 9));
                        
                        Battle.me.AddRole(station, new Role(kvp.Value, station));
                    }
                }
                Battle.me.hasAnimyCamp = true;
            }
        }

        public override void DestroyAnimyCamp()
        {
            // Walks the same shifted station range as GenerateAnimyCamp, and clears the flags so
            // the enemy camp is generated, entered and readied again.
            for(int index = (this.banch+1) * 9;index < (this.banch+1) * 9 + 7; index++)
            {
                Stations station = (Stations)(index - (banch * 9));
                Battle.me.RemoveRole(station);
            }       

            Battle.me.hasAnimyCampReady = false;
            Battle.me.hasAnimyCampInBattle = false;
            Battle.me.hasAnimyCamp = false;
        }

        public override void Reset()
        {
            banch = 0;
            canBanchStart = false;    
        }

        public override void ProcessOneStep()
        {
            if (Battle.me.hasBattleOver)
            {
                return;
            }
            Battle.me.ResetStep();
            ResultQueue.me.StartStep();            

            if (HaveDebugerOper())
            {
                DealDebugerOper();
            }

            // A pending wave start replaces camp generation in this step, since ProcessBanchStart
            // generates and enters the new enemy camp itself.
            if (CanBanchStart())
            {
                ProcessBanchStart();
            }
            else if (!Battle.me.hasOurCamp || !Battle.me.hasAnimyCamp)
            {
                GenerateOurCamp();
                GenerateAnimyCamp();
            }
            
            // Only one phase runs per step; after a wave change, the cleared ready flags make both
            // sides' passives apply again before fighting resumes.
            if (!Battle.me.hasOurCampInBattle)
            {
                OurCampEnterBattle();
            }
            else if (!Battle.me.hasAnimyCampInBattle)
            {
                AnimyCampEnterBattle();
            }
            else if (!Battle.me.hasOurCampReady)
            {
                ReleaseOurCampsPassive();
            }
            else if (!Battle.me.hasAnimyCampReady)
            {
                ReleasAnimyCampPassive();
            }
            else if (CanStartBattle())
            {
                ProcessBattleStart();
            }
            else if (CanBattleOver())
            {
                ProcessBattleOver();
            }
            else if (GodAnimalController.me.CanAnimalLeave())
            {
                // Animal departure is checked before the wave end, so it runs first when both are
                // due.
                GodAnimalController.me.ProcessAnimalLeave();
            }
            else if (CanBanchOver())
            {
                // On the last wave CanBattleOver already ends the battle when the enemies die, so
                // this is reached only on earlier waves.
                ProcessBanchOver();
            }
            else if (CanRoundOver())
            {
                ProcessRoundOver();
            }
            else if (CanAnimalEnter())
            {
                GodAnimalController.me.ProcessAnimalEnter();
            }
            else
            {
                ProcessShot();
            }

            if (!Battle.me.hasBattleOver)
            {
                BattleEventSystem.me.Update();
                ExecQueue.me.Update();
            }
            // Runs even on the step that ended the battle.
            CheckReleaseMonsterSkill();
            ResultQueue.me.EndStep();
        }

        public override void ProcessShot()
        {
            AutoReleaseSkill();
            GodAnimalController.me.AutoAnimalSkills();

            ShotData shot = Battle.me.GetShot();

            if (shot != null)
            {
                if (shot.isManual == false)
                {
                    ExecQueue.me.Push(new ExecBuffStep(Battle.me.timer));
                }
                ExecQueue.me.Push(new ExecShot(Battle.me.timer, shot));
            }
            else
            {
                ExecQueue.me.Push(new ExecBuffStep(Battle.me.timer));
            }
        }
        
        bool CanAnimalEnter()
        {
            // In auto battle without a manual call, the animal may enter only on the last wave.
            if (Battle.me.isAutoBattle && !GodAnimalController.me.manualCall)
                return GodAnimalController.me.CanAnimalEnter() && this.IsLastBanch();
            else 
                return GodAnimalController.me.CanAnimalEnter();
        }

        public bool IsLastBanch()
        {
            // banch counts from 0, so with 3 waves the last one is banch 2.
            return this.banch == (this.inputData.banchs - 1);
        }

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

            if (!Battle.me.camps[(int)BattleSide.our].HasAlived())
            {
                return true;
            }
            else if (IsLastBanch() && !Battle.me.camps[(int)BattleSide.animy].HasAlived())
            {
                return true;
            }
            else if (Battle.me.round >= 20)
            {
                // Hard limit of 20 rounds; GetBattleResult decides the outcome.
                return true;
            }

            return false;
        }
        public override void ProcessBattleOver()
        {
            Battle.me.EndBattle();

            OutBattleResult result = new OutBattleResult();
            result.result = this.GetBattleResult();
            ResultQueue.me.PushOutBase(result);            
        }
        public override BattleResult GetBattleResult()
        {
            BattleResult result = base.GetBattleResult();
            if(Battle.me.round >= 20)
            {
                // At the limit, the result is a loss with zero stars unless this is the last wave
                // and all its enemies are dead.
                if(Battle.me.camps[(int)BattleSide.animy].HasAlived() || !IsLastBanch())
                {
                    result.winlose = false;
                    result.star = 0;
                }                            
            }
            return result;
        }
        public bool CanBanchOver()
        {
            if (canBanchStart)
            {
                return false;
            }
            if (!Battle.me.camps[(int)BattleSide.animy].HasAlived())
            {
                return true;
            }
            return false;
        }
        public void ProcessBanchOver()
        {
            // Flags the next step to start the following wave, then removes the defeated enemies.
            canBanchStart = true;
            DestroyAnimyCamp();

            // Our stations 0 to 5 lose their buffs and recover Hp by Rhp and Mp by Rep, as a
            // change of the role's own property.
            for (int index = 0; index < 6; index++)
            {
                Role role = Battle.me.roles[index];
                if(role != null)
                {
                    role.ClearBuff();
                    role.TryChangePropertity(RoleProperty.Hp, role.data.Rhp, new ReasonForRolePropertityChange(ChangePropertyByWayType.ChangeBySelfPro));
                    role.TryChangePropertity(RoleProperty.Mp, role.data.Rep, new ReasonForRolePropertityChange(ChangePropertyByWayType.ChangeBySelfPro));
                }
            }
            // Cleared so our passives are applied again in the next wave.
            Battle.me.hasOurCampReady = false;
            ResultQueue.me.curStepData.banch = banch;
            ResultQueue.me.curStepData.flowSwitchType = BattleFlowSwitchType.SwitchBanchOver;

            BattleEvent_BanchOver evt = new BattleEvent_BanchOver();
            evt.post();
        }
        public bool CanBanchStart()
        {
            return canBanchStart;
        }
        public void ProcessBanchStart()
        {
            // banch is incremented before GenerateAnimyCamp, which reads it to pick the next
            // wave's keys.
            banch++;		
            ResultQueue.me.curStepData.banch = banch;
            ResultQueue.me.curStepData.flowSwitchType = BattleFlowSwitchType.SwitchBanchStart;

            GenerateAnimyCamp();
            AnimyCampEnterBattle();
            GodAnimalController.me.ResetBanch();
            Battle.me.ResetSkillQueue();
            Battle.me.ResetShotQueue();
            BigSkillQueue.me.Reset();
            // The queues, the buff step and the round counter restart, so none of them carries
            // over from the previous wave.
            Battle.me.buffStep = 0;
            Battle.me.round = 1;
            canBanchStart = false;
            Battle.me.ResetRound();
        }

        //debugger AI回合检查
        public void CheckReleaseMonsterSkill()
        {
            // Acts only when battleType is None and on odd rounds, and only when no player shot is
            // queued and no input is waiting.
            if (Battle.me.battleType == BattleType.BattleType_None && Battle.me.round % 2 == 1)
            {
                HostDebuger.Log("BattleHost: CheckReleaseMonsterSkill:Battle.me.round=" + Battle.me.round);

                if (IsPlayerShot() == false)
                {
                    HostDebuger.Log("BattleHost: CheckReleaseMonsterSkill:IsPlayerShot(=" + IsPlayerShot());
                    if (Battle.me.inputQueue.Count <= 0)
                    {
                        HostDebuger.Log("BattleHost: CheckReleaseMonsterSkill:Battle.me.inputQueue.Count=" + Battle.me.inputQueue.Count);
                        // The first eligible monster in station order gets 1000 Mp and has
                        // IsRoundBig cleared; the break limits this to one monster per call.
                        for (int index = (int)Stations.MonsterIndex0; index <= (int)Stations.MonsterIndex5; index++)
                        {
                            Role monster = Battle.me.roles[index];
                            if (monster != null
                               && monster.isDeath == false
                               && monster.skill2 != null
							   && monster.CanAttack() == true
							   && monster.HasBuffOfType(BuffStatusType.Silent) == false
							   &&  monster.IsRoundBig == true)
                            {
                                monster.ChangePropertity(RoleProperty.Mp, 1000, null);
							    monster.IsRoundBig = false;
                                break;
                            }
                        }
                    }
                }
            }
        }

        bool IsPlayerShot()
        {
            bool b = false;
            // True when any station from PlayerIndex0 to PlayerIndex5 has a shot queued.
            for (int index = (int)Stations.PlayerIndex0; index <= (int)Stations.PlayerIndex5; index++)
            {
                if (Battle.me.shotQueue.Contains(index))
                {
                    b = true;
                    break;
                }
            }
            return b;
        }
    }
}
