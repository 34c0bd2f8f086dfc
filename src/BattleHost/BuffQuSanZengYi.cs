/*
 * On attach, removes every Normal-type buff on the suffer whose Gainlose is Gain.
 */
namespace BattleHost
{
    using BattleInterface;
    class BuffQuSanZengYi : Buff
    {
        public BuffQuSanZengYi(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff)
        {
        }
        public override void OnAttached(Role suffer)
        {
            base.OnAttached(suffer);
            BuffQuSan(GainLose.Gain);
        }
        public override void OnDetached(Role suffer)
        {
            base.OnDetached(suffer);
        }

        /// <summary>
        /// 消减增益Buff
        /// </summary>
        /// <param name="gainLose"></param>
        public void BuffQuSan(GainLose gainLose)
        {
            // Backward iteration keeps indexes valid while removing: a removal at index i moves
            // only entries above i, which were already checked.
            for (int i = suffer.buffs.Count - 1; i >= 0; i--)
            {
                var buff = suffer.buffs[i];
                if (buff != null)
                {
                    // Non-Normal buffs, such as auras, are kept even when they count as Gain.
                    if (buff.buffType == BuffType.Normal && buff.data.Gainlose == gainLose)
                    {
                        suffer.RemoveBuff(buff, false);
                    }
                }
            }
        }
    }
}
