//商店显示的类型普通 特殊
using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// Two display kinds: Ordinary is 0 and the default, Special is 1.
    /// </summary>
    public enum ShopShowType
    {
        Ordinary,
        Special
    }
}
