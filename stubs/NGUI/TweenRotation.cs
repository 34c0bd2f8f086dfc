// Replacement for NGUI's TweenRotation (see UITweener.cs): turns its object from one set of angles to another.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }

    public override void SetStartToCurrentValue() { from = transform.localEulerAngles; }
}
