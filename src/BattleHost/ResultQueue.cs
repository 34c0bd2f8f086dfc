/*
 * Collects the battle's output records into steps for the consumer to read. StartStep opens a step
 * stamped with the battle's current step and round, PushOutBase appends records to it, and EndStep
 * queues the step only if it holds records. PopStepData then hands out queued steps in the order
 * they ended. Ending a step that has records also advances the battle step, unless the battle is
 * over, and sets the battle timer back to 0, which ExecQueue relies on when it re-times tail
 * units.
 */
using BattleInterface;
using System.Collections.Generic;

namespace BattleHost
{
    /// <summary>
    /// 结果队列类
    /// </summary>
    class ResultQueue : Singleton<ResultQueue>
    {
        /// <summary>
        /// 结果队列类[of结果步骤数据类型]
        /// </summary>
        public Queue<OutStepData> steps;

        /// <summary>
        /// 输出步骤数据
        /// </summary>
        public OutStepData curStepData;

        /// <summary>
        /// 输出数据基类
        /// </summary>
        public OutBase curOutBase;

        private bool debug = false;

        /// <summary>
        /// 结果队列类构造函数
        /// </summary>
        public ResultQueue()
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            Reset();
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // After Reset, curStepData is null, so StartStep must run before PushOutBase or
            // EndStep.
            steps = new Queue<OutStepData>();
            curStepData = null;
            curOutBase = null;
        }

        /// <summary>
        /// 开始步骤
        /// </summary>
        /// <returns>输出步骤数据</returns>
        public OutStepData StartStep()
        {
            curStepData = new OutStepData();
            // Each new step starts with no flow switch and an empty record list.
            curStepData.flowSwitchType = BattleInterface.BattleFlowSwitchType.NoFlowSwitch;
            curStepData.step = Singleton<Battle>.me.step;
            curStepData.round = Singleton<Battle>.me.round;
            curStepData.outqueue = new List<OutBase>();            
            return curStepData;
        }

        /// <summary>
        /// 结束步骤
        /// </summary>
        /// <returns>输出步骤数据</returns>
        public OutStepData EndStep()
        {
            // An empty step is neither queued nor counted, and the battle step and timer stay as
            // they were.
            if (curStepData.outqueue.Count != 0)
            {
                steps.Enqueue(curStepData);

                if (!Singleton<Battle>.me.hasBattleOver)
                {
                    // Once the battle is over, the step number stops advancing.
                    Singleton<Battle>.me.step++;
                }
                Singleton<Battle>.me.timer = 0;
            }
            // curStepData is not cleared here, so records pushed before the next StartStep are
            // added to the step that was just queued.
            return curStepData;
        }

        /// <summary>
        /// 推入一个输出基类对象
        /// </summary>
        /// <param name="outBase">输出基类对象</param>
        /// <returns>是否推入成功</returns>
        public bool PushOutBase(OutBase outBase)
        {
            curOutBase = outBase;
            curStepData.outqueue.Add(outBase);
            return true;
        }

        /// <summary>
        /// 弹出一个步骤数据
        /// </summary>
        /// <returns>步骤数据</returns>
        public OutStepData PopStepData()
        {
            if (steps.Count > 0)
            {
                // Returns null when nothing is queued.
                return steps.Dequeue();
            }
            return null;
        }

        /// <summary>
        /// 判断步骤数据是否是空
        /// </summary>
        /// <param name="stepData">步骤数据</param>
        /// <returns>步骤数据是否是空</returns>
        private bool IsEmptyStep(OutStepData stepData)
        {
            return false;
        }
    }
}
