/*
 * After delay seconds, turns the object 180 degrees about its own up axis, and at endTime turns it
 * another 180 degrees back to its facing before removing itself. If both times pass in the same
 * frame, both turns happen and the net facing is unchanged.
 */
using System;
using UnityEngine;

public class RotateModel : MonoBehaviour
{
    public float delay;
    public float duation;
    private bool hasrotate;
    private float startTime;
    private float endTime;

    private void Start()
    {
        this.startTime = Time.time + this.delay;
        this.endTime = this.startTime + this.duation;
    }

    private void Update()
    {
        if ((Time.time > this.startTime) && !this.hasrotate)
        {
            this.hasrotate = true;
            base.gameObject.transform.Rotate(Vector3.up, 180f);
        }
        // Runs once, since Destroy follows; the first turn's hasrotate flag does not gate this
        // one.
        if (Time.time > this.endTime)
        {
            base.gameObject.transform.Rotate(Vector3.up, 180f);
            UnityEngine.Object.Destroy(this);
        }
    }
}
