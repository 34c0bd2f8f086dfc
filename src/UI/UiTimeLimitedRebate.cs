/*
 * Shows a time-limited cash product chosen by the selected activity id: its title, background,
 * price and gift items, plus a buy button that is enabled only after the server reports remaining
 * stock above zero. UpdateUI fills the panel and ends by requesting the remaining count, and
 * onCheck applies the reply. While the panel is shown it listens for ACK_CASHPRODUCT_SEND. On that
 * event it loads the product's gifts into the mail item list and switches to the mail reward
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using UnityEngine.UI;
using Net;
using Net.Data;
using Client.Data;
using DataMgr;
using Item = Client.Data.Item;

namespace UI
{
    public class UiTimeLimitedRebate : PanelBase
    {
        public GameObject buyBtn;
        public GameObject sellOut;
        public UITexture bg;
        public UILabel titleTxt;
        public GameObject scroll;
        public UILabel buyNum;
        public UILabel leftTimes;
        public List<GameObject> itemArr;
        /// <summary>
        /// Set by UpdateUI to the selected id. OnCardProductEvent ignores the event until this has
        /// been set.
        /// </summary>
        string productId;
        public int ProductID;
        public float Price;
        PanelID id = PanelID.TimeLimitedRebate;
        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return "UiTimeLimitedRebate.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            itemArr = new List<GameObject>();
            bg = PanelTools.Find<UITexture>(Root, "Bg/tu");
            titleTxt = PanelTools.Find<UILabel>(Root, "Bg/WenZi");
            scroll = PanelTools.Find(Root, "scrollview");
            buyBtn = PanelTools.Find(Root, "clickBtn");
            UIEventListener.Get(buyBtn).onClick = null;
            leftTimes = PanelTools.Find<UILabel>(Root, "decribe/num");
            buyNum = PanelTools.Find<UILabel>(Root, "clickBtn/num");
            sellOut = PanelTools.Find(Root, "sellOut");
            sellOut.SetActive(false);
            // The buy button stays hidden, with no handler, until onCheck confirms there is stock.
            buyBtn.SetActive(false);
            UIEventListener.Get(buyBtn).onClick = null;
        }

        void UpdateUI()
        {
            Singleton<GameUIManager>.me.SetUIPanelDepth(scroll);
            string activeId = DataManager.getAllActivityData().GetSelectID();
            productId = activeId;
            CashProductData data =  DataManager.getAllActivityData().GetCashProductTableData(activeId);

            titleTxt.text = data.TitleName;
            // The texture is loaded from Resources under UiTexUseCode/Activity/ followed by the
            // table's TitleBgName.
            bg.mainTexture = Resources.Load<Texture>("UiTexUseCode/Activity/" + data.TitleBgName);
            ProductID = data.ProductId;
            Price = data.Price;
            // A Price of 6 is shown as "#6".
            buyNum.text = "#" + Price;
            CreateItemList(data);
            // Must run after ProductID is assigned, because the request carries that id.
            OnCheckRebate();
        }

        void CreateItemList(CashProductData _activityData)
        {
            ClearItems();

            List<Gift> gift = DataManager.getAllActivityData().GetGifts(_activityData);
            
            for (int i = 0; i < gift.Count; i++)
            {
                GameObject go = null;
                Item itemdata = DataManager.getAllActivityData().CreateItemByGift(gift[i]);
                // Gifts that yield no item are skipped, but x still uses i. If the second gift is
                // skipped, the third sits at x = 220 and a gap remains.
                if (itemdata != null)
                {
                    go = PanelTools.AddChild(scroll, Game.Ins.mBagItemPrefab);
                    UIEventListener.Get(go).onPress = DataManager.getAllActivityData().onPressTips;
                    go.GetComponent<BagItem>().InitShow(itemdata, true, BagItem.BagItemPanelType.Default);
                    go.transform.localPosition = new Vector3(110 * i, 2, 0);
                    go.transform.localScale = Vector3.one*1.1f;
                    itemArr.Add(go);
                }
            }
        }

        void ClearItems()
        {
            for (int i = 0; i < itemArr.Count; i++)
            {
                GameObject item = itemArr[i];
                GameObject.Destroy(item);
            }
            itemArr.Clear();
        }

        public void OnBuyLifeTimeMember(GameObject go)
        {
            // The product is looked up again from the current selection at click time, not from
            // productId.
            string activeId = DataManager.getAllActivityData().GetSelectID();
            CashProductData data = DataManager.getAllActivityData().GetCashProductTableData(activeId);
            DataManager.getVipData().PayForProduct(data);
        }

        public void OnCheckRebate()
        {
            HttpMgr.me.SendMsg("/cashproduct/remain", onCheck, false, UrlParam.GenParams("ProductId", ProductID));
        }

        public void onCheck(List<MsgData> ListData)
        {
            for (int i = 0; i < ListData.Count; i++)
            {
                int msgId = ListData[i].MsgId;
                // Only the remain acknowledgement is handled; any other message in the batch is
                // ignored.
                if (msgId == (int)MsgId.ACK_CASHPRODUCT_GETREMAIN)
                {
                    CashProductRemainData res = MsgJson.JsonDeserializeObject<CashProductRemainData>(ListData[i].Data);
                    leftTimes.text = res.Remain;
                    // A remain of zero or less shows the sold-out marker and removes the buy
                    // handler. A Remain that is not an integer makes int.Parse throw.
                    if(int.Parse(res.Remain) > 0)
                    {
                        sellOut.SetActive(false);
                        buyBtn.SetActive(true);
                        UIEventListener.Get(buyBtn).onClick = OnBuyLifeTimeMember;
                    }
                    else
                    {
                        buyBtn.SetActive(false);
                        UIEventListener.Get(buyBtn).onClick = null;
                        sellOut.SetActive(true);
                    }
                }
            }
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateUI();
            // Paired with UnRegister in onHide, so the purchase event is handled only while the
            // panel is shown.
            Register();
        }

        protected override void onHide()
        {
            base.onHide();
            UnRegister();
        }

        void Register()
        {
            DataTriggerMgr.me.RegTriggerSub(MsgId.ACK_CASHPRODUCT_SEND, OnCardProductEvent);
        }

        void UnRegister()
        {
            DataTriggerMgr.me.UnregTriggerSub(MsgId.ACK_CASHPRODUCT_SEND, OnCardProductEvent);
        }

        void OnCardProductEvent(string json)
        {
            if (productId == null)
            {
                return;
            }
            AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);
            // Both lists are emptied first so that the reward panel, refreshed below, starts from
            // only this product's gifts.
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();

            CashProductData data = DataManager.getAllActivityData().GetCashProductTableData(productId);
            List<Gift> gift = DataManager.getAllActivityData().GetGifts(data);
            for (int i = 0; i < gift.Count; i++)
            {
                Item item = DataManager.getAllActivityData().CreateItemByGift(gift[i]);
                Utils.AddToArrayList(item, DataManager.getMailData().mItemList, false);
            }

            //给个界面显示获取奖励列表
            UIMailReward panel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            // ClearUI and then UpdateUIList are called to rebuild the reward panel from the list
            // just filled, before it is switched in.
            panel.ClearUI();
            panel.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
        }
    }
}
