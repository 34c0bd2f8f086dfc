/*
 * Each frame clamps local x to ±960, and a clamp also resets y and z to zero.
 */
using UnityEngine;

public class UiDrag : MonoBehaviour {

	void Start () {
	
	}

    void Update()
    {
        if (gameObject.transform.localPosition.x >= 960)
        {
            gameObject.transform.localPosition = new Vector3(960, 0, 0);
        }
        if (gameObject.transform.localPosition.x <= -960)
        {
            gameObject.transform.localPosition = new Vector3(-960, 0, 0);
        }
    }
    void OnDrag(Vector2 delta)
    {
    }
}
