/*
 * A skill subclass that keeps a buff table entry next to its skill data and always reports itself
 * as a death skill.
 */
using UnityEngine;


namespace BattleHost
{
    class DeathSkill : Skill
    {
        public BattleInterface.BuffData buffData;

        public DeathSkill(BattleInterface.SkillData data, BattleInterface.BuffData buffData, Role role, int index)
            : base(data, role, index)
        {
            this.buffData = buffData;
        }

        public override bool IsDeathSkill()
        {
            return true;
        }
    }
}
