/*
 * Panel with a single click target. SetClick stores a one-shot callback. If SetDailyTime gave a
 * non-zero delay, onShow starts a coroutine on Game.Ins that hides the panel after that many
 * seconds. Reset stops the timer and clears the delay, so later shows stay up until something else
 * hides the panel.
 */
using UnityEngine;

namespace UI
{
    public class UiUnClick : PanelBase
    {
        System.Action CallBack;

        float dailyTime;
        bool isReset = false;
        Coroutine waitCoroutine;
        GameObject sprClick;

        private const PanelID id = PanelID.UnClickPanel;

        public UiUnClick()
        {

        }

        public override string GetResPath()
        {
            return "UiUnClickPanel.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.UnClickPanel;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            sprClick = PanelTools.Find(Root, "Click");
            UIEventListener.Get(sprClick).onClick = OnUnClickBtnClick;
            
            m_clostBtn = null;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // A zero delay starts no timer. Any earlier wait is stopped before a new one starts,
            // so only one coroutine runs at a time.
            if (dailyTime != 0)
            {
                isReset = false;
                StopWait();
                waitCoroutine = Game.Ins.StartCoroutine(Wait());
            }

            Singleton<Common.GameUIManager>.me.SetTopPanelDepth(Root, 3);
        }

        public void SetClick(System.Action callBack)
        {
            CallBack = callBack;
        }

        public void SetDailyTime(float time)
        {
            dailyTime = time;
        }

        void OnUnClickBtnClick(GameObject go)
        {
            if (CallBack != null)
            {
                CallBack.Invoke();
                // The callback is cleared after it runs, so further clicks only log until SetClick
                // is called again.
                CallBack = null;
            }
            else
            {
                Debuger.Log("OnUnClickBtnClick");
            }
            
        }

        public void Reset()
        {
            isReset = true;
            dailyTime = 0;
            StopWait();
        }

        private void StopWait()
        {
            if (waitCoroutine != null)
            {
                Game.Ins.StopCoroutine(waitCoroutine);
                waitCoroutine = null;
            }
        }

        System.Collections.IEnumerator Wait()
        {
            // The delay is read when the wait starts and reset to 0 afterwards. The next show
            // therefore has no timeout unless SetDailyTime runs again.
            yield return new WaitForSeconds(dailyTime);
            dailyTime = 0;
            // The hide is skipped if Reset ran after this wait began.
            if (!isReset)
            {
                SetVisible(false);
            }
        }

    }
}
