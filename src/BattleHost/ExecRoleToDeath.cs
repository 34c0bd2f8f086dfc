namespace BattleHost
{
    /// <summary>
    /// 武将死亡执行类
    /// </summary>
    class ExecRoleToDeath : ExecUnit
    {
        /// <summary>
        /// 死亡武将
        /// </summary>
        private Role role;

        /// <summary>
        /// 武将死亡执行类 构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        /// <param name="role">死亡武将</param>
        public ExecRoleToDeath(long timer, Role role) : base(timer)
        {
            this.role = role;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            // A second death unit for the same role does nothing.
            if (role.isDeath)
                return;//死亡直接返回
            role.ClearBuff();
            // Buffs are already cleared. The random draw happens only when a death skill can
            // trigger, so otherwise the draw sequence is left unchanged.
            if (role.CanTriggerDeathSkill() && Singleton<RandomHelper>.me.IsRandomHit((int)role.deathSkill.buffData.SkillComeProb))
            {
                //触发死亡技能
                role.deathSkill.fire(null, true);
            }
            role.Death();
        }
    }
}
