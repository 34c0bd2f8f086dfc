/*
 * Queues an ExecRemoveBuff at timer plus delay for the status named in words[3], with words[2] as
 * removeType.
 */
using System;

using BattleInterface;

namespace BattleHost 
{ 
	class SkillExp_RemoveBuff : SkillExpParser 
	{ 
        BuffStatusType removeBuffStatusType;
        int removeType;

        public SkillExp_RemoveBuff()
			:base(SkillExpType.RemoveBuff)
		{ }

		public override void Parse(string[] words)
        {
            base.Parse(words);
            // words[2] gives 0 when it is not an integer, and an unknown status name throws from
            // Enum.Parse.
            int.TryParse(words[2], out removeType);
            removeBuffStatusType = (BattleInterface.BuffStatusType)Enum.Parse(typeof(BattleInterface.BuffStatusType), words[3]);
        }

		public override void Do(SkillProcessData skillProcessData)
		{
            // Nothing is queued when the firing skill's BuffId is 0.
            if (skillProcessData.skill.data.BuffId == 0)
            {
                return;
            }
            var execObj = new ExecRemoveBuff(Battle.me.timer + delay, skillProcessData, removeType, removeBuffStatusType);
            ExecQueue.me.Push(execObj);
		}
	}
}
