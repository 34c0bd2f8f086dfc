/*
 * Trial controller with its own end conditions and a score based on damage to the boss. The battle
 * ends after more than 10000 executed units, after more than 1000 steps, or when camp 0 is wiped
 * out. On the last batch it also ends when camp 1 is wiped out, or when round 10 has passed with
 * camp 0 still alive. The star value is the percentage of the boss's maximum HP that was removed.
 */
using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 试炼战场流程控制器类
    /// </summary>
    class TrianBattleController : PveCheckBattleController
    {
        /// <summary>
        /// 试炼战场流程控制器类构造函数
        /// </summary>
        public TrianBattleController()
        {
        }

        /// <summary>
        /// 是否可结束战斗
        /// </summary>
        /// <returns>是否可结束战斗</returns>
        public override bool CanBattleOver()
        {
            //统计执行队列长度，执行过多才去推出以防死循环
            if (Singleton<ExecQueue>.me.counter > 10000)
            {
                // counter grows by one per executed unit, so this bounds a battle that keeps
                // producing units.
                return true;
            }
            //回合数大于1000
            if(Singleton<Battle>.me.step > 1000)
            {
                return true;
            }
            //我方阵营所有武将死亡
            if (!Singleton<Battle>.me.camps[0].HasAlived())
            {
                // Checked after the counter and step limits; the first condition that holds ends
                // the battle.
                return true;
            }
            //当前是最后一批并且怪物全灭
            if (IsLastBanch() && !Singleton<Battle>.me.camps[1].HasAlived())
            {
                return true;
            }
            //当前是最后一批并且回合数10，并且我方阵营还有武将存活
            if (IsLastBanch() && Singleton<Battle>.me.round > 10
                && Singleton<Battle>.me.camps[0].HasAlived())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 处理战场结束
        /// </summary>
        public override void ProcessBattleOver()
        {
            Singleton<Battle>.me.EndBattle();
            OutBattleResult resultData = new OutBattleResult();
            resultData.result = GetBattleResult();
            Singleton<ResultQueue>.me.PushOutBase(resultData);
        }

        //获取结果
        public override BattleResult GetBattleResult()
        {
            // The base result marks round 20 or later with camp 1 alive as a loss. The check below
            // sets winlose back to true for any round past 10 with camp 1 alive.
            BattleResult result = base.GetBattleResult();
            //回合数超过10回合，怪物剩余武将即为胜利
            if (Singleton<Battle>.me.round > 10
                && Singleton<Battle>.me.camps[1].HasAlived())
            {
                result.winlose = true;
            }
            // The star value always comes from boss damage, replacing whatever the base set.
            result.star = GetStarForTrianBattle();
            return result;
        }

        private int GetStarForTrianBattle()
        {
            Role boss = Singleton<Battle>.me.camps[1].GetBoss();
            if (boss != null)
            {
                // Integer math: Hp 2500 of MaxHp 10000 gives 100 - 25 = 75, and Hp 3333 gives 100
                // - 33 = 67.
                return (int) (100 - boss.data.Hp * 100 / boss.data.MaxHp);
            }
            // With no boss in camp 1 the score is 0.
            return 0;
        }
    }
}
