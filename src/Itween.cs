/*
 * Moves a UISlider's value linearly from a start number to an end number over 1.2 seconds with
 * iTween, then runs the given callback when the tween ends.
 */
using UnityEngine;

public class Itween : MonoBehaviour {
    public delegate void CallBackFinish();
    CallBackFinish[] callFinishes;
    UISlider slider;
    public void ItweenValueTo( UISlider slider, CallBackFinish callFinish,float endNum,float startNum=0)
    {
        callFinishes = new CallBackFinish[] { callFinish };
        this.slider = slider;
        // iTween calls UpdateNumDisplay and OnItweenComplete by their names, so renaming either
        // method stops them from running.
        iTween.ValueTo(gameObject, iTween.Hash("from", startNum, "to", endNum, "time", 1.2, "onupdate", "UpdateNumDisplay", "oncomplete","OnItweenComplete", "easetype", iTween.EaseType.linear));
    }
    void UpdateNumDisplay(float num){
        slider.value = num;
    }
    void OnItweenComplete(){
        // A null callback is skipped.
        if (callFinishes[0] != null)
        {
            callFinishes[0]();
        }
    }
}
