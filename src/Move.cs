/*
 * Slides the object along x at speed units per second each frame, wrapping between minX and maxX.
 */
using UnityEngine;

public class Move : MonoBehaviour {

    public float minX;
    public float maxX;
    public float speed;

	void Start () {
	}
	
	void Update () 
	{
        Vector3 v3 = new Vector3(transform.position.x+Time.deltaTime*speed,transform.position.y,transform.position.z);
        // Overshooting teleports to the far bound, e.g. x 10.3 with maxX 10 becomes minX.
        if(v3.x>maxX)
        {
            v3.x = minX;
        }
        if(v3.x<minX)
        {
            v3.x = maxX;
        }
        transform.position = v3;
	}
}
