/*
 * Strips every Normal-type buff from the suffer when attached.
 */
using BattleInterface;
namespace BattleHost
{
    internal class BuffJingHua : Buff
    {
        public BuffJingHua(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff)
        {
        }
        public override void OnAttached(Role suffer)
        {
            base.OnAttached(suffer);
            // Runs after base.OnAttached, so this buff's own attach effects are applied before the
            // clearing.
            suffer.ClearBuffByType(BuffType.Normal, false);
        }
        public override void OnDetached(Role suffer)
        {
            base.OnDetached(suffer);
        }
    }
}
