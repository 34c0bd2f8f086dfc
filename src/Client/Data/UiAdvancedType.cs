namespace Client.Data
{
    /// <summary>
    /// 勇者进阶类型
    /// </summary>
    public enum UiAdvancedType
    {
        /// <summary>
        /// Null is 0 and is the default value; the kinds after it start at 1.
        /// </summary>
        Null,
        /// <summary>
        /// 突破
        /// </summary>
        TuPo,
        /// <summary>
        /// 强化
        /// </summary>
        Strengthen,
        /// <summary>
        /// 附魔
        /// </summary>
        Enchant,
        /// <summary>
        /// 品质
        /// </summary>
        CardQuality,
    }
}
