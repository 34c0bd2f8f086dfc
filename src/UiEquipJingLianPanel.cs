/*
 * Equipment refine screen: it shows the current refine level, coin cost and attribute bonus, plus
 * four material slots whose success rates add up to the displayed success chance. A slot opens a
 * selection panel through the shared refine data, and the pick returns through the updateUi
 * callback set in Init, which fills the slot at clIndex. Refining sends "equip/refine" with a
 * dash-joined list of slot ids, waits one second after the reply, reloads the equip and compares
 * levels to show success or failure. UiEquipPicecsItem is a separate fragment row that shows owned
 * versus required count and sends "equip/merge" when enough are held.
 */
using UnityEngine;
using Client.Data;
using System.Collections.Generic;
using Net;
using Net.Data;
using DataMgr;
using Common;
using UI;
using Newtonsoft.Json.Linq;
public class UiEquipJingLianPanel : UiCommon
{
    public UISprite sprEquipIcon;
    public UILabel lblLevel;
    public UILabel lblSuccessRate;
    public UILabel lblNeedCoin;

    /// <summary>
    /// Four slots; index 0 maps to child CaiLiao1, up to index 3 and CaiLiao4.
    /// </summary>
    private CailiaoItem[] items = new CailiaoItem[4];
    /// <summary>
    /// Refinement row for the current equip's quality; reloaded by UpdateInfo and passed to slots
    /// for their rate.
    /// </summary>
    private EquipmentRefinement data;
    private UILabel lblProperType;
    private UILabel lblProperValue;
    private GameObject effectSuc;
    private GameObject effectLose;
    public GameObject rulePanel;
    public GameObject ruleBtn;
    private GameObject effect;
    private GameObject objMaxShow;
    private GameObject objShowPanel;
    public GameObject objUpProTips;
    public override void Init()
    {
        base.Init();
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new CailiaoItem();
            // UpdateRate is handed to each slot so that removing a material refreshes the total.
            items[i].Init(PanelTools.Find(gameObject, "ShowPanel/CaiLiao" + (i + 1)), i,UpdateRate);
        }
        UIEventListener.Get(PanelTools.Find(gameObject, "ShowPanel/ShengXingButton")).onClick = OnJingLianClick;
        // Registers this panel's handler on the shared refine data; each Init replaces the earlier
        // one.
        DataManager.getEquipRefineData().updateUi = UpdateSingleCailiao;
        lblProperType = PanelTools.Find<UILabel>(gameObject, "LeiJiaShuXing/ShuXing1/ShuXing");
        lblProperValue = PanelTools.Find<UILabel>(gameObject, "LeiJiaShuXing/ShuXing1/ShuZhi");
        UIEventListener.Get(PanelTools.Find(gameObject, "ShowPanel/ShengJi")).onClick = OnHeChengClick;
        effectLose = PanelTools.Find(gameObject, "UI_Effect_JingLian_WenZi02");
        effectSuc = PanelTools.Find(gameObject, "UI_Effect_JingLian_WenZi01");
        effect = PanelTools.Find(gameObject, "UI_Effect_ShengXingChengGong_01");
        UIEventListener.Get(ruleBtn).onClick = OnOpenRulePanel;
        UIEventListener.Get(PanelTools.Find(rulePanel, "ButtonClose")).onClick = OnOpenRulePanel;
        rulePanel.SetActive(false);
        effectSuc.SetActive(false);
        effectLose.SetActive(false);
        effect.SetActive(false);
        objMaxShow = PanelTools.Find(gameObject, "Max");
        objShowPanel = PanelTools.Find(gameObject, "ShowPanel");
        objUpProTips = PanelTools.AddChild(PanelTools.Find(gameObject, "ProTips"), Resources.Load<GameObject>("UIPrefab/UiCard/UI_Effect_ShengJiMiaoShu"));
        objUpProTips.SetActive(false);
    }

    void OnOpenRulePanel(GameObject go)
    {
        // The same handler toggles the rule panel for both the rule button and its close button.
        rulePanel.SetActive(!rulePanel.activeSelf);
        if (rulePanel.activeSelf)
        {
            GameUIManager.me.SetUIPanelDepth(rulePanel);
            GameUIManager.me.SetUIPanelDepth(PanelTools.Find(rulePanel,"ScrollViewBody/ScrollView"));
        }
    }
    /// <summary>
    /// Blocks refine clicks for 1.5 s after a send; UpdateUi also re-enables it.
    /// </summary>
    bool clickBool = true;
    public override void UpdateUi()
    {
        objUpProTips.SetActive(false);
        ResetEffect();
        clickBool = true;
        UpdateInfo();
    }

    void UpdateInfo()
    {
        data = Singleton<Table<EquipmentRefinement>>.me.GetByStrId(DataManager.getEquipStrengthData().EquipQuality, "Quality");
        UpdateCaiLiaoShow();
        UpdateEquipInfo();
        UpdateEquipPro();
        UpdateRate();
        // Level 5 or more counts as the cap: Max is shown and the slot panel hidden.
        objMaxShow.SetActive(DataManager.getEquipStrengthData().jingLianLv >= 5);
        objShowPanel.SetActive(DataManager.getEquipStrengthData().jingLianLv < 5);
    }

    void UpdateCaiLiaoShow()
    {
        for (int i = 0; i < items.Length; i++)
        {
            // Every slot is emptied and itemIds cleared, so no earlier selection carries over.
            items[i].Reset();
        }
        DataManager.getEquipRefineData().itemIds.Clear();
    }

    void UpdateEquipInfo()
    {
        ParameterDef.SetItemAtlasAndIcon(sprEquipIcon, DataManager.getEquipStrengthData().IconName, false);
        lblLevel.text = DataManager.getEquipStrengthData().jingLianLv.ToString();
        if (data != null)
        {
            // Cost is indexed by the current level, e.g. level 2 reads RefinementCoin[2]; past the
            // end it shows "0".
            if (DataManager.getEquipStrengthData().jingLianLv < data.RefinementCoin.Length)
            { lblNeedCoin.text = data.RefinementCoin[DataManager.getEquipStrengthData().jingLianLv].ToString(); }
            else
            {
                lblNeedCoin.text = "0";
            }
        }
    }

    void UpdateEquipPro()
    {
        var equip = DataManager.getEquipStrengthData().m_CurrentEquip;
        lblProperType.text = "";
        //初始默认值应为：0
        int value=DataManager.getEquipStrengthData().jingLianLv==0?0:equip.EquipDatas.RefinementAttrValue[DataManager.getEquipStrengthData().jingLianLv-1];
        DataManager.getEquipStrengthData().ShowPropertyToChinese1(equip.EquipDatas.RefinementAttr[0], value, false, false, lblProperType, lblProperValue);
    }

    public void UpdateSingleCailiao()
    {
        // Fills the slot chosen before the selection panel opened, then refreshes the total.
        items[DataManager.getEquipRefineData().clIndex].UpdateShow(DataManager.getEquipRefineData().itemData, data);
        UpdateRate();
    }

    public void UpdateRate()
    {
        // Sums slot rates; the "0.00%" format multiplies by 100, so 0.25 + 0.5 shows "75.00%".
        float rate = 0;
        for (int i = 0; i < items.Length; i++)
        {
            rate += items[i].rate;
        }
        lblSuccessRate.text = rate.ToString("0.00%");
    }

    void ResetEffect()
    {
        effectSuc.SetActive(false);
        effectLose.SetActive(false);
        effect.SetActive(false);
    }

    void OnJingLianClick(GameObject go)
    {
        if (!clickBool)
            return;
        // The level cap is checked before materials, so a capped equip never sends.
        if (DataManager.getEquipStrengthData().jingLianLv >= 5)
        {
            PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1079), ErrorID.Def);
            return;
        }
        bool isHasCailiao = false;
        string money = "";
        // Every slot adds "-id" or "-0", so slots [101, empty, 205, empty] give "-101-0-205-0",
        // and Substring(1) drops the leading dash.
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].mData != null)
            {
                isHasCailiao = true;
                money = money + "-" + items[i].mData.Id;
            }
            else
            {
                money = money + "-" + "0";
            }
        }
        if (!isHasCailiao)
        {
            PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1080), ErrorID.Def);
            return;
        }
        money = money.Substring(1);
        Debuger.Log(money);
        HttpMgr.me.SendMsg("equip/refine", MsgBack, false, 
            UrlParam.GenParams("id", DataManager.getEquipStrengthData().EquipId),
            UrlParam.GenParams("items", money));
        // Re-enabled by getboolen after 1.5 s or by UpdateUi.
        clickBool = false;
        Game.Ins.InvokeFun(getboolen, 1.5f);
    }

    void getboolen()
    { clickBool = true; }
    public override void Hide()
    {
        base.Hide();
        ResetEffect();
    }

    void MsgBack(List<MsgData> datas)
    {
        // The reply content is not read; the result is found by reloading the equip in PlayEffect
        // one second later.
        ResetEffect();
        effect.SetActive(true);
        Game.Ins.InvokeFun(PlayEffect, 1f);
    }

    void PlayEffect()
    {
        // The level is captured before InitData reloads the current equip, and success means the
        // level went up.
        int level = DataManager.getEquipStrengthData().jingLianLv;
        DataManager.getEquipStrengthData().InitData(DataManager.getEquipStrengthData().m_CurrentEquip.equip.Id);
        if (DataManager.getEquipStrengthData().jingLianLv - level > 0)
        {
            effectSuc.SetActive(true);
            Client.Data.Equip equip = DataManager.getEquipStrengthData().m_CurrentEquip;
            //jingLianLv=1升至2，初始默认值应为：0
            int valueV = DataManager.getEquipStrengthData().jingLianLv - 1 == 0 ? 0 : equip.EquipDatas.RefinementAttrValue[DataManager.getEquipStrengthData().jingLianLv -2];
            int value = DataManager.getEquipStrengthData().jingLianLv == 0 ? 0 : equip.EquipDatas.RefinementAttrValue[DataManager.getEquipStrengthData().jingLianLv - 1];
            objUpProTips.GetComponent<UILabel>().text = DataManager.getEquipStrengthData().ShowPropertyToChinese
                (equip.EquipDatas.RefinementAttr[0], value-valueV, true, false, null, null, true);
            objUpProTips.SetActive(true);
        }
        else
        {
            effectLose.SetActive(true);
        }
        AudioManager.me.Play("Audios/ui/U_0010", AudioManager.ChannelName.Sound, false, false);
        UpdateInfo();
        UiCardData.me.UpdateCard();
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
        // Effects are hidden again one second after the result shows.
        Game.Ins.InvokeFun(ResetEffect, 1f);
    }

    void OnHeChengClick(GameObject go)
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipHeChengSelectItem);
    }
}

