namespace BattleHost
{
    /// <summary>
    /// 出手技能执行类
    /// </summary>
    class ExecFireSkill : ExecUnit
    {
        /// <summary>
        /// 技能
        /// </summary>
        private Skill skill;
        /// <summary>
        /// 武将
        /// </summary>
        private Role[] targets;
        /// <summary>
        /// 是否可改变蓝耗
        /// </summary>
        private bool changeMp;

        /// <summary>
        /// 出手技能执行类构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        /// <param name="skill">技能</param>
        /// <param name="targets">武将</param>
        /// <param name="changeMp">是否可改变蓝耗</param>
        public ExecFireSkill(long timer, Skill skill, Role[] targets = null, bool changeMp = true) : base(timer)
        {
            this.skill = skill;
            this.targets = targets;
            this.changeMp = changeMp;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            // The caster may die between scheduling and execution; a dead caster's skill is
            // skipped.
            if (!skill.role.isDeath)
            {
                skill.fire(targets, changeMp);
            }
        }

        public int GetSkillRoleIndex()
        {
            // Used by ExecQueue to find pending casts of a role slot.
            return skill.role.roleIndex;
        }
    }
}
