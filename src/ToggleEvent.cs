/*
 * Records which of three toggles was checked: each click handler call with the toggle on stores
 * the position of its GameObject name in a list filled at Start as platformType, and saves it
 * under prevSelectLoginType.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToggleEvent : MonoBehaviour {
    private string[] gameobjNames = { "FaceBookDuiGou", "ShiWanDuiGou", "ZhangHaoDuiGou" };
    private List<string> gameobjList = new List<string>();
    public int platformType = 0;
	void Start() {
        gameobjList.Add("FaceBookDuiGou");
        gameobjList.Add("ShiWanDuiGou");
        gameobjList.Add("ZhangHaoDuiGou");
	}
    public void onClickHandle(){
        if (UIToggle.current.value){
            // IndexOf gives -1 for a name that is not one of the three, and that -1 is stored and
            // saved as well.
            platformType = gameobjList.IndexOf(UIToggle.current.gameObject.name);
            PlayerPrefs.SetInt("prevSelectLoginType", platformType);
            Debuger.Log ("index = " + gameobjList.IndexOf (UIToggle.current.gameObject.name));
        }
    }
}
