/*
 * Shows a chat panel with three tabs (world, Labour and system) and rebuilds the message list for
 * whichever tab is selected. The selected tab is stored as the shared chat data's state (0 world,
 * 1 Labour, 2 system), and OnSendClick branches on that same value. Each Update method destroys
 * the old rows, creates one row per message through AddChatRegist, and springs the list to its
 * newest row when that channel's flag or isUpdate is set. onShow hands IsUpdate to the main UI
 * data and opens the world tab; onHide clears that hand-off. IsUpdate reads the current scroll
 * position, so the list follows new messages only while scrolling is off or the view is already
 * near the bottom.
 */
using System;
using System.Collections.Generic;
using DataMgr;
using UnityEngine;

namespace UI
{
    public class UIChat : PanelBase
    {
        public override string GetResPath()
        {
            return "UiChatMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChatPanel;
        }

        #region UI

        private UIInput input;

        private UISprite ShijieBtnNormal; //世界按钮
        private UISprite ShijieBtnXuanZhong; //世界选中按钮

        private UISprite LabourBtnNormal; //公会按钮
        private UISprite LabourBtnXuanZhong; //公会选中按钮

        private UIScrollView ScrollView;
        private GameObject Grid;
        private GameObject GonghuiGo; //公会按钮
        private GameObject ItemPrefab;
        private GameObject systemSelect;
        private GameObject systemNoSelect;

        /// <summary>
        /// Cooldown for world messages. coolTime starts at 0, so the first world send always
        /// passes; each successful send sets it to 10 seconds from startTime.
        /// </summary>
        private float startTime;
        private float coolTime;

        #endregion

        #region logic

        /// <summary>
        /// Rows created under Grid for the current tab; ClearItems destroys them all before every
        /// rebuild.
        /// </summary>
        private List<GameObject> mItems;

        /// <summary>
        /// Last result of IsUpdateStatic: true when scrolling is off or the view sits at 0.9 or
        /// more of its range. Any rebuild then springs to the bottom, even if the channel flag is
        /// clear.
        /// </summary>
        private bool isUpdate;

        private const PanelID id = PanelID.ChatPanel;

        private float m_prevStartTime;

        /// <summary>
        /// Start true so the first rebuild of each channel scrolls to the newest row. Each is
        /// cleared after springing and set again on a tab click or a send.
        /// </summary>
        private bool IsUpdateWorld = true;
        private bool IsUpdateLabour = true;
        private bool IsUpdateSystem = true;

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Index 1 is used as the row template, so at least two prefabs must be supplied.
            ItemPrefab = prefabs[1];
            mItems = new List<GameObject>();

            input = PanelTools.Find(Root, "ShuRuKuang/Input").GetComponent<UIInput>();

            ShijieBtnNormal = PanelTools.Find(Root, "AnNiu/ShiJie/Background1").GetComponent<UISprite>();
            ShijieBtnXuanZhong = PanelTools.Find(Root, "AnNiu/ShiJie/Background").GetComponent<UISprite>();
            LabourBtnNormal = PanelTools.Find(Root, "AnNiu/GongHui/Background1").GetComponent<UISprite>();
            LabourBtnXuanZhong = PanelTools.Find(Root, "AnNiu/GongHui/Background").GetComponent<UISprite>();
            
            systemNoSelect = PanelTools.Find(Root, "AnNiu/XiTong/Background1");
            systemSelect = PanelTools.Find(Root, "AnNiu/XiTong/Background");

            ScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView").GetComponent<UIScrollView>();
            Grid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            GonghuiGo = PanelTools.Find(Root, "AnNiu/GongHui");

            m_clostBtn = PanelTools.FindChild(Root, "BackSprite");

            UIEventListener.Get(PanelTools.Find(Root, "AnNiu/ShiJie").gameObject).onClick = OnWorldClick;

            UIEventListener.Get(PanelTools.Find(Root, "AnNiu/SiLiao").gameObject).onClick = OnWhisperClick;

            UIEventListener.Get(PanelTools.Find(Root, "AnNiu/XiTong").gameObject).onClick = OnSystemNoticeClick;

            UIEventListener.Get(GonghuiGo).onClick = OnLabourClick;

            UIEventListener.Get(PanelTools.Find(Root, "AnNiu/FanKui").gameObject).onClick = OnFankuiClick;

