/*
 * Drains 1000 Mp from its holder every step. When its trigger accepts an event that names a
 * non-null attacker while the holder can attack, it adds 100000 Mp.
 */
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
	//每回合mp消耗1000点
	internal class Buff_BossMoGu : Buff
	{
		public Buff_BossMoGu(BuffData data, Role caster, Buff casterBuff = null)
			: base(data, caster, casterBuff)
		{
			caster.isSpecialBoss = true;
			caster.TryAddBuffById(103, 1);
		}

		public override void onEvent(BattleEvent evt)
		{
			// The trigger is optional; with none set, events never reach ReleaseSkill.
			if (trigger != null && trigger.Try(evt, this))
			{
				ReleaseSkill(evt);
			}
		}

		public override void onStep()
		{
			suffer.TryChangePropertity(RoleProperty.Mp, -1000, null);
		}

		public void ReleaseSkill(BattleEvent evt)
		{
			if (suffer.CanAttack())
			{
				IGetAttacker beHit = evt as IGetAttacker;
				if (beHit != null)
				{
					Role attacker = beHit.GetAttacker();
					if (attacker != null)
					{
						ReleaseBigSkill();
					}
				}
			}
		}

		private void ReleaseBigSkill()
		{
			suffer.ChangePropertity(RoleProperty.Mp, 100000, null);
		}
	}
}
