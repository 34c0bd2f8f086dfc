namespace BattleHost
{
    /// <summary>
    /// BUFF步骤执行类
    /// </summary>
    class ExecBuffStep : ExecUnit
    {
        /// <summary>
        /// BUFF步骤执行类构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        public ExecBuffStep(long timer) : base(timer)
        {
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            HostDebuger.Log("BattleHost: ExecBuffStep.RealDo");
            // Buffs are processed at this unit's time, which PreDo has already set as
            // Battle.timer.
            Singleton<Battle>.me.ProcessBuff();
        }
    }
}
