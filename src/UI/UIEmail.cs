/*
 * Mail list panel. On show it asks the mail data for mail, and UpdateUiList then builds one row
 * per entry in mMails from the row prefab (prefabs[1]). Rows are tracked in mGameObjectList so
 * that ClearUI can destroy them. Buttons send delete-all, claim-all or per-mail claim requests,
 * and closing the panel refreshes the main panel's red point.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;
using DataMgr;
using Net.Data;
using Client.Data;

namespace UI
{
    public class UIEmail : PanelBase
    {
        GameObject mMailItem;
        GameObject mGridParent;
        UIScrollView mScrollView;
        GameObject WuYouJian;
        List<GameObject> mGameObjectList;
        private const PanelID id = PanelID.EmailPanel;
        public override string GetResPath()
        {
            return "UiEmailMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.EmailPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mGameObjectList = new List<GameObject>();
            mMailItem = prefabs[1];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            mGridParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            WuYouJian = PanelTools.FindChild(Root, "WuYouJian");
            mGridParent.GetComponent<UIGrid>().enabled = true;
            UIEventListener.Get(PanelTools.FindChild(Root, "YiJianShanChu")).onClick = OnAllDelMaiHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "YiJianLingQu")).onClick = OnGetAllMailhandle;
            SetVisible(false);
        }

        void OnAllDelMaiHandle(GameObject go)
        {
            // With no mail, only a tip is shown and no request is sent.
            if (DataMgr.DataManager.getMailData().mMails.Count == 0)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name303), 2);//无邮件
                return;
            }
            DataMgr.DataManager.getMailData().SendDelMailMsg();
        }

        void OnGetAllMailhandle(GameObject go)
        {
            // A single claim-all request is sent as soon as any mail has an attachment, and the
            // tip is shown only when none has one.
            for (int i = 0; i < DataMgr.DataManager.getMailData().mMails.Count; i++)
            {
                if (DataMgr.DataManager.getMailData().mMails[i].IsHaveAdd)
                {
                    DataMgr.DataManager.getMailData().SendGoMailMsg();
                    return;
                }
            }
            GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name304), 2);//没有物品
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));
            DataMgr.DataManager.getMailData().SendGetMailMsg();
        }

        public void ResetScrollViewPos()
        {
            // Puts the scroll view back at its start: the view at y 226, with the opposite clip
            // offset of -226.
            mScrollView.transform.localPosition = new Vector3(0, 226, 0);
            mScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -226);
        }

        public void ClearUI()
        {
            PanelTools.DestroyGameObject(mGameObjectList);
            mGameObjectList.Clear();

        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).RefreshRedPoint();
        }

        /// <summary>
        /// Appends rows without removing old ones, so ClearUI must run first or earlier rows
        /// remain.
        /// </summary>
        public void UpdateUiList()
        {
            if (DataMgr.DataManager.getMailData().mMails.Count == 0)
            {
                WuYouJian.SetActive(true);
            }
            else
            {
                WuYouJian.SetActive(false);
            }
            for (int i = 0; i < DataMgr.DataManager.getMailData().mMails.Count; i++)
            {
                GameObject _mailItem = PanelTools.AddChild(mGridParent, mMailItem);
                mGameObjectList.Add(_mailItem);
                _mailItem.GetComponent<UIEmailItem>().Id = DataMgr.DataManager.getMailData().mMails[i].Id;
                // SendTime is converted through its string form and shown as yyyy-MM-dd HH:mm:ss.
                System.DateTime _dt = Utils.GetTime(DataMgr.DataManager.getMailData().mMails[i].SendTime.ToString());
                PanelTools.FindChild(_mailItem, "ShiJian").GetComponent<UILabel>().text = string.Format("{0:yyyy-MM-dd HH:mm:ss}", _dt);
                PanelTools.FindChild(_mailItem, "HuoDong").GetComponent<UILabel>().text = DataMgr.DataManager.getMailData().mMails[i].Title;
                PanelTools.FindChild(_mailItem, "FaJianRen").GetComponent<UILabel>().text = DataMgr.DataManager.getMailData().mMails[i].Content;
                GameObject _lingQu = PanelTools.FindChild(_mailItem, "LingQu");
                // The claim button appears only on mail that has an attachment.
                _lingQu.SetActive(DataMgr.DataManager.getMailData().mMails[i].IsHaveAdd);
                UIEventListener.Get(PanelTools.FindChild(_mailItem, "LingQu")).onClick = OnGetMailHandle;
                // Rows are 135 units apart, so the third row sits at y -270.
                _mailItem.transform.localPosition = new Vector3(0, -135 * i, 0);
            }
            // With fewer than 4 mails, dragging the list is turned off.
            if (DataMgr.DataManager.getMailData().mMails.Count < 4)
            {
                mScrollView.enabled = false;
            }
            else
            {
                mScrollView.enabled = true;
            }
            mGridParent.GetComponent<UIGrid>().enabled = true;
            mScrollView.ResetPosition();
        }

        void OnGetMailHandle(GameObject go)
        {
            // The Id is read from the button's parent, so LingQu must stay a direct child of the
            // row.
            int _id = go.transform.parent.GetComponent<UIEmailItem>().Id;
            DataMgr.DataManager.getMailData().SendReadMailMsg(_id);
        }

        
    }
}
