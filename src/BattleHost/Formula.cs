namespace BattleHost
{
    /// <summary>
    /// 公式类
    /// </summary>
    class Formula
    {
        /// <summary>
        /// 战斗计算公式
        /// </summary>
        /// <param name="tp">武将TP</param>
        /// <param name="dtp">技能TP</param>
        /// <returns>TP</returns>
        public static long TpFormula(long tp, long dtp)
        {
            // Ranges 3000 to 10000 for non-negative input: tp 500, dtp 500 gives 3000 + 3500 =
            // 6500.
            return 3000 + (7000 * tp / (tp + dtp));
        }
    }
}
