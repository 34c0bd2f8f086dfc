/*
 * Trial battle controller that gives the enemy roles their passive buffs and ends the battle as
 * soon as the boss dies. Enemies occupy slots 9 to 15. When the boss is dead on the last batch,
 * the remaining non-boss enemies are killed before the shared PVE end handling builds the result.
 */
using BattleInterface;


namespace BattleHost
{
    /// <summary>
    /// 试炼战场控制器类
    /// </summary>
    class TrialBattleController : PveCheckBattleController
    {

        /// <summary>
        /// 试炼战场控制器类构造函数
        /// </summary>
        public TrialBattleController() : base()
        {
        }

        /// <summary>
        /// 处理敌方阵营的被动技能
        /// </summary>
        public override void ReleasAnimyCampPassive()
        {
            //关卡中的敌方
            for (int i = 9; i < 16; i++)
            {
                // Every enemy present in these slots gets its passive buffs; empty slots are
                // skipped.
                Role role = Singleton<Battle>.me.roles[i];
                if (role != null)
                {
                    Singleton<Battle>.me.InitPassiveBuff(role);
                    //只有第3个阵型是进攻阵型，其他是防御阵型
                    if (role.data.Id / 10000 == 3)
                    {
                        //120001-4001 
                        int buffId = role.data.Id / 10 * 10000 + 4001;
                        // Roles whose Id / 10000 is 3 also get an extra buff. For example, Id
                        // 30012 gives 3001 * 10000 + 4001 = 30014001.
                        BuffData buffData = Table.GetBuffData(buffId);
                        // No buff is attached when the table has no entry for the derived id.
                        if (buffData != null)
                        {
                            Buff passiveBuff = BuffFactory.New(buffData, role, null, null);
                            passiveBuff.TryAttach(role);
                        }
                    }
                }
            }
            // Set only after every slot has been handled.
            Singleton<Battle>.me.hasAnimyCampReady = true;
        }

        /// <summary>
        /// 是否可以结束战场
        /// </summary>
        /// <returns>是否可以结束战场</returns>
        public override bool CanBattleOver()
        {
            if (base.CanBattleOver())
            {
                return true;
            }
            // Besides the base conditions, a trial battle also ends as soon as camp 1 has a boss
            // and that boss is dead.
            if (Singleton<Battle>.me.battleType == BattleType.BattleType_Trial
                && Singleton<Battle>.me.camps[1].GetBoss() != null
                && Singleton<Battle>.me.camps[1].GetBoss().isDeath)
            {//怪物boss死亡
                return true;
            }
            return false;
        }

        public override void ProcessBattleOver()
        {
            //如果是最后一个Banch且boss已经死亡 则其他怪物
            Role boss = Singleton<Battle>.me.camps[1].GetBoss();
            if (boss != null
                && boss.isDeath
               && IsLastBanch())
            {
                // Only slots 9 to 14 are checked here; the living non-boss roles in them are
                // killed.
                for (int i = 0; i < 6; i++)
                {
                    Role role = Singleton<Battle>.me.roles[9 + i];
                    if (role != null
                        && !role.data.IsBoss
                        && role.isAlive)
                    {
                        role.Death();
                    }
                }
            }
            // The PVE end handling then runs EndBattle and pushes the result.
            base.ProcessBattleOver();
        }
    }
}
