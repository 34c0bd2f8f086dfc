/*
 * Drives one row of the coin-call reward list from a UseCoinRewardData record. Its five reward
 * fields map one to one onto five slots, and the player's Event.UseCoin.Count is compared with the
 * record's NeedCoin. Init binds the widgets. UpdateRewardData fills the slots and calls
 * UpdateState. UpdateState sets the state, which OnBtnClick acts on only when the reward is ready
 * to be taken.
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

    public class CoinCallRewardItem
    {
        private UILabel TiaoJian;
        private UILabel program;
        private GameObject btn;
        private UIButton btnState;
        /// <summary>
        /// The record behind this row. RId identifies it in both the request and the getBitValue
        /// check, and NeedCoin is its target.
        /// </summary>
        private UseCoinRewardData mData;
        private UILabel btnName;
        private UISlider programSlider;
        /// <summary>
        /// Holds 1 for ready (target reached and getBitValue false for RId), 2 when getBitValue is
        /// true, and 3 when the target is not reached.
        /// </summary>
        private int state;
        private BagItem[] items = new BagItem[5];

        public void Init(GameObject obj, UIEventListener.BoolDelegate c)
        {
            for (int i = 0; i < 5; i++)
            {
                // Slots are found as UiBagItem1 to UiBagItem5 under Reward, and each gets the
                // caller's press handler.
                this.items[i] = PanelTools.Find<BagItem>(obj, "Reward/UiBagItem" + (i + 1));
                UIEventListener.Get(this.items[i].gameObject).onPress = c;
            }
            this.TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
            this.program = PanelTools.Find<UILabel>(obj, "JinDu/Shu");
            this.programSlider = PanelTools.Find<UISlider>(obj, "JinDu");
            this.btn = PanelTools.Find(obj, "Button");
            this.btnName = PanelTools.Find<UILabel>(this.btn, "Label");
            this.btnState = this.btn.GetComponent<UIButton>();
            UIEventListener.Get(this.btn).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick);
        }

        private void OnBtnClick(GameObject go)
        {
            switch (this.state)
            {
                // Registers the panel's refresh before posting event/usecoin. Unlike the other
                // rows, it sends both RId as seqid and the record's RewardParam.
                case 1:
                    PanelManage.me.GetPanel<UiCoinCallReward>(UI.PanelID.CoinCallReward).SetCallBack();
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/usecoin", new MsgCallBackHandler(DataMgr.DataManager.getNewActivityData().MsgBack), false, new UrlParam[] { UrlParam.GenParams("seqid", this.mData.RId), UrlParam.GenParams("rewardParam", this.mData.RewardParam) });
                    break;

                // In states 2 and 3 the click is ignored.
                case 2:
                    break;

                case 3:
                    break;
            }
        }

        public void UpdateRewardData(UseCoinRewardData data)
        {
            this.mData = data;
            // Each slot is set explicitly from its own field, so no prior hide pass is needed. A
            // reward that gives no item leaves its slot hidden.
            this.UpdateShow(0, Utils.RewardItem(data.Reward1));
            this.UpdateShow(1, Utils.RewardItem(data.Reward2));
            this.UpdateShow(2, Utils.RewardItem(data.Reward3));
            this.UpdateShow(3, Utils.RewardItem(data.Reward4));
            this.UpdateShow(4, Utils.RewardItem(data.Reward5));
            // Name873 is formatted with NeedCoin as the target amount.
            this.TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name873), data.NeedCoin);
            this.UpdateState();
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

        public void UpdateState()
        {
            // The label reads as raw numbers, such as "40/100".
            this.program.text = Singleton<UserData>.me.player.Event.UseCoin.Count + "/" + this.mData.NeedCoin;
            // With NeedCoin 100, a count of 120 gives state 1, or state 2 if getBitValue is true
            // for RId. A count of 40 gives state 3.
            if (Singleton<UserData>.me.player.Event.UseCoin.Count >= this.mData.NeedCoin)
            {
                this.state = 1;
                if (Utils.getBitValue(this.mData.RId, (int) Singleton<UserData>.me.player.Event.UseCoin.Bit))
                {
                    this.state = 2;
                }
            }
            else
            {
                this.state = 3;
            }
            // The slider and button are hidden before the switch. In state 3 only the slider comes
            // back.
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
                    // For example, 40 of 100 gives 0.4.
                    this.programSlider.value = ((float) Singleton<UserData>.me.player.Event.UseCoin.Count) / ((float) this.mData.NeedCoin);
                    break;
            }
        }
    }
}
