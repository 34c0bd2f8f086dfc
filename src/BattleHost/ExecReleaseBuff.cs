/*
 * Execution unit that releases a skill's buffs, doing nothing when the skill's BuffId is 0 or it
 * has no buff targets.
 */
using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 释放BUFF执行类
    /// </summary>
    class ExecReleaseBuff : ExecUnit
    {
        /// <summary>
        /// 武将技能处理数据
        /// </summary>
        private SkillProcessData skillProcessData;

        /// <summary>
        /// 释放BUFF执行类构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        /// <param name="skillProcessData">武将技能处理数据</param>
        public ExecReleaseBuff(long timer, SkillProcessData skillProcessData) : base(timer)
        {
            this.skillProcessData = skillProcessData;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            // All three guards must pass before ReleaseBuffs is called. The null check comes
            // before the Length check, so a null array is never dereferenced.
            if (skillProcessData.skill.data.BuffId == 0)
                return;
            if (skillProcessData.buffTargets == null)
                return;
            if (skillProcessData.buffTargets.Length == 0)
                return;
            skillProcessData.skill.ReleaseBuffs();
        }
    }
}
