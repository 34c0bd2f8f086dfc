/*
 * Runs an instanced wave battle in one of two modes, chosen by host type. A Client host plays with
 * automatic skills and records each manual shot, along with the step at which our animal entered.
 * A Server host replays the recorded manual inputs step by step and lets our animal enter only on
 * the recorded step. InitBattle installs the matching animal callback before the base
 * initialisation, and ProcessShot chooses between recording and replay.
 */
using System.Collections.Generic;

using BattleInterface;

namespace BattleHost
{    
	/// <summary>
	/// Instanced battle. A Server host replays the recorded manual inputs and summon step; a Client
	/// host records them while playing.
	/// </summary>
	class LabourInsBattleController : PveBattleController
	{
        private ManualInputData curManual = null;
		/// <summary>
		/// Manual inputs in ascending Step order: loaded from input on a Server host and appended
		/// by ProcessShot on a Client host.
		/// </summary>
		public Queue<ManualInputData> manuals = new Queue<ManualInputData>();
		
		public int callAnimalStep;

		public LabourInsBattleController() : base()
		{
			
		}
		override public void InitBattle(InputData inputData)
		{
			// callAnimalStep is only taken from input on a Server host; a Client host sets it from
			// the step at which our animal actually entered.
			callAnimalStep = 0;
			
			if(BattleHostImpl.me.initData.hostType == HostType.Server)
			{
				manuals = inputData.manuals;
				callAnimalStep = inputData.callAnimalStep;

				// Replay forces the animal to enter on exactly the recorded step so the Server run
				// matches the Client run.
				GodAnimalController.me.delegateCanAnimal0Enter = this.CanAnimal0Enter;
			}
			else if(BattleHostImpl.me.initData.hostType == HostType.Client)
			{
				GodAnimalController.me.delegateProcessAnimalEnter = this.ProcessAnimalEnter;
			}
			
			base.InitBattle(inputData);
		}
		
		
		
		public bool CanAnimal0Enter()
		{
			Role animal = Battle.me.camps[(int)BattleSide.our].GetCampAnimal();
			// Every condition must hold: Efb of at least 6000, alive with Hp above zero, no animal
			// already in battle, and the current step equal to callAnimalStep.
			if( animal != null && animal.data.Efb >= 6000 && animal.isAlive == true && animal.data.Hp > 0
               && GodAnimalController.me.hasInBattleAnimal0 == null && Battle.me.step == callAnimalStep)
			{
				return true;
			}
			return false;
		}
		public void ProcessAnimalEnter()
		{
			Role animal = GodAnimalController.me.RealProcessAnimalEnter();
			// Only our own animal's entry is recorded; an enemy animal's entry leaves
			// callAnimalStep unchanged.
			if(animal.camp == Battle.me.camps[(int)BattleSide.our])
			{
				this.callAnimalStep = Battle.me.step;
			}
		}
		
        public override void ManualCallAnimal()
        {
			GodAnimalController.me.manualCall = true;
        }
        public override bool CanBattleOver()
        {
			if(ExecQueue.me.counter > 10000)//超限，强制终止
			{
				return true;
			}
			if(Battle.me.step > 1000)//超限，强制终止
			{
				return true;
			}
			

			if (!Battle.me.camps[(int)BattleSide.our].HasAlived())
			{
				return true;
			}
			if(IsLastBanch() && !Battle.me.camps[(int)BattleSide.animy].HasAlived())
			{
				return true;
			}
			// On the last wave the battle ends after round 6 while our camp lives, that is, on
			// round 7.
			if(IsLastBanch() && Battle.me.round > 6 && Battle.me.camps[(int)BattleSide.our].HasAlived())
			{
				return true;
			}

			return false;
        }
		
		public void ReleaseCardSkillByInputQueue()
		{
			if(manuals == null)
			{
				return;
			}

            // Inputs are taken in queue order, one held at a time, and each is released on the
            // step that matches it.
            if( curManual == null && manuals.Count > 0 )
            {
                curManual = manuals.Dequeue();
            }

            if (curManual != null && Battle.me.step == curManual.Step)
            {
                Battle.me.EnqueueInputData(curManual);
                curManual = null;            
            }
		}

		

        public override void ProcessShot()
        {
			if(BattleHostImpl.me.initData.hostType == HostType.Client)
			{
				AutoReleaseSkill();
           		GodAnimalController.me.AutoAnimalSkills();
			}
			else
			{
				ReleaseCardSkillByInputQueue();
			}
            
            ShotData shot = Battle.me.GetShot();

            if (shot != null)
            {
				// Automatic shots run a buff step first; manual shots on a Client host are
				// recorded with the current step for later replay.
				if(shot.isManual == false)
				{
		            ExecQueue.me.Push(new ExecBuffStep(Battle.me.timer));
				}
                else if(BattleHostImpl.me.initData.hostType == HostType.Client) 
				{
					ManualInputData manual = new BattleInterface.ManualInputData();
					manual.Roleidx = shot.roleidx;
					manual.Skillidx = shot.skillidx;
					manual.Step = Battle.me.step;
					manuals.Enqueue(manual);

				}
                ExecQueue.me.Push(new ExecShot(Battle.me.timer, shot));
            }
            else
            {
                ExecQueue.me.Push(new ExecBuffStep(Battle.me.timer) );
            }
        }
    }
}
