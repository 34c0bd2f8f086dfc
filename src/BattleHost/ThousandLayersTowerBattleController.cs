/*
 * Ends tower battles with a 20-round limit. At round 20 or later, every living role in the first
 * six slots is killed before the result is computed, and the result is a loss with 0 stars if camp
 * 1 still has someone alive.
 */
using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 千层塔/罗德诗汀战场流程控制器类
    /// </summary>
    class ThousandLayersTowerBattleController : PveCheckBattleController
    {

        /// <summary>
        /// 千层塔/罗德诗汀战场流程控制器类构造函数
        /// </summary>
        public ThousandLayersTowerBattleController() : base()
        {
        }

        /// <summary>
        /// 处理战场结束
        /// </summary>
        public override void ProcessBattleOver()
        {
            Singleton<Battle>.me.EndBattle();
            // The killing happens after EndBattle but before GetBattleResult, so the result sees
            // those roles as dead.
            if (Singleton<Battle>.me.round >= 20)
            {
                for (int i = 0; i < 6; i++)
                {
                    Role role = Singleton<Battle>.me.roles[i];
                    if (role != null && role.isAlive)
                    {
                        role.Death();
                    }
                }
            }
            OutBattleResult resultData = new OutBattleResult();
            resultData.result = GetBattleResult();
            // The result record goes into the current output step.
            Singleton<ResultQueue>.me.PushOutBase(resultData);
 
        }

        /// <summary>
        /// 获取战场结果
        /// </summary>
        /// <returns>战场结果</returns>
        public override BattleResult GetBattleResult()
        {
            BattleResult result = base.GetBattleResult();
            // Round 20 or later with camp 1 alive forces winlose to false and star to 0.
            if (Singleton<Battle>.me.round >= 20 && Singleton<Battle>.me.camps[1].HasAlived())
            {
                result.winlose = false;
                result.star = 0;
            }
            return result;
        }
    }
}
