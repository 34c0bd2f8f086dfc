/*
 * Keeps the base trigger handling. After the suffer fires the skill at index 1 while still holding
 * a ZiBao-type buff, it drains the suffer's Hp, clears its buffs, kills it and takes it off the
 * field.
 */
namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    using BattleInterface;
    internal class BuffZiBao : Buff
    {
        public BuffZiBao(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff) 
        {
        }
        public override void onEvent(BattleEvent evt)
        {
            base.onEvent(evt);
            if (evt.eventType == BattleEventType.PostFireSkill)//发出技能后
            {
                BattleEvent_PostFireSkill ev = evt as BattleEvent_PostFireSkill;
                // Skills fired by other roles, and skills at other indexes, are ignored.
                if (ev.role == suffer && ev.skill.index == 1 && ev.role.HasBuffOfType(BuffStatusType.ZiBao))
                {
                    ev.role.ChangePropertity(RoleProperty.Hp, -ev.role.data.Hp);//血量设置为0
                    ev.role.ClearBuff();
                    ev.role.Death();//死亡
                    ev.role.LeaveBattle();
                }
            }
        }

    }
}
