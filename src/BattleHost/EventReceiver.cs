namespace BattleHost
{
    /// <summary>
    /// 事件监听接口
    /// </summary>
    internal interface EventReceiver
    {
        /// <summary>
        /// This host-side receiver is internal. It is not the public BattleClient.EventReceiver.
        /// </summary>
        void onEvent(BattleEvent evt);
    }
}
