/*
 * Steps single components frame by frame through FrameLoop and checks when they act: a Spine
 * controller's end callback, an Itween-moved slider and the rabbit's animator state along a path.
 * Each test builds its own GameObjects and destroys them at the end.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so these don't step FrameLoop
    /// alongside other tests in the FrameLoop collection.
    /// </summary>
    [Collection("FrameLoop")]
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
            // The first counter staying at 1 over two more steps shows the earlier callback is not
            // called again.
            FrameLoop.Step();
            FrameLoop.Step();
            Assert.Equal(1, first);
            Assert.Equal(1, second);
            Object.DestroyImmediate(go);
        }

        [Fact]
        public void ItweenMovesTheSliderToTheEndThenCallsTheFinish()
        {
            var go = new GameObject("Itween");
            var slider = go.AddComponent<UISlider>();
            int finished = 0;
            go.AddComponent<Itween>().ItweenValueTo(slider, () => finished++, 0.8f, 0.2f);

            // At 0.6 s the slider is mid-way and unfinished; at 1.3 s in all it sits at 0.8 and
            // the finish has run once.
            FrameLoop.Run(0.6f);
            Assert.InRange(slider.value, 0.45f, 0.55f);
            Assert.Equal(0, finished);

            FrameLoop.Run(0.7f);
            Assert.Equal(0.8f, slider.value, 3);
            Assert.Equal(1, finished);
            Object.DestroyImmediate(go);
        }

        [Fact]
        public void RabbitRunsTheWholePathThenIdlesAgain()
        {
            var path = new GameObject("RabbitPath");
            path.AddComponent<CameraPathBezierAnimator>().pathTime = 1f;
            var rabbit = new GameObject("Rabbit");
            var animator = rabbit.AddComponent<Animator>();
            rabbit.AddComponent<RabbitControl>().m_objMovePath = path;

            // Up to 200 steps for the rabbit to start running; the assert below catches one that
            // never does.
            for (int i = 0; i < 200 && animator.GetInteger("CurState") != (int)RabbitState.RUN; i++)
                FrameLoop.Step();
            Assert.Equal((int)RabbitState.RUN, animator.GetInteger("CurState"));

            // 0.9 s and then 1.1 s in all bracket the 1 s pathTime: still running before, idle
            // after.
            FrameLoop.Run(0.9f);
            Assert.Equal((int)RabbitState.RUN, animator.GetInteger("CurState"));
            FrameLoop.Run(0.2f);
            Assert.Equal((int)RabbitState.IDLE, animator.GetInteger("CurState"));
            Object.DestroyImmediate(rabbit);
            Object.DestroyImmediate(path);
        }
    }
}
