namespace BattleHost
{
    /// <summary>
    /// 子弹类型
    /// </summary>
    internal enum BulletType
    {
        /// <summary>
        /// 弹头
        /// </summary>
        Bullet,
        /// <summary>
        /// 爆炸
        /// </summary>
        Bomb
    }

    /// <summary>
    /// 子弹追踪类型
    /// </summary>
    internal enum BulletTrackType
    {
        /// <summary>
        /// 直线追踪
        /// </summary>
        BulletLine,
        /// <summary>
        /// 抛物线追踪
        /// </summary>
        BulletParabola
    }
}
