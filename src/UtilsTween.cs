using System.Xml.Serialization;
using UnityEngine;

/// <summary> /// tween类型 /// </summary>
public enum UtilsTweenType
{
    /// <summary>
    /// Starts at 1, so a value of 0 in this type matches no tween kind.
    /// </summary>
    Pos = 1,
    Scale = 2,
    Rotate = 3
}

/// <summary> /// tween表现id类型， 用于区分动画表现用 /// </summary>
public enum UtilsTweenIdType
{
    /// <summary>
    /// Values are odd numbers with gaps (1, 3, 5, then 21, 23, 25). Keep the gaps when adding ids,
    /// so the values of existing ids stay fixed.
    /// </summary>
    BreakLeft = 1,      // 突破左侧
    BreakRight = 3,     // 突破右侧
    BreakFrameRight = 5,// 突破框
    AreaLeft = 21,      // 区域左侧
    AreaArrow = 23,     // 区域箭头
    AreaRight = 25,     // 区域图标
    /// <summary>
    /// Max is 26, one above AreaRight. Use it as an exclusive upper bound on ids.
    /// </summary>
    Max = 26
}
