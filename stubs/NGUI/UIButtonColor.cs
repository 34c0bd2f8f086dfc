// Replacement for NGUI's UIButtonColor (see NGUITools.cs): a button's state and the colour it shows in it.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    static readonly Color disabledColor = Color.grey;
    protected State mState = State.Normal;
    Color mDefaultColor = Color.white;
    bool mInitDone;
    protected UIWidget mWidget;

    void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        mWidget = GetComponent<UIWidget>();
        if (mWidget != null) mDefaultColor = mWidget.color;
    }

    /// <summary>The colour of the target widget in the normal state.</summary>
    public Color defaultColor
    {
        get { Init(); return mDefaultColor; }
        set { Init(); mDefaultColor = value; }
    }

    /// <summary>Puts the button in state and gives its widget that state's colour.</summary>
    public virtual void SetState(State state, bool instant)
    {
        Init();
        mState = state;
        if (mWidget != null) mWidget.color = state == State.Disabled ? disabledColor : mDefaultColor;
    }
}
