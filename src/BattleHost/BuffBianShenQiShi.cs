/*
 * Puts the suffer into script 1 and gives it buff 107 on attach. On detach it returns the role to
 * script 0 only once no BianShenQiShi-type buff remains, so overlapping instances keep script 1.
 */
namespace BattleHost
{
    using BattleInterface;
    internal class BuffBianShenQiShi:Buff
    {
        public BuffBianShenQiShi(BuffData data, Role caster, Buff casterBuff = null) : base(data, caster, casterBuff)
        {
        }
        public override void OnAttached(Role suffer)
        {
            base.OnAttached(suffer);
            BianShenQiShi();
        }
        public override void OnDetached(Role suffer)
        {
            base.OnDetached(suffer);
            BianShenQiShiOver();
        }

        public void BianShenQiShi()
        {
            suffer.TryAddBuffById(107, 1);
            suffer.SwitchScirpt(1);
        }
        public void BianShenQiShiOver()
        {
            if (!suffer.HasBuffOfType(BuffStatusType.BianShenQiShi))
            {
                suffer.SwitchScirpt(0);
            }
        }
    }
}
