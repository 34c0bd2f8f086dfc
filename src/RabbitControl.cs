/*
 * Loops a creature between idling and flying along a Bezier path. After a random idle of 2 to 5
 * seconds, Update sets the Animator's CurState to RUN and restarts the path animator. The path's
 * finished event sets IDLE and starts a new idle wait. The other path events are subscribed, but
 * their handlers are empty.
 */
using UnityEngine;

public class RabbitControl : MonoBehaviour
{
    private GameObject m_objPlayer;
    private Animator m_animator;
    public GameObject m_objMovePath;
    private CameraPathBezierAnimator m_pathAnimator;
    private float m_fElapseTime;
    private bool m_bIsIdle;

	// Use this for initialization
	void Start () 
    {
        // The Animator must sit on this same object and the path animator on m_objMovePath; both
        // are needed once the first idle ends.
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
            m_pathAnimator.AnimationStarted += new CameraPathBezierAnimator.AnimationStartedEventHandler(OnAnimationStarted);
            m_pathAnimator.AnimationPaused += new CameraPathBezierAnimator.AnimationPausedEventHandler(OnAnimationPaused);
            m_pathAnimator.AnimationStopped += new CameraPathBezierAnimator.AnimationStoppedEventHandler(OnAnimationStopped);
            m_pathAnimator.AnimationFinished += new CameraPathBezierAnimator.AnimationFinishedEventHandler(OnAnimationFinished);
            m_pathAnimator.AnimationLooped += new CameraPathBezierAnimator.AnimationLoopedEventHandler(OnAnimationLooped);
            m_pathAnimator.AnimationPingPong += new CameraPathBezierAnimator.AnimationPingPongEventHandler(OnAnimationPingPonged);
            m_pathAnimator.AnimationPointReached += new CameraPathBezierAnimator.AnimationPointReachedEventHandler(OnPointReached);
            m_pathAnimator.AnimationPointReachedWithNumber += new CameraPathBezierAnimator.AnimationPointReachedWithNumberEventHandler(OnPointReachedByNumber);
        }
        

        ResetIdleTime();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (m_bIsIdle)
        {
            // The countdown runs only while idle; m_bIsIdle is cleared after FlyStart, so each
            // idle period starts the path once.
            m_fElapseTime -= Time.deltaTime;
            if (m_fElapseTime <= 0.0f)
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
        SetAnimatorState(RabbitState.RUN);

        PathStart();
    }

    #region animation event
    void OnAnimationStarted()
    {
    }

    void OnAnimationPaused()
    {
    }

    void OnAnimationStopped()
    {
    }

    void OnAnimationFinished()
    {
        SetAnimatorState(RabbitState.IDLE);
        ResetIdleTime();
    }

    void OnAnimationLooped()
    {
    }

    void OnAnimationPingPonged()
    {
    }

    void OnPointReached()
    {
    }

    void OnPointReachedByNumber(int pointNumber)
    {
    }
    #endregion

    #region private function

    private void SetAnimatorState(RabbitState eState)
    {
        // CurState receives the enum's integer value, so animator transitions must test those
        // integers.
        m_animator.SetInteger("CurState", (int)eState);
    }

    public void ResetIdleTime()
    {
        m_bIsIdle = true;
        // Unity's float Random.Range can return either end, so each wait lies between 2 and 5
        // seconds inclusive.
        m_fElapseTime = Random.Range(2.0f, 5.0f);
    }

    public void PathStart()
    {
        // Stop runs before Play each time the flight begins.
        m_pathAnimator.Stop();
        m_pathAnimator.Play();
    }
    #endregion
}
