/*
 * Shows a scaling bubble at a world position and hides it again after destroyTime seconds.
 * ShowBubble maps the point from the main camera through screen space into the UI camera's world
 * space, replays the scale tween and restarts the hide timer. DestroyObject only deactivates the
 * object; it does not destroy it.
 */
using UnityEngine;
using System.Collections;

public class UIAssistBubble : MonoBehaviour {

    public TweenScale scaleTween;
    public float destroyTime = 2.0f;
    static UIAssistBubble instance = null;

    public void ShowBubble(Vector3 pos)
    {
        NGUITools.SetActive(gameObject, true);
        Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
        Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        // Setting z to 0 keeps the bubble on the UI plane.
        worldPos.z = 0;
        gameObject.transform.position = worldPos;

        scaleTween.ResetToBeginning();
        scaleTween.PlayForward();
        // Each call stops any earlier hide timer and starts a new one.
        StopAllCoroutines();
        StartCoroutine(DestroyObject());
    }

    void HideBubble()
    {
        NGUITools.SetActive(this.gameObject, false);
        // Resetting the tween here lets the next ShowBubble start from the first frame.
        scaleTween.ResetToBeginning();
    }

    IEnumerator DestroyObject()
    {
        yield return new WaitForSeconds(destroyTime);
        HideBubble();
    }
}
