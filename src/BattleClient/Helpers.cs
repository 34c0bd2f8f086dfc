/*
 * Provides numeric helpers, a seeded random source and two containers that tick ITickerable items.
 * RandomHelper wraps an MT19937 created by InitRandomValue, which must run before IsRandomHit or
 * GetRandomNum. SingletonManager queues Add and Remove and applies them at the start of the next
 * Ticker, while Manager changes its list at once.
 */
using System.Collections.Generic;
using System;

namespace BattleClient {
    public class MathHelper {
        public static int CeilToInt(float f) {
            // Rounds toward positive infinity: 2.1 gives 3, and -2.1 gives -2.
            return (int) Math.Ceiling(f);
        }

        // 0~1
        public static float Clamp01(float value) {
            if (value < 0F)
            {
                return 0F;
            }
            else if (value > 1F)
            {
                return 1F;
            }
            else
            {
                return value;
            }
        }

        public static float Clamp(float value, float min, float max)
        {
            // min is checked first, so when min exceeds max the result can be min: Clamp(4, 5, 3)
            // returns 5.
            if (value < min)
            {
                value = min;
            }
            else if (value > max)
            {
                value = max;
            }
            return value;
        }


        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                value = min;
            }
            else if (value > max)
            {
                value = max;
            }
            return value;
        }
    }

    public class RandomHelper {

        /// <summary>
        /// Created eagerly, so the null branch in Instance is reached only if this field becomes
        /// null.
        /// </summary>
        private static RandomHelper instance = new RandomHelper();
        MT19937 randomMT;

        public RandomHelper() {
        }
        public static RandomHelper Instance {
            get {
                if (instance == null) {
                    instance = new RandomHelper();
                }
                return instance;
            }
        }

        public void InitRandomValue(UInt64 seed) {
            randomMT = new MT19937(seed);
        }

        /// <summary>
        /// Odds out of 10000: hits when the IntN(10000) draw is below HitProbability. A negative
        /// value wraps to a huge UInt64 and always hits.
        /// </summary>
        public bool IsRandomHit(int HitProbability) {
            bool isHit = false;
            UInt64 seed = randomMT.IntN(10000);
            if (seed < (UInt64)HitProbability)
                isHit = true;
            return isHit;
        }

        public int GetRandomNum(UInt64 num) {
            // The UInt64 draw is cast to int, so num should stay within int range for the result
            // to keep its value.
            UInt64 i = randomMT.IntN(num);
            return (int)i;
        }
    }

    public class SingletonManager<T> : Singleton<SingletonManager<T>> where T : ITickerable {
        public List<T> datas = new List<T>();
        public List<T> adds = new List<T>();
        public List<T> removes = new List<T>();

        public SingletonManager() {
        }

        /// <summary>
        /// Replaces all three lists, dropping pending adds and removes as well as live items.
        /// </summary>
        public void Reset() {
            datas = new List<T>();
            adds = new List<T>();
            removes = new List<T>();
        }

        public void Add(T t) {
            adds.Add(t);
        }

        public void Remove(T t) {
            removes.Add(t);
        }

        /// <summary>
        /// Queued adds are applied before queued removes, so an item added and removed before the
        /// same Ticker never ticks. Items may call Add or Remove from their own Ticker, because
        /// those changes land on the next call.
        /// </summary>
        public void Ticker() {
            foreach (var item in adds) {
                datas.Add(item);
            }
            adds.Clear();

            foreach (var item in removes) {
                datas.Remove(item);
            }
            removes.Clear();

            foreach (T item in datas) {
                item.Ticker();
            }
        }
    }

    public class Manager<T> where T : ITickerable {
        public List<T> datas = new List<T>();
        public List<T> adds = new List<T>();
        public List<T> removes = new List<T>();

        public Manager() {
        }

        /// <summary>
        /// Changes datas at once, so calling Add or Remove from an item's Ticker while Ticker
        /// iterates would make the foreach throw InvalidOperationException.
        /// </summary>
        public void Add(T t) {
            datas.Add(t);
        }
        public void Remove(T t) {
            datas.Remove(t);
        }

        public void Ticker() {
            foreach (var item in adds) {
                datas.Add(item);
            }
            adds.Clear();

            foreach (var item in removes) {
                datas.Remove(item);
            }
            removes.Clear();

            foreach (T item in datas) {
                item.Ticker();
            }
        }
    }
}
