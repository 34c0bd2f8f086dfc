/*
 * Runs a staged boss. An immunity buff is attached at once. When the first Counter allows, an
 * enraged buff, a 15% Ap rise and a skill-2 swap (id plus 3000) follow, and the final stage comes
 * when the second allows. Both Counters are set once, to 5 and 20, and are checked in that order
 * at round start, so on a shared round enrage comes first.
 */
using BattleInterface;

namespace BattleHost
{
    using RoleProperty = BattleInterface.RoleProperty;
	//从第5个回合开始，用2绝技进入第三阶段，AP提升15%，
	//免控
	//从20回合开始，BUFF都被清除，并且直接使用2绝技
	internal class Buff_BossYuanZhengLong : Buff
	{
		private Buff buffKuangBao;

		private Buff buffMianKong;

		private int dangerfirst = 4;

		private Counter stepEndSkill = new Counter();

		private Counter stepCounter = new Counter();

		public Buff_BossYuanZhengLong(BuffData data, Role caster, Buff casterBuff = null)
			: base(data, caster, casterBuff)
		{
			caster.isSpecialBoss = true;
			stepCounter.Reset(5);
			stepEndSkill.Reset(20);
			BuffData bf = Table.GetBuffData(109);
			buffKuangBao = BuffFactory.New(bf, caster);
			BuffData bf2 = Table.GetBuffData(108);
			buffMianKong = BuffFactory.New(bf2, caster);
			buffMianKong.TryAttach(caster);
		}

		public override void onEvent(BattleEvent evt)
		{
			if (evt.eventType == BattleEventType.RoundStart)
			{
				if (stepCounter.Try())
				{
					ChangeToKuangBao();
				}
				if (stepEndSkill.Try())
				{
					ChangeToEndSkill();
				}
			}
		}

		private void ChangeToEndSkill()
		{
			for (int i = 0; i < 6; i++)
			{
				// Only stations 0 to 5 that hold a living role are cleared.
				if (Singleton<Battle>.me.roles[i] != null && Singleton<Battle>.me.roles[i].isAlive)
				{
					// Walking from the last buff keeps the indexes still to visit valid if
					// RemoveBuff shrinks the list; buffs of type BianShenQiShi are kept.
					for (int j = Singleton<Battle>.me.roles[i].buffs.Count - 1; j >= 0; j--)
					{
						Buff bff = Singleton<Battle>.me.roles[i].buffs[j];
						if (bff != null && bff.type != BuffStatusType.BianShenQiShi)
						{
							Singleton<Battle>.me.roles[i].RemoveBuff(bff, false);
						}
					}
					Singleton<Battle>.me.roles[i].data.Dtp = 0;
				}
			}
			// The skill swap, Mp refill and queued skill-2 input run once, after the stations.
			InsteadBigSkill(4000);
			suffer.ChangePropertity(RoleProperty.Mp, 100000, null);
			Singleton<Battle>.me.EnqueueInputData(new ManualInputData(suffer.roleIndex, 2, true));
		}

		private void ChangeToKuangBao()
		{
			buffKuangBao.TryAttach(suffer);
			// Writes the data directly with integer math: Ap 2000 becomes 2300.
			suffer.data.Ap += suffer.data.Ap * 1500 / 10000;
			InsteadBigSkill(3000);
		}

		private void ChangeRoleModel()
		{
			suffer.SwitchScirpt(1);
		}

		private void InsteadBigSkill(int index)
		{
			int skillID = suffer.data.Skill2;
			SkillData data = Table.GetSkillData(skillID + index);
			Skill e = new Skill(data, suffer, 2);
			suffer.ChangeSkill(2, e);
		}
	}
}
