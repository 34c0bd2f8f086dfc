namespace Client.Data
{
    /// <summary>
    /// None is 0, so an unset value is neither sign-in kind.
    /// </summary>
    public enum SignType
    {
        None,
        /// <summary>
        /// 普通签到
        /// </summary>
        dailySign,
        /// <summary>
        /// 充值签到
        /// </summary>
        highSign
    } 
}
