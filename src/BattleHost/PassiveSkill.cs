using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 被动技能类
    /// </summary>
    class PassiveSkill : Skill, EventReceiver
    {
        /// <summary>
        /// 被动技能类构造函数
        /// </summary>
        /// <param name="data">技能数据</param>
        /// <param name="role">武将类</param>
        /// <param name="index">技能位置值</param>
        public PassiveSkill(SkillData data, Role role, int index) : base(data, role, index)
        {
        }

        //是否是被动技能
        public override bool isPassiveSkill()
        {
            // Always true. onEvent does nothing here, so a passive reacts to events only through
            // an override.
            return true;
        }

        // 战斗事件机制
        public virtual void onEvent(BattleEvent evt)
        {
        }
    }
}
