// Replacement for NGUI's UIRect (see NGUITools.cs): the base of widgets and panels, with an alpha and anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>Where one side of the rectangle is tied to: a target and an offset in pixels.</summary>
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
    }

    public AnchorPoint bottomAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }
}
