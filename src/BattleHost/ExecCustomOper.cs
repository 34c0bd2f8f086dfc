namespace BattleHost
{
    /// <summary>
    /// 定制化操作执行类
    /// </summary>
    class ExecCustomOper : ExecUnit
    {
        /// <summary>
        /// 定制化操作系统委托辩理
        /// </summary>
        System.Action action;

        /// <summary>
        /// 定制化操作执行类构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        /// <param name="action">定制化操作系统委托辩理</param>
        public ExecCustomOper(long timer, System.Action action) : base(timer)
        {
            this.action = action;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            // action must be non-null; it runs with Battle.timer set to the scheduled time.
            action();
        }
    }
}
