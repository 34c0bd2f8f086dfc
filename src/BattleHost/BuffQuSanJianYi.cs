/*
 * On attach, removes every Normal-type buff on the suffer whose Gainlose is Lose.
 */
namespace BattleHost
{
    using BattleInterface;
    internal class BuffQuSanJianYi : Buff
    {
        public BuffQuSanJianYi(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff)
        {
        }
        public override void OnAttached(Role suffer)
        {
            base.OnAttached(suffer);
            BuffQuSan(GainLose.Lose);
        }
        public override void OnDetached(Role suffer)
        {
            base.OnDetached(suffer);
        }

        /// <summary>
        /// 消减减益Buff
        /// </summary>
        /// <param name="gainLose"></param>
        public void BuffQuSan(GainLose gainLose)
        {
            // Walks backward so each RemoveBuff shifts only entries already visited; with three
            // buffs, removing index 2 and then index 0 leaves index 1 checked correctly.
            for (int i = suffer.buffs.Count - 1; i >= 0; i--)
            {
                var buff = suffer.buffs[i];
                if (buff != null)
                {
                    // Buffs of other BuffType values survive whatever their Gainlose is.
                    if (buff.buffType == BuffType.Normal && buff.data.Gainlose == gainLose)
                    {
                        suffer.RemoveBuff(buff, false);
                    }
                }
            }
        }
    }
}
