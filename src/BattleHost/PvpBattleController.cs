namespace BattleHost
{
    /// <summary>
    /// Pvp战场流程控制器类
    /// </summary>
    class PvpBattleController : BattleFlowController
    {
        /// <summary>
        /// Pvp战场流程控制器类构造函数
        /// </summary>
        public PvpBattleController()
        {
        }
    }
}
