/*
 * After delay seconds, starts a tween that moves this object from its current world position back
 * to its parent's position over duation seconds, then removes itself so the tween starts only
 * once.
 */
using UnityEngine;

namespace BattleClient
{
    public class RoleComeback : MonoBehaviour
    {
        public float delay;
        public float startTime;
        public float endTime;
        public bool isMirror;
        public float scale;
        public float duation;

        void Start()
        {
            startTime = Time.time + delay;
        }

        void Update()
        {
            if (Time.time > startTime)
            {
                mTweenPosition.TweenPosition(this.gameObject,duation,transform.position,transform.parent.position,0.0f, mTweenPosition.TweenType.ToPos, mTweenPosition.CoordinateType.Global, true, 0);
                //脱离了骨骼控制
                Destroy(this);
            }

        }
    }
}
