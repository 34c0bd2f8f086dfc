using UnityEngine;

/// <summary>
/// Singleton fade mask. GetInstance lazily instantiates the UIMaskPanel prefab under UIUtility's
/// root panel and leaves it inactive. BeginShowMask activates it and tweens the panel alpha from 0
/// to normalValue, and HideMask tweens back to 0 and then deactivates it. Both reuse one TweenAlpha
/// added on first use, and UIUtility's instance must exist before the first GetInstance call.
/// </summary>
public class UIMask : MonoBehaviour {
    private UIPanel selfPanel;
    private static UIMask instance;
    public GameObject objTexture;
    TweenAlpha twAlpha;
    /// <summary>
    /// Alpha the mask fades in to and fades out from.
    /// </summary>
    public float normalValue = 1.0f;
    public static UIMask GetInstance()
    {
        if (instance == null)
        {
            var go = (GameObject)GameObject.Instantiate(Resources.Load("UIPrefab/UIMaskPanel"));
            go.transform.parent = UIUtility.GetInstance().rootPanel.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            instance = go.GetComponent<UIMask>();
            instance.InitMaskPanel();
            go.SetActive(false);
        }
        return instance;
    }
    public void InitMaskPanel()
    {
        if (selfPanel == null)
        {
            selfPanel = GetComponent<UIPanel>();
        }
        // Every show starts from alpha 0.
        selfPanel.alpha = 0;

        gameObject.SetActive(true);
    }
    public void BeginShowMask(float duration, float delayTime = 0, EventDelegate.Callback callback = null)
    {
        InitMaskPanel();
        if (twAlpha == null)
        {
            twAlpha = gameObject.AddComponent<TweenAlpha>();
        }
        twAlpha.from = 0;
        twAlpha.to = normalValue;
        twAlpha.duration = duration;
        twAlpha.delay = delayTime;
        twAlpha.ignoreTimeScale = false;
        twAlpha.onFinished.Clear();
        EventDelegate.Add(twAlpha.onFinished, callback, true);
        twAlpha.ResetToBeginning();
        twAlpha.PlayForward();
    }
    public void HideMask(float duration, float delayTime = 0, EventDelegate.Callback callBack = null)
    {
        // Relies on selfPanel having been set by InitMaskPanel, which GetInstance already calls.
        selfPanel.alpha = normalValue;
        if (twAlpha == null)
        {
            twAlpha = gameObject.AddComponent<TweenAlpha>();
        }
        // Stops a fade that is still running and fires its pending callbacks now, so a show
        // callback is not lost when a hide interrupts it.
        twAlpha.enabled = false;
        EventDelegate.Execute(twAlpha.onFinished);
        twAlpha.onFinished.Clear();
        twAlpha.from = normalValue;
        twAlpha.to = 0;
        twAlpha.duration = duration;
        twAlpha.delay = delayTime;
        twAlpha.ignoreTimeScale = false;
        EventDelegate.Add(twAlpha.onFinished, callBack, true);
        // Added after the caller's callback, so that callback runs before the mask is deactivated.
        EventDelegate.Add(twAlpha.onFinished, InActiveMask, true);
        twAlpha.ResetToBeginning();
        twAlpha.PlayForward();
    }
    void InActiveMask()
    {
        gameObject.SetActive(false);
    }
}
