using UnityEngine;

public class TimeScaleTest : MonoBehaviour {

	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
	
	}

	/// <summary>
	/// Slows the game to half or a quarter speed. Nothing here sets it back to 1.
	/// </summary>
	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 120, 120, 40), "1/2 timescale"))
		{
			Time.timeScale = 0.5f;
		}
		if (GUI.Button(new Rect(0, 200, 120, 40), "1/4 timescale"))
		{
			Time.timeScale = 0.25f;
		}
	}
}
