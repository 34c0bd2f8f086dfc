/*
 * Crafts items from fragments using the recipe stored in EquipRefineData.synthData, which the
 * selection panel sets before this panel opens. On show it computes how many crafts the owned
 * fragments allow. The player steps a count between 1 and that limit, and the coin cost follows
 * the count. Crafting posts "item/synthesis". The reply's messages are turned into entries in the
 * mail data's item list, which the mail reward panel then shows. EquipResolveData._from decides
 * whether closing returns to the selection list and whether the bag gets refreshed.
 */
using UnityEngine;
using Net.Data;
using Net;
using System.Collections.Generic;
using Net.Data;
using Client.Data;
using DataMgr;

namespace UI
{
    public class UiEquipHeChengPanel : PanelBase
    {
        private UILabel lblNeedCoin;
        private UILabel lblNum;

        private HeChengItem leftItem;
        private HeChengItem rightItem;
        const PanelID id = PanelID.EquipHeCheng;
        /// <summary>
        /// Number of crafts chosen; the buttons keep it at least 1 and at most maxNum.
        /// </summary>
        private int num = 0;
        /// <summary>
        /// Crafts the owned fragments allow, worked out in onShow.
        /// </summary>
        private int maxNum = 0;

        UITexture m_tex;
        public override PanelID GetPanelID()
        {
            return PanelID.EquipHeCheng;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_tex = PanelTools.Find<UITexture>(Root, "Texture"); ;
            ResourceManager.me.SetTexture (m_tex, "UiTexUseCode/Card/Bg1", "Bg1");

            //左
            leftItem = new HeChengItem();
            // The left slot (type 0) shows the input fragment and its per-craft count.
            leftItem.Init(PanelTools.Find(Root, "TuBiao"), 0);
            //转换后的材料
            rightItem = new HeChengItem();
            // The right slot (type 1) shows the result item.
            rightItem.Init(PanelTools.Find(Root, "TuBiao2"), 1);
            UIEventListener.Get(PanelTools.Find(Root, "MaxBtn")).onClick = OnMaxClick;
            UIEventListener.Get(PanelTools.Find(Root, "IncreaseBtn")).onClick = OnNextClick;
            UIEventListener.Get(PanelTools.Find(Root, "DecreaseBtn")).onClick = OnPreClick;

            UIEventListener.Get(PanelTools.Find(Root, "ShiYongBtn")).onClick = OnHeChengClick;
            m_clostBtn = PanelTools.Find(Root, "QuXiaoBtn");

            lblNum = PanelTools.Find<UILabel>(Root, "percentLabel");
            lblNeedCoin = PanelTools.Find<UILabel>(Root, "XiaoHao");
            SetVisible(false);
        }

