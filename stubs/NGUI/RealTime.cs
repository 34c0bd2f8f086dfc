// Replacement for NGUI's RealTime (see NGUITools.cs): time that ignores the time scale.
using UnityEngine;

public static class RealTime
{
    public static float time { get { return Time.unscaledTime; } }
}
