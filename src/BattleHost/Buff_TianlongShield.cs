/*
 * Removes itself from its holder when a death event arrives while its caster is dead, or when the
 * holder is hit by a skill whose IsSingleSkill returns true.
 */
namespace BattleHost
{
	internal class Buff_TianlongShield : Buff
	{
		public Buff_TianlongShield(BattleInterface.BuffData data, Role caster, Buff casterBuff = null)
			: base(data, caster, casterBuff)
		{
		}

		public override void onEvent(BattleEvent evt)
		{
			if (evt.eventType == BattleEventType.RoleDeath)
			{
				if (caster.isDeath)
				{
					suffer.RemoveBuff(this, true);
				}
			}
			else if (evt.eventType == BattleEventType.RoleBeHit)
			{
				BattleEvent_RoleBeHit beHitEvt = evt as BattleEvent_RoleBeHit;
				if (beHitEvt.GetRole() == suffer && beHitEvt.GetSkill().IsSingleSkill())
				{
					suffer.RemoveBuff(this, true);
				}
			}
		}
	}
}
