/*
 * Holds the battle's pending execution units in two time-ordered lists and runs them: Push and
 * PushTail insert by time, and Update pops and executes the main list until both lists are empty.
 * Units pushed while another unit runs are picked up by the same Update loop, so one call drains
 * everything the battle produces. The tail list is only released once the main list is empty, and
 * that release also closes the current output step in ResultQueue and opens a new one. Reset or
 * Init must run before any push, since both lists are null until then.
 */
using System.Collections.Generic;

namespace BattleHost
{
    /// <summary>
    /// 执行队列类
    /// </summary>
    class ExecQueue : Singleton<ExecQueue>
    {
        /// <summary>
        /// 执行队列
        /// </summary>
        public List<ExecUnit> queue;

        /// <summary>
        /// 执行尾队列
        /// </summary>
        public List<ExecUnit> tailQueue;

        /// <summary>
        /// 战场战报步数值
        /// </summary>
        public int counter;

        /// <summary>
        /// 执行队列类构造函数
        /// </summary>
        public ExecQueue()
        {

        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            queue = new List<ExecUnit>();
            tailQueue = new List<ExecUnit>();
            // counter is incremented by ExecUnit.PostDo once per executed unit, and some
            // controllers end the battle once it passes 10000.
            counter = 0;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            Reset();
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            // The condition is read again on every pass, so units pushed by the unit being run
            // extend the loop.
            while (queue.Count > 0 || tailQueue.Count > 0)
            {
                // The main list is empty but tail units are waiting. EndStep records the step and
                // advances the step number only when the step has output, and in that case it
                // resets the battle timer to 0. A fresh step is then started, so the tail units
                // report into a new step.
                if (queue.Count <= 0)
                {
                    Singleton<ResultQueue>.me.EndStep();
                    Singleton<ResultQueue>.me.StartStep();
                    while (tailQueue.Count > 0)
                    {
                        // ChangeTime re-times the unit to the current battle timer and pushes it
                        // into the main list. It does not touch tailQueue, so the RemoveAt below
                        // is what empties that list. Moving units from index 0 upward keeps their
                        // relative order, because equal times are inserted after existing entries.
                        tailQueue[0].ChangeTime(Singleton<Battle>.me.timer);
                        tailQueue.RemoveAt(0);
                    }
                }
                // Never null here: the loop only reaches this point with entries in the main list,
                // either already there or just moved from the tail.
                ExecUnit unit = Pop();
                unit.Do();
            }
        }

        /// <summary>
        /// 推入一个执行单元到执行队列
        /// </summary>
        /// <param name="unit">执行单元</param>
        public void Push(ExecUnit unit)
        {
            PushToQueue(ref queue, unit);
        }

        /// <summary>
        /// 推入一个执行单元到执行尾队列
        /// </summary>
        /// <param name="unit">执行单元</param>
        public void PushTail(ExecUnit unit)
        {
            PushToQueue(ref tailQueue, unit);
        }

        /// <summary>
        /// 推入一个执行单元到队列
        /// </summary>
        /// <param name="queue">执行队列</param>
        /// <param name="unit">执行单元</param>
        private void PushToQueue(ref List<ExecUnit> queue, ExecUnit unit)
        {
            if (queue.Count == 0)
            {
                queue.Insert(0, unit);
                return;
            }
            // A linear scan finds the first entry the new unit should precede. The list stays in
            // ascending time, and equal times keep arrival order. Example: with times [0,5,5,9], a
            // new unit at time 5 lands at index 3, after both 5s.
            int index = 0;
            while (true)
            {
                ExecUnit ex = queue[index];
                if (unit.time < ex.time)
                {
                    break;
                }
                // An ExecRoleToDeath instead goes in front of the first entry with the same time.
                // With [0,5,5,9] it lands at index 1 and runs before the other units at time 5.
                if (unit.time == ex.time && unit is ExecRoleToDeath)
                {
                    break;
                }
                ++index;
                // Reaching the end means the unit is not earlier than any entry, so it is
                // appended.
                if (index >= queue.Count)
                {
                    break;
                }
            }
            queue.Insert(index, unit);
        }

        /// <summary>
        /// 弹出一个执行单元
        /// </summary>
        /// <returns>执行单元</returns>
        public ExecUnit Pop()
        {
            if (queue.Count > 0)
            {
                ExecUnit unit = queue[0];
                queue.RemoveAt(0);
                return unit;
            }
            // Returns null only when the main list is empty; tail entries are never returned here.
            return null;
        }

        /// <summary>
        /// 是否存在指定武将位置的出手执行队列
        /// </summary>
        /// <param name="iRoleIndex">武器位置</param>
        /// <returns>是否存在</returns>
        public bool IsExistRoleIndexFromeExecQueueFireSkill(int iRoleIndex)
        {
            // Scans only the main list, so units in tailQueue are not checked. The result is true
            // when any queued ExecFireSkill belongs to a skill whose owner has the given
            // roleIndex.
            bool bResult = false;
            int iQueueIndex = 0;
            int iQueueCount = queue.Count;
            for (; iQueueIndex < iQueueCount; iQueueIndex++)
            {
                ExecUnit execUnit = queue[iQueueIndex];
                if (execUnit is ExecFireSkill)
                {
                    ExecFireSkill execFireSkill = execUnit as ExecFireSkill;
                    if (iRoleIndex == execFireSkill.GetSkillRoleIndex())
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            return bResult;
        }
    }
}