/// <summary>
/// One material slot: mData null means empty, and rate is its share of the success chance.
/// </summary>
public class CailiaoItem
{
    public float rate;
    public int index;
    public ItemData mData;
    private UILabel lblSucrate;
    private UISprite sprIcon;
    private UISprite sprKuang;
    private UISprite sprDi;
    private GameObject effect;
    System.Action updateRate;
    public void Init(GameObject obj, int _index,System.Action updaterate)
    {
        updateRate = updaterate;
        index = _index;
        lblSucrate = PanelTools.Find<UILabel>(obj, "Name/ChengGongLv");
        sprIcon = PanelTools.FindChild<UISprite>(obj, "Icon");
        sprKuang = PanelTools.FindChild<UISprite>(obj, "Kuang");
        sprDi = PanelTools.FindChild<UISprite>(obj, "Di");
        effect = PanelTools.FindChild(obj, "Effect_JiaHao_Button");
        UIEventListener.Get(obj).onClick = OnItemClick;
    }

    public void UpdateShow(ItemData itemdata, EquipmentRefinement data)
    {
        mData = itemdata;
        effect.SetActive(false);
        sprIcon.gameObject.SetActive(true);
        sprKuang.spriteName = CardUtils.getQualityBoxName(itemdata.Quality);
        // Background names are indexed by Quality - 1, so quality 1 uses entry 0.
        sprDi.spriteName = GameData.m_BgQuality[itemdata.Quality - 1];
        ParameterDef.SetItemAtlasAndIcon(sprIcon,itemdata.Icon , false);
        float rate = 0;
        // Rate is Value / RefinementBase[level], e.g. Value 20 and base 80 give 0.25, shown as
        // "+25.00%"; past the array end the rate stays 0.
        if (DataManager.getEquipStrengthData().jingLianLv < data.RefinementBase.Length)
            rate = ((float)itemdata.Value) / (float)data.RefinementBase[DataManager.getEquipStrengthData().jingLianLv];
        Debuger.LogWarning(rate);
        lblSucrate.text = "+" + rate.ToString("0.00%");
        this.rate = rate;
    }

