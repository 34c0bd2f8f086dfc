using System.Collections.Generic;
using UnityEngine;
using Common;
namespace UI
{
    /// <summary>
    /// 战斗开始面板
    /// </summary>
    public class UiBattleStart : PanelBase
    {
        private static  TweenAlpha tween;
        private const PanelID id = PanelID.BattleStartPanel;
        public override string GetResPath()
        {
            return "UiBattleStart.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.BattleStartPanel;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            // The fade tween is static, so it points at the tween of the most recent instance that
            // was initialised.
            tween = Root.GetComponentInChildren<TweenAlpha>();
            tween.onFinished.Add(new EventDelegate(tweenFinish));
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            // The panel hides itself when the fade ends. PlayForward does not reset the tween, so
            // it is rewound to its start before each replay.
            tween.ResetToBeginning();
            tween.PlayForward();
        }
        void tweenFinish()
        {
            SetVisible(false);
        }
    }
}
