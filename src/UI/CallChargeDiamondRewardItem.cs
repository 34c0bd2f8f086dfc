/*
 * Drives one row of the cumulative top-up reward list. Init binds five reward slots, a progress
 * label and slider, and a claim button from the row's GameObject, so it must run before anything
 * else touches those fields. UpdateRewardData stores the tier, fills the slots and calls
 * UpdateState. UpdateState compares the player's AllCharge.Count with NeedDiamond, and the claim
 * bit at RId, to set state. OnBtnClick acts only on that stored state, so a click reflects the
 * last UpdateState call.
 */
using UnityEngine;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using Item = Client.Data.Item;


namespace UI {
    /// <summary>
    /// 普通充值显示框
    /// </summary>
    public class CallChargeDiamondRewardItem {

        private UILabel tiaoJian;
        private UILabel program;
        private GameObject showBtn;
        private UIButton btnShow;
        private UILabel btnName;
        public RechargeRewardData mData;
        private int state;
        //1代表可领取，2代表已领取，3代表未达成
        private UISlider programSlider;
        /// <summary>
        /// Exactly five slots, one for each of the fixed fields Reward1 to Reward5.
        /// </summary>
        private BagItem[] items = new BagItem[5];

        public void Init(GameObject obj, UIEventListener.BoolDelegate press)
        {
            // Slot objects are looked up as Reward/UiBagItem1 to Reward/UiBagItem5. The same press
            // handler from the caller is attached to every slot.
            for (int i = 0; i < 5; i++) {
                items[i] = PanelTools.Find<BagItem>(obj, "Reward/UiBagItem" + (i + 1));
                UIEventListener.Get(items[i].gameObject).onPress = press;
            }
            tiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
            // The path puts this label under JinDu. Deactivating the slider's object in
            // UpdateState therefore also hides this text whenever the tier is reached.
            program=PanelTools.Find<UILabel>(obj,"JinDu/Shu");
            programSlider = PanelTools.Find<UISlider>(obj, "JinDu");
            showBtn = PanelTools.Find(obj, "Button");
            btnShow = showBtn.GetComponent<UIButton>();
            btnName=PanelTools.Find<UILabel>(showBtn,"Label");
            UIEventListener.Get(showBtn).onClick = OnBtnClick;
        }
        /// <summary>
        /// Each fixed reward field maps to one slot; a null reward hides that slot.
        /// </summary>
        public void UpdateRewardData(RechargeRewardData data)
        {
            mData = data;
            // Slot index and reward field match one to one, so Reward3 always appears in the third
            // slot.
            UpdateShow(0, Utils.RewardItem(data.Reward1));
            UpdateShow(1, Utils.RewardItem(data.Reward2));
            UpdateShow(2, Utils.RewardItem(data.Reward3));
            UpdateShow(3, Utils.RewardItem(data.Reward4));
            UpdateShow(4, Utils.RewardItem(data.Reward5));
            // The threshold is appended straight after the looked-up text, with no format
            // placeholder.
            tiaoJian.text = Singleton<StringManager>.me.GetById(StringIndex.Name960) + data.NeedDiamond;
            // State is recomputed here so that the button matches the new tier before any click.
            UpdateState();
        }

        /// <summary>
        /// Same states as the other rows, using the total charge count against NeedDiamond and the
        /// bit at RId.
        /// </summary>
        public void UpdateState()
        {
            // Shows progress as count over threshold, for example 300/500.
            program.text = Singleton<UserData>.me.player.Event.AllCharge.Count + "/" + mData.NeedDiamond;
            if (Singleton<UserData>.me.player.Event.AllCharge.Count >= mData.NeedDiamond) {
                state = 1;
                // The claimed bit is only consulted once the threshold is met, so an unreached
                // tier is state 3 whatever its bit says.
                if (Utils.getBitValue(mData.RId, (int)Singleton<UserData>.me.player.Event.AllCharge.Bit)) {
                    state = 2;
                }
            }
            else {
                state = 3;
            }
            // Both the slider and the button are hidden first, and the switch then shows the one
            // that fits the state.
            programSlider.gameObject.SetActive(false);
            showBtn.gameObject.SetActive(false);
            switch (state) {
                case 1:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
                    btnShow.normalSprite = "Button14";
                    showBtn.SetActive(true);
                    break;
                case 2:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
                    // A claimed tier keeps its button visible but grey.
                    btnShow.normalSprite = "ButtonHui";
                    showBtn.SetActive(true);
                    break;
                case 3:
                    programSlider.gameObject.SetActive(true);
                    // Both operands are cast to float so the ratio is not cut to zero by integer
                    // division, for example 300/500 gives 0.6.
                    programSlider.value = (float)Singleton<UserData>.me.player.Event.AllCharge.Count/(float)mData.NeedDiamond;
                    break;
            }
        }

        /// <summary>
        /// A null item hides its slot, so a tier with fewer rewards shows fewer slots.
        /// </summary>
        private void UpdateShow(int i, Item itemData)
        {
            if (itemData != null) {
                items[i].gameObject.SetActive(true);
                items[i].InitShow(itemData, true, BagItem.BagItemPanelType.Default);
            }
            else {
                items[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// There is no branch for state 3, so clicking a tier that has not been reached does
        /// nothing.
        /// </summary>
        private void OnBtnClick(GameObject go)
        {
            switch (state) {
                case 1:
                    // The total-recharge panel's SetCallBack runs before the request is sent.
                    PanelManage.me.GetPanel<UIDiamondRewardTotal>(PanelID.DiamondRechargeTotal).SetCallBack();
                // The claim request also sends the tier's RewardParam together with its id.
                HttpMgr.me.SendMsg("event/charge", DataManager.getNewActivityData().MsgBack, false,UrlParam.GenParams("seqid", mData.RId),UrlParam.GenParams("rewardParam",mData.RewardParam));
                    break;
                // A claimed tier ignores clicks.
                case 2:
                    break;
            }
        }
    }
}
