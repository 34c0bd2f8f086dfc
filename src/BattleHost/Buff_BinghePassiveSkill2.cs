/*
 * Alternates the caster's slot-0 skill by round parity, swapping in one of two skills built up
 * front.
 */
namespace BattleHost
{
    using BattleInterface;
    class Buff_BinghePassiveSkill2 : Buff 
    {
        Skill evenSkill;
        Skill oddSkill;
        public Buff_BinghePassiveSkill2(BuffData data, Role caster, Buff casterBuff = null)
         : base(data, caster, casterBuff)
        {
            int skill0Id = caster.data.Skill0;
            SkillData oSkillData = Table.GetSkillData(skill0Id);
            oddSkill = new Skill(oSkillData, caster, 0);

            // The even-round skill id is derived from Skill0: for example, 2301 becomes 23011.
            SkillData eSkillData = Table.GetSkillData(skill0Id * 10 + 1);
            evenSkill = new Skill(eSkillData, caster, 0);
        }

        public override void onEvent(BattleEvent evt)
        {
            if (evt.eventType == BattleEventType.RoundStart)
            {
                bool even = Singleton<Battle>.me.round % 2 == 0;
                // Acts on caster, not suffer, and replaces the base onEvent, so the trigger is
                // never consulted.
                caster.ChangeSkill(0, even ? evenSkill : oddSkill);
            }
        }
    }
}
