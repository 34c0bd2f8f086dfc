using UnityEngine;

/// <summary> /// 循环定时器回调 /// </summary> /// <param name="time">time代表当前执行中断时间的累计值</param>
public delegate void TimerCallBack(float time);
/// <summary> /// 倒计时结束回调 /// </summary> /// <param name="time">time代表目前倒计时或时间点停止时间</param>
public delegate void TimerOverCall(float time);
/// <summary>
/// A callback with no arguments and no return value.
/// </summary>
public delegate void VoidDelegate();
