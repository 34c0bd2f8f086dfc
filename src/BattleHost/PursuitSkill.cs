/*
 * A skill variant that keeps pursuit table data and, after the normal fire, attaches a fresh buff
 * with id buffId to each target left in processData. A zero buffId attaches nothing.
 */
using UnityEngine;


namespace BattleHost
{
    class PursuitSkill : Skill
    {
        public PursuitSkill(BattleInterface.SkillData data, BattleInterface.PursuitSkillData pursuitData, Role role, int index)
            : base(data, role, index)
        {
            this.pursuitData = pursuitData;
        }

        public int buffId;
        public BattleInterface.PursuitSkillData pursuitData;

        public override bool IsPursuitSkill()
        {
            return true;
        }

        public override void fire(Role[] skillTargets = null, bool changeMp = true)
        {
            base.fire(skillTargets, changeMp);
            // base.fire sets processData before any early return, and script actions such as
            // Bounce can narrow skillTargets during the fire, so this loop sees the array as it
            // stands after the fire.
            if (buffId != 0 && processData.skillTargets != null)
            {
                // The targets the fire used: those passed in, or those it chose when none were.
                foreach (Role role in processData.skillTargets)
                {
                    var data = Table.GetBuffData(buffId);
                    var buff = BuffFactory.New(data, this.role);
                    buff.TryAttach(role);
                }
            }
        }
    }
}
