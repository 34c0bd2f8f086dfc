/*
 * Drives one row of the CfForcesTo reward list. Init binds five reward slots, a progress label and
 * slider, a button and a red dot from a row object. UpdateRewardData fills the slots from a
 * ConsumGift, then calls UpdateState, which compares the player's HistoryFp with the gift's Count
 * and picks one of three states. OnBtnClick acts on whichever state was chosen last, so Init must
 * run first and UpdateRewardData must run before any click.
 */
namespace UI
{
    using Client.Data;
    using Common;
    using DataMgr;
    using Net;
    using Net.Data;
    using System;
    using UnityEngine;
    using Item = Client.Data.Item;

    public class CFForcesToRewardItem
    {
        private UILabel TiaoJian;
        private UILabel program;
        private GameObject btn;
        private UIButton btnState;
        private UILabel btnName;
        private UISlider programSlider;
        /// <summary>
        /// Set only by UpdateState. It is 1 when HistoryFp has reached Count and getBitValue is
        /// false for the gift's Id, 2 when it has reached Count and getBitValue is true, and 3 when
        /// it is below Count.
        /// </summary>
        private int state;
        private ConsumGift mData;
        private GameObject redPoint;
        /// <summary>
        /// There are five fixed slots, and UpdateRewardData indexes them by reward position, so a
        /// gift's Reward array must hold at most five entries.
        /// </summary>
        private BagItem[] items = new BagItem[5];

        public void Init(GameObject obj, UIEventListener.BoolDelegate c)
        {
            // Slots are looked up as UiBagItem1 to UiBagItem5 under Reward, and each one gets the
            // caller's press handler so the owning panel can show item tips.
            for (int i = 0; i < 5; i++)
            {
                this.items[i] = PanelTools.Find<BagItem>(obj, "Reward/UiBagItem" + (i + 1));
                UIEventListener.Get(this.items[i].gameObject).onPress = c;
            }
            this.TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
            this.program = PanelTools.Find<UILabel>(obj, "JinDu/Shu");
            this.btn = PanelTools.Find(obj, "Button");
            this.btnName = PanelTools.Find<UILabel>(this.btn, "Label");
            this.btnState = this.btn.GetComponent<UIButton>();
            this.programSlider = PanelTools.Find<UISlider>(obj, "JinDu");
            this.redPoint = PanelTools.Find(this.btn, "HongDian");
            // The red dot starts hidden; only state 1 in UpdateState turns it on.
            this.redPoint.SetActive(false);
            UIEventListener.Get(this.btn).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick);
        }

        private void OnBtnClick(GameObject go)
        {
            switch (this.state)
            {
                // Registers the panel's list refresh with the activity data before the request for
                // this gift's Id is sent. The reply is handed to the activity data's MsgBack.
                case 1:
                    PanelManage.me.GetPanel<UICfForcesToPanel>(UI.PanelID.CfForcesToPanel).SetCallBack();
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/fightreward", new MsgCallBackHandler(DataMgr.DataManager.getNewActivityData().MsgBack), false, new UrlParam[] { UrlParam.GenParams("seqid", this.mData.Id) });
                    break;

                case 2:
                    break;

                // Closes this panel and asks the main panel to show itself again.
                case 3:
                    PanelManage.me.GetPanel<UICfForcesToPanel>(UI.PanelID.CfForcesToPanel).ClosePanel();
                    PanelManage.me.GetPanel<UiMain>(UI.PanelID.MainPanel).OnShowCall(null);
                    break;
            }
        }

        public void UpdateRewardData(ConsumGift data)
        {
            this.mData = data;
            // Every slot is hidden first so that slots past the new gift's reward count do not
            // keep items from an earlier gift.
            for (int i = 0; i < 5; i++)
            {
                this.items[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < data.Reward.Length; j++)
            {
                // UpdateShow shows a slot that holds an item and hides one whose reward gives none.
                this.UpdateShow(j, Utils.RewardItem(data.Reward[j]));
            }
            // The condition text is the Name1130 string with the raw Count appended.
            this.TiaoJian.text = Singleton<StringManager>.me.GetById(StringIndex.Name1130) + this.mData.Count.ToString();
            this.UpdateState();
        }

        private void UpdateState()
        {
            // Both sides go through getPowerStr and are shown as current/target.
            this.program.text = Client.Data.UserData.getPowerStr(Singleton<UserData>.me.player.HistoryFp) + "/" + Client.Data.UserData.getPowerStr(this.mData.Count);
            // With Count 1000, a HistoryFp of 1200 gives state 1, or state 2 if getBitValue is
            // true for Id. A HistoryFp of 800 gives state 3.
            if (Singleton<UserData>.me.player.HistoryFp >= this.mData.Count)
            {
                this.state = 1;
                if (Utils.getBitValue(this.mData.Id, (int) Singleton<UserData>.me.player.Event.CnfFight.Bit))
                {
                    this.state = 2;
                }
            }
            else
            {
                this.state = 3;
            }
            // The slider and button are hidden before the switch, so each state shows only what it
            // turns back on.
            this.programSlider.gameObject.SetActive(false);
            this.btn.gameObject.SetActive(false);
            switch (this.state)
            {
                case 1:
                    this.btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
                    this.btnState.normalSprite = "Button14";
                    this.btn.gameObject.SetActive(true);
                    this.redPoint.SetActive(true);
                    break;

                case 2:
                    this.btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
                    this.btnState.normalSprite = "ButtonHui";
                    this.btn.gameObject.SetActive(true);
                    this.redPoint.SetActive(false);
                    break;

                case 3:
                    this.btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name867);
                    this.btnState.normalSprite = "Button14";
                    this.programSlider.gameObject.SetActive(true);
                    // State 3 is chosen only while HistoryFp is under Count, so for a positive
                    // Count this fraction stays below 1. For example, 800 of 1000 gives 0.8.
                    this.programSlider.value = ((float) Singleton<UserData>.me.player.HistoryFp) / ((float) this.mData.Count);
                    this.redPoint.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// UpdateRewardData calls this with the reward's position as i, so i must be 0 to 4.
        /// </summary>
        public void UpdateShow(int i, Item itemData)
        {
            if (itemData != null)
            {
                this.items[i].gameObject.SetActive(true);
                this.items[i].InitShow(itemData, true, BagItem.BagItemPanelType.Default);
            }
            else
            {
                this.items[i].gameObject.SetActive(false);
            }
        }
    }
}
