/*
 * Forwards an EndCallBack animation event to the parent object via SendMessage.
 */
using UnityEngine;

public class AnimationEventListener : MonoBehaviour {

	void EndCallBack(){
		transform.parent.SendMessage ("EndCallBack");
	}

}
