/*
 * Shows a sequence of dialogue lines one at a time in a label, animating each line in from below
 * and out upward. Say stores the lines and callback, switches to this panel and starts the show
 * phase. The per-frame update then moves through the action states (show, idle, hide) using the
 * countdown timers. While idle, Next runs either when timeToNext fires or when the background is
 * clicked. After the last line has hidden, the panel hides and finishCallBack runs.
 */
using System;
using System.Collections.Generic;
using BattleClient;
using Client.Data;
using UnityEngine;
using Client;

namespace UI
{
    //剧情对白
    public class UISubtitlesPanel : PanelBase
    {
        const PanelID id = PanelID.SubtitlesPanel;
        UILabel label;

        public string[] txs;
        public int txsIndex;

        public System.Action finishCallBack;
        
        public float hideDuation = 0.5f;
        /// <summary>
        /// Counts down from hideDuation during the hide phase; Say and Next reset it.
        /// </summary>
        public float timeToHide;

        public float showDuation = 0.5f;
        public float timeToShow;

        public float yDist = 50;

        public int action; //0待机，1显示中、2隐藏中
        /// <summary>
        /// Idle-wait timer: while action is 0, update calls Next once it reports ready, so lines
        /// also advance without a click.
        /// </summary>
        public TimePoint timeToNext = new TimePoint();

        public GameObject Bg;

        public override string GetResPath()
        {
            return "UiSubtitles.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.SubtitlesPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            label = Root.transform.Find("Clip/Desc").GetComponent<UILabel>();
            Bg = PanelTools.FindChild(Root, "Bg");
            UIEventListener.Get(Bg).onClick = OnBgClick;
            this.SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
        }

        public void Say(string txt, System.Action finishCallBack = null)
        {
            Say(new string[] {txt}, finishCallBack);
        }

        /// <summary>
        /// Expects at least one line, since txs[0] is read directly. Calling it again mid-sequence
        /// replaces the lines and callback and restarts from the first line.
        /// </summary>
        public void Say(string[] txs, System.Action finishCallBack = null)
        {
            this.txs = txs;
            this.finishCallBack = finishCallBack;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.SubtitlesPanel);
            this.txsIndex = 0;
            this.timeToHide = this.hideDuation;
            this.timeToShow = this.showDuation;
            this.action = 1;
            this.label.text = this.txs[0];
            this.timeToNext.Reset(3f);
        }

        public void Next()
        {
            // Returns early when there are no lines or the index is past the end, so late clicks
            // or timer ticks after the sequence ends do nothing.
            if (this.txs == null || this.txsIndex >= this.txs.Length)
            {
                return;
            }
            this.timeToNext.Reset(3f); //执行完稍微等待一下
            this.timeToHide = this.hideDuation;
            this.timeToShow = this.showDuation;
            this.action = 2;
        }

        private void OnBgClick(GameObject go)
        {
            // Only the idle state advances; clicks while a line is animating in or out are
            // dropped.
            if (this.action == 0)
            {
                this.Next();
            }

        }

        public override void update()
        {
            if(action == 0)
            {
                //检测是否到时间
                if(this.timeToNext.Try())
                {
                    this.Next();
                }
                return;
            }
            
            if (action == 2)
            {
                this.timeToHide -= Time.deltaTime;
                if (timeToHide < 0)
                {
                    // Leaving the hide phase moves to the next line and enters its show phase
                    // (action 1), with timeToShow already reset by Next.
                    this.action--;
                    this.txsIndex++;
                    if (txsIndex >= txs.Length)
                    {
                        // After the last line the state returns to idle; Next's bounds check then
                        // keeps the idle timer from restarting anything.
                        this.action = 0;
                        this.SetVisible(false);
                        if (finishCallBack != null)
                        {
                            finishCallBack();
                        }
                        return;
                    }

                    this.label.text = this.txs[txsIndex];
                    return;
                }
                else
                {
                    // The label rises from 0 to yDist as the timer runs down; with 0.5 and 50, at
                    // timeToHide 0.25 it sits at 25.
                    this.label.transform.localPosition = new Vector3(0,
                        this.yDist * (this.hideDuation - this.timeToHide) / this.hideDuation, 0);
                }
            }

            if (action == 1)
            {
                this.timeToShow -= Time.deltaTime;
                if (timeToShow < 0)
                {
                    this.action--;
                }
                else
                {
                    // The label climbs from below toward 0 as timeToShow runs down; with the
                    // default 0.5 durations and yDist 50 it starts near -50.
                    this.label.transform.localPosition = new Vector3(0,
                        -this.yDist * this.timeToShow / this.hideDuation, 0);
                }
            }
        }
    }
}
