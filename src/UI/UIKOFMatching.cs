/*
 * Shows a matchmaking wait screen that switches to the found-opponent view after a random delay.
 * From there it enters the ready step after a three-second countdown or a button click. onShow
 * resets the state and the clock, and update runs a two-phase timer selected by IsCanIntoReady.
 * The opponent's nick, level, head and frame are read from mKofRandData once per show, so that
 * data must be filled before the panel opens.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Client.Data;

namespace UI
{
    public class UIKOFMatching : PanelBase
    {
        const PanelID id = PanelID.KOFMatchingPanel;

        GameObject m_gMathcCancleBtn;
        UILabel m_lExpectTime;
        UILabel m_lRealTime;
        /// <summary>
        /// Seconds shown as the expected wait; onShow writes it as "00:" followed by this value,
        /// giving 00:30.
        /// </summary>
        float TotalCountDown = 30;
        GameObject m_gMatchingPanel;
        GameObject m_gMatchingFinishPanel;

        UILabel m_lplayerNick;
        UILabel m_lplayerLevel;
        UISprite m_SplayerHead;
        UISprite m_SplayerHeadFrame;
        GameObject m_gStartBtn;
        UILabel m_lStartBtnCountdown;

        float StartCountDownTime;
        string Curtime;
        float RealTime;
        /// <summary>
        /// Whole seconds of waiting before the opponent view appears. onShow draws it from 1 to 9,
        /// because Random.Next excludes its upper bound.
        /// </summary>
        int FakeTime;
        /// <summary>
        /// False during the wait phase and true during the three-second countdown before the ready
        /// request.
        /// </summary>
        bool IsCanIntoReady;

        public UIKOFMatching()
        {

        }

        public override string GetResPath()
        {
            return "UiKOF/UiKOFMatch.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_gMatchingPanel = PanelTools.FindChild(Root, "matchPanel");
            m_gMathcCancleBtn = PanelTools.FindChild(m_gMatchingPanel, "QuXiaoButton");
            m_lExpectTime = PanelTools.Find<UILabel>(m_gMatchingPanel, "GuJiShiJian/Time");
            m_lRealTime = PanelTools.Find<UILabel>(m_gMatchingPanel, "ShiJianShiJian/Time");

            m_gMatchingFinishPanel = PanelTools.FindChild(Root, "ZhaoDaoDuiShou");
            m_lplayerNick = PanelTools.FindChild<UILabel>(m_gMatchingFinishPanel, "Name");
            m_lplayerLevel = PanelTools.FindChild<UILabel>(m_gMatchingFinishPanel, "Lv");
            m_SplayerHead = PanelTools.Find<UISprite>(m_gMatchingFinishPanel, "TouXiang/Icon");
            m_SplayerHeadFrame = PanelTools.Find<UISprite>(m_gMatchingFinishPanel, "TouXiang/Kuang");

            m_gStartBtn = PanelTools.FindChild(m_gMatchingFinishPanel, "JiuWeiButton");
            m_lStartBtnCountdown = PanelTools.Find<UILabel>(m_gMatchingFinishPanel, "JiuWeiButton/Label");

            UIEventListener.Get(m_gStartBtn).onClick = OnIntoReadyHandle;
            UIEventListener.Get(m_gMathcCancleBtn).onClick = OnCancleHandle;

            m_gMatchingFinishPanel.SetActive(false);
            SetVisible(false);
        }

        /// <summary>
        /// Hides the panel and sends the ready request. update calls this handler with null when
        /// the countdown ends.
        /// </summary>
        void OnIntoReadyHandle(GameObject go)
        {
            SetVisible(false);
            DataMgr.DataManager.getKofData().ReadToServer();
        }

        void OnCancleHandle(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            m_lExpectTime.text = "00:" + TotalCountDown;

            IsCanIntoReady = false;
            System.Random rand = new System.Random();
            FakeTime = rand.Next(1, 10);

            m_gMatchingPanel.SetActive(true);
            m_gMatchingFinishPanel.SetActive(false);
            // Uses unscaled time so the timer keeps running whatever Time.timeScale is set to.
            StartCountDownTime = Time.unscaledTime;

            SetPlayerInfo();
        }

        void SetPlayerInfo()
        {
            m_lplayerNick.text = DataMgr.DataManager.getKofData().mKofRandData.Nick;
            m_lplayerLevel.text = "Lv." + DataMgr.DataManager.getKofData().mKofRandData.Level;
            ParameterDef.SetHeadAtlasAndIcon(m_SplayerHead, Singleton<UserData>.me.GetHeadPort(DataMgr.DataManager.getKofData().mKofRandData.Head));
            m_SplayerHeadFrame.spriteName = Singleton<UserData>.me.GetFrameHead(DataMgr.DataManager.getKofData().mKofRandData.Frame);
        }

        public override void update()
        {
            //启动状态
            if (!IsCanIntoReady)
            {
                // RealTime is the seconds since the wait began, and Curtime is the remaining part
                // of TotalCountDown as formatted by Utils.
                RealTime = Time.unscaledTime - StartCountDownTime;
                Curtime = Utils.GetTimeDiffFormatString((int)(TotalCountDown - RealTime));
                // Example: with FakeTime 4, at 4 seconds the wait view is swapped for the opponent
                // view and the clock restarts for the countdown.
                if (RealTime >= FakeTime)
                {
                    IsCanIntoReady = true;
                    StartCountDownTime = Time.unscaledTime;

                    m_gMatchingPanel.SetActive(false);
                    m_gMatchingFinishPanel.SetActive(true);
                }
                else
                {
                    //秒针跳动
                    if (int.Parse(Curtime.Split(':')[1]) != 0)
                    {
                        m_lRealTime.text = Utils.GetTimeDiffFormatString((int)RealTime);
                    }
                }
            }
            else
            {
                // Counts down 3 seconds from the swap. For example, after 1.4 s the remaining 1.6
                // is truncated to 1 and shown with the Name782 prefix and "s ".
                RealTime = 3 - (Time.unscaledTime - StartCountDownTime);
                if (RealTime <= 0)
                {
                    OnIntoReadyHandle(null);
                }
                else
                {
                    m_lStartBtnCountdown.text = Singleton<StringManager>.me.GetById(StringIndex.Name782) + (int)RealTime + "s ";
                }
            }
        }
    }
}
