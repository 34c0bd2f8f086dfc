/*
 * Execution unit that settles a skill against each of its targets, calling
 * Settlement.SkillSettlement once per entry of skillTargets. The first and last flags given at
 * construction are passed unchanged to every one of those calls.
 */
using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 释放技能执行类
    /// </summary>
    class ExecReleaseSkill : ExecUnit
    {
        /// <summary>
        /// 武将技能处理数据
        /// </summary>
        private SkillProcessData skillProcessData;
        /// <summary>
        /// 是否是最后一个释放的技能
        /// </summary>
        public bool isLastReleaseSkill;
        /// <summary>
        /// 是否是第一个释放的技能
        /// </summary>
        public bool isFirstReleaseSkill;

        /// <summary>
        /// 释放技能执行类构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        /// <param name="skillProcessData">武将技能处理数据</param>
        /// <param name="isFirstReleaseSkill">是否是第一个释放的技能</param>
        /// <param name="isLastReleaseSkill">是否是最后一个释放的技能</param>
        public ExecReleaseSkill(long timer, SkillProcessData skillProcessData, bool isFirstReleaseSkill, bool isLastReleaseSkill) : base(timer)
        {
            this.skillProcessData = skillProcessData;
            this.isLastReleaseSkill = isLastReleaseSkill;
            this.isFirstReleaseSkill = isFirstReleaseSkill;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            // A null target array means there is nothing to settle; an empty array also does
            // nothing, since the loop never runs.
            if (skillProcessData.skillTargets == null)
                return;
            for (int i = 0, count = skillProcessData.skillTargets.Length; i < count; ++i)
            {
                // damageTargets is indexed in step with skillTargets, so it needs at least as many
                // entries. Target i is settled with damage entry i.
                Settlement.SkillSettlement(skillProcessData.skill, skillProcessData.attacker, skillProcessData.skillTargets[i], skillProcessData.damageTargets[i], isFirstReleaseSkill, isLastReleaseSkill);
            }
        }
    }
}
