/*
 * Switches a task tab button between two child visuals, showing exactly one of them for the
 * selected or unselected state.
 */
using UnityEngine;

namespace UI
{
    public class TaskTabBtn : MonoBehaviour
    {
        private GameObject mNormalState;
        private GameObject mSelectState;
        public int id;

        private void Awake()
        {
            mNormalState = PanelTools.FindChild(this.gameObject, "WeiXuanZhong");
            mSelectState = PanelTools.FindChild(this.gameObject, "XuanZhong");
        }

        /// <summary>
        /// Relies on the two children found in Awake; b true shows the selected child and hides the
        /// normal one.
        /// </summary>
        public void SetSate(bool b)
        {
            mNormalState.SetActive(!b);
            mSelectState.SetActive(b);
        }
    }


}
