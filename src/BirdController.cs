/*
 * Switches a creature between its "run" and "walk" animations on a timer. It crossfades on each
 * switch and then picks a new duration in whole seconds.
 */
using UnityEngine;
using System;

public class BirdController : MonoBehaviour 
{
    int runTime = 0;
    float prevFrameTime = 0;
    bool changState = false;

	// Use this for initialization
	void Start ()
    {
        // Integer Random.Range excludes its maximum, so the first wait is 3 or 4 seconds.
        runTime = int.Parse(UnityEngine.Random.Range(3, 5).ToString());
        prevFrameTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if ((Time.time - prevFrameTime) >= runTime)
        {
            changState = !changState;
            if (changState)
            {
                // A run therefore always lasts 2 seconds, and a walk (below) always lasts 4.
                runTime = int.Parse(UnityEngine.Random.Range(2, 3).ToString());
                AnimPlay("run");
            }
            else 
            {
                runTime = int.Parse(UnityEngine.Random.Range(4, 5).ToString());
                AnimPlay("walk");
            }
            prevFrameTime = Time.time;
        }
	}

    private void AnimPlay(string strAnim)
    {
        UnityEngine.Animation anim = GetComponent<Animation>();
        // Nothing plays if there is no Animation component or no clip with that name.
        if (anim != null)
        {
            AnimationState animStart = anim[strAnim];
            if (animStart != null)
            {
                anim.CrossFade(strAnim);
            }
        }
    }
}
