/*
 * Shows the labour log as one coloured text block. Each time the panel is shown, it sets the
 * scroll view's panel depth and rebuilds the label text from the player's labour log entries. The
 * close button just hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Client.Data;
using Client;

namespace UI
{
    public class UiLabourLog : PanelBase
    {
        public UILabel LogLabel;
        private string mLogStr;
        private const PanelID id = PanelID.LabourLogPanel;

        public UiLabourLog() : base()
        {

        }

        public override string GetResPath()
        {
            return "UiLabourLog.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourLogPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            LogLabel = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Log").GetComponent<UILabel>();
            // Entries are joined with line breaks, so the label must allow several lines.
            LogLabel.multiLine = true;
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");

            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));
            UpdateUi();
        }

        private void UpdateUi()
        {
            // Builds one line per log entry as a formatted time, then two spaces, then the text.
            // With an empty log the loop does not run and mLogStr stays empty.
            mLogStr = string.Empty;
            for (int i = 0; i < Singleton<UserData>.me.player.Labour.Log.Length; i++)
            {
                // Each entry's Date is turned into a string and parsed by Utils.GetTime. The
                // result is then formatted using the localised string Name21 as the pattern.
                DateTime umTime = Utils.GetTime(Singleton<UserData>.me.player.Labour.Log[i].Date.ToString());
                if (i == 0)
                {
                    mLogStr = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name21), umTime) + "  " + Singleton<UserData>.me.player.Labour.Log[i].Text;
                }
                else
                {
                    mLogStr += "\n" + string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name21), umTime) + "  " + Singleton<UserData>.me.player.Labour.Log[i].Text;
                }
            }
            // The whole text is wrapped in one NGUI colour tag and its closing [-], so every line
            // shares the same colour.
            LogLabel.text = "[FADCA0FF]" + mLogStr + "[-]";
        }

    }
}
