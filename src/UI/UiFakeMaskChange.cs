/*
 * Holds two TweenPosition components found on MaskTop and MaskButton and keeps the panel hidden
 * after init. ChangeMoveStart enables both tweens together, and NGUI tweens play while enabled, so
 * Initimp must run before ChangeMoveStart is called.
 */
using Client;
using UnityEngine;
using System.Collections.Generic;
using Net;
using DataMgr;
using Common;

namespace UI
{
    public class UIFakeMaskChange : PanelBase
    {
        private const PanelID id = PanelID.FakeMaskChange;

        private TweenPosition maskTop;
        private TweenPosition maskButton;
        public UIFakeMaskChange() { }

        public override string GetResPath()
        {
            return "FakeMaskChange.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.FakeMaskChange;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            maskTop = PanelTools.Find<TweenPosition>(Root, "MaskTop");
            maskButton = PanelTools.Find<TweenPosition>(Root, "MaskButton");

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
        }
        public void ChangeMoveStart()
        {
            maskTop.enabled = true;
            maskButton.enabled = true;
        }
    }

}
