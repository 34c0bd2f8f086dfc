using System;

namespace BattleHost
{
    /// <summary>
    /// 随机辅助类
    /// </summary>
    class RandomHelper : Singleton<RandomHelper>
    {
        /// <summary>
        /// 随机引擎
        /// </summary>
        private MT19937 randomMT;

        /// <summary>
        /// 随机辅助类构造函数
        /// </summary>
        public RandomHelper()
        {

        }

        /// <summary>
        /// 随即引擎播种
        /// </summary>
        /// <param name="seed">种子</param>
        public void Reset(ulong seed)
        {
            // Must be called before any draw. The same seed yields the same sequence, which keeps
            // replayed battles in step.
            randomMT = new MT19937(seed);
        }

        /// <summary>
        /// 是否是随机命中
        /// </summary>
        /// <param name="HitProbability">概率</param>
        /// <returns>是否是随机命中</returns>
        public bool IsRandomHit(int HitProbability)
        {
            bool hit = false;
            // One draw per call whether or not it hits; it hits when the draw is below
            // HitProbability, e.g. 5000 hits on draws 0 to 4999.
            ulong rand = randomMT.IntN(10000UL);
            if (rand < (ulong)(long)HitProbability)
            {
                hit = true;
            }
            return hit;
        }

        /// <summary>
        /// 获得随机数
        /// </summary>
        /// <param name="num">随机数值</param>
        /// <returns>获得随机整型</returns>
        public int GetRandomNum(ulong num)
        {
            ulong rand = randomMT.IntN(num);
            return (int)rand;
        }

        /// <summary>
        /// 获得随机数值
        /// </summary>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <returns>随机数值</returns>
        public int Range(int min, int max)
        {
            // max must not be below min; the difference is cast to ulong.
            return min + GetRandomNum((ulong)(max - min));
        }
    }
}
