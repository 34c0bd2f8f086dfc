/*
 * Runs the same idle-then-fly cycle for a dragon, but through the legacy Animation component,
 * cross-fading clips by name. Nothing else takes part. Update counts down the random idle time.
 * FlyStart then fades to "run", restarts the path and hides the effect object. When the path
 * animator reports that it has finished, the dragon fades back to "idle" and ResetIdleTime
 * restarts the countdown. ResetIdleTime also shows the effect again, so the effect is visible only
 * during idle spells.
 */
using System;
using UnityEngine;

public class DragonControl : MonoBehaviour
{
    private GameObject m_objPlayer;
    private Animation m_animation;

    public GameObject m_objMovePath;
    private CameraPathBezierAnimator m_pathAnimator;	

    private float m_fElapseTime;
    private bool m_bIsIdle;

    /// <summary>
    /// Optional object shown while idle and hidden while flying; every access checks it for null.
    /// </summary>
    public GameObject m_objEffect;
    // Use this for initialization
    void Start () 
    {
        m_objPlayer = gameObject;

        if (m_objPlayer != null)
        {
            m_animation = m_objPlayer.GetComponent<Animation>();
        }

        if (m_objMovePath != null)
        {
            m_pathAnimator = m_objMovePath.GetComponent<CameraPathBezierAnimator>();
        }

        if (m_pathAnimator != null)
        {
            m_pathAnimator.AnimationStarted += OnAnimationStarted;
            m_pathAnimator.AnimationPaused += OnAnimationPaused;
            m_pathAnimator.AnimationStopped += OnAnimationStopped;
            m_pathAnimator.AnimationFinished += OnAnimationFinished;
            m_pathAnimator.AnimationLooped += OnAnimationLooped;
            m_pathAnimator.AnimationPingPong += OnAnimationPingPonged;
            m_pathAnimator.AnimationPointReached += OnPointReached;
            m_pathAnimator.AnimationPointReachedWithNumber += OnPointReachedByNumber;
        }

        if (m_objEffect != null)
        {
            // Hidden here, but ResetIdleTime just below activates it again, so it starts visible
            // for the first idle spell.
            m_objEffect.SetActive(false);
        }
        
        ResetIdleTime();
    }
	
    // Update is called once per frame
    void Update () 
    {	    
        if (m_bIsIdle == true)
        {
            m_fElapseTime -= Time.deltaTime;

            if (m_fElapseTime <= 0)
            {
                FlyStart();
                m_bIsIdle = false;
            }
        }
    }

    void OnGUI()
    {
    }

    private void FlyStart()
    {
        // The run clip fades in on the same call that starts the path, so the animation and the
        // movement begin together.
        SetAnimatorState(DragonState.RUN);

        PathStart();

        if (m_objEffect != null)
        {
            m_objEffect.SetActive(false);
        }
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
        // Closes the loop: the path's finish event returns the dragon to idle and arms the next
        // countdown.
        SetAnimatorState(DragonState.IDLE);
        ResetIdleTime();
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

    
    private void SetAnimatorState(DragonState eState)
    {
        string strState = GetStateAnimName(eState);
        // The indexer gives null when no clip has this name, and in that case the call does
        // nothing rather than cross-fading.
        var st = m_animation[strState];
        if (st != null)
        {
            m_animation.CrossFade(strState);
        }        
    }

    public void ResetIdleTime()
    {
        m_bIsIdle = true;
        m_fElapseTime = UnityEngine.Random.Range(2.0f, 5.0f);

        if (m_objEffect != null)
        {
            m_objEffect.SetActive(true);
        }
    }

    public void PathStart()
    {
        m_pathAnimator.Stop();
        m_pathAnimator.Play();
    }

    private string GetStateAnimName(DragonState state)
    {
        // Example: RUN maps to "run", while IDLE and any other value fall through to "idle".
        string strAnimName = string.Empty;
        switch (state)
        {
            case DragonState.RUN:
                strAnimName = "run";
                break;
            case DragonState.IDLE:
            default:
                strAnimName = "idle";
                break;
        }

        return strAnimName;
    }
}
