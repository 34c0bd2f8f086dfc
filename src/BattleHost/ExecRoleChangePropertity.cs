using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    /// <summary>
    /// 武将改变属制执行类
    /// </summary>
    class ExecRoleChangePropertity : ExecUnit
    {
        /// <summary>
        /// 武将
        /// </summary>
        private Role role;
        /// <summary>
        /// 武将属性
        /// </summary>
        private RoleProperty roleProperty;
        /// <summary>
        /// 武将属性改变差值
        /// </summary>
        private long deita;

        /// <summary>
        /// 武将改变属制执行类构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        /// <param name="role">武将</param>
        /// <param name="roleProperty">武将属性</param>
        /// <param name="deita">武将属性改变差值</param>
        public ExecRoleChangePropertity(long timer, Role role, RoleProperty roleProperty, long deita) : base(timer)
        {
            this.role = role;
            this.roleProperty = roleProperty;
            this.deita = deita;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            // deita is applied as given at this unit's time; the third argument is passed as null.
            role.ChangePropertity(roleProperty, deita, null);
        }
    }
}
