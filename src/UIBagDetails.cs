/*
 * Fills the bag's item detail pane from the entry held in UiBagData.detailArea and routes its two
 * buttons to the matching feature. UpdateUi handles ordinary items and UpdateEquipUi handles
 * equipment. Both pick a two-digit button code from getBtnNameId: the tens digit labels the sell
 * button and the units digit labels the get button. OnClick handles the sell button by item type,
 * opening panels, sending merge requests or going to gem pages. OnGetClick handles the get button,
 * mostly by the units digit of the same code. Merge replies arrive in ResolveCallBack, which
 * collects the new equipment or artifacts as rewards, refreshes the bag and opens the reward
 * panel.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UI;
using Net;
using Net.Data;
using UnityEngine;
using Client;
using Equip = Client.Data.Equip;

using Object = UnityEngine.Object;
using R = Client.Data.UiBagData.DetailArea;
using Card = Client.Data.Card;
using GemStone = Client.Data.GemStone;

public class UIBagDetails : UiCommon
{
    public TabClickEvent SellClick;

    public UILabel ItemName;
    public UILabel ItemLv;
    public UILabel ItemOwnNum;
    public UILabel ItemSale;
    public UILabel ItemLevelShu;
    public UILabel OwnShu;
    public UILabel SaleShu;
    public UILabel saleDes;
    public UILabel ItemDesc;
    public BagItem ItemIcon;
    public GameObject SellBtn;
    public GameObject GetBtn;
    public GameObject ScrollGo;
    public UILabel itemTypeLab;

    private int curType;
    private List<GameObject> BagItemArr;


    public delegate void TabClickEvent(int id);

    #region equip
    public GameObject EquipProperty;
    /// <summary>
    /// Property labels filled by UpdateEquipUi. Indexes 0, 2, 3 and 4 are used there, so the array
    /// needs at least five entries.
    /// </summary>
    public UILabel[] ShuXingLab;

    public UILabel[] TaoZhuangShuXing;

    #endregion

    private void Awake()
    {

    }

    public override void UpdateUi()
    {
        // Shows the sale label and value again, since UpdateEquipUi hides them; moving from
        // equipment to an ordinary item brings them back.
        UI.PanelTools.Find(gameObject, "DetailsScroll/saleLabel").SetActive(true);
        SaleShu.gameObject.SetActive(true);

        // The scroll position and clip offset are reset on every refresh, so each item starts from
        // the same scroll position.
        ScrollGo.transform.localPosition = new Vector3(5, -5, 0);
        ScrollGo.GetComponent<UIPanel>().clipOffset = new Vector2(2.7f, 0f);

		PanelTools.Find<UILabel>(gameObject, "DetailsScroll/saleLabel").text = Singleton<StringManager>.me.GetById(StringIndex.Name680);

        // The detail entry must already be set in UiBagData; a is that entry and b is its item
        // table row.
        R a = Singleton<UiBagData>.me.detailArea;
        ItemData b = a.item.item;
        ItemName.text = b.Name;
        ItemLv.text = Singleton<StringManager>.me.GetById(StringIndex.Name105); 
        ItemLevelShu.text = b.NeedLevel.ToString();
        ItemOwnNum.text = Singleton<StringManager>.me.GetById(StringIndex.Name106);
        OwnShu.text = a.item.count.ToString();
        ItemSale.text = Singleton<StringManager>.me.GetById(StringIndex.Name107);
        SaleShu.text = b.SellCoin.ToString();
        ItemDesc.text = Singleton<StringManager>.me.GetById(StringIndex.Name108) + b.Desc;
        ItemIcon.InitShow(Singleton<UiBagData>.me.detailArea.item, false);
        itemTypeLab.text = "[" + GameData.Ins.GetDesc((ENUM_ITEMTYPE)b.ItemType) + "]";
        EquipProperty.SetActive(false);
        Singleton<UiBagData>.me.changeIndex = false;
        // For example, a code of 45 labels the sell button with getBtnName(4) and the get button
        // with getBtnName(5).
        int btnNameId = getBtnNameId(b.ItemType);

        UpdateBtnName(PanelTools.Find<UILabel>(SellBtn, "Animation/Label"),
                    PanelTools.Find<UILabel>(GetBtn, "Animation/Label"), btnNameId);

        // Ship pieces show no sell button; every other type shows it.
        SellBtn.SetActive(Singleton<UiBagData>.me.detailArea.item.item.ItemType != (int) ENUM_ITEMTYPE.ShipPiece);

        saleDes.text = ItemTypeValueShow((ENUM_ITEMTYPE) b.ItemType);

        // Removing the handler before adding it keeps a single handler attached, however often the
        // pane is refreshed.
        UIEventListener.Get(SellBtn).onClick -= OnClick;
        UIEventListener.Get(SellBtn).onClick += OnClick;

        UIEventListener.Get(GetBtn).onClick -= OnGetClick;
        UIEventListener.Get(GetBtn).onClick += OnGetClick;
    }

    public void UpdateEquipUi(Equip equip)
    {
        // Equipment takes its type label from the equip strength data rather than from the item
        // type description.
        itemTypeLab.text = "[" + DataManager.getEquipStrengthData().GetEquipType(equip.EquipDatas.Type) + "]";
        SaleShu.gameObject.SetActive(false);
        UI.PanelTools.Find(gameObject, "DetailsScroll/saleLabel").SetActive(false);

        ScrollGo.transform.localPosition = new Vector3(5, -5, 0);
        ScrollGo.GetComponent<UIPanel>().clipOffset = new Vector2(2.7f, 0f);

        ItemName.text = equip.item.Name;
        ItemLv.text = Singleton<StringManager>.me.GetById(StringIndex.Name105);
        ItemLevelShu.text = equip.item.NeedLevel.ToString();
        // In this view the owned-count row shows label Name107 and the sell coin value, while the
        // sale row is emptied and hidden.
        ItemOwnNum.text = Singleton<StringManager>.me.GetById(StringIndex.Name107);
        OwnShu.text = equip.item.SellCoin.ToString();
        ItemSale.text = string.Empty;
        ItemDesc.text = Singleton<StringManager>.me.GetById(StringIndex.Name108) + equip.item.Desc;
        ItemIcon.InitShow(Singleton<UiBagData>.me.detailArea.item, false);
        EquipProperty.SetActive(true);


        PanelTools.Find<UILabel>(gameObject, "DetailsScroll/OwnNum").text = ItemTypeValueShow(ENUM_ITEMTYPE.Equip);


        // The second property label, index 1, is not passed.
        DataManager.getEquipStrengthData().UpdataPropertyShow(ShuXingLab[0], ShuXingLab[2], ShuXingLab[3], ShuXingLab[4],equip, false);

        // Equipment always uses the Equip code 24, so the sell button gets label 2 and the get
        // button gets label 4.
        UpdateBtnName(PanelTools.Find<UILabel>(SellBtn, "Animation/Label"), PanelTools.Find<UILabel>(GetBtn, "Animation/Label"), getBtnNameId((int)ENUM_ITEMTYPE.Equip));
        SellBtn.SetActive(true);

        UIEventListener.Get(SellBtn).onClick -= OnClick;
        UIEventListener.Get(SellBtn).onClick += OnClick;

        UIEventListener.Get(GetBtn).onClick -= OnGetClick;
        UIEventListener.Get(GetBtn).onClick += OnGetClick;
    }

    private string ItemTypeValueShow(ENUM_ITEMTYPE itemType)
    {
        // Exp, TiLiItem, EquipPicec and Equip use label Name682, and every other type uses
        // Name681; both end with a full-width colon.
        if (itemType == ENUM_ITEMTYPE.Exp ||
            itemType == ENUM_ITEMTYPE.TiLiItem ||
            itemType == ENUM_ITEMTYPE.EquipPicec ||
            itemType == ENUM_ITEMTYPE.Equip)
        {
            return Singleton<StringManager>.me.GetById(StringIndex.Name682)+"：";
        }
        return Singleton<StringManager>.me.GetById(StringIndex.Name681) + "：";
    }

    private void OnGetClick(GameObject go)  // 进入获取途径界面
    {
        // Checks run in order and the first matching branch returns. A type whose unlock check
        // fails drops through to the code-digit checks below.
        int itemtype = Singleton<UiBagData>.me.detailArea.item.item.ItemType;
        if (itemtype == (int)ENUM_ITEMTYPE.EquipPicec && Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardEnhant,true))
        {
            DataManager.getChestManager().SetShowType(ChestType.Artifect);  //显示法宝滚轮还抽卡
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIEnchantPanel);
            return;
        }
        if (itemtype == (int)ENUM_ITEMTYPE.GemStone)
        {
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GemStoneOpen, true))
            {
                DataManager.getShopDataManager().SetOpenBack(OpenShopBack);
                DataManager.getShopDataManager().OpenShop(NewShopType.NGem);
                return;
            }
        }
        else if (itemtype == (int) ENUM_ITEMTYPE.Stone && Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.JewelHole, true))
        {
            UI.PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).Root.SetActive(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MineMainPanel);
            return;
        }
        // Units digit 4 opens the gain panel. This also catches gem stones, equipment pieces and
        // stones whose feature was still locked above, since their codes 34, 34 and 64 all end in
        // 4.
        if (getBtnNameId(itemtype) % 10 == 4)
        {
            OpenGainPanel();
            return;
        }
        // Gift bags and gem enhance or break items have code 15, so their get button shows a tip
        // and stops here instead of reaching the units-5 branch.
        if (itemtype == (int)ENUM_ITEMTYPE.GiftBagRecycle || itemtype == (int)ENUM_ITEMTYPE.GiftBag
            || itemtype == (int)ENUM_ITEMTYPE.GemBreak || itemtype == (int)ENUM_ITEMTYPE.GemEnhance)
        {
            UI.PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1345), ErrorID.Def);
            return;
        }
        // Remaining units-5 codes, such as ship pieces with code 15, pass the name, sell price,
        // count and entry to the bag panel's ShowClick.
        if (getBtnNameId(itemtype) % 10 == 5)
        {
            var item = Singleton<UiBagData>.me.detailArea;
            UI.PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).ShowClick(item.item.item.Name, item.item.item.SellCoin.ToString(), item.item.count.ToString(), item.item);
        }
    }

    private void OpenShopBack()
    {
        // Runs as the shop's open callback and hides the bag panel.
        PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).SetVisible(false);
    }
    private void OpenGainPanel()
    {
        var bgd = Singleton<UiBagData>.me;
        var item = bgd.detailArea;
        // The gain panel is keyed by the item id, and the row is read again from the item table to
        // get its type.
        int id = item.item.item.Id;
        var data = Singleton<Table<ItemData>>.me.GetById(id);
        UIHeroGain hd = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        // The gain data is marked as coming from the bag before the panel switch.
        DataManager.getGainData().SetType(PanelFromType.Bag);
        // PassROLE items set the hero id with the Ship gain type; every other type, Equip
        // included, sets the item id with the Item gain type.
        switch (data.ItemType)
        {
            case (int) ENUM_ITEMTYPE.PassROLE:
                hd.m_GainTypeNum = (int) Item_Gain_Type.Ship;
                hd.m_GainHeroid = id;
                break;
            case (int) ENUM_ITEMTYPE.Equip:
                hd.m_GainTypeNum = (int) Item_Gain_Type.Item;
                hd.m_GainItemId = id;
                break;
            default:
                hd.m_GainTypeNum = (int) Item_Gain_Type.Item;
                hd.m_GainItemId = id;
                break;
        }
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
    }

    private void OnClick(GameObject go)
    {
        Debuger.Log(" click========================= ");
        if (UICamera.hoveredObject != null)  //点击其它UI区域用于到不到神将界面
        {

            // The first matching branch wins, so the order matters. For example, an entry that is
            // an Equip object takes the decompose branch even if its type also matches Artifact,
            // because that test comes first.
            int type = Singleton<UiBagData>.me.detailArea.item.item.ItemType;

            // Any type whose code has tens digit 4 opens the gain panel before any of the type
            // checks below.
            if (getBtnNameId(type) / 10 == 4)
            {
                OpenGainPanel();
            }
            else if (type == (int)ENUM_ITEMTYPE.Exp)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardBagLevelUpPanel);
            }
            else if (type == (int)ENUM_ITEMTYPE.GemStone)
            {
                DataManager.getGemData().SendStoneMerge(Singleton<UiBagData>.me.detailArea.item.item.Id);
            }
            else if(type == (int)ENUM_ITEMTYPE.Stone)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeMaster);
                // The tab type is set after the switch and before GemResolveHandle runs on the
                // panel.
                DataManager.getRelifiData()._tapType = TapType.GemResolve;
                PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).GemResolveHandle();
            }
            else if (type == (int)ENUM_ITEMTYPE.GemEnhance)
            {
                GoToGemBreak(GemType.Enhance);
            } else if (type == (int) ENUM_ITEMTYPE.GemBreak)
            {
                GoToGemBreak(GemType.Tupo);
            }
            else if (type == (int)ENUM_ITEMTYPE.EnergyItem)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsUsePanel);
                PanelManage.me.GetPanel<UiVigourGoodsUsePanel>(PanelID.VigourGoodsUsePanel).
                       UpdateUI(Singleton<UiBagData>.me.detailArea.item, false);
            }
            else if (type == (int)ENUM_ITEMTYPE.ToyItem || type == (int)ENUM_ITEMTYPE.ToyStone)
            {
                PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).Root.SetActive(false);    //隐藏背包，否则召唤界面上3D模型不显示
                // The callback is stored before the scene switch so it runs once the call scene
                // has loaded.
                Game.Ins.m_SceneLoadCompleteAct = onLoadComplete;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.CallHeroPanel, GameData.CallSceneName);
            }
            else if (type == (int)ENUM_ITEMTYPE.GiftBag)
            {
                DataManager.getUiChooseData().SetDate(Singleton<UiBagData>.me.detailArea.item);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GiftChoose);
            }
            else if (type == (int)ENUM_ITEMTYPE.GiftBagRecycle)
            {
                DataManager.getUiChooseData().SetRandomData(Singleton<UiBagData>.me.detailArea.item);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GiftRandom);
            }
            else if (type == (int)ENUM_ITEMTYPE.Ticket)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsUsePanel);
                PanelManage.me.GetPanel<UiVigourGoodsUsePanel>(PanelID.VigourGoodsUsePanel).
                       UpdateUI(Singleton<UiBagData>.me.detailArea.item, false);
            }
            else if (type == (int)ENUM_ITEMTYPE.GemUpitem)
            {
                // Synthesis rows are keyed by the item id. A missing row shows tip Name1116, and
                // owning fewer than the row's Count shows Name1115; for example, Count 5 with 3
                // owned gives Name1115.
                var item = Singleton<Table<ItemSynthesis>>.me.GetById(Singleton<UiBagData>.me.detailArea.item.item.Id);
                if (item != null)
                {
                    if (Singleton<UiBagData>.me.detailArea.item.count >= item.Count)
                    {
                        // The recipe and source are stored before switching to the synthesis
                        // panel.
                        DataManager.getEquipRefineData().synthData = item;
                        DataManager.getEquipResolveData()._from = ResolveFrom.bag;
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipHeCheng);
                    }
                    else
                    {
                        UI.PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1115), ErrorID.Def);
                    }
                }
                else
                {
                    UI.PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1116), ErrorID.Def);
                }
            }
            else if (Singleton<UiBagData>.me.detailArea.item is Equip) //装备
            {
                // Returns without opening anything while decomposition is locked.
                if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.EquipDecomposeOpen, true))
                {
                    return;
                }
                // Replaces the shared change list with every bag equipment cast to Equip; the
                // Clear only affects the list being replaced.
                Singleton<UiCardData>.me.pChangeEquips.Clear();
                Singleton<UiCardData>.me.pChangeEquips = Singleton<EquipList>.me.mBagEquip.ConvertAll(
                    c => (Equip)(c)
                );
                DataManager.getEquipResolveData()._from = ResolveFrom.bag;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeMaster);                
                DataManager.getRelifiData()._tapType = TapType.equip;
                PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).SetRongLianHandel();
            }
            else if (type == (int)ENUM_ITEMTYPE.Artifact)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeMaster);
                DataManager.getRelifiData()._tapType = TapType.artifact;
                PanelManage.me.GetPanel<UIReLifeMaster>(PanelID.UIRelifeMaster).SetArtifactTapHandle();
            }
            else if (type == (int)ENUM_ITEMTYPE.EquipPicec)
            {
                if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.AttactArtifact,true))
                {
                    return;
                }
                // Merges once the owned count reaches the item's Value. With Value 10, a count of
                // 10 or more sends the request, while a count of 9 shows tip Name1115.
                if (Singleton<UiBagData>.me.detailArea.item.item.Value <= Singleton<UiBagData>.me.detailArea.item.count)
                {
                    //合并请求
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("artifact/compose", ResolveCallBack, false, Net.UrlParam.GenParams("id", Singleton<UiBagData>.me.detailArea.item.item.Id));
                }
                else
                {
                    UI.PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1115), ErrorID.Def);
                }
            }
            else if (type == (int)ENUM_ITEMTYPE.EquipStone)
            {
                if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.EquipOpen, true))
                {
                    return;
                }
                // Uses the same threshold as above, but sends to the equip merge route.
                if (Singleton<UiBagData>.me.detailArea.item.item.Value <= Singleton<UiBagData>.me.detailArea.item.count)
                {
                    //合并请求
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("equip/merge", ResolveCallBack, false, Net.UrlParam.GenParams("id", Singleton<UiBagData>.me.detailArea.item.item.Id));
                }
                else
                {
                    UI.PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1115), ErrorID.Def);
                }
            }

        }
    }

    private void onLoadComplete()
    {
        // Clears the hook first so it fires only for this one scene load.
        Game.Ins.m_SceneLoadCompleteAct = null;
        PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel).Set3DSceneObj();
    }

    private void ResolveCallBack(List<MsgData> data)
    {
        // Both reward lists are emptied before the reply is read, so the reward panel shows only
        // what this merge produced.
        DataManager.getMailData().mItemList.Clear();
        DataManager.getCallRewardData().mCardList.Clear();
        // Each message is checked by id. New equipment and new artifacts each become one reward
        // entry with count 1, and any other message id is skipped.
        for(int i = 0 ; i < data.Count ; i++)
        {
            if((MsgId) data[i].MsgId == MsgId.ACK_NEW_EQUIP)  //装备石合并
            {
                var id = MsgJson.JsonDeserializeObject<NewEquip>(data[i].Data);
                Utils.AddToArrayList(new Equip()
                {
                    equip = id.Equip,
                    item = Singleton<Table<ItemData>>.me.GetById(id.Equip.EquipId),
                    count = 1,
                    ShowName = true
                }, DataManager.getMailData().mItemList);
            }
            else if((MsgId) data[i].MsgId == MsgId.ACK_ARTIFACT)
            {
                var id = MsgJson.JsonDeserializeObject<NewAritifact>(data[i].Data);
                Utils.AddToArrayList(new Artifact()
                {
                    artifect = id.Artifact,
                    count = 1,
                    item = Singleton<Table<ItemData>>.me.GetById(id.Artifact.ArtifactId),
                    artifectData = Singleton<Table<ArtifactTableData>>.me.GetById(id.Artifact.ArtifactId),
                    ShowName = true
                }, DataManager.getMailData().mItemList);
            }
        }

        var bagPanel = PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel);

        // Refreshes in order: bag items, hide this pane, apply the current list filter again,
        // reposition, then play the sound.
        bagPanel.updateItem(true);
        bagPanel.BagDetails.Hide();
        Singleton<Client.Data.UiBagData>.me.SetFilter(Singleton<Client.Data.UiBagData>.me.listArea.filter);
        bagPanel.RepositionList();
        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);        
        // The reward panel is cleared and rebuilt from the newly filled list before it is switched
        // to.
        var mailRewardPanel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
        mailRewardPanel.ClearUI();
        mailRewardPanel.UpdateUIList();          
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);

    }

    private string ConvertAttTypeToChinese(int proType, int value)
    {
        // Types outside 1 to 13 keep an empty label, which leaves only the colon and the value.
        string s = string.Empty;

        string strValue = value.ToString();
        switch (proType)
        {
            case 1:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name109);  //攻击
                break;
            case 2:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name110);  //命中
                break;
            case 3:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name111);  //暴击
                break;
            case 4:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name112);  //格挡
                break;
            case 5:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name113);  //闪避
                break;
            case 6:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name114);  //吸血
                // The value is in ten-thousandths, so 1234 / 10000 = 0.1234, which formats with
                // one decimal as about 12.3 percent.
                strValue = string.Format("{0:P1}", value / 10000f);
                break;
            case 7:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name115);  //生命回复
                strValue = string.Format("{0:P1}", value / 10000f);
                break;
            case 8:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name116);  //生命值
                break;
			case 9:
				s = Singleton<StringManager>.me.GetById (StringIndex.Name117);//护甲
				break;
			case 10:
				s = Singleton<StringManager>.me.GetById (StringIndex.Name118);//携带数量
				break;
            case 11:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name119);  //物理免伤
                break;
            case 12:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name120);  //能量免伤
                break;
            case 13:
                s = Singleton<StringManager>.me.GetById(StringIndex.Name121);  //vip
                break;

            default:
                break;
        }
        return s + "：" + strValue;
    }

    //更新按钮名称

    private void UpdateBtnName(UILabel btn1, UILabel btn2, int id)
    {
        // The tens digit picks the first label and the units digit the second: 34 gives
        // getBtnName(3) and getBtnName(4), and 0 leaves both labels empty.
        btn1.text = getBtnName(id / 10);
        btn2.text = getBtnName(id % 10);
    }
    //按钮类型转换
    private string getBtnName(int type)
    {
        // Digits outside 1 to 6 give an empty string.
        switch (type)
        {
            case 1:
                return Singleton<StringManager>.me.GetById(StringIndex.Name677);
            case 2:
                return Singleton<StringManager>.me.GetById(StringIndex.Name1117);
            case 3:
                return Singleton<StringManager>.me.GetById(StringIndex.Name1114);
            case 4:
                return Singleton<StringManager>.me.GetById(StringIndex.Name679);
            case 5:
                return Singleton<StringManager>.me.GetById(StringIndex.Name678);
            case 6:
                return Singleton<StringManager>.me.GetById(StringIndex.Name1423);
            default:
                return string.Empty;
        }
    }
    private int getBtnNameId(int itemtype)
    {
        // Each code packs two button kinds, tens for the sell button and units for the get button.
        // Unlisted types return 0, which gives two empty labels and matches no digit branch in the
        // click handlers.
        switch (itemtype)
        {
            case 1:
                return 45;
            case 2:
                return 14;
            case 3:
                return 14;
            case 4:
                return 45;
            case 5:
                return 45;
            case (int)ENUM_ITEMTYPE.ChestCard: //抽卡券
                return 45;
            case (int)ENUM_ITEMTYPE.EnergyItem:    //信物
                return 14;
            case (int)ENUM_ITEMTYPE.ToyItem:
                return 45;
            case (int) ENUM_ITEMTYPE.EquipStone:
            case (int) ENUM_ITEMTYPE.GemStone:
                return 34;
            case (int)ENUM_ITEMTYPE.ToyStone:  //神将保底符石
                return 45;
            case (int)ENUM_ITEMTYPE.MatchWinNumItem:   //比武喇叭
                return 45;
            case (int)ENUM_ITEMTYPE.MatchShopItem:  //比武加速
                return 45;
            case (int)ENUM_ITEMTYPE.VIPScoreItem:
                return 45;
            case (int)ENUM_ITEMTYPE.VIPLevelItem:
                return 45;
            case (int)ENUM_ITEMTYPE.ShipJob:
                return 45;
			case (int)ENUM_ITEMTYPE.GiftBag:
				return 15;
			case (int)ENUM_ITEMTYPE.GiftBagRecycle:
				return 15;
            case (int)ENUM_ITEMTYPE.DetailItem:
                return 45;
            case (int)ENUM_ITEMTYPE.EnergyItem2:
                return 45;
            case (int)ENUM_ITEMTYPE.Ticket:
                return 15;
            case (int)ENUM_ITEMTYPE.GemUpitem:    //合成时使用ID不同数量不同
                return 34;
            case (int)ENUM_ITEMTYPE.EquipPicec:
                return 34;
            case (int)ENUM_ITEMTYPE.Equip:
                return 24;
            case (int)ENUM_ITEMTYPE.Artifact:  
            case (int)ENUM_ITEMTYPE.Stone:
                return 64;
            case (int)ENUM_ITEMTYPE.ShipPiece:
            case (int)ENUM_ITEMTYPE.GemBreak:
            case (int)ENUM_ITEMTYPE.GemEnhance:
                return 15;
            case (int)ENUM_ITEMTYPE.FBStone:
                return 14;

            default:
                return 0;
        }
    }

    public void GoToGemBreak(GemType gemType)
    {
        // Does nothing unless CanOpen allows GemStonePos2.
        if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GemStonePos2,true))
        {
            //循环查找当前待进化符石的位置
            bool findGemPlace = false;     //找到放置该材料的神将
            int cardId = 0;
            int cardIndex = 0;
            int gemIndex = 0;
            var cards = Singleton<CardList>.me.cards;
            // Stops at the first card in list order that has any nonzero gem slot, treating zero
            // as empty, and records that card and its first such slot. With card 0 slots {0,0} and
            // card 1 slots {0,7}, cardIndex becomes 1 and gemIndex becomes 1.
            for (int i = 0; i < cards.Count; i++)
            {
                long[] gems = cards[i].card.Gem;       //查找有没有任何符石
                if (gems != null && gems.Length > 0)
                {
                    for (int j = 0; j < gems.Length; j++)   //同一个符石,不管放在哪个槽位都返回这个进化页面
                    {
                        if (gems[j] != 0)
                        {
                            findGemPlace = true;
                            cardId = cards[i].card.Id;
                            cardIndex = i;
                            gemIndex = j;
                            break;
                        }
                    }
                }
                // Leaves the outer loop once the inner loop has found a slot.
                if (findGemPlace)
                {
                    break;
                }
            }

            //如果找到有符石在放置在其他的神将身上
            if (findGemPlace)
            {
                PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).SetVisible(false);            //是否隐藏不应该在这决定

                // The card data is refreshed at the found index before its stones are read.
                Singleton<UiCardData>.me.Refresh(cardIndex);
                Card card = cards[cardIndex];
                //查找的槽位也有符石 GemStone[]传值问题
                GemStone[] stones = DataManager.getGemData().GetCardGemStones(card);
                //找到放置该符石的神将以后,进入神将进化符石界面且类型为进化类型的时候刷新,且跳到Tab的位置
                if (stones != null)
                {
                    // The stones array is indexed with the slot index found in the card's Gem
                    // array.
                    DataManager.getGemData().GoToGemPanel(card, stones[gemIndex], gemType,gemIndex);
                }
            }
            else
            {
                // With no gem on any card, the card panel opens at index 0 and jumps to its gem
                // view.
                PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).SetVisible(false);            //是否隐藏不应该在这决定
                Singleton<UiCardData>.me.Refresh(0);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel);
                UiCard card = PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel);
                card.GotoGemShow();
            }
        }
    }
}
