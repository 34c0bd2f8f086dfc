/*
 * Shop display modes: None is 0 and default, then original and gem style.
 */
using UnityEngine;

namespace Client.Data
{
    public enum ShopMode
    {
        None,
        OriginalMode,     //原模式
        GemStyleMode     //新模式
    }
}
