/*
 * Routes log text to the callbacks supplied in the host's init data. Each method first returns
 * when the log switch is off, then calls its callback only when one is set, so a missing callback
 * drops the message. Errors get an "Error:" prefix and warnings get a "Warning:" prefix.
 */
namespace BattleHost
{
    /// <summary>
    /// 战场LOG打印类
    /// </summary>
    class HostDebuger
    {
        /// <summary>
        /// LOG文本
        /// </summary>
        /// <param name="message">LOG消息</param>
        public static void Log(string message)
        {
            // initData.log (the switch) and initData.Log (the callback) are different members
            // whose names differ only in case.
            if (!Singleton<BattleHostImpl>.me.initData.log)
                return;

            if (Singleton<BattleHostImpl>.me.initData.Log != null)
            {
                Singleton<BattleHostImpl>.me.initData.Log(message);
            }
        }

        /// <summary>
        /// LOG错误
        /// </summary>
        /// <param name="message">LOG错误消息</param>
        public static void LogError(string message)
        {
            if (!Singleton<BattleHostImpl>.me.initData.log)
                return;
            if (Singleton<BattleHostImpl>.me.initData.LogError != null)
            {
                Singleton<BattleHostImpl>.me.initData.LogError("Error:" + message);
            }
        }

        /// <summary>
        /// LOG警告
        /// </summary>
        /// <param name="message">LOG警告消息</param>
        public static void LogWarning(string message)
        {
            if (!Singleton<BattleHostImpl>.me.initData.log)
                return;
            if (Singleton<BattleHostImpl>.me.initData.LogWarning != null)
            {
                Singleton<BattleHostImpl>.me.initData.LogWarning("Warning:" + message);
            }
        }
    }
}
