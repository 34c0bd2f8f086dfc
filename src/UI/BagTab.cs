/*
 * Drives one bag category tab. Init caches the tab's normal and highlight states, red dot and
 * labels under its root, and hooks its click. UpdateShow binds a filter and a list position, and
 * SetSate swaps the visuals. A click passes the tab's position to the owner's handler and records
 * it in UiBagData.me.bagIndex.
 */
using UnityEngine;
using UI;

using Client.Data;
using Common;

namespace UI
{
    public class BagTab
    {
        public GameObject Root;

        GameObject mNormalState;
        GameObject mSelectState;
        GameObject mRedPoint;

        private UILabel typeName;
        private UILabel typeName1;
        private UiBagData.ListArea.Filter filterType;
        public delegate void BtnClickHandle(int index);
        public BtnClickHandle _clickHandle;

        private int listIndex;

        public void Init(GameObject root, BtnClickHandle click)
        {
            Root = root;
            mNormalState = PanelTools.Find(root, "Animation/SlicedSprite");
            mSelectState = PanelTools.Find(root, "Animation/Highlight");
            mRedPoint = PanelTools.Find(root, "RedPoint");
            typeName = PanelTools.Find<UILabel>(root, "Animation/SlicedSprite/Label");
            typeName1 = PanelTools.Find<UILabel>(root, "Animation/Highlight/Label");
            _clickHandle = click;
            UIEventListener.Get(Root).onClick = ClickHandle;
        }

        private void ClickHandle(GameObject go)
        {
            if (_clickHandle!=null)
            {
                _clickHandle(listIndex);
                // bagIndex is written only when a handler exists, and only after the handler has
                // run.
                UiBagData.me.bagIndex = listIndex;
            }
        }

        public void UpdateShow(UiBagData.ListArea.Filter filter, int index)
        {
            filterType = filter;
            // filterType is assigned first because SetRed reads it.
            SetRed();
            listIndex = index;
            // Both labels get the same name, so the text matches in either state.
            typeName1.text=typeName.text=UiBagData.me.GetTabName(filter);
        }

        public void SetSate(bool b)
        {
            mNormalState.SetActive(!b);
            mSelectState.SetActive(b);
        }

        public void SetActive(bool isActive)
        {
            Root.SetActive(isActive);
        }

        public void SetRed()
        {
            bool isRed = UiBagData.me.GetIsRed(filterType);
            mRedPoint.SetActive(isRed);
        }
    }
}
