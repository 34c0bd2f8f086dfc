// Stand-in for the Spine Unity runtime's SkeletonAnimation component (a renderer): it holds a skeleton
// and its AnimationState and runs the state's time each frame; it poses and draws nothing.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Skeleton skeleton;
        public AnimationState state;

        public SkeletonAnimation()
        {
            SkeletonData data = new SkeletonData();
            skeleton = new Skeleton(data);
            state = new AnimationState(data);
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
