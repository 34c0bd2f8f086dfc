/*
 * Queues one ExecReleaseSkill at timer plus delay, with the first and last flags set by
 * SkillExpParserGroup. words[2] goes into deathDelay, which stays 0 when it is not a number.
 */
using BattleInterface;

namespace BattleHost 
{ 
	class SkillExp_ReleaseSkill : SkillExpParser 
	{ 
		public bool isFirstReleaseSkill; 
		public bool isLastReleaseSkill;
		public float deathDelay;
		public SkillExp_ReleaseSkill()
			:base(SkillExpType.ReleaseSkill)
		{ }

		public override void Parse(string[] words)
		{
			base.Parse(words);
			float.TryParse(words[2], out deathDelay);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
			var execObj = new ExecReleaseSkill(Battle.me.timer + delay, skillProcessData, isFirstReleaseSkill, isLastReleaseSkill);
			ExecQueue.me.Push(execObj);
		}
	}
}
