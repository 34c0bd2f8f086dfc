/*
 * An energy bar. SetTargetSliderValue sets a value, a maximum and an optional completion callback.
 * Update moves the texture's fill toward the target fraction with iTween.FloatUpdate at one of two
 * speeds and updates the label. When the fill arrives, it calls the callback once.
 */
using UnityEngine;

public class UIBattleHelper : MonoBehaviour
{
    
    public UISlider slider;
    public UILabel lbEnergy;
    public UITexture textureAnimal;

    private float targetValue = 0;
    private int currentValue = 0;
    private float currentFillAmount = 0;
    public delegate void IntDelegate(int currentValue);
    private event IntDelegate callBack;
    private float speed = 200.0f;
    private int TargetMaxValue = 3000;

    void Awake()
    {
        // This initial text matches the default maximum of 3000 until a target is set.
        lbEnergy.text = "0/3000";
    }
    
    public void SetTargetSliderValue(int current, int target,float fTime, IntDelegate overFunc)
    {
        // A call that changes none of current value, target, speed or callback is ignored.
        if (currentValue != current || TargetMaxValue != target || callBack != overFunc || speed != (fTime <= 0 ? 200 : 4))
        {
            TargetMaxValue = target;
            // The stored value is clamped to the range 0 to target.
            currentValue = Mathf.Clamp(current,0,TargetMaxValue);
            callBack = overFunc;
            // For example, 1500 of 3000 gives 0.5, and 4500 of 3000 is clamped to 1.
            targetValue = Mathf.Clamp01((float)current / target);
            // fTime only picks the speed: zero or less gives 200, and any positive time gives 4.
            if (fTime <= 0)
            {
                speed = 200;
            }
            else
            {
                speed = 4;
            }
        }
    }

    void Update()
    {
        // Once the fill reaches its target the callback fires once.
        if (currentFillAmount == targetValue || Mathf.Abs(currentFillAmount - targetValue) < 0.001f)
        {
            // Once the fill has arrived, the label shows the exact clamped value instead of a
            // slider-derived estimate.
            lbEnergy.text = currentValue + "/" + TargetMaxValue;
            if (callBack != null)
            {
                IntDelegate done = callBack;
                // The callback is cleared before it is invoked, so a callback that sets a new
                // target and callback is not wiped out afterwards.
                callBack = null;
                done(currentValue);
            }
        }
        else
        {
            currentFillAmount = iTween.FloatUpdate(currentFillAmount, targetValue, speed);
            textureAnimal.fillAmount = currentFillAmount;
            // While the fill is moving, the label is derived from slider.value, not from
            // currentFillAmount.
            lbEnergy.text = (int)(slider.value * TargetMaxValue) + "/" + TargetMaxValue;
        }
    }
}
