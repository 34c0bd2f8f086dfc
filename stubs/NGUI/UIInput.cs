// Replacement for NGUI's UIInput (see NGUITools.cs): a text field. Typed text comes in through Insert,
// which passes each character through onValidate and the characterLimit, then sets value; setting
// value shows it in the label (an emptied value, the label's text at Start) and runs onChange. An
// OnSubmit message runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    /// <summary>Returns the character to add, or 0 to drop it.</summary>
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    /// <summary>The input whose onChange or onSubmit is running.</summary>
    public static UIInput current;

    public UILabel label;
    public int characterLimit;
    public OnValidate onValidate;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    string mValue = "", mDefaultText = "";

    void Awake() { if (label == null) label = GetComponentInChildren<UILabel>(); }

    // as NGUI's Init: the label's text when the input starts is its default text
    void Start() { if (label != null) mDefaultText = label.text; }

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            bool changed = value != mValue;
            mValue = value;
            // the label shows what was typed even when the value stays (a label set by code in between);
            // an emptied value, the default text
            if (label == null) label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = changed && value == "" ? mDefaultText : value;
            if (changed) Run(onChange);
        }
    }

    /// <summary>Types text at the end of the value, character by character.</summary>
    public void Insert(string text)
    {
        string result = mValue;
        foreach (char c in text)
        {
            if (characterLimit > 0 && result.Length >= characterLimit) break;
            char ch = onValidate != null ? onValidate(result, result.Length, c) : c;
            if (ch != 0) result += ch;
        }
        if (result != mValue) value = result;
    }

    void OnSubmit() { Run(onSubmit); }

    void Run(List<EventDelegate> list)
    {
        UIInput previous = current;
        current = this;
        EventDelegate.Execute(list);
        current = previous;
    }
}
