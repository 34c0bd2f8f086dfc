using System;
using UnityEngine;


/// <summary>
/// Hero 和 光卡 飞入 单个英雄卡牌展示 Type
/// </summary>
public enum CardShowType
{
    /// <summary>
    /// Explicit values start at 0.
    /// </summary>
    SelfCard=0,//查看自己的卡牌Skin
    OtherCheckCard=1,
}
