/*
 * Reports the end of an animation: OnAnimationFinish passes index to the registered handler, if
 * one is set, and then deactivates this object.
 */
using UnityEngine;
//将脚本挂在特效下  如nr gas boom 脚本都挂在同一级 
public class SkillEffectTips : MonoBehaviour
{
    public delegate void mAnimationComplete(int index);
    public mAnimationComplete mAnimationCompleteHandle;
    public int index;
    public void OnAnimationFinish()
    {
        if (mAnimationCompleteHandle != null)
        {
            mAnimationCompleteHandle(index);
        }
        this.gameObject.SetActive(false);
    }
}
