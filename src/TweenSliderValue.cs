/*
 * Moves a UISlider's value linearly from its shown value to a target over a given time. It also
 * hides the slider's foreground widget while the value is near zero. TweenToTargetValue adds and
 * initialises the component on first use, then resets the timer and re-enables it. Update advances
 * until the time fraction reaches 1 and then disables itself.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class TweenSliderValue : MonoBehaviour {
    float duration = 2;
	float currentValue;
    float targetValue;
    float currentDuration; 

    UISlider slider;
    GameObject obj;
  
    public static void TweenToTargetValue(GameObject obj, float _target, float _duration)
    {
        TweenSliderValue _tsv = obj.gameObject.GetComponent<TweenSliderValue>();
        if (!_tsv)
        {
            _tsv = obj.gameObject.AddComponent<TweenSliderValue>();
            // InitSlider runs only when the component is created here, which fills in the slider
            // and foreground references that Update relies on.
            _tsv.InitSlider();
        }
        _tsv.enabled = true;
        _tsv.targetValue = _target;
        _tsv.currentDuration = 0;
        _tsv.duration = _duration;
        // The start comes from the slider's current value, so retargeting mid-tween continues from
        // what is on screen.
        _tsv.currentValue = _tsv.slider.value;
    }

    public void InitSlider()
    {
        slider = GetComponent<UISlider>();
        obj = slider.foregroundWidget.gameObject;
    }

    void Update()
    {
        currentDuration += Time.deltaTime;
        if (currentDuration > duration)
        {
            currentDuration = duration;
        }
        // Because of the clamp above, this fraction never exceeds 1. For example, with duration 2,
        // after 1 second it is 0.5.
        float clampValue = currentDuration / duration;

        slider.value = Mathf.Lerp(currentValue, targetValue, clampValue);

        // Values at or below 0.001 count as empty, and the foreground is deactivated so no sliver
        // of fill shows.
        if (slider.value <= 0.001f)
        {
            if (obj.activeSelf)
            {
                obj.SetActive(false);
            }
        }
        else
        {
            if (!obj.activeSelf)
            {
                obj.SetActive(true);
            }
        }

        if (clampValue >= 1f)
        {
            this.enabled = false;
        }
    }

    public void DisableTween()
    {
        this.enabled = false;
    }
}
