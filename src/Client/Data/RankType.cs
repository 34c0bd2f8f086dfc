//排行信息类型
using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// Two ranking scopes: AllSever is 0 and the default, MySever 1.
    /// </summary>
    public enum RankType
    {
        AllSever,
        MySever
    }
}
