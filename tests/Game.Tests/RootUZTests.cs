using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("FrameLoop")]
    public class RootUZTests
    {
        /// <summary>
        /// The diamond roll's digit strip: set to a digit it shows that digit over the next one
        /// (9 over 0), and once played it scrolls one digit height and shows the next pair.
        /// </summary>
        [Fact]
        public void RollDigitShowsTheNextDigitAndWrapsNineToZero()
        {
            var go = new GameObject("RollDiamond");
            var item = go.AddComponent<UiCfRollDiamondItem>();
            item.numOne = new GameObject("One").AddComponent<UISprite>();
            item.numTwo = new GameObject("Two").AddComponent<UISprite>();
            item.numOne.transform.parent = go.transform;
            item.numTwo.transform.parent = go.transform;
            item.numTwo.transform.localPosition = new Vector3(0, 40, 0);
            FrameLoop.Step();

            item.ResState(9);
            Assert.Equal("XiMeiFuLi/9", item.numOne.spriteName);
            Assert.Equal("XiMeiFuLi/0", item.numTwo.spriteName);

            item.isPlay = true;
            for (int i = 0; i < 3; i++)
            {
                FrameLoop.Step();
            }
            item.isPlay = false;
            Assert.Equal("XiMeiFuLi/0", item.numOne.spriteName);
            Assert.Equal("XiMeiFuLi/1", item.numTwo.spriteName);
            Assert.Equal(Vector3.zero, go.transform.localPosition);
            Object.DestroyImmediate(go);
        }
    }
}
