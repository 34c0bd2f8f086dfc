/*
 * Runs an idle-then-fly cycle for the object it is attached to. It uses the Animator's "CurState"
 * integer and a path animator on another object. Start looks up both components, subscribes to the
 * path events and begins a random idle countdown. When the countdown runs out, Update sets
 * CurState to START. CrowStateBehaviour then moves the state machine on and starts the path. The
 * path's finish event sets END, and entering the idle state calls ResetIdleTime, which starts the
 * next countdown.
 */
using System;
using UnityEngine;

public class CrowControl : MonoBehaviour
{
    private GameObject m_objPlayer;
    private Animator m_animator;

    public GameObject m_objMovePath;
    private CameraPathBezierAnimator m_pathAnimator;	

    /// <summary>
    /// Seconds left before the next flight; Update only counts it down while m_bIsIdle is true.
    /// </summary>
    private float m_fElapseTime;
    private bool m_bIsIdle;
    // Use this for initialization
    void Start () 
    {
        m_objPlayer = gameObject;

        if (m_objPlayer != null)
        {
            m_animator = m_objPlayer.GetComponent<Animator>();
        }

        if (m_objMovePath != null)
        {
            m_pathAnimator = m_objMovePath.GetComponent<CameraPathBezierAnimator>();
        }

        if (m_pathAnimator != null)
        {
            // All eight events are subscribed, but only AnimationFinished has a handler with a
            // body.
            m_pathAnimator.AnimationStarted += OnAnimationStarted;
            m_pathAnimator.AnimationPaused += OnAnimationPaused;
            m_pathAnimator.AnimationStopped += OnAnimationStopped;
            m_pathAnimator.AnimationFinished += OnAnimationFinished;
            m_pathAnimator.AnimationLooped += OnAnimationLooped;
            m_pathAnimator.AnimationPingPong += OnAnimationPingPonged;
            m_pathAnimator.AnimationPointReached += OnPointReached;
            m_pathAnimator.AnimationPointReachedWithNumber += OnPointReachedByNumber;
        }

        ResetIdleTime();
    }
	
    // Update is called once per frame
    void Update () 
    {	    
        if (m_bIsIdle == true)
        {
            m_fElapseTime -= Time.deltaTime;

            // Example: a countdown of 3.0 seconds at 0.02 seconds per frame reaches zero after
            // about 150 frames.
            if (m_fElapseTime <= 0)
            {
                FlyStart();
                // Clearing the flag makes FlyStart run once per countdown, until ResetIdleTime
                // sets the flag again.
                m_bIsIdle = false;
            }
        }
    }

    void OnGUI()
    {
    }

    private void FlyStart()
    {
        SetAnimatorState(CrowState.START);
    }
	
    private void OnAnimationStarted()
    {
    }

    private void OnAnimationPaused()
    {
    }

    private void OnAnimationStopped()
    {
    }

    private void OnAnimationFinished()
    {
        SetAnimatorState(CrowState.END);
    }

    private void OnAnimationLooped()
    {
    }

    private void OnAnimationPingPonged()
    {
    }

    private void OnPointReached()
    {
    }

    private void OnPointReachedByNumber(int pointNumber)
    {
    }

    private void SetAnimatorState(CrowState eState)
    {        
        // The cast enum value is the same "CurState" integer that CrowStateBehaviour writes, so
        // both classes drive one parameter.
        m_animator.SetInteger("CurState", (int)eState);
    }

    public void ResetIdleTime()
    {
        m_bIsIdle = true;
        // The float overload of Random.Range returns a value between 2 and 5 seconds, so each idle
        // spell has a different length.
        m_fElapseTime = UnityEngine.Random.Range(2.0f, 5.0f);
    }

    public void PathStart()
    {
        // Stop is called before Play, so every call makes Play on a stopped path animator.
        m_pathAnimator.Stop();
        m_pathAnimator.Play();
    }
}
