/*
 * Caps a role at three buffs with this buff's id; a fourth attach fails once the base checks have
 * passed.
 */
namespace BattleHost
{
    using BattleInterface;
    class Buff_BingheFlag : Buff 
    {
        public Buff_BingheFlag(BuffData data, Role caster, Buff casterBuff = null)
         : base(data, caster, casterBuff)
        {
        }
        public override bool CanAttach(Role suffer)
        {
            //身上的冰核标志Buff最多3个
            return base.CanAttach(suffer) && suffer.FindBuffCountById(data.Id) < 3;
        }
    }
}
