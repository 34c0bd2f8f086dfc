/*
 * Turns its holder into a special boss that, at round start, pushes an OutShowDanger result
 * (holder's station plus the battle timer) and later enters an enraged phase. Each of the two
 * steps is gated by its own Counter, set once in the constructor and never Reset again here.
 */
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
	internal class Buff_BossHuoYanJuLong : Buff
	{
		private Buff buffKuangBao;

		private int dangerFirst = 5;

		private Counter showDanger = new Counter();

		private Counter stepCounter = new Counter();

		public Buff_BossHuoYanJuLong(BuffData data, Role caster, Buff casterBuff = null)
			: base(data, caster, casterBuff)
		{
			caster.isSpecialBoss = true;
			caster.TryAddBuffById(103, 1);
			showDanger.Reset(dangerFirst);
			stepCounter.Reset(6);
			BuffData bf = Table.GetBuffData(105);
			buffKuangBao = BuffFactory.New(bf, caster);
		}

		public override void onEvent(BattleEvent evt)
		{
			if (evt.eventType == BattleEventType.RoundStart)
			{
				if (showDanger.Try())
				{
					OutShowDanger outShowDanger = new OutShowDanger();
					outShowDanger.roleIndex = suffer.roleIndex;
					outShowDanger.time = Singleton<Battle>.me.timer;
					Singleton<ResultQueue>.me.PushOutBase(outShowDanger);
				}
				if (stepCounter.Try())
				{
					ChangeToKuangBao();
				}
			}
		}

		public override void onStep()
		{
		}

		private void ChangeToKuangBao()
		{
			// Integer 15% of base Ap: Ap 2000 gives 300, and any Ap below 7 gives 0.
			suffer.ChangePropertity(RoleProperty.Ap, suffer.data.Ap * 1500 / 10000, null);
			InsteadBigSkill();
			ChangeRoleModel();
			buffKuangBao.TryAttach(suffer);
		}

		private void ChangeRoleModel()
		{
			suffer.SwitchScirpt(1);
		}

		private void InsteadBigSkill()
		{
			int index = suffer.data.Skill2;
			// The replacement skill id is the base skill-2 id plus 3000, so 205 becomes 3205; it
			// goes into slot 2.
			SkillData data = Table.GetSkillData(index + 3000);
			Skill e = new Skill(data, suffer, 2);
			suffer.ChangeSkill(2, e);
		}
	}
}
