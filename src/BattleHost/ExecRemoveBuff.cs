/*
 * Execution unit that strips buffs of one status type, either from the attacker or from every buff
 * target depending on removeType, and then releases the skill's own buffs. Removal runs before
 * ReleaseBuffs, so it only sees buffs that were present before this skill's release.
 */
using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 移除BUFF执行类
    /// </summary>
    class ExecRemoveBuff : ExecUnit
    {
        /// <summary>
        /// 武将技能处理数据
        /// </summary>
        private SkillProcessData skillProcessData;
        /// <summary>
        /// 移除BUFF通用分类类型
        /// </summary>
        private BuffStatusType removeBuffStatusType;
        /// <summary>
        /// 移除类型
        /// </summary>
        private int removeType;

        /// <summary>
        /// 移除BUFF执行类构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        /// <param name="skillProcessData">武将技能处理数据</param>
        /// <param name="_removeType">移除类型</param>
        /// <param name="_removeBuffStatusType">移除BUFF通用分类类型</param>
        public ExecRemoveBuff(long timer, SkillProcessData skillProcessData, int _removeType, BuffStatusType _removeBuffStatusType) : base(timer)
        {
            this.skillProcessData = skillProcessData;
            removeBuffStatusType = _removeBuffStatusType;
            removeType = _removeType;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            // A null or empty buffTargets returns before any removal. This includes the
            // self-removal case, even though that case does not use the targets.
            if (skillProcessData.buffTargets == null)
                return;
            if (skillProcessData.buffTargets.Length == 0)
                return;
            //自身清除BUFF移除类型为0        
            if (removeType == (int)eRemoveType.RemoveSelfNegativeBuff)
            {
                skillProcessData.attacker.RemoveBuffByStatusType(removeBuffStatusType);
            }
            //他人清除BUFF移除类型为1  
            if (removeType == (int)eRemoveType.RemoveOtherPositiveBuff)
            {
                // Each buff target loses its buffs of removeBuffStatusType. A removeType that
                // matches neither constant removes nothing but still reaches ReleaseBuffs.
                for (int index = 0, count = skillProcessData.buffTargets.Length; index < count; ++index)
                {
                    skillProcessData.buffTargets[index].RemoveBuffByStatusType(removeBuffStatusType);
                }
            }
            skillProcessData.skill.ReleaseBuffs();
        }
    }
}
