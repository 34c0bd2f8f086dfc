/*
 * Queues an ExecReleaseBuff at timer plus delay, but only when the firing skill has a non-zero
 * BuffId; the line needs no fields beyond the delay.
 */
using BattleInterface;

namespace BattleHost 
{ 
	class SkillExp_ReleaseBuff : SkillExpParser 
	{ 
		public SkillExp_ReleaseBuff()
			:base(SkillExpType.ReleaseBuff)
		{ }

		public override void Parse(string[] words)
		{ 
			base.Parse(words);
		}

		public override void Do(SkillProcessData skillProcessData)
        {
            if (skillProcessData.skill.data.BuffId == 0)
            {
                return;
            }
            var execObj = new ExecReleaseBuff(Battle.me.timer + delay, skillProcessData);
			ExecQueue.me.Push(execObj);
		}
	}
}
