/*
 * Shows a short text prompt over a background that fades and moves. SetPromopt only stores the
 * text and error id and marks the panel dirty. The next update call applies them through
 * _SetPromopt, which sizes the label and background. onShow clears the label and, once the panel
 * is initialised, puts it on top at depth 25. SetTween replays the alpha and position tweens from
 * the start, and the end of the alpha tween hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using DataMgr;
using Client.Data;
using Common;
 
namespace UI
{
    public class UiPromopt : PanelBase
    {
        const PanelID id = PanelID.PromptPanel;

        public UILabel lbPromopt;
        public UISprite spBg;
        public GameObject BgSp;
        TweenAlpha tweenA;
        TweenPosition tweenP;

        /// <summary>
        /// Set by SetPromopt and cleared by update once the text is applied. Several SetPromopt
        /// calls between two updates therefore show only the last one.
        /// </summary>
        bool dirty = false;
        string promopt;
        ErrorID eId;

        /// <summary>
        /// Error id of the prompt last applied by _SetPromopt. The pending one is held separately
        /// in eId.
        /// </summary>
        ErrorID ErrorId;

        public override string GetResPath()
        {
            return "UiPromopt.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.PromptPanel;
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
                Singleton<GameUIManager>.me.SetTopPanelDepth(Root,25);
            }
        }



        public void SetTween()
        {
            // Resetting before PlayForward restarts both tweens from their first frame, even if a
            // previous run is still playing.
            tweenA.ResetToBeginning();
            tweenA.PlayForward();
            tweenP.ResetToBeginning();
            tweenP.PlayForward();
            // The completion delegate is added only once, so each tween end runs
            // OnTweenAlphaComplete once.
            EventDelegate.Add(tweenA.onFinished, OnTweenAlphaComplete);
        }
        void OnTweenAlphaComplete()
        {
            SetVisible(false);
        }
        public void Update()
        {
        }

        public override void update()
        {
            if (dirty)
            {
                _SetPromopt(promopt, eId);
                dirty = false;
            }
        }
        public void SetPromopt(string promopt,ErrorID eId)
        {
            dirty = true;
            this.promopt = promopt;
            this.eId = eId;
        }
        public void _SetPromopt(string promopt, ErrorID eId)
        {
            ErrorId = eId;

            lbPromopt.text = promopt;
            // Text longer than 16 characters lets the label grow in height; shorter text keeps the
            // label size and shrinks to fit. For example, a 20-character prompt uses ResizeHeight.
            if (promopt.Length > 16)
            {
                lbPromopt.overflowMethod = UILabel.Overflow.ResizeHeight;
            }
            else
            {
                lbPromopt.overflowMethod = UILabel.Overflow.ShrinkContent;
            }
            // The background is kept 65 units taller than the label, so a label of height 40 gets
            // a border of height 105.
            spBg.height = lbPromopt.height + 65;
        }
    }
}
