using UnityEngine;

/// <summary>
/// Two click callbacks: one takes an index, the other an id and an index.
/// </summary>
public delegate void ClickSendMsg(int index);
public delegate void ClickXiangQing(int id, int index);
