using UnityEngine;
public class AnimationEventReciver : MonoBehaviour {
    public GameObject go;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// This is called by an animation event and forwards it to the UiEffectItem on go, which must
    /// carry one.
    /// </summary>
    void AnimationEnd(string str)
    {
        UnityEngine.Debug.Log("end");
        go.GetComponent<UiEffectItem>().AnimationEnd();
    }
}
