// Replacement for NGUI's TweenScale (see UITweener.cs): scales its object from one size to another.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }

    public override void SetStartToCurrentValue() { from = transform.localScale; }
}
