/*
 * Adds a tween to the icon that slides it from local x -20 to x 20 over half a second, and each
 * call attaches another TweenPosition component.
 */
using UnityEngine;
using Client;


public class AnimaItem : MonoBehaviour {
    public UITexture imgSp;
    public UITexture ICon;

    string[] AnimaName = { "cutin_001", "cutin_002", "cutin_003", "cutin_004", "cutin_005", "cutin_006", "cutin_007", "cutin_008", "cutin_009", "cutin_010" };

    public void addTweenPostion()
    {
        TweenPosition tween = ICon.gameObject.AddComponent<TweenPosition>();
        tween.from = new Vector3(-20f, 0, 0);
        tween.to = new Vector3(20f, 0, 0);
        tween.duration = 0.5f;
        if(AnimaName != null)
        {
        }
          
    }

}
