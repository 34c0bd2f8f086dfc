/*
 * Placement and identity data for one model load, carried through to its load callback.
 */
using UnityEngine;

/// <summary>
/// 加载加载模型的信息
/// </summary>
public class ModelObjectInfo {
    public Vector3 vecPos;
    public Vector3 vecScale;
    public float fAngle;
    public Transform tranParent;
    public string strModelName;
    public int iID;
    public bool bIsMyHero;
}
