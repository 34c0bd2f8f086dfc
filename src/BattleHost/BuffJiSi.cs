/*
 * Kills the suffer outright on attach, except in LabourIns and WorldBoss battles, and never for a
 * boss or special boss.
 */
namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
    using BattleInterface;
    internal class BuffJiSi : Buff
    {
        public BuffJiSi(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff)
        {
        }
        public override void OnAttached(Role suffer)
        {
            // OnAttached does not call base, so no attach-time effects apply.
            if (Singleton<Battle>.me.battleType == BattleType.BattleType_LabourIns || Singleton<Battle>.me.battleType == BattleType.BattleType_WorldBoss) return;

            if (!suffer.data.IsBoss && !suffer.isSpecialBoss)
            {
                suffer.ClearBuff();

                // On a last hit the role dies at once; otherwise it is flagged isDeath1 and its Hp
                // is drained by its full data.Hp.
                if (suffer.bIsLastHit)
                    suffer.Death();
                else
                {
                    suffer.isDeath1 = true;
                    suffer.ChangePropertity(RoleProperty.Hp, -suffer.data.Hp);
                }
            }
        }
    }
}
