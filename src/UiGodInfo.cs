using UnityEngine;
using UI;

/// <summary>
/// Hero info panel showing the hero's name and icon.
/// </summary>
public class UiGodInfo : UiCommon 
{

    //英雄名字
    public UILabel godNameLabel;

    public UISprite godIcon;

	// Use this for initialization
	void Start () 
    {
        
		
	}

	// Update is called once per frame
	void Update () 
    {
	
	}
}
