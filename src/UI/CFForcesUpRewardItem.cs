/*
 * Drives one row of the CFForcesUp reward list. Init binds the row's five reward slots, label,
 * progress slider and button from a prefab instance. UpdateRewardData then fills the row from a
 * ConsumGift and chooses a button state. Progress is the player's HistoryFp minus the
 * CnfFightUp.Count baseline, compared with the gift's Count. A set bit for the gift Id in
 * CnfFightUp.Bit marks the gift as claimed. The chosen state is kept in a field, so OnBtnClick
 * either sends the claim request, does nothing, or closes the panel and returns to the main panel.
 */
using System;
using System.Linq;
using UnityEngine;
using UI;
using Net;
using Net.Data;
using Common;
using Client.Data;
using Item = Client.Data.Item;

namespace UI
{
    public class CFForcesUpRewardItem
    {
        private UILabel TiaoJian;

        private UILabel program;

        /// <summary>
        /// Exactly five slots, matched by Init to Reward/UiBagItem1 to UiBagItem5; UpdateShow
        /// indexes this array by reward position, so a gift's Reward array is expected to hold at
        /// most five entries.
        /// </summary>
        private BagItem[] items = new BagItem[5];
        private GameObject btn;
        private UIButton btnState;
        private UILabel btnName;
        private UISlider programSlider;
        /// <summary>
        /// 1 means claimable, 2 means already claimed, 3 means target not reached; set by
        /// UpdateState and read by OnBtnClick, so a click acts on the state of the last refresh.
        /// </summary>
        private int state;
        private ConsumGift mData;
        private GameObject redPoint;

        /// <summary>
        /// Must run before UpdateRewardData, because every field used there is looked up here; c is
        /// attached as the press handler of each reward slot.
        /// </summary>
        public void Init(GameObject obj, UIEventListener.BoolDelegate c)
        {
            for (int i = 0; i < 5; i++)
            {
                items[i] = PanelTools.Find<BagItem>(obj, "Reward/UiBagItem" + (i + 1));
                UIEventListener.Get(items[i].gameObject).onPress = c;
            }

            TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
            program = PanelTools.Find<UILabel>(obj, "JinDu/Shu");
            btn = PanelTools.Find(obj,"Button");
            btnName = PanelTools.Find<UILabel>(btn, "Label");
            btnState = btn.GetComponent<UIButton>();
            programSlider = PanelTools.Find<UISlider>(obj, "JinDu");

            redPoint = PanelTools.Find(btn, "HongDian");
            redPoint.SetActive(false);
            UIEventListener.Get(btn).onClick = OnBtnClick;
        }


        public void UpdateRewardData(ConsumGift data)
        {
            mData = data;
            // All slots are hidden first so a gift with fewer rewards than the previous one leaves
            // no stale icons; UpdateShow then re-enables only the slots whose reward resolves to
            // an item.
            for (int i = 0; i < 5; i++)
            {
                items[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < data.Reward.Length; j++)
            {
                UpdateShow(j, Utils.RewardItem(data.Reward[j]));
            }
            TiaoJian.text = Singleton<StringManager>.me.GetById(StringIndex.Name1131) + mData.Count.ToString();
            UpdateState();

        }

        /// <summary>
        /// 状态刷新
        /// </summary>
        void UpdateState()
        {
            // Progress counts from the baseline in CnfFightUp.Count, e.g. HistoryFp 15000 with
            // baseline 12000 gives 3000, shown as 3000/Count.
            int count = Singleton<UserData>.me.player.HistoryFp - Singleton<UserData>.me.player.Event.CnfFightUp.Count;
            program.text = count + "/" + mData.Count;

            // Strictly greater: with Count 3000 and progress exactly 3000 the row falls to state
            // 3.
            if (count > mData.Count)
            {
                state = 1;

                // The gift Id is used as a bit position in the Bit value; a set bit turns a
                // reachable gift into state 2.
                if (Utils.getBitValue(mData.Id, (int)Singleton<UserData>.me.player.Event.CnfFightUp.Bit))
                {
                    state = 2;
                }

            }
            else
            {
                state = 3;
            }
            // Slider and button start hidden and each case turns on only what it needs: states 1
            // and 2 show the button, state 3 shows only the slider.
            programSlider.gameObject.SetActive(false);
            btn.gameObject.SetActive(false);
            switch (state)
            {
                case 1:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
                    btnState.normalSprite = "Button14";
                    btn.gameObject.SetActive(true);
                    redPoint.SetActive(true);
                    break;
                case 2:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
                    btnState.normalSprite = "ButtonHui";
                    btn.gameObject.SetActive(true);
                    redPoint.SetActive(false);
                    break;
                case 3:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name867);
                    btnState.normalSprite = "Button14";
                    programSlider.gameObject.SetActive(true);
                    // Fraction of the target, e.g. progress 1500 with Count 3000 gives 0.5.
                    programSlider.value = (float)count / (float)mData.Count;
                    redPoint.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 更新礼物显示
        /// </summary>
        /// <param name="i"></param>
        /// <param name="itemData"></param>
        public void UpdateShow(int i, Item itemData)
        {
            // A null item leaves the slot hidden instead of showing an empty icon.
            if (itemData != null)
            {
                items[i].gameObject.SetActive(true);
                items[i].InitShow(itemData,true,BagItem.BagItemPanelType.Default);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }

        void OnBtnClick(GameObject go)
        {
            switch (state)
            {
                case 1:
                    {
                        // UpdateList is registered as the activity data's callback before the
                        // request goes out, so it is already in place when MsgBack handles the
                        // reply; the gift Id is sent as seqid.
                        PanelManage.me.GetPanel<UiCfForcesUp>(PanelID.CFForcesUpPanel).SetCallBack();
                        HttpMgr.me.SendMsg("event/fightupreward", DataMgr.DataManager.getNewActivityData().MsgBack, false, UrlParam.GenParams("seqid", mData.Id));
                        break;
                    }
                case 2://不做处理
                    {
                        break;
                    }
                case 3:
                    {
                        // Closes this activity panel and the action panel, then opens the main
                        // panel's OnShowCall with no argument.
                        PanelManage.me.GetPanel<UiCfForcesUp>(PanelID.CFForcesUpPanel).ClosePanel();
                        PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).OnShowCall(null);
                        break;
                    }
            }

        }
    }
}
