/*
 * Controls the SkeletonAnimation on the same GameObject. It hides a slot by giving it a fully
 * transparent color and shows it again with opaque white. It plays the non-looping "animation" on
 * track 0 and then calls a supplied action when the state raises End.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class SpineAnimaConTroller : MonoBehaviour
{
    SkeletonAnimation skeletonAnimation;

	void Start ()
    {
     // Start caches the component and makes the "bone" slot transparent.
     skeletonAnimation= gameObject.GetComponent<SkeletonAnimation>();
      Slot slot1= skeletonAnimation.skeleton.FindSlot("bone");    
     slot1.SetColor(new Color(0,0,0,0));
     for(int i=0;i<skeletonAnimation.skeleton.data.animations.Count;i++)
       {
           Debuger.Log(skeletonAnimation.skeleton.data.animations.Items[i].name+"");
       }
	}

    public void HiheBall(string slotName ,bool ishide)
    {
        // Fetched again here, so HiheBall works even if Start has not yet run.
        skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
        Debuger.Log(skeletonAnimation.skeleton+"//"+ slotName);
        Slot slot = skeletonAnimation.skeleton.FindSlot(slotName);
        slot.SetColor(ishide ? new Color(0, 0, 0, 0) : new Color(1, 1, 1, 1));
    }

    public void PlaySpineAniamtion(System.Action endDo)
    {
        // Relies on skeletonAnimation already being cached by Start or HiheBall.
        skeletonAnimation.state.SetAnimation(0, "animation", false);
        InitEndDo(endDo);
    }

    public void InitEndDo(System.Action endDo)
    {
        // ResetEnd runs before the new handler is added on every call.
        skeletonAnimation.state.ResetEnd();
        skeletonAnimation.state.End += delegate
        {
            endDo();
        };
    }
}
