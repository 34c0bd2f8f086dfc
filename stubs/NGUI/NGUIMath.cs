// Replacement for NGUI's NGUIMath (see NGUITools.cs): the spring and bounds arithmetic the screens use.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>
    /// Lets velocity (units a second) die down with the given strength over deltaTime seconds and
    /// returns the distance it covers meanwhile.
    /// </summary>
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        float left = Mathf.Exp(-strength * deltaTime);
        Vector3 offset = strength > 0f ? velocity * ((1f - left) / strength) : velocity * deltaTime;
        velocity *= left;
        return offset;
    }

    /// <summary>Moves from towards to as a spring of the given strength does in deltaTime seconds.</summary>
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        return Vector3.Lerp(from, to, 1f - Mathf.Exp(-strength * deltaTime));
    }

    /// <summary>The box round the active widgets under content, in relativeTo's local space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled || !w.gameObject.activeInHierarchy) continue;
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 v = relativeTo.InverseTransformPoint(corner);
                if (!any) { min = max = v; any = true; }
                else { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            }
        }
        if (!any) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }
}
