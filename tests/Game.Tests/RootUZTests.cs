using UnityEngine;
using Xunit;

namespace Tests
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

        /// <summary>
        /// The battle's beast-energy bar: set to 1500 of 3000 it fills to half, then shows the
        /// count and hands it to the caller.
        /// </summary>
        [Fact]
        public void EnergyBarFillsToItsShareThenShowsTheCount()
        {
            var go = new GameObject("BattleHelper");
            go.SetActive(false);
            var helper = go.AddComponent<UIBattleHelper>();
            helper.slider = new GameObject("Slider").AddComponent<UISlider>();
            helper.lbEnergy = new GameObject("Energy").AddComponent<UILabel>();
            helper.textureAnimal = new GameObject("Animal").AddComponent<UITexture>();
            go.SetActive(true);
            Assert.Equal("0/3000", helper.lbEnergy.text);

            int reached = -1;
            helper.SetTargetSliderValue(1500, 3000, 0f, v => reached = v);
            FrameLoop.Step();
            FrameLoop.Step();
            Assert.Equal(0.5f, helper.textureAnimal.fillAmount, 3);
            Assert.Equal("1500/3000", helper.lbEnergy.text);
            Assert.Equal(1500, reached);
            Object.DestroyImmediate(go);
        }

        /// <summary>
        /// The energy bar set to 0 (its start value) still takes the call, and hands the
        /// count to the caller once, not on every frame after.
        /// </summary>
        [Fact]
        public void EnergyBarSetToZeroCallsBackOnce()
        {
            var go = new GameObject("BattleHelper");
            go.SetActive(false);
            var helper = go.AddComponent<UIBattleHelper>();
            helper.slider = new GameObject("Slider").AddComponent<UISlider>();
            helper.lbEnergy = new GameObject("Energy").AddComponent<UILabel>();
            helper.textureAnimal = new GameObject("Animal").AddComponent<UITexture>();
            go.SetActive(true);

            int calls = 0;
            helper.SetTargetSliderValue(0, 3000, 0f, v => calls++);
            for (int i = 0; i < 3; i++)
            {
                FrameLoop.Step();
            }
            Assert.Equal(1, calls);
            Object.DestroyImmediate(go);
        }
    }
}
