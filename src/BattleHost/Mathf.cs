/*
 * Small integer and float helpers used by the battle math: absolute value, minimum, ceiling to
 * int, clamping and power. The long and int Clamp overloads bound both ends, while ClampMin and
 * ClampMax bound only one side.
 */
using System;

namespace BattleHost
{
    /// <summary>
    /// 数学逻辑类
    /// </summary>
    class Mathf
    {
        /// <summary>
        /// 计算绝对值
        /// </summary>
        /// <param name="value">数值</param>
        /// <returns>绝对值</returns>
        public static long Abs(long value)
        {
            if (value < 0)
            {
                return -value;
            }
            return value;
        }

        /// <summary>
        /// 计算最小值
        /// </summary>
        /// <param name="value1">数值1</param>
        /// <param name="value2">数值2</param>
        /// <returns>最小值</returns>
        public static long Min(long value1, long value2)
        {
            // When the two values are equal, value1 is returned, which is the same number either
            // way.
            return value1 > value2 ? value2 : value1;
        }

        /// <summary>
        /// 计算上溢整型值
        /// </summary>
        /// <param name="f">浮点值</param>
        /// <returns>上溢整型值</returns>
        public static int CeilToInt(float f)
        {
            // Math.Ceiling rounds toward positive infinity, so 2.1 gives 3 and -2.1 gives -2, and
            // the result is then cast to int.
            return (int)Math.Ceiling(f);
        }

        /// <summary>
        /// 计算值
        /// </summary>
        /// <param name="value">数值</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <returns>数值</returns>
        public static long Clamp(long value, long min, long max)
        {
            // The checks run in this order: Clamp(15, 0, 10) returns 10, Clamp(-3, 0, 10) returns
            // 0, and a value inside the range comes back unchanged.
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

        /// <summary>
        /// 计算值
        /// </summary>
        /// <param name="value">数值</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <returns>数值</returns>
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

        //需要有最小值：克制系数
        public static float ClampMin(float value, float min)
        {
            // Only a lower bound is applied: ClampMin(0.2f, 0.5f) gives 0.5, while ClampMin(0.8f,
            // 0.5f) keeps 0.8.
            if (value < min)
            {
                value = min;
            }
            return value;
        }

        /// <summary>
        /// Float upper bound only; values at or below max pass through unchanged.
        /// </summary>
        public static float ClampMax(float value, float max)
        {
            if (value > max)
            {
                value = max;
            }
            return value;
        }

        /// <summary>
        /// Int upper bound only, with no lower limit.
        /// </summary>
        public static int ClampMax(int value, int max)
        {
            if (value > max)
            {
                value = max;
            }
            return value;
        }

        public static float Pow(float v1, float v2)
        {
            // The power is computed in double by Math.Pow and then narrowed to float.
            return (float)Math.Pow(v1, v2);
        }
    }
}
