/*
 * Two-stage flight for a dropped item's UI icon. BeginItemTween picks the tweens by group and
 * moves the icon from its current position to endPos while scaling it. BeginNextAnimation then
 * flies it from its current world position to targetTrs, and MoveOver destroys the icon and
 * increments the box counter. BeginItemTween must run first because it assigns both tweens.
 */
using System;
using UnityEngine;
using BattleClient;

namespace BattleClient
{
    public class UIDropItem : MonoBehaviour
    {
        [HideInInspector]
        public Vector3 targetTrs;

        TweenPosition firstTwn;
        TweenPosition secondTwn;
        public TweenScale scaleTwn;

        public void BeginItemTween(Vector3 endPos)
        {
            TweenPosition[] twns = GetComponents<TweenPosition>();
            for (int i = 0; i < twns.Length; i++)
            {
                // Group 0 is the first stage; any other group is taken as the second, and the last
                // such tween wins.
                if (twns[i].tweenGroup == 0)
                    firstTwn = twns[i];
                else
                    secondTwn = twns[i];
            }
            firstTwn.SetStartToCurrentValue();
            firstTwn.to = endPos;
            scaleTwn.PlayForward();
            firstTwn.PlayForward();
        }

        public void BeginNextAnimation()
        {
            secondTwn.from = transform.position;
            secondTwn.to = targetTrs;
            secondTwn.worldSpace = true;
            secondTwn.PlayForward();
        }

        public void MoveOver()
        {
            // The icon is destroyed outright rather than returned to a pool.
            UnityEngine.Object.Destroy(gameObject);
            BattleDropManager.GetInstance().AddBoxCount();
        }
    }
}
