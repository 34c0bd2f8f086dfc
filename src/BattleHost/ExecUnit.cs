using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 执行单元类
    /// </summary>
    class ExecUnit
    {
        /// <summary>
        /// Units built with a time default to OutTime; AttachBuffToTarget can set another value.
        /// </summary>
        public MatchingTime matchTime;

        /// <summary>
        /// 执行时间
        /// </summary>
        public long time;

        /// <summary>
        /// 执行单元类构造函数
        /// </summary>
        /// <param name="time">执行时间</param>
        public ExecUnit(long time)
        {
            matchTime = MatchingTime.OutTime;
            //执行时间
            this.time = time;
        }

        /// <summary>
        /// 改变执行时间
        /// </summary>
        /// <param name="time">执行时间</param>
        public void ChangeTime(long time)
        {
            //如果执行队列中包含此执行单元对象
            if (Singleton<ExecQueue>.me.queue.Contains(this))
            {
                // Removing and pushing again keeps the queue sorted by time. Only the main queue
                // is searched, and the unit always lands there.
                Singleton<ExecQueue>.me.queue.Remove(this);
            }
            this.time = time;
            Singleton<ExecQueue>.me.Push(this);
        }

        /// <summary>
        /// 执行逻辑
        /// </summary>
        public virtual void Do()
        {
            // PostDo runs the event system after each unit and bumps counter, which the flow
            // controllers cap.
            PreDo();
            RealDo();
            PostDo();
        }

        /// <summary>
        /// 前置执行逻辑
        /// </summary>
        public virtual void PreDo()
        {
            // Units pushed during RealDo at Battle.timer get this unit's time.
            Singleton<Battle>.me.timer = time;
        }

        /// <summary>
        /// 后置执行逻辑
        /// </summary>
        public virtual void PostDo()
        {
            //开始处理战斗事件系统
            Singleton<BattleEventSystem>.me.Update();
            //战场战报步数加1
            Singleton<ExecQueue>.me.counter++;
        }

        /// <summary>
        /// 实际执行逻辑
        /// </summary>
        public virtual void RealDo()
        {
        }
    }
}
