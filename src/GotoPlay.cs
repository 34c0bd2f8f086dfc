/*
 * Keeps an object's legacy Animation running: in each frame where no clip is playing, it starts
 * the clip named NextStae.
 */
using UnityEngine;

public class GotoPlay : MonoBehaviour {

    public Animation mAnimation;
    public string NextStae = "idle";
	void Start () 
    {
        mAnimation = gameObject.GetComponent<Animation>();
    }
	
	
	void Update () 
    {
        if (!mAnimation.isPlaying)
        {
            mAnimation.Play(NextStae);
        }
	}
}
