// Replacement for NGUI's TypewriterEffect (see NGUITools.cs): shows the text of the label on its object a
// few characters a frame, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText = "";
    float mShown;
    bool mReset = true;
    bool mActive = true;

    /// <summary>Starts typing again, from the label's text as it stands at the next frame.</summary>
    public void setStarup()
    {
        mReset = true;
        mActive = true;
        enabled = true;
    }

    /// <summary>Stops typing where it is.</summary>
    public void setStop() { mActive = false; }

    /// <summary>Shows the whole text at once and runs onFinished.</summary>
    public void Finish()
    {
        if (mLabel == null) mLabel = GetComponent<UILabel>();
        if (mReset && mLabel != null) mFullText = mLabel.text;
        mReset = false;
        mShown = mFullText.Length;
        if (mLabel != null) mLabel.text = mFullText;
        mActive = false;
        EventDelegate.Execute(onFinished);
    }

    void Update()
    {
        if (!mActive) return;
        if (mLabel == null) mLabel = GetComponent<UILabel>();
        if (mLabel == null) return;
        if (mReset)
        {
            mReset = false;
            mFullText = mLabel.text;
            mShown = 0f;
        }
        mShown += charsPerSecond * Time.unscaledDeltaTime;
        if (mShown >= mFullText.Length)
        {
            Finish();
            return;
        }
        mLabel.text = mFullText.Substring(0, (int)mShown);
    }
}
