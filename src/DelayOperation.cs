/*
 * Runs operFunc once, on the first Update after scaled time passes delay seconds beyond Start,
 * then removes only this component.
 */
using UnityEngine;

public class DelayOperation : MonoBehaviour {

    public delegate void OperFunc();
    public OperFunc operFunc;
    public float delay;
    public float startTime;
    void Start()
    {
        startTime = Time.time + delay;
    }
    void Update()
    {
        if (Time.time > startTime)
        {
            operFunc();
            UnityEngine.Object.Destroy(this);
        }
    }
}
