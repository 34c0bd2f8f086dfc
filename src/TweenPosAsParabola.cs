/*
 * Moves an object from fromPos to toPos along a straight line with a sine-shaped vertical lift
 * added, then calls an optional callback and removes itself. Begin sets the whole time window
 * itself, so the motion starts on the frame the component is added.
 */
using System;
using UnityEngine;
 
/// <summary>
/// Tween the object's position  抛物线
/// </summary>
public class TweenPosAsParabola : MonoBehaviour
{
    public float duation;
    public Vector3 fromPos;
    public Vector3 toPos;   //最后的位置
 
    private float startTime;
    private float endTime;
    private Action cb;

    public static void Begin(GameObject go, float duation, Vector3 fromPos, Vector3 toPos, Action cb = null)
    {
        TweenPosAsParabola position = go.AddComponent<TweenPosAsParabola>();
        position.fromPos = fromPos;
        position.toPos = toPos;
        position.duation = duation;
        position.startTime = Time.time;
        position.endTime = position.startTime + duation;
        position.cb = cb;
    }
 
    private void Update()
    {
        // The frame past endTime sets no position, so the object stays where the previous frame
        // put it, close to but not exactly at toPos, when cb runs.
        if(Time.time > this.endTime)
        {
            if(cb != null)
            {
                cb();
            }
            UnityEngine.Object.Destroy(this);
            return;
        }
        else
        {
            float timer = (Time.time - this.startTime) / this.duation;
            // The lift is 2 * sin(pi * timer). At timer 0 and 1 it is 0, and at 0.5 it peaks at 2
            // units above the straight line.
            this.transform.position = Vector3.Lerp(this.fromPos, this.toPos, timer) + (Mathf.Sin(Mathf.PI * timer) * 2) * Vector3.up;
            return;
        }
    }
}
