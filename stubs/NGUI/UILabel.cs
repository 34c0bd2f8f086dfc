// Replacement for NGUI's UILabel (see NGUITools.cs): a widget showing a text. Without a font renderer
// the size a resizing label takes is counted from the text as fontSize-square characters.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    string mText = "";
    int mFontSize = 16;
    Overflow mOverflow = Overflow.ShrinkContent;

    public Color effectColor = Color.black;
    public Effect effectStyle = Effect.None;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Font trueTypeFont;
    public bool multiLine = true;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; Resize(); }
    }

    public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Max(value, 1); Resize(); } }

    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; Resize(); } }

    /// <summary>A resizing label takes the size of its text.</summary>
    void Resize()
    {
        if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
        string plain = Regex.Replace(mText, @"\[[^\[\]]*\]", "");
        string[] lines = plain.Split('\n');
        int perLine = Mathf.Max(1, mWidth / mFontSize);
        int longest = 0, count = 0;
        foreach (string line in lines)
        {
            longest = Mathf.Max(longest, line.Length);
            count += (mOverflow == Overflow.ResizeHeight && multiLine) ? Mathf.Max(1, (line.Length + perLine - 1) / perLine) : 1;
        }
        if (mOverflow == Overflow.ResizeFreely) width = Mathf.Max(longest, 1) * mFontSize;
        height = count * mFontSize;
    }

    /// <summary>
    /// The link ([url=...]) of the text at a world position. The text is not laid out here, so the
    /// first link of the text stands for the one under the position.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Match m = Regex.Match(mText, @"\[url=([^\]]*)\]");
        return m.Success ? m.Groups[1].Value : null;
    }
}
