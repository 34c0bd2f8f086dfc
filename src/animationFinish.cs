/*
 * Raises OnAnimationFinish for subscribers whenever OnFinished is invoked on this component.
 */
using UnityEngine;

public class animationFinish : MonoBehaviour {

	public delegate void AnimationFinish();
	public event AnimationFinish OnAnimationFinish;

	void OnFinished(){
		if (OnAnimationFinish!=null) {
			OnAnimationFinish();
		}
	}
}
