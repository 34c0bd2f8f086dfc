using UnityEngine;

public class TestTostring : MonoBehaviour
{
	public byte wwww;
	public Color32 w = Color.white;
	// Use this for initialization
	void Start ()
	{
		// "x" gives lowercase hex, so 255 prints "ff".
		print (wwww.ToString ("x"));

		print (w.ToString ());

		// Formats each channel with the given format.
		print (w.ToString ("x"));
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