            UIEventListener.Get(PanelTools.Find(Root, "ShuRuKuang/FaSong").gameObject).onClick = OnSendClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "BackSprite").gameObject).onClick = OnBackClick;
            // Works with OnInputHandle: the limit stops input at 50 characters, and the validator
            // only warns once the label already holds 49.
            input.characterLimit = 50;
            input.onValidate = OnInputHandle;

            // When a Labour message event arrives and the player has no Labour (Id 0), the panel
            // falls back to the world tab.
            ObserverEvent.AddEventListener(SLG.eEventType.SystemLabourMessage, OnByLabourUpdate);

            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Common.GameUIManager.me.SetUIPanelDepth(ScrollView.gameObject);
            // Gives the main UI data the IsUpdate method as a delegate; onHide sets it back to
            // null.
            DataManager.getUiMainData().isUpdate = IsUpdate;
            // Every show starts on the world tab; the handler ignores its sender, so null is
            // passed.
            OnWorldClick(null);
        }

        private void OnByLabourUpdate(ObserverEventArgs args)
        {
            if (Client.Data.UserData.me.player.Labour.Id == 0)
                OnWorldClick(null);
        }

        /// <summary>
        /// Validator for each typed character. It always returns addChar unchanged, so it never
        /// rejects input; it only shows a tip when the label already has 49 or more characters.
        /// </summary>
        private char OnInputHandle(string text, int index, char addChar)
        {
            if (input.label.text.Length >= 49)
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name290), 0);
            }
            return addChar;
        }


        /// <summary>
        /// Rebuilds the world list. Rows are 120 units apart and three fit without scrolling. With
        /// 5 messages, _hang = 2 and the spring target y is 2 × 120 + 48 = 288; with 2 messages,
        /// _hang clamps to 0 and y is 48.
        /// </summary>
        public void UpdateUiWorld()
        {
            ClearItems();
            for (int i = 0; i < DataManager.getChatData().m_WordList.Count; i++)
            {
                Net.Data.ChatData tempData = DataManager.getChatData().m_WordList[i];
                AddChatRegist(i, tempData);
            }

            // Three or fewer rows leave dragging off. A disabled ScrollView also makes
            // IsUpdateStatic report true, so short lists always follow new messages.
            if (DataManager.getChatData().m_WordList.Count > 3)
            {
                ScrollView.enabled = true;
            }
            else
            {
                ScrollView.enabled = false;
            }

            if (IsUpdateWorld || isUpdate)
            {
                int _hang = DataManager.getChatData().m_WordList.Count - 3;
                _hang = _hang < 0 ? 0 : _hang;
                SpringPanel.Begin(ScrollView.gameObject, new Vector3(0.0f, _hang * 120.0f + 48.0f, 0.0f), 8);
                IsUpdateWorld = false;
            }
        }

        /// <summary>
        /// Same rebuild, scroll toggle and spring target as UpdateUiWorld, but over the Labour list
        /// and gated by IsUpdateLabour.
        /// </summary>
        public void UpdateUiLabour()
        {
            ClearItems();
            for (int i = 0; i < DataManager.getChatData().mLabourChatList.Count; i++)
            {
                Net.Data.ChatData tempData = DataManager.getChatData().mLabourChatList[i];
                AddChatRegist(i, tempData);
            }

            if (DataManager.getChatData().mLabourChatList.Count > 3)
            {
                ScrollView.enabled = true;
            }
            else
            {
                ScrollView.enabled = false;
            }

            if (IsUpdateLabour || isUpdate)
            {
                int _hang = DataManager.getChatData().mLabourChatList.Count - 3;
                _hang = _hang < 0 ? 0 : _hang;
                SpringPanel.Begin(ScrollView.gameObject, new Vector3(0.0f, _hang * 120.0f + 48.0f, 0.0f), 8);
                IsUpdateLabour = false;
            }
        }

        /// <summary>
        /// Same as UpdateUiWorld over the system list. The system tab calls it directly instead of
        /// making a request.
        /// </summary>
        public void UpdateSystemNotice()
        {
            ClearItems();
            for (int i = 0; i < DataManager.getChatData().mSystemChatList.Count; i++)
            {
                Net.Data.ChatData tempData = DataManager.getChatData().mSystemChatList[i];
                AddChatRegist(i, tempData);
            }

            if (DataManager.getChatData().mSystemChatList.Count > 3)
            {
                ScrollView.enabled = true;
            }
            else
            {
                ScrollView.enabled = false;
            }

            if (IsUpdateSystem || isUpdate)
            {
                int _hang = DataManager.getChatData().mSystemChatList.Count - 3;
                _hang = _hang < 0 ? 0 : _hang;
                SpringPanel.Begin(ScrollView.gameObject, new Vector3(0.0f, _hang * 120.0f + 48.0f, 0.0f), 8);
                IsUpdateSystem = false;
            }
        }

        protected override void onHide()
        {
            base.onHide();
            DataManager.getUiMainData().isUpdate = null;
        }

        /// <summary>
        /// Places row index at local y = -index × 120 + 14 (index 0 at 14, index 2 at -226) and x =
        /// -410. Newlines are stripped from the content so each message stays on one line.
        /// </summary>
        void AddChatRegist(int index, Net.Data.ChatData _worldChat)
        {
            GameObject _go = NGUITools.AddChild(Grid, ItemPrefab);
            mItems.Add(_go);
            _go.transform.localPosition = new Vector3(-410, -index * 120 + 14, 0);

            UIChatItem uiChatItem = _go.GetComponent<UIChatItem>();
            string content1 = _worldChat.Content.Replace("\n", string.Empty);
            uiChatItem.neiRongLabel.text = content1;
            // A negative PID marks a system sender: there is no level, the name is a fixed string,
            // the frame and head icon are fixed, and the level badge's parent is hidden.
            if (_worldChat.PID < 0)
            {
                uiChatItem.lvLabel.text = string.Empty;
                uiChatItem.nameLabel.text = StringManager.me.GetById(StringIndex.Name948);
                uiChatItem.m_sFrameHead.spriteName = "Team/Frame1000";
                // The timestamp is passed through ToString into Utils.GetTime and shown in 24-hour
                // HH:mm:ss form.
                uiChatItem.timeLabel.text = string.Format("{0:HH:mm:ss}", Utils.GetTime(_worldChat.Timestamp.ToString()));
                uiChatItem.lvLabel.transform.parent.gameObject.SetActive(false);
                ParameterDef.SetHeadAtlasAndIcon(uiChatItem.iconSp, "C4010");
            }
            else
            {
                // Shows the level badge's parent, which the system branch hides.
                uiChatItem.lvLabel.transform.parent.gameObject.SetActive(true);
                uiChatItem.lvLabel.text = _worldChat.TeamLevel.ToString();
                uiChatItem.nameLabel.text = _worldChat.Nick;
                uiChatItem.m_sFrameHead.spriteName = Client.Data.UserData.me.GetFrameHead(_worldChat.Frame);
                //左侧显示的玩家头像图标
                if (_worldChat.HeadPort == 1000 && _worldChat.Sex == 0)
                {
                    // Head port 1000 with Sex 0 sets this sprite name directly without setting an
                    // atlas. A HeadPort of 0 matches neither branch, so the prefab's icon stays.
                    uiChatItem.iconSp.spriteName = "C0000_nv";
                }
                else if (_worldChat.HeadPort != 0)
                {
                    ParameterDef.SetHeadAtlasAndIcon(uiChatItem.iconSp, Client.Data.UserData.me.GetHeadPort(_worldChat.HeadPort));
                }
                uiChatItem.timeLabel.text = string.Format("{0:HH:mm:ss}", Utils.GetTime(_worldChat.Timestamp.ToString()));
            }
        }

        void OnSendClick(GameObject go)
        {
            // In the system channel (state 2) sending does nothing.
            if (DataManager.getChatData().state == 2)
            {
                return;
            }
            if (input.value.Length < 1)
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name291), 2);
                return;
            }
            if (!string.IsNullOrEmpty(input.value))
            {
                m_prevStartTime = Time.time;
                switch (DataManager.getChatData().state)
                {
                    case 0:
                        // A debug command starts with "#" and has a space at index 1. For example,
                        // "# Name 5" splits into ["#", "Name", "5"], and element 1 names a public
                        // method on GM.me.
                        int index = input.value.IndexOf('#');
                        int index1 = input.value.IndexOf(' ');
                        if (index != -1 && index == 0 && index1 != -1 && index1 == 1)
                        {
                            string[] actionStr = input.value.Split(' ');
                            Debuger.Log("actionStr = " + actionStr.Length);
                            for (int i = 0; i < actionStr.Length; i++)
                            {
                                Debuger.Log("i = " + actionStr[i]);
                            }
                            if (actionStr.Length <= 1)
                            {
                                return;
                            }
                            var type = GM.me.GetType();
                            var methodInfo = type.GetMethod(actionStr[1]);
                            if (methodInfo != null && Debug.isDebugBuild)
                            { 
                               // Runs only in debug builds. The whole split array, including "#",
                               // becomes the argument list, so the method's parameters must match
                               // that count as strings.
                               methodInfo.Invoke(GM.me, actionStr);
                            }
                            // The input is cleared whether or not a method was found.
                            ResetinputValue();
                        }
                        else if (Time.time - startTime >= coolTime)
                        {
                            coolTime = 10.0f;
                            startTime = Time.time;
                            DataManager.getChatData().GetChatWorld(input.value);
                            ResetinputValue();
                        }
                        else
                        {
                            // Remaining wait in whole seconds, truncated. For example, 3.4 s after
                            // a send, (int)(10 - 3.4) gives 6. The input is kept so it can be sent
                            // later.
                            int state = (int)(10 - (Time.time - startTime));
                            GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name292) + string.Format(StringManager.me.GetById(StringIndex.Name293), state), 2);
                        }
                        // Set after every world attempt, including commands and blocked sends, so
                        // the next world rebuild scrolls to the bottom.
                        IsUpdateWorld = true;
                        break;
                    case 1:
                        // No cooldown is checked for the Labour channel.
                        DataManager.getChatData().GetChatLabour(input.value);
                        ResetinputValue();
                        IsUpdateLabour = true;
                        break;
                    case 2:
                        UpdateSystemNotice();
                        IsUpdateSystem = true;
                        break;
                }
            }
        }

        public void ResetinputValue()
        {
            input.label.text = string.Empty;
            input.value = null;
        }

        /// <summary>
        /// Unity's Destroy takes effect at the end of the frame, but the list is emptied at once,
        /// so new rows can be added straight away.
        /// </summary>
        void ClearItems()
        {
            for (int i = 0; i < mItems.Count; i++)
            {
                GameObject.Destroy(mItems[i]);
            }
            mItems.Clear();
        }

        /// <summary>
        /// Highlights only the world tab, then sets state 0 and the world flag before calling
        /// GetChatWorldOpen. A rebuild reached through that call therefore sees the world state and
        /// springs to the bottom.
        /// </summary>
        void OnWorldClick(GameObject go)
        {
            ShijieBtnXuanZhong.gameObject.SetActive(true);
            ShijieBtnNormal.gameObject.SetActive(false);
            LabourBtnNormal.gameObject.SetActive(true);
            LabourBtnXuanZhong.gameObject.SetActive(false);
            systemSelect.SetActive(false);
            systemNoSelect.SetActive(true);

            m_prevStartTime = Time.time;
            DataManager.getChatData().state = 0;
            IsUpdateWorld = true;
            DataManager.getChatData().GetChatWorldOpen();
        }

        /// <summary>
        /// Highlights the system tab and rebuilds from the stored system list without calling the
        /// chat data.
        /// </summary>
        void OnSystemNoticeClick(GameObject go)
        {
            ShijieBtnXuanZhong.gameObject.SetActive(false);
            ShijieBtnNormal.gameObject.SetActive(true);
            LabourBtnNormal.gameObject.SetActive(true);
            LabourBtnXuanZhong.gameObject.SetActive(false);
            systemSelect.SetActive(true);
            systemNoSelect.SetActive(false);

            DataManager.getChatData().state = 2;
            IsUpdateSystem = true;
            UpdateSystemNotice();
        }

        void OnLabourClick(GameObject go)
        {
            // Players without a Labour (Id 0) get a tip, and the tabs and state are left
            // unchanged.
            if (Client.Data.UserData.me.player.Labour.Id == 0)
            {
                PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name294),ErrorID.Def);
                return;
            }
            ShijieBtnXuanZhong.gameObject.SetActive(false);
            ShijieBtnNormal.gameObject.SetActive(true);
            LabourBtnNormal.gameObject.SetActive(false);
            LabourBtnXuanZhong.gameObject.SetActive(true);
            systemSelect.SetActive(false);
            systemNoSelect.SetActive(true);

            m_prevStartTime = Time.time;
            DataManager.getChatData().state = 1;
            IsUpdateLabour = true;
            DataManager.getChatData().GetChatLabourOpen();
        }

        void OnWhisperClick(GameObject go)
        {
        }

        void OnFankuiClick(GameObject go)
        {
        }

        public void ResetChatList()
        {
            // Moves the panel up 15 units and shifts its clip offset down 15, so the clip region
            // keeps its place.
            ScrollView.transform.localPosition = new Vector3(0.0f, 2 * 7.5f, 0.0f);
            ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -2 * 7.5f);
        }

        void OnBackClick(GameObject go)
        {
            // Slides Root to local x -1500 over one second; iTween calls OniTweenFinish on Root
            // when the move completes. The main UI chat button is shown at once, not after the
            // slide.
            iTween.MoveTo(Root, iTween.Hash("x", -1500f, "y", 0f, "time", 1f, "islocal", true, "oncomplete", "OniTweenFinish"));
            UiMain.chatBtn.SetActive(true);
        }

        /// <summary>
        /// The delegate given to the main UI data in onShow; it only refreshes isUpdate.
        /// </summary>
        public void IsUpdate()
        {
            isUpdate = IsUpdateStatic();
        }

        /// <summary>
        /// Returns the vertical scroll position from 0 to 1, where 1 is the bottom. The clip height
        /// is rounded to an even number, halved, and reduced by the soft-clip softness. Content
        /// lying below and above the view is taken as a fraction of the content height, and the
        /// result is 1 - below / (below + above). For example, with content 1000 tall, a view 400
        /// tall and 600 units hidden above, below is 0 and above is 0.6, so the result is 1.
        /// majorAxis is fixed true, so only the first arm of each ternary is used.
        /// </summary>
        float IsUpdateScrollView()
        {
            bool majorAxis = true;
            float contentTotal = 0f;
            //获取scrollview上的范围
            Bounds bound = ScrollView.bounds;
            Vector2 mMin = bound.min;
            Vector2 mMax = bound.max;

            UIPanel panel = ScrollView.GetComponent<UIPanel>();
            Vector4 clip = panel.finalClipRegion;
            int mBoundsY = Mathf.RoundToInt(clip.w);
            if ((mBoundsY & 1) != 0) mBoundsY -= 1;
            float hy = mBoundsY * 0.5f;
            hy = Mathf.Round(hy);
            if (panel.clipping == UIDrawCall.Clipping.SoftClip) hy -= panel.clipSoftness.y;
            float contentSize = mMax.y - mMin.y;
            float viewSize = hy * 2f;
            float mMinY_ = mMin.y;
            float mMaxY_ = mMax.y;
            float pMinY_ = clip.y - hy;
            float pMaxY_ = clip.y + hy;

            mMinY_ = pMinY_ - mMinY_;
            mMaxY_ -= pMaxY_;
            // Content taller than the view: hidden amounts are clamped fractions of the content
            // height. If their sum is 0.001 or less, the result is 0.
            if (viewSize < contentSize)
            {
                mMinY_ = Mathf.Clamp01(mMinY_ / contentSize);
                mMaxY_ = Mathf.Clamp01(mMaxY_ / contentSize);
                float sum = mMinY_ + mMaxY_;

                contentTotal = majorAxis ? sum > 0.001f ? 1f - mMinY_ / sum : 0f : sum > 0.001f ? mMinY_ / sum : 1f;
            }
            else
            {
                // Content fits inside the view: the distances are negated, measuring gaps instead
                // of overflow.
                mMinY_ = Mathf.Clamp01(-mMinY_ / contentSize);
                mMaxY_ = Mathf.Clamp01(-mMaxY_ / contentSize);
                float sum = mMinY_ + mMaxY_;

                contentTotal = majorAxis ? sum > 0.001f ? 1f - mMinY_ / sum : 0f : sum > 0.001f ? mMinY_ / sum : 1f;
            }
            return contentTotal;
        }


        /// <summary>
        /// Treats the list as following the newest message when scrolling is off (three rows or
        /// fewer) or the view is at 0.9 of its range or more.
        /// </summary>
        bool IsUpdateStatic()
        {
            if (!ScrollView.enabled)
                return true;
            if (IsUpdateScrollView() >= 0.9f)
                return true;
            return false;
        }

        #endregion
    }
}
