/*
 * Plays the opening title sequence. Initimp instantiates five title prefabs as hidden children and
 * keeps each one that has a TitlePartCtrl. onShow starts from index 0 with looping background
 * music. Each update drives only the current controller; when it reports IsEnd, it is hidden and
 * the next one is activated. Running past the last part, or pressing the next button, calls
 * ProcessEnd. ProcessEnd hands over to the fake-text panel, whose finish callback switches the
 * scene and releases this panel and its bundle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UiTitles : PanelBase
	{
		private const PanelID id = PanelID.StartTitles;

        /// <summary>
        /// This flag and m_bEndShow gate update, so titles advance only after onShow and before
        /// ProcessEnd.
        /// </summary>
        private bool m_bStartShow = false;

        private bool m_bEndShow = false;

        // 当前要显示的文字索引
        private int m_curTitleIndex = 0;
        /// <summary>
        /// Set only when loading from bundles; ResUnload releases it and clears it to null.
        /// </summary>
        private SimpleResource m_AllTitlesRes;
        private List<TitlePartCtrl> m_listTitleCtrls = new List<TitlePartCtrl>();
        public UiTitles()
		{
		}

        public override string GetResPath()
        {
            return "UiTitles.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.StartTitles;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            SetVisible(false);
            // Clearing first means the list holds only the controllers created by this
            // initialisation.
            m_listTitleCtrls.Clear();
            // The order of these calls is the playback order, because controllers are appended as
            // they load.
            ProcessStartTitleObject("StartTitle01");
            ProcessStartTitleObject("StartTitle02");
            ProcessStartTitleObject("StartTitle03");
            ProcessStartTitleObject("StartTitle04");
            ProcessStartTitleObject("StartTitle05");
        }

        protected override void onShow()
        {
            base.onShow();
            m_bStartShow = true;
            m_bEndShow = false;
            m_curTitleIndex = 0;
            InitCurTitleCtrl();

            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/battle/battle3", AudioManager.ChannelName.BgMusic,
                                                        true, false);

            // The handler is assigned rather than added, so showing the panel again does not stack
            // click handlers.
            UIEventListener.Get(PanelTools.Find(Root, "AnchorBottomRight/btnNext")).onClick = OnClickHandle;
        }

        public override void update()
        {
            if (m_bStartShow == false || m_bEndShow == true)
            {
                return;
            }
            ProcessTitleUpdate();
        }

        private void ProcessStartTitleObject(string strTitle)
        {
            GameObject objStartTitle = null;
            // In bundle mode, each call fetches the shared StartTitles resource and loads the
            // named asset from it. Otherwise the prefab comes from Resources under
            // UIPrefab/StartTitles.
            if (ResourceLoadConfig.IsUseBundle())
            {
                m_AllTitlesRes = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Simple, "StartTitles") as SimpleResource;
                if (m_AllTitlesRes != null)
                {
                    objStartTitle = m_AllTitlesRes.bundle.LoadAsset(strTitle) as GameObject;
                }
                else
                {
                    Debuger.Log("Error ProcessStartTitleObject:strTitle(" + strTitle + ")");
                }
            }
            else
            {
                objStartTitle = Resources.Load<GameObject>("UIPrefab/StartTitles/" + strTitle);
            }

            GameObject m_TitleObj = GameObject.Instantiate(objStartTitle) as GameObject;
            if (m_TitleObj != null)
            {
                PanelTools.AddChildGameObject(Root, m_TitleObj);
                TitlePartCtrl ctrl = m_TitleObj.GetComponent<TitlePartCtrl>();
                if (ctrl != null)
                {
                    m_listTitleCtrls.Add(ctrl);
                }
                // Each part starts inactive; InitCurTitleCtrl activates and initialises one part
                // at a time.
                m_TitleObj.SetActive(false);
            }
            else
            {
                Debuger.LogWarning("ProcessStartTitleObject:objStartTitle == null");
            }
        }
        private void ProcessTitleUpdate()
        {
            // The index is always valid here. Once it passes the end, InitCurTitleCtrl has already
            // set m_bEndShow, and update stops calling this method.
            TitlePartCtrl titleCurCtrl = m_listTitleCtrls[m_curTitleIndex];
            titleCurCtrl.OnUpdate(Time.deltaTime);
            if (titleCurCtrl.IsEnd() == true)
            {
                // With five parts, after the fifth ends the index becomes 5, and InitCurTitleCtrl
                // calls ProcessEnd.
                m_curTitleIndex++;
                titleCurCtrl.gameObject.SetActive(false);
                InitCurTitleCtrl();
            }
        }

        private void InitCurTitleCtrl()
        {
            if (m_curTitleIndex >= m_listTitleCtrls.Count)
            {
                ProcessEnd();
                return;
            }
            m_listTitleCtrls[m_curTitleIndex].gameObject.SetActive(true);
            m_listTitleCtrls[m_curTitleIndex].Init();
        }

        private void ProcessEnd()
        {
            m_bEndShow = true;

            // Hides this panel first, then shows the fake-text panel alone. Begin receives
            // OnStory0Finish as its completion callback.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.StartTitles, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.FakeTextPanel, null, true);

            UIFakeTextPanel fakePanel = PanelManage.me.GetPanel<UIFakeTextPanel>(PanelID.FakeTextPanel);
            fakePanel.Begin(OnStory0Finish);
        }

        // 0剧终
        private void OnStory0Finish()
        {
			// Story1.SwitchScene
			SingletonMonoBehaviour<Story1>.me.SwitchScene ();

            // Releases this panel's root, then unloads the bundle with Unload(false), which leaves
            // objects already instantiated from it in place.
            PanelManage.ReleaseSingle(PanelID.StartTitles, PanelManage.me.GetPanel<UiTitles>(PanelID.StartTitles).Root);
            ResUnload();
        }

        private bool IsMouseDown()
        {
            bool bRet = false;
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 0)
                {
                    Touch touchTest = Input.GetTouch(0);
                    if (touchTest.phase == TouchPhase.Began)
                    {
                        bRet = true;
                    }
                }
            }
            else
            {
                if (Input.GetButton("Fire1"))
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        bRet = true;
                    }
                }
            }

            return bRet;
        }

        private void ProcessNextPage()
        {
            // 在ProcessTitleUpdate中，会对下一页初始化
            if (m_curTitleIndex >= m_listTitleCtrls.Count)
            {
                return;
            }
            TitlePartCtrl titleCurCtrl = m_listTitleCtrls[m_curTitleIndex];
            titleCurCtrl.ForceEnd();
        }

		/// <summary>
		/// Logs a guide step, then ends the sequence at once, whichever part is playing.
		/// </summary>
		private void OnClickHandle(GameObject go){
            Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V5);

            ProcessEnd();
		}

        private void ResUnload()
        {
            if (m_AllTitlesRes != null)
            {
                Singleton<ResourceDownManager>.me.RemoveResource(m_AllTitlesRes);
                m_AllTitlesRes.bundle.Unload(false);
                m_AllTitlesRes = null;
            }
        }
    }
}
