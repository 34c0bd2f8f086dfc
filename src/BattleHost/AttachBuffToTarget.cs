using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 为目标附到BUFF的执行单元类
    /// </summary>
    class AttachBuffToTarget : ExecUnit
    {
        /// <summary>
        /// Buff
        /// </summary>
        private Buff buff;
        /// <summary>
        /// 武将
        /// </summary>
        private Role target;

        /// <summary>
        /// 为目标附到BUFF的执行单元类构造函数
        /// </summary>
        /// <param name="timer">执行时间</param>
        /// <param name="buff">Buff</param>
        /// <param name="target">武将</param>
        public AttachBuffToTarget(long timer, Buff buff, Role target) : base(timer)
        {
            this.buff = buff;
            this.target = target;
        }

        /// <summary>
        /// 为目标附到BUFF的执行单元类构造函数
        /// </summary>
        /// <param name="matchTime">匹配时间</param>
        /// <param name="buff">Buff</param>
        /// <param name="target">武将</param>
        public AttachBuffToTarget(MatchingTime matchTime, Buff buff, Role target) : base(0)
        {
            // Built with time 0 and a caller-given matchTime instead of an absolute time.
            this.matchTime = matchTime;
            this.buff = buff;
            this.target = target;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public override void RealDo()
        {
            // TryAttach decides whether the buff takes; this unit does not check the target first.
            buff.TryAttach(target);
        }
    }
}
