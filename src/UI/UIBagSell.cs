/*
 * Drives a bag panel that either sells a chosen quantity of an item for coin or, for equipment
 * pieces, sends that quantity to an item-use request instead. UpdateUi must run first: it records
 * the item id, unit price and owned count, switches the texts between sell and piece mode, and
 * binds the four buttons. The minus, plus and max buttons move CurNum inside 1..TotalOwnNum, and
 * UpdateShow redraws the count and total price. The sale button posts the request, and
 * SellCallBack gathers the returned coin and items, refreshes the bag panel and hides this one.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;
using Net.Data;
using Client.Data;
using DataMgr;

namespace UI
{
    using Convert = Net.Convert;
    public class UIBagSell : PanelBase
    {

        public delegate void TabClickEvent(int id);

        public TabClickEvent SellClick = null;

        public UILabel ItemName;
        public UILabel ItemOwnNum;
        public UILabel ItemSale;
        public UILabel TotalNum;
        public UILabel PercentNum;
        public UILabel wenzi;
        public UILabel btnLab;

        public BagItem ItemIcon;
        public GameObject SellBtn;

        public GameObject DescreaseBtn;
        public GameObject IncreaseBtn;
        public GameObject MaxBtn;

        public GameObject sellSingle;
        public GameObject getMoney;

        /// <summary>
        /// Quantity chosen for the sale; UpdateUi resets it to 1 and the step buttons keep it
        /// between 1 and TotalOwnNum.
        /// </summary>
        private int CurNum = 0;
        private int TotalOwnNum = 0;
        private int ItemSell = 0;
        private int ItemId;
        private UILabel tagName;
        /// <summary>
        /// Server equip id when the shown item is a Client.Data.Equip, otherwise 0; OnClick sends
        /// nothing while it is nonzero.
        /// </summary>
        private long IsEquip = 0;
        private const PanelID id = PanelID.BagSellPanel;

        /// <summary>
        /// Picks item/use over item/sell in OnClick and decides whether SellCallBack opens the
        /// resolve result panel.
        /// </summary>
        private bool isEquipPicec = false;

        /// <summary>
        /// Filled from each server reply by SellCallBack and handed to the resolve result panel;
        /// both are reset at the start of every reply.
        /// </summary>
        private int backcoin = 0;
        private List<Net.Data.Item> backItem = new List<Net.Data.Item>();
        
        public override string GetResPath()
        {
            return "UIBagSellPanel.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.BagSellPanel;
        }

        /// <summary>
        /// Finds every widget by its child path under Root and leaves the panel hidden until
        /// UpdateUi fills it.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");

            ItemName = PanelTools.FindChild(Root, "itemName").GetComponent<UILabel>();
            ItemOwnNum = PanelTools.FindChild(Root, "OwnNum").GetComponent<UILabel>();
            ItemSale = PanelTools.Find<UILabel>(Root, "SellSingleMoney/saleLabel");
            TotalNum = PanelTools.Find<UILabel>(Root,"GetMoney/totalLabel");
            PercentNum = PanelTools.FindChild(Root, "percentLabel").GetComponent<UILabel>();
            ItemIcon = PanelTools.FindChild(Root, "UiBagItem").GetComponent<BagItem>();
            SellBtn = PanelTools.FindChild(Root, "SaleBtn");
            DescreaseBtn = PanelTools.FindChild(Root,"DecreaseBtn");
            IncreaseBtn = PanelTools.FindChild(Root,"IncreaseBtn");
            MaxBtn = PanelTools.FindChild(Root,"MaxBtn");

            sellSingle = PanelTools.Find(Root,"SellSingleMoney");
            getMoney = PanelTools.Find(Root,"GetMoney");

            wenzi = PanelTools.Find<UILabel>(Root, "Bg/WenZi");
            tagName = PanelTools.Find<UILabel>(Root, "Bg/Label");
            btnLab = PanelTools.Find<UILabel>(Root, "SaleBtn/Animation/Label");

            SetVisible(false);
        }

        protected override void OnCloseBtnClick(UnityEngine.GameObject go)
        {
            SetVisible(false);
        }

        /// <summary>
        /// Unit price and owned count arrive as text and go through int.Parse, so non-numeric text
        /// throws before any label is updated.
        /// </summary>
        public void UpdateUi(string ItemName, string ItemSale, string ItemOwnNum, Client.Data.Item dicData)
        {
            ItemId = dicData.item.Id;
            Client.Data.Equip Eg = dicData as Client.Data.Equip;
            if(Eg != null)
            {
                IsEquip = Eg.equip.Id;
            }
            else
            {
                IsEquip = 0;
            }
            this.ItemSell = int.Parse(ItemSale);
            this.CurNum = 1;
            this.TotalOwnNum = int.Parse(ItemOwnNum);
            this.ItemName.text = ItemName;
            this.ItemOwnNum.text = StringManager.me.GetById(StringIndex.Name106) + ItemOwnNum;
            this.ItemSale.text = ItemSale;
            ItemIcon.InitShow(dicData);
            // Equipment pieces hide both price rows and use the piece wording for the hint, button
            // and tag; all other items show the price rows with the sell wording.
            if (dicData.item.ItemType == (int)ENUM_ITEMTYPE.EquipPicec)
            {
                wenzi.text = StringManager.me.GetById(StringIndex.Name673);
                getMoney.SetActive(false);
                sellSingle.SetActive(false);
                isEquipPicec = true;
                btnLab.text = StringManager.me.GetById(StringIndex.Name674);
                tagName.text = StringManager.me.GetById(StringIndex.Name461);
            }
            else
            {
                wenzi.text = StringManager.me.GetById(StringIndex.Name675);
                getMoney.SetActive(true);
                sellSingle.SetActive(true);
                isEquipPicec = false;
                btnLab.text = StringManager.me.GetById(StringIndex.Name676);
                tagName.text = StringManager.me.GetById(StringIndex.Name949);
            }

            // Each handler is removed before it is added, so calling UpdateUi again for another
            // item keeps one subscription per button instead of firing a handler several times per
            // click.
            UIEventListener.Get(SellBtn).onClick -= OnClick;
            UIEventListener.Get(DescreaseBtn).onClick -= OnDesCreaseClick;
            UIEventListener.Get(IncreaseBtn).onClick -= OnInCreaseClick;
            UIEventListener.Get(MaxBtn).onClick -= OnMaxClick;

            UIEventListener.Get(SellBtn).onClick += OnClick;
            UIEventListener.Get(DescreaseBtn).onClick += OnDesCreaseClick;
            UIEventListener.Get(IncreaseBtn).onClick += OnInCreaseClick;
            UIEventListener.Get(MaxBtn).onClick += OnMaxClick;

            UpdateShow();
        }

        void OnDesCreaseClick(GameObject _obj)
        {
            Debuger.Log("click 11 ");
            // Stops at 1, so this button never takes the quantity to zero.
            if (CurNum > 1)
            {
                CurNum--;
            }

            UpdateShow();
        }
        void OnInCreaseClick(GameObject _obj)
        {
            // Stops at the owned count: with 5 owned, clicks go 1, 2, 3, 4, 5 and further clicks
            // leave 5.
            if(CurNum < TotalOwnNum)
            {
                CurNum++;
            }
            
            UpdateShow();
        }

        void OnMaxClick(GameObject _obj)
        {
            CurNum = TotalOwnNum;
            UpdateShow();
        }

        /// <summary>
        /// The total is quantity times unit price: CurNum 3, TotalOwnNum 7 and ItemSell 20 show
        /// "3/7" and "60".
        /// </summary>
        void UpdateShow()
        {
            PercentNum.text = CurNum + "/" + TotalOwnNum;
            TotalNum.text = (CurNum * ItemSell).ToString();
        }
       
        /// <summary>
        /// Equipment sends nothing. Piece mode posts item/use with the id and count; sell mode also
        /// needs UiBagData's isCanSell flag, plays a sound and posts item/sell.
        /// </summary>
        void OnClick(GameObject _obj)
        {
            if (CurNum < 0)
                return;
            if (IsEquip != 0)
            {
                return;
            }
            if (isEquipPicec)
            {
                HttpMgr.me.SendMsg("item/use", SellCallBack, false, UrlParam.GenParams("id", ItemId)
                    , UrlParam.GenParams("count", CurNum));
            }
            else
            {
                if (!UiBagData.me.isCanSell)
                    return;
                AudioManager.me.Play("Audios/ui/U_0017",AudioManager.ChannelName.Sound);
                HttpMgr.me.SendMsg("item/sell", SellCallBack, false , UrlParam.GenParams("id", ItemId)
                    , UrlParam.GenParams("count", CurNum));
                // The flag is cleared right after the request, so further clicks send nothing
                // until it is set again.
                UiBagData.me.isCanSell = false;
                UiBagData.me.ChangeSellClick();

            }
        }


        /// <summary>
        /// Scans every message of the reply: an ACK_COIN message shows a flying text with the
        /// gained amount and stores it in backcoin, where a later coin message overwrites an
        /// earlier one, and ACK_ITEM messages with a positive change are kept in backItem.
        /// </summary>
        public void SellCallBack(List<MsgData> allData)
        {
            backItem.Clear();
            backcoin = 0;
            DataManager.getUiMainData().IfCoinSure = true;
            for (int i = 0; i < allData.Count; i++)
            {
                if (allData[i].MsgId == Convert.MsgId2Int(MsgId.ACK_COIN))
                {
                    Coin acoin = MsgJson.JsonDeserializeObject<Coin>(allData[i].Data);


                    UIEffectCommon effectCommon = PanelManage.me.GetPanel<UIEffectCommon>(PanelID.EffectCommonPanel);
					Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EffectCommonPanel);
                    effectCommon.ShowEffectFlyText( StringManager.me.GetById(StringIndex.Name123)+acoin.Changed+" ");

                    backcoin = acoin.Changed;
                }
                if (allData[i].MsgId == Convert.MsgId2Int(MsgId.ACK_ITEM))
                {
                    Net.Data.Item aitem = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    if (aitem.Changed > 0)
                    {
                        backItem.Add(aitem);
                    }
                }

            }

            // Only piece mode opens the resolve result panel with the gathered coin and items;
            // both modes then refresh the bag list, hide its details, reapply the current filter,
            // reposition the list and hide this panel.
            if (isEquipPicec )
            {
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipResolveFinish);
                UIEquipResolveFinish uieuip = PanelManage.me.GetPanel<UIEquipResolveFinish>(PanelID.EquipResolveFinish);
                
                uieuip.UpdataUi(backcoin,backItem);
            }
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).updateItem();
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).BagDetails.Hide();
            UiBagData.me.SetFilter(UiBagData.me.listArea.filter);
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).RepositionList();
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).UpdateUi(false, ItemId);
			
            SetVisible(false);
        }
    }
}
