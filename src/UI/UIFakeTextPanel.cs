/*
 * Shows a text panel whose label alpha is driven through three timed steps, after which it hides
 * itself and calls the callback passed to Begin. Clicking the background does the same at any
 * point. Begin must run first, because it sets the starting alpha, the step and the timer.
 */
using System;
using System.Collections.Generic;
using BattleClient;
using UnityEngine;

namespace UI
{
    public class UIFakeTextPanel : PanelBase
    {
        private const PanelID id = PanelID.FakeTextPanel;

        private UILabel label;

        private int mStep;

        private Action panelOver;

        /// <summary>
        /// Durations for steps 0 to 2, each passed to tempTime.Reset as its step begins; step 0
        /// raises alpha, step 1 holds it at 1, and step 2 lowers it.
        /// </summary>
        private float[] fShowTime = new float[]
        {
            0f,
            5f,
            0f
        };

        private TimePoint tempTime = new TimePoint();

        public UIFakeTextPanel()
        {
        }

        public override string GetResPath()
        {
            return "UiFakeBattleOver.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.FakeTextPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            label = PanelTools.Find<UILabel>(Root, "ConTent/Desc");
            UIEventListener.Get(PanelTools.Find(Root, "ConTent/Bg")).onClick = OnClickHandle;
            SetVisible(false);
        }

        private void OnClickHandle(GameObject go)
        {
            SetVisible(false);
            if (panelOver != null)
            {
                panelOver();
            }
        }

        public void SetText(string txt)
        {
        }

        protected override void onShow()
        {
            base.onShow();
        }

        public void Begin(Action action)
        {
            label.alpha = 0.1f;
            mStep = 0;
            tempTime.Reset(fShowTime[0]);
            panelOver = action;
        }

        public override void update()
        {
            base.update();
            // Each time tempTime.Try() returns true the step advances; the timer is re-armed only
            // for steps below 3, and step 3 closes the panel through OnClickHandle.
            if (tempTime.Try())
            {
                mStep++;
                if (mStep < 3)
                {
                    tempTime.Reset(fShowTime[mStep]);
                }
            }
            switch (mStep)
            {
                case 0:
                    label.alpha += 1f / fShowTime[0] * Time.deltaTime;
                    return;
                case 1:
                    label.alpha = 1f;
                    return;
                case 2:
                    label.alpha -= 1f / fShowTime[2] * Time.deltaTime;
                    return;
                case 3:
                    OnClickHandle(null);
                    return;
                default:
                    return;
            }
        }
    }
}
