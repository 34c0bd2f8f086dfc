/*
 * Shows a timed prompt that runs a callback after a delay. SetPromopt records the delay, the start
 * time and the callback, writes the text and restarts the fade and move tweens. The panel hides
 * when the alpha tween ends. Each update checks whether the delay has passed, then runs the
 * callback once and drops it. Timing uses Time.realtimeSinceStartup, so Time.timeScale does not
 * stretch or pause the delay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataMgr;
using Client.Data;
using Common;
 
namespace UI
{
    public class UiPromoptTired : PanelBase
    {
        const PanelID id = PanelID.PromptPanelTired;

        public UILabel lbPromopt;
        public UISprite spBg;
        public GameObject BgSp;
        TweenAlpha tweenA;
        TweenPosition tweenP;

        /// <summary>
        /// The pending callback. Null means update has nothing to run.
        /// </summary>
        Action action = null;
        /// <summary>
        /// Delay in seconds after startTime before action runs.
        /// </summary>
        float acTime;

        public override string GetResPath()
        {
            return "UiPromoptTired.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.PromptPanelTired;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            BgSp = PanelTools.FindChild(Root, "Sprite");
            tweenA = BgSp.GetComponent<TweenAlpha>();
            tweenP = BgSp.GetComponent<TweenPosition>();
            lbPromopt = PanelTools.Find<UILabel>(Root, "Sprite/TipsLabel");
            spBg = PanelTools.Find<UISprite>(Root, "Sprite/BianKuang");
            m_IsCanSetDepth = true;
            SetVisible(false);
        }
        protected override void onShow()
        {
            lbPromopt.text = string.Empty;
            if (isInit)
            {
                mDepthCount = 0;
                Singleton<GameUIManager>.me.SetTopPanelDepth(Root, 25);
            }
        }

        /// <summary>
        /// 设置动画播放
        /// </summary>
        private void SetTween()
        {
            tweenA.ResetToBeginning();
            tweenA.PlayForward();
            tweenP.ResetToBeginning();
            tweenP.PlayForward();
            // The completion handler is added only once, so repeated prompts do not pile up
            // handlers.
            EventDelegate.Add(tweenA.onFinished, OnTweenAlphaComplete);
        }
        /// <summary>
        /// 动画播放完成...
        /// </summary>
        private void OnTweenAlphaComplete()
        {
            SetVisible(false);
        }

        /// <summary>
        /// 设置提示语
        /// </summary>
        /// <param name="promopt"></param>
        /// <param name="ac"></param>
        /// <param name="tiredtime"></param>
        public void SetPromopt(string promopt, Action ac, float tiredtime)
        {
            acTime = tiredtime;
            // realtimeSinceStartup ignores Time.timeScale, so the delay holds even while game time
            // is paused or scaled.
            startTime = Time.realtimeSinceStartup;
            this.promopt = promopt;
            this.action = ac;
            _SetPromopt(promopt);
            SetTween();
        }

        private void _SetPromopt(string promopt)
        {
            lbPromopt.text = promopt;
            // Over 16 characters the label grows in height; otherwise the content shrinks to fit
            // the label's box.
            if (promopt.Length > 16)
            {
                lbPromopt.overflowMethod = UILabel.Overflow.ResizeHeight;
            }
            else
            {
                lbPromopt.overflowMethod = UILabel.Overflow.ShrinkContent;
            }
            // The background height follows the label plus 65. For example, a label height of 30
            // gives 95.
            spBg.height = lbPromopt.height + 65;
        }

        float startTime;
        string promopt;
        public override void update()
        {
            base.update();
            // With startTime 10 and acTime 2, the callback runs on the first update at or after
            // real time 12. A tiredtime of 0 runs it on the next update.
            if (Time.realtimeSinceStartup >= startTime + acTime)
            {
                if (action != null)
                {
                    action.Invoke();
                    // Cleared after the call, so later updates do nothing until SetPromopt
                    // supplies a new action.
                    action = null;
                }
            }
        }
    }
}
