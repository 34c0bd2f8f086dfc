using UnityEngine;

/// <summary>
/// Scrolls the object left at speed units per second and wraps it back to maxx once it passes minx.
/// </summary>
public class AnimaText : MonoBehaviour
{
    public float speed = 5.0f;
    public float minx = 10;
    public float maxx = 100;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.localPosition;
        // Scaled by frame time so the speed is per second; at 5 units/s it takes 18 seconds to go
        // from 100 to 10.
        pos.x -= speed * Time.deltaTime;
        if (pos.x < minx)
        {
            pos.x = maxx;
        }
        transform.localPosition = pos;
    }
}
