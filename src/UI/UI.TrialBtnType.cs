/*
 * Binds a click listener on a game object so one callback receives a fixed index, letting a single
 * handler serve several buttons.
 */
namespace UI {
    using System;
    using UnityEngine;

    internal class TrialBtnType
    {
        private Action<int> m_callBack;
        private int m_index;

        public TrialBtnType(GameObject go, int index, Action<int> callBack)
        {
            this.m_callBack = callBack;
            this.m_index = index;
            // Assigning onClick replaces any click handler already set on this object.
            UIEventListener.Get(go).onClick = new UIEventListener.VoidDelegate(this.onClickHandle);
        }

        private void onClickHandle(GameObject go)
        {
            if (this.m_callBack != null)
            {
                this.m_callBack(this.m_index);
            }
        }
    }
}