    public void Reset()
    {
        mData = null;
        rate = 0;
        effect.SetActive(true);
        sprIcon.gameObject.SetActive(false);
        // An empty slot shows the quality-1 frame and background.
        sprDi.spriteName = GameData.m_BgQuality[0];
        sprKuang.spriteName = CardUtils.getQualityBoxName(1);
        lblSucrate.text = "+0%";
    }

    void OnItemClick(GameObject go)
    {
        if (mData == null)
        {
            // An empty slot either shows a tip when the shared rate is 1 or more, or records its
            // index and opens the selection panel.
            if (DataManager.getEquipRefineData().refineRate >= 1)
            {
                PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1088), ErrorID.Def);
            }
            else
            {
                DataManager.getEquipRefineData().clIndex = index;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipRefineSelectItem);
            }
        }
        else
        {
            // A filled slot click removes its id once from itemIds, empties itself and recomputes
            // the total.
            DataManager.getEquipRefineData().itemIds.Remove(mData.Id);
            Reset();
            if (updateRate != null)
            {
                updateRate();
            }
        }
    }
}

/// <summary>
/// Fragment row: shows owned and required counts and allows merging only when enough are held.
/// </summary>
public class UiEquipPicecsItem : MonoBehaviour
{
    public UISprite kuang;
    public UISprite icon;
    public UILabel Name;
    public GameObject hechengBtn;
    public GameObject huoquBtn;
    public UILabel number;
    public UISprite Di;
    public Client.Data.Item mItem;
    public UIButton hecheng;
    void Awake()
    {
        UIEventListener.Get(huoquBtn).onClick = OnHuoQuClick;
    }
    public void UpdateItem(Client.Data.Item item)
    {
        mItem = item;
        kuang.spriteName = CardUtils.getQualityBoxName(item.item.Quality);
        ParameterDef.SetItemAtlasAndIcon(icon,item.item.Icon , false);
        Di.spriteName = GameData.m_BgQuality[item.item.Quality - 1];
        Name.text = item.item.Name;
        // Shows "count/Value": 3/10 turns red with merge disabled, and 10/10 turns green with
        // merge enabled.
        number.text = item.count + "/" + item.item.Value;
        if (item.count < item.item.Value)
        {
            hecheng.normalSprite = "ButtonHui";
            number.color = Utils.getRedColor();
            // The handler is removed, so the grey button does nothing when clicked.
            UIEventListener.Get(hechengBtn).onClick = null;
        }
        else
        {
            hecheng.normalSprite = "Button13";
            UIEventListener.Get(hechengBtn).onClick = OnHeChengClick;
            number.color = Color.green;
        }
        PanelManage.me.ChangePrebText(gameObject);
    }
    void OnHuoQuClick(GameObject go)
    {
        UIHeroGain panel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        DataManager.getGainData().SetType(PanelFromType.Card, Client.Data.UiCardData.Tab.EquipArea, PanelID.Null);
        panel.m_GainTypeNum = 1;
        panel.m_GainItemId = mItem.item.Id;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
    }
    void OnHeChengClick(GameObject go)
    {
        HttpMgr.me.SendMsg("equip/merge", ResolveCallBack, false, UrlParam.GenParams("id", mItem.item.Id));
    }

    void ResolveCallBack(List<MsgData> data)
    {
        // Both lists are cleared first, so the reward panel shows only the equips from this merge.
        DataManager.getMailData().mItemList.Clear();
        DataManager.getCallRewardData().mCardList.Clear();
        UiCardData.me.UpdateCard();
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdataRightUI();
        for (int i = 0; i < data.Count; i++)
        {
            // Each new-equip message becomes one Equip with count 1, added to the mail item list.
            if (data[i].MsgId == (int)MsgId.ACK_NEW_EQUIP)
            {
                NewEquip equipData = MsgJson.JsonDeserializeObject<NewEquip>(data[i].Data);
                Client.Data.Equip equip = new Client.Data.Equip();
                equip.equip = equipData.Equip;
                ItemData itemdata = Singleton<Table<ItemData>>.me.GetById(equipData.Equip.EquipId);
                equip.item = itemdata;
                equip.count = 1;
                equip.ShowName = true;
                Utils.AddToArrayList(equip, DataManager.getMailData().mItemList, false);
            }
        }
        AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
        UIMailReward reward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
        reward.ClearUI();
        reward.UpdateUIList();
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
    }

}
