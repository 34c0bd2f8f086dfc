/*
 * Copies the checked state of the toggle whose click event is firing into IsAgree.
 */
using UnityEngine;

public class ToggleAgree : MonoBehaviour {
    public bool IsAgree = false;
	// Use this for initialization
	void Start () {
	}

    public void onClickHandle(){
        IsAgree = UIToggle.current.value;
    }
}
