// Replacement for NGUI's UIToggle (see NGUITools.cs): an on/off switch flipped by a click; the toggles of
// one group (group != 0) switch each other off, and the one that is on stays on when clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    public int group;
    /// <summary>Whether the toggle switches on when it starts.</summary>
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mIsActive;

    public bool value { get { return mIsActive; } set { Set(value); } }

    void Awake() { if (!list.Contains(this)) list.Add(this); }
    void OnDestroy() { list.Remove(this); }
    void Start() { if (startsActive) Set(true); }

    void OnClick()
    {
        if (!enabled) return;
        if (group != 0 && mIsActive) return;
        Set(!mIsActive);
    }

    /// <summary>Switches the toggle (and, when on, the others of its group off) and runs onChange.</summary>
    public void Set(bool state)
    {
        if (!list.Contains(this)) list.Add(this);
        if (mIsActive == state) return;
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
                if (other != this && other != null && other.group == group && other.mIsActive) other.Set(false);
        }
        mIsActive = state;
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }
}
