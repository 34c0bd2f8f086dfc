/*
 * Moves the crow's Animator on as it enters each named state. It writes the "CurState" parameter
 * itself, or calls back into the CrowControl on the same object.
 */
using UnityEngine;

public class CrowAnimationName
{
    /// <summary>
    /// These strings are compared against animator state names through IsName, so they must match
    /// the controller's state names exactly.
    /// </summary>
    public static string Idle = "Idle";
    public static string Run = "Run";
    public static string Start = "StartFly";
    public static string End = "EndFly";
}

public class CrowStateBehaviour : StateMachineBehaviour 
{
    void Start () 
    {
    }

    void Update () 
    {
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      // Entering the start-flight state asks for RUN, and entering the end-flight state asks for
      // IDLE. The Run and Idle states then hand control back to CrowControl.
      if (stateInfo.IsName(CrowAnimationName.Start) == true)
      {
          SetAnimatorState(animator, CrowState.RUN);
      }
      else if (stateInfo.IsName(CrowAnimationName.End) == true)
      {
          SetAnimatorState(animator, CrowState.IDLE);
      }
      else if(stateInfo.IsName(CrowAnimationName.Idle) == true)
      {
          // Gets the CrowControl on the animated object, whose ResetIdleTime starts a new random
          // countdown.
          CrowControl ctrl = animator.gameObject.GetComponent<CrowControl>();

          ctrl.ResetIdleTime();
      }
      else if (stateInfo.IsName(CrowAnimationName.Run) == true)
      {
          CrowControl ctrl = animator.gameObject.GetComponent<CrowControl>();

          ctrl.PathStart();
      }
    }

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}

    private void SetAnimatorState(Animator animator, CrowState eState)
    {
        animator.SetInteger("CurState", (int)eState);
    }
}
