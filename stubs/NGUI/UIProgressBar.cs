// Replacement for NGUI's UIProgressBar (see NGUITools.cs): a 0..1 value shown by filling its foreground widget.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
            if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = v;
        }
    }
}