        /// <summary>
        /// Also called from MsgBack with null. When the panel came from the card-side selection
        /// list, that list is reopened.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            if (DataManager.getEquipResolveData()._from == ResolveFrom.card)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipHeChengSelectItem);
            }
        }

        protected override void onShow()
        {
            base.onShow();
            num = 1;
            // Integer division: owning 25 fragments with a recipe Count of 10 gives maxNum 2.
            // Count must be nonzero.
            maxNum = UiBagData.me.GetDrugCountById(DataManager.getEquipRefineData().synthData.Id) / DataManager.getEquipRefineData().synthData.Count;
            UpdateItem();
            UpdateNum();
            UpdateNeedCoin();
        }

        void OnNextClick(GameObject go)
        {
            num++;
            // Increments, then caps: with maxNum 3, num goes 3 → 4 → 3.
            num = num >= maxNum ? maxNum : num;
            UpdateNum();
            UpdateNeedCoin();
        }

        void OnPreClick(GameObject go)
        {
            num--;
            // Decrements, but never below 1.
            num = num <= 1 ? 1 : num;
            UpdateNum();
            UpdateNeedCoin();
        }

        void OnMaxClick(GameObject go)
        {
            num = maxNum;
            UpdateNum();
            UpdateNeedCoin();
        }

        void OnHeChengClick(GameObject go)
        {
            // The cost is read back from the label that UpdateNeedCoin writes, so that label must
            // hold a plain integer. Too few coins opens the coin exchange panel instead of
            // sending.
            if (UserData.me.player.Coin < int.Parse(lblNeedCoin.text))
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin);
            }
            else
            {
                HttpMgr.me.SendMsg("item/synthesis", MsgBack, false, new UrlParam[]
                    {
                         UrlParam.GenParams("id",DataManager.getEquipRefineData().synthData.Id),
                         UrlParam.GenParams("count",num)
                    });
            }
        }
        /// <summary>
        /// The panel closes first, then the shared reward lists are cleared and refilled from each
        /// message in the reply, by message id.
        /// </summary>
        void MsgBack(List<Net.MsgData> allData)
        {
            OnCloseBtnClick(null);

            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            for (int i = 0; i < allData.Count; i++)
            {
                int mid = allData[i].MsgId;
                if (mid == System.Convert.ToInt32(MsgId.ACK_CARNIVAL))
                {
                    var msg = MsgJson.JsonDeserializeObject<CarnivalMsg>(allData[i].Data);
                    UserData.me.player.Event.Carnivals = msg.Carnivals;
                }
                else if (mid == System.Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    var rewardData = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    // The item message for the fragment itself is skipped, since that change is
                    // the fragments spent.
                    if (rewardData.Id != DataManager.getEquipRefineData().synthData.Id)
                    {
                        Utils.AddToArrayList(new Client.Data.Item()
                        {
                            count = rewardData.Changed,
                            ShowName = true,
                            item = Table<ItemData>.me.GetById(rewardData.Id)
                        }, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (mid == System.Convert.ToInt32(MsgId.ACK_COIN))
                {
                    var rewardData = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    // Coins and diamonds are listed only when they rose; vigour and experience
                    // below are listed whatever their Changed value.
                    if (rewardData.Changed > 0)
                    {
                        Client.Data.Item tmp = Utils.CreateClientItem(rewardData.Changed, 100002
                    , StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                        Utils.AddToArrayList(tmp, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (mid == System.Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    var rewardData = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    if (rewardData.Changed > 0)
                    {
                        Client.Data.Item tmp = Utils.CreateClientItem(rewardData.Changed, 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                        Utils.AddToArrayList(tmp, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (mid == System.Convert.ToInt32(MsgId.ACK_VIGOUR))
                {
                    var data = MsgJson.JsonDeserializeObject<Net.Data.VigourChange>(allData[i].Data);
                    Client.Data.Item tmp = Utils.CreateClientItem(data.Changed, 100010
                        , StringManager.me.GetById(StringIndex.Name582), "TiLi01", 10000, true, 1);
                    Utils.AddToArrayList(tmp, DataManager.getMailData().mItemList, false);
                }
                else if (mid == System.Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    var data = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item tmp = Utils.CreateClientItem(data.Changed, 100005
                  , StringManager.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(tmp, DataManager.getMailData().mItemList, false);
                }
                else if (mid == System.Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                {
                    // Team level is listed with the same id, name and icon as card experience.
                    var data = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item tmp = Utils.CreateClientItem(data.Changed, 100005
                  , StringManager.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(tmp, DataManager.getMailData().mItemList, false);
                }
                else if (mid == System.Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    var data = MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);
                    // A new card goes into the crusade data as well as the reward card list.
                    DataManager.getCrusadeData().AddCarditem(data, true);
                    DataManager.getCallRewardData().mCardList.Add(data);
                }
                else if (mid == System.Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    // A new piece of equipment becomes one Equip entry, with its static data
                    // looked up by EquipId.
                    var data = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                    //物品数据
                    Client.Data.Equip tmp = new Client.Data.Equip()
                    {
                        equip = data.Equip,
                        item = Table<ItemData>.me.GetById(data.Equip.EquipId),
                        count = 1,
                        ShowName = true,
                    };
                    Utils.AddToArrayList(tmp, DataManager.getMailData().mItemList, false);
                }
            }
            //关闭合成界面,返回到装备背包
            //更新 背包 二级背包列表  碎片合成物 二级背包介绍
            if (DataManager.getEquipResolveData()._from == ResolveFrom.bag)
            {
                UIBag mUIBag = PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel);
                mUIBag.updateItem(true);
                mUIBag.BagDetails.Hide();
                UiBagData.me.SetFilter(UiBagData.me.listArea.filter);
                mUIBag.UpdateUi();
            }
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
            //弹出奖励界面 将奖励加载进来
            UIMailReward mUIMailReward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            // The reward panel is cleared and rebuilt from the freshly filled item list before it
            // is switched to.
            mUIMailReward.ClearUI();
            mUIMailReward.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
        }

        private void UpdateItem()
        {
            leftItem.UpdateItem();
            rightItem.UpdateItem();
        }

        private void UpdateNum()
        {
            lblNum.text = num + "/" + maxNum;
        }

        private void UpdateNeedCoin()
        {
            // Cost is num times the recipe's per-craft coin cost, e.g. 3 × 500 = 1500; the label
            // turns red when that exceeds the player's coins.
            lblNeedCoin.text = (num * DataManager.getEquipRefineData().synthData.Coin).ToString();
            lblNeedCoin.color = num * DataManager.getEquipRefineData().synthData.Coin <= UserData.me.player.Coin ? Color.white : Utils.getRedColor();
        }
    }

    /// <summary>
    /// One icon slot of the synthesis panel; type 0 reads the recipe's input and type 1 its result.
    /// </summary>
    public class HeChengItem
    {
        UISprite sprIcon;
        UISprite sprKuang;
        UISprite sprDi;
        UILabel lblNum;
        UILabel lblName;
        private int type;// 0. 左边  1.右边
        public HeChengItem()
        {
        }

        public void Init(GameObject obj, int _type)
        {
            type = _type;
            sprIcon = PanelTools.Find<UISprite>(obj, "Sprite");
            sprKuang = PanelTools.Find<UISprite>(obj, "Kuang");
            sprDi = PanelTools.Find<UISprite>(obj, "Di");
            lblNum = PanelTools.Find<UILabel>(obj, "itemNum");
            lblName = PanelTools.Find<UILabel>(obj, "itemName");
        }

        public void UpdateItem()
        {
            ItemData data = null;
            if (type == 0)
            {
                data = Table<ItemData>.me.GetById(DataManager.getEquipRefineData().synthData.Id);
                ParameterDef.SetItemAtlasAndIcon(sprIcon, data.Icon);
                sprKuang.spriteName = CardUtils.getQualityBoxName(data.Quality);
                // Quality is treated as 1-based: quality 1 picks m_BgQuality[0].
                sprDi.spriteName = GameData.m_BgQuality[data.Quality-1];
                lblNum.text = DataManager.getEquipRefineData().synthData.Count.ToString();
                lblName.text = data.Name;
            }
            else
            {
                data = Table<ItemData>.me.GetById(DataManager.getEquipRefineData().synthData.ResultItemId);
                ParameterDef.SetItemAtlasAndIcon(sprIcon, data.Icon);
                sprKuang.spriteName = CardUtils.getQualityBoxName(data.Quality);
                sprDi.spriteName = GameData.m_BgQuality[data.Quality-1];
                // A craft always yields one result item here.
                lblNum.text = "1";
                lblName.text = data.Name;
            }
        }
    }
}
