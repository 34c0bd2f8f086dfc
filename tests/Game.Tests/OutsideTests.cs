using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OutsideTests
    {
        [Fact]
        public void SpineControllerCallsItsEndOnceWhenTheAnimationEnds()
        {
            var go = new GameObject("New SkeletonAnimation");
            go.AddComponent<SkeletonAnimation>();
            var controller = go.AddComponent<SpineAnimaConTroller>();
            FrameLoop.Step();

            int first = 0, second = 0;
            controller.PlaySpineAniamtion(() => first++);
            FrameLoop.Step();
            Assert.Equal(1, first);

            controller.PlaySpineAniamtion(() => second++);
            FrameLoop.Step();
            FrameLoop.Step();
            Assert.Equal(1, first);
            Assert.Equal(1, second);
            Object.DestroyImmediate(go);
        }
    }
}
