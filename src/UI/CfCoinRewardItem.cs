/*
 * Drives one row of the CfCoin reward list, built the same way as a UICfForcesToPanel row but with
 * no red dot. The row's progress is the player's Event.CnfUseCoin.Count measured against the
 * gift's Count. Init binds the row's widgets. UpdateRewardData fills the reward slots and calls
 * UpdateState, which sets the state that OnBtnClick reads. UiCfCoinPanel creates one instance per
 * gift and may call UpdateRewardData again each time it re-sorts its list.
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

    public class CfCoinRewardItem
    {
        private UILabel TiaoJian;
        private UILabel program;
        private GameObject btn;
        private UIButton btnState;
        private UILabel btnName;
        private UISlider programSlider;
        /// <summary>
        /// Holds 1 when the target is reached and getBitValue is false for the gift's Id, 2 when it
        /// is reached and getBitValue is true, and 3 when it is not reached yet. It stays 0 until
        /// UpdateState runs, and in that case a click does nothing.
        /// </summary>
        private int state;
        private ConsumGift mData;
        /// <summary>
        /// Holds five slots, so a gift must carry no more than five rewards.
        /// </summary>
        private BagItem[] items = new BagItem[5];

        public void Init(GameObject obj, UIEventListener.BoolDelegate c)
        {
            for (int i = 0; i < 5; i++)
            {
                // Every slot shares the panel's press handler, which looks up the slot's BagItem
                // data for tips.
                this.items[i] = PanelTools.Find<BagItem>(obj, "Reward/UiBagItem" + (i + 1));
                UIEventListener.Get(this.items[i].gameObject).onPress = c;
            }
            this.TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
            this.program = PanelTools.Find<UILabel>(obj, "JinDu/Shu");
            this.btn = PanelTools.Find(obj, "Button");
            this.btnName = PanelTools.Find<UILabel>(this.btn, "Label");
            this.btnState = this.btn.GetComponent<UIButton>();
            this.programSlider = PanelTools.Find<UISlider>(obj, "JinDu");
            UIEventListener.Get(this.btn).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick);
        }

        private void OnBtnClick(GameObject go)
        {
            switch (this.state)
            {
                // Registers the panel's UpdateList with the activity data first, then posts
                // event/cfgusecoin with this gift's Id as seqid. The reply goes to the activity
                // data's MsgBack.
                case 1:
                    PanelManage.me.GetPanel<UiCfCoinPanel>(UI.PanelID.CfCoinRewardPanel).SetCallBack();
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/cfgusecoin", new MsgCallBackHandler(DataMgr.DataManager.getNewActivityData().MsgBack), false, new UrlParam[] { UrlParam.GenParams("seqid", this.mData.Id) });
                    break;

                case 2:
                    break;

                case 3:
                    PanelManage.me.GetPanel<UiCfCoinPanel>(UI.PanelID.CfCoinRewardPanel).ClosePanel();
                    PanelManage.me.GetPanel<UiMain>(UI.PanelID.MainPanel).OnShowCall(null);
                    break;
            }
        }

        public void UpdateRewardData(ConsumGift data)
        {
            this.mData = data;
            // Resets all five slots, because the loop below touches only as many slots as the gift
            // has rewards.
            for (int i = 0; i < 5; i++)
            {
                this.items[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < data.Reward.Length; j++)
            {
                this.UpdateShow(j, Utils.RewardItem(data.Reward[j]));
            }
            // Name873 serves as a format string, with the gift's Count as its single argument.
            this.TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name873), this.mData.Count);
            this.UpdateState();
        }

        public void UpdateState()
        {
            // The label shows raw numbers with no power formatting, for example "3/5".
            this.program.text = Singleton<UserData>.me.player.Event.CnfUseCoin.Count + "/" + this.mData.Count;
            // With Count 5, a coin count of 5 or more gives state 1 (or 2 when getBitValue is
            // true). A count of 3 gives state 3.
            if (Singleton<UserData>.me.player.Event.CnfUseCoin.Count >= this.mData.Count)
            {
                this.state = 1;
                if (Utils.getBitValue(this.mData.Id, (int) Singleton<UserData>.me.player.Event.CnfUseCoin.Bit))
                {
                    this.state = 2;
                }
            }
            else
            {
                this.state = 3;
            }
            // Everything is hidden before the switch. In state 3 only the slider returns and the
            // button stays hidden.
            this.programSlider.gameObject.SetActive(false);
            this.btn.gameObject.SetActive(false);
            switch (this.state)
            {
                case 1:
                    this.btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
                    this.btnState.normalSprite = "Button14";
                    this.btn.gameObject.SetActive(true);
                    break;

                case 2:
                    this.btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
                    this.btnState.normalSprite = "ButtonHui";
                    this.btn.gameObject.SetActive(true);
                    break;

                case 3:
                    this.programSlider.gameObject.SetActive(true);
                    // For example, 3 of 5 gives 0.6.
                    this.programSlider.value = ((float) Singleton<UserData>.me.player.Event.CnfUseCoin.Count) / ((float) this.mData.Count);
                    break;
            }
        }

        private void UpdateShow(int i, Item itemData)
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
