/*
 * Adds nothing to the base: the Dpp and Dmp cuts for BianYang come from Buff.ApplyEffectOthers,
 * and its attach limits come from Buff.CanAttach.
 */
namespace BattleHost
{
    using BattleInterface;
    internal class BuffBianYang:Buff
    {
        public BuffBianYang(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff)
        {
        }
        public override void OnAttached(Role suffer)
        {
            base.OnAttached(suffer);
        }
        public override void OnDetached(Role suffer)
        {
            base.OnDetached(suffer);
        }
    }
}
