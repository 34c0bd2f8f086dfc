/*
 * Panel showing god-beast unlock progress, driven by GameData.Ins.m_UnlockAnimalIndex in steps of
 * 10 percent. Each showing sets the percentage text and picks an egg texture for the step. At step
 * 0 it resets the slider and shows the title; otherwise it animates the slider from the previous
 * step to the current one in a coroutine. Closing at step 0 reports a guide step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;
using Random = UnityEngine.Random;
using Client;

namespace UI
{
    /// <summary>
    /// 解锁神兽界面
    /// </summary>
    public class UiUnlockGodAnimal : PanelBase
    {
        private const PanelID id = PanelID.UnlockGodAnimal;

        private UITexture mLeftTexture;

        private UILabel mLabel;

        private UISlider mSlider;
        private GameObject pTitle;
        public override string GetResPath()
        {
            return "UiUnlock.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.UnlockGodAnimal;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mLeftTexture = PanelTools.Find<UITexture>(Root, "pPanel/Tu");
            mLabel = PanelTools.Find<UILabel>(Root, "pPanel/WenZi");
            mSlider = PanelTools.Find<UISlider>(Root, "pPanel/JinDuTiao");
            m_clostBtn = PanelTools.Find(Root, "pPanel/Bg");
            pTitle = PanelTools.FindChild(Root, "Tilie");
            SetVisible(false);
        }
        

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            if (GameData.Ins.m_UnlockAnimalIndex == 0)
            {
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V93);
            }

        }

        /// <summary>
        /// 显示UI
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            UpdateUnlockUi();
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        private void UpdateUnlockUi()
        {
            // Index 3 gives the looked-up string followed by "30%".
            mLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name178) + GameData.Ins.m_UnlockAnimalIndex * 10 + "%";
            string texStr = string.Empty;
            // Steps 0 to 2 use Egg01, 3 to 5 Egg02, 6 to 7 Egg03, 8 to 9 Egg04 and 10 Egg05. Any
            // other index leaves texStr empty, so the previous texture stays.
            switch (GameData.Ins.m_UnlockAnimalIndex)
            {
                case 0:
                    texStr = "Main/Egg01";
                    break;
                case 1:
                case 2:
                    texStr = "Main/Egg01";
                    break;
                case 3:
                case 4:
                case 5:
                    texStr = "Main/Egg02";
                    break;
                case 6:
                case 7:
                    texStr = "Main/Egg03";
                    break;
                case 8:
                case 9:
                    texStr = "Main/Egg04";
                    break;
                case 10:
                    texStr = "Main/Egg05";
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(texStr))
            {
                Texture2D surpriseTex = Singleton<ResourceManager>.me.Load<Texture2D>("UiTexUseCode/" + texStr);
                mLeftTexture.mainTexture = surpriseTex;
            }
            if (GameData.Ins.m_UnlockAnimalIndex == 0)
            {
                mSlider.value = 0;
                pTitle.SetActive(true);
            }
            else
            {
                // The coroutine is started on Game.Ins rather than on this panel.
                Game.Ins.StartCoroutine(UpdateSliderValue(GameData.Ins.m_UnlockAnimalIndex - 1, GameData.Ins.m_UnlockAnimalIndex));
                pTitle.SetActive(false);
            }

        }

        /// <summary>
        /// 协程修改Slider进度条值
        /// </summary>
        /// <param name="start">起始值</param>
        /// <param name="end">最终值</param>
        /// <returns></returns>
        private IEnumerator UpdateSliderValue(int start, int end)
        {
            // Each step takes ten ticks, 0.05 seconds apart. For index 3 the values run from 0.21
            // to 0.30, so the bar ends at the label's 30 percent after about half a second.
            for (int i = start * 10; i < end * 10; i++)
            {
                mSlider.value = i / 100.0f + 0.01f;
                yield return new WaitForSeconds(0.05f);
            }
        }

    }
}
