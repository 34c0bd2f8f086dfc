// Replacement for NGUI's UIButton (see NGUITools.cs): runs its onClick list on a click while enabled
// and shows the sprite of its state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    string mNormalSprite;
    bool mIsEnabled = true;

    /// <summary>
    /// Whether the button takes clicks (it and its collider are enabled); a disabled one switches its
    /// collider off and shows its disabled state.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return enabled && mIsEnabled && (col == null || col.enabled);
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            if (mIsEnabled == value) return;
            mIsEnabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    /// <summary>The sprite the button shows in the normal state.</summary>
    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null && TargetSprite() != null) mNormalSprite = TargetSprite().spriteName;
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal && TargetSprite() != null) TargetSprite().spriteName = value;
        }
    }

    UISprite TargetSprite() { return GetComponent<UISprite>(); }

    public override void SetState(State state, bool instant)
    {
        string normal = normalSprite;
        base.SetState(state, instant);
        if (state == State.Normal && normal != null) TargetSprite().spriteName = normal;
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
