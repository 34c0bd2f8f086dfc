/*
 * Moves this object along a jump arc toward endPos over duation seconds after delay, then removes
 * itself.
 */
using UnityEngine;

public class RoleJump : MonoBehaviour
{
    public float duation;
    public float delay;
    public float startTime;
    public float endTime;
    public Vector3 startPos;
    public Vector3 endPos;

    void Start()
    {
        startTime = Time.time + delay;
        endTime = startTime + duation;
        startPos = transform.position;
    }

    void Update()
    {
        // Until the jump starts, startPos follows the object, so it leaps from wherever it is at
        // that moment.
        if (Time.time < startTime)
        {
            startPos = transform.position;
        }
        if (Time.time > startTime && Time.time < endTime)
        {
            float lerpValue = (Time.time - startTime) / duation;
            Vector3 pos = Vector3.Lerp(startPos, endPos,lerpValue);
            // Adds a sine arc that peaks at 2 units halfway through (lerpValue 0.5); y is then
            // clamped so it never goes below 0.
            pos.y += Mathf.Sin(Mathf.PI * lerpValue) * 2;
            if (pos.y <= 0)
            {
                pos.y = 0;
            }
            transform.position = pos;
        }
        // There is no final snap to endPos: the object keeps the position it had on the last
        // in-window frame.
        if (Time.time > endTime)
        {
            Destroy(this);
        }
    }
}
