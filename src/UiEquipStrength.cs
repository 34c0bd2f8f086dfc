/*
 * Drives the equipment strengthening panel, drawing the selected equipment's icon, level, costs
 * and attributes from the strength data manager. The single and auto buttons are gated by isclick
 * and by team level, and each posts equip/agg with type 1 or 2. The reply is replayed by the
 * DesEffect coroutine, which applies the server data and plays effects for each step. In auto runs
 * the shown level advances step by step through UpdataZiDongUi; otherwise UpdateUi redraws from
 * the reloaded data. The cost labels are also where the buttons read costs for the coin check, and
 * Hide clears effects and resets the flags.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Net;
using Net.Data;
using UnityEngine;
using DataMgr;
using System.Collections;
using UI;
using Equip = Client.Data.Equip;
using Card = Client.Data.Card;

/// <summary>
/// Pairs an equipment with its selection state for one list row; ItemSet reads both to tag and gray
/// the row.
/// </summary>
public class EquipStrengthItem
{
    public Equip EQUIP;
    public bool isSelect;
}

public class UiEquipStrength : UiCommon
{
    #region Field

    private UISprite equipIcon;
    private UISprite equipQuaity;
    private UILabel equipName;
    private UILabel needLevel;
    private UILabel equipType;
    private UILabel equipDes;
    private UISprite mDi;
    private UILabel[] equipShuXing;
    private UILabel[] pEquipAddAttr = new UILabel[6];
    private UILabel strengthJinDu;
    private UILabel strengthJinBi1;
    private UILabel strengthJinBi2;
    /// <summary>
    /// Color for an affordable cost; UpdateTextColor switches a label to red when the player's
    /// coins fall short.
    /// </summary>
    private Color newYellor = new Color(0.9411765f, 0.39215687f, 0.0f, 1.0f);
    private GameObject strengthBtn;
    private GameObject oneKeyStrengBtn;
    /// <summary>
    /// Last equip/agg result; each entry of its Value array is the number of levels gained in one
    /// strengthen step.
    /// </summary>
    private EquipValue strengValue;
    private Equip saveEquip;
    /// <summary>
    /// Blocks both strengthen buttons while a reply is being animated; DesEffect and Hide set it
    /// back to true.
    /// </summary>
    private bool isclick = true;
    /// <summary>
    /// True while auto steps are replayed, which makes UpdataPropertyShow read the running level
    /// instead of the equipment's stored level.
    /// </summary>
    private bool isZiDong = false;
    private GameObject QiangHuaEffect2;
    private GameObject QiangHuaEffect1;
    /// <summary>
    /// Crit sprite for the current step, created by PlayBaoJiEffect and destroyed after the step or
    /// on Hide.
    /// </summary>
    private GameObject BaoJiTu;
    private UILabel DaShiLv;
    private GameObject daShiBtn;
    /// <summary>
    /// Running level during an auto run: seeded from EquipLevel on the click and raised by each
    /// step in UpdataZiDongUi.
    /// </summary>
    private int level;
    private List<EquipStrengthItem> AutoItems = new List<EquipStrengthItem>();
    private List<Equip> pAllEquips;
    private Equip mequip;

    #endregion

    public override void Init()
    {
        daShiBtn = PanelTools.FindChild(gameObject, "DaShiButton");
        UIEventListener.Get(daShiBtn).onClick = OnDaShiClick;
        DaShiLv = PanelTools.Find<UILabel>(gameObject, "DaShiButton/Label");
        // The enhance effect sits under the panel root at x -160, while the second effect is
        // parented to the equipment icon; both start hidden and are toggled for each step in
        // DesEffect.
        QiangHuaEffect1 = Singleton<ResourcesPoolMgr>.me.InstantiateObjectFromPathName("UIPrefab/UiEquip2/", "ui_effect_equip_enhance", false);
        QiangHuaEffect1.transform.parent = gameObject.transform;
        QiangHuaEffect1.transform.localPosition = new Vector3(-160, 0,0);
        QiangHuaEffect1.transform.localRotation = Quaternion.identity;
        QiangHuaEffect1.transform.localScale = Vector3.one;
        QiangHuaEffect1.SetActive(false);
        equipIcon = PanelTools.Find<UISprite>(gameObject, "XinXi/Icon/Tu");
        QiangHuaEffect2 = Singleton<ResourcesPoolMgr>.me.InstantiateObjectFromPathName("UIPrefab/UiEquip2/", "Effect_EquipStrength_New", false);
        QiangHuaEffect2.transform.parent = equipIcon.transform;
        QiangHuaEffect2.transform.localPosition = Vector3.zero;
        QiangHuaEffect2.transform.localRotation = Quaternion.identity;
        QiangHuaEffect2.transform.localScale = Vector3.one;
        QiangHuaEffect2.SetActive(false);
        equipQuaity = PanelTools.Find<UISprite>(gameObject, "XinXi/Icon/Kuang");
        mDi = PanelTools.Find<UISprite>(gameObject, "XinXi/Icon/Di");
        equipName = PanelTools.Find<UILabel>(gameObject, "XinXi/Name");
        needLevel = PanelTools.Find<UILabel>(gameObject, "XinXi/ChuanDaiDengJi");
        equipType = PanelTools.Find<UILabel>(gameObject, "XinXi/LeiXing");
        equipDes = PanelTools.Find<UILabel>(gameObject, "XinXi/MiaoShu");
        for (int i = 0; i < 6; i++)
        {
            // Labels ShuXing1 to ShuXing6 map to indexes 0 to 5; this class writes only indexes 0,
            // 2 and 3.
            pEquipAddAttr[i] = PanelTools.Find<UILabel>(gameObject, "XinXi/ShuXing/ShuXing" + (i + 1));
        }
        strengthJinDu = PanelTools.Find<UILabel>(gameObject, "XinXi/Icon/Label");
        // JinBi holds the auto cost and JinBi1 the single cost; the button handlers parse these
        // labels back to compare them with the player's coins.
        strengthJinBi1 = PanelTools.Find<UILabel>(gameObject, "JinBi/Label");
        strengthJinBi2 = PanelTools.Find<UILabel>(gameObject, "JinBi1/Label");
        strengthBtn = PanelTools.Find(gameObject, "QiangHuaButton");
        oneKeyStrengBtn = PanelTools.Find(gameObject, "ZiDongQiangHuaButton");
        UIEventListener.Get(strengthBtn).onClick = OnStrengthenHandle;
        UIEventListener.Get(oneKeyStrengBtn).onClick = OnOneKeyStrengthClick;
    }

    private void UpdateMasterGrowth()
    {
        // The master button shows only when the strength data has a card, labelled with that
        // card's master growth level.
        Card card = DataMgr.DataManager.getEquipStrengthData().getCard();
        if (card != null)
        {
            daShiBtn.SetActive(true);
            DaShiLv.text = "Lv." + DataMgr.DataManager.getEquipStrengthData().getMasterGrowthLevel(card);
        }
        else
        {
            daShiBtn.SetActive(false);
        }
    }

    void OnDaShiClick(GameObject go)
    {
        // Closes the card panel if it is open. Unless master growth is already showing, it then
        // hides the up-star panel and opens master growth in equipment strengthening mode for the
        // current card.
        if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
        {
            PanelManage.me.getPanelById(PanelID.CardPanel).SetVisible(false);
        }
        if (!PanelManage.me.IsVisiblePanelById(PanelID.UIMasterGrowthPanel))
        {
            PanelManage.me.getPanelById(PanelID.EquipUpStar).SetVisible(false);
            DataManager.getMasterGrowthData().OpenMasterGrowData(MasterGrowthType.EquipStrength, Singleton<UiCardData>.me.card);
        }
    }

    public override void Hide()
    {
        base.Hide();
        // Removes a crit sprite left behind by an interrupted step.
        Destroy(BaoJiTu);
        if (QiangHuaEffect1 != null)
        {
            QiangHuaEffect1.SetActive(false);
        }
        if (QiangHuaEffect2 != null)
        {
            QiangHuaEffect2.SetActive(false);
        }
        SingletonMonoBehaviour<AudioManager>.me.StopChannel(AudioManager.ChannelName.Sound);
        // An interrupted animation never reaches the resets at the end of DesEffect. These resets
        // let the buttons respond again after the panel is reopened.
        isZiDong = false;
        isclick = true;
        Game.Ins.StopAllCoroutines(); 
    }

    public override void Show()
    {
        base.Show();
        UpdateUi();
    }

    #region 处理服务端数据

    void OnStrengthenHandle(GameObject go)
    {
        if (isclick)
        {
            // The team-level cap is checked here only when cardid is 0, while the auto button
            // always checks it.
            if (DataManager.getEquipStrengthData().cardid == 0)
            {
                if (DataManager.getEquipStrengthData().EquipLevel >= Singleton<UserData>.me.player.TeamLevel)
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name814),ErrorID.Def);
                    return;
                }
            }

            // When coins fall short, isclick stays true and the request is still sent. Otherwise
            // the buttons stay locked until DesEffect finishes.
            if (Singleton<UserData>.me.player.Coin < int.Parse(strengthJinBi2.text))
            {
                isclick = true;
            }
            else
            {
                isclick = false;
            }
            isZiDong = false;
            // The single button sends type 1 and the auto button sends type 2; both replies go to
            // EquipAggCallback.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("equip/agg", EquipAggCallback, false, UrlParam.GenParams("id", DataManager.getEquipStrengthData().EquipId), UrlParam.GenParams("type", 1));
        }
    }

    void EquipAggCallback(List<MsgData> data)
    {
        // Replays the reply as a coroutine so each step's effects can wait between steps.
        Game.Ins.starupStartCoroutine(DesEffect(data));
    }

    void OnOneKeyStrengthClick(GameObject go)
    {
        if (isclick)
        {
            if (DataManager.getEquipStrengthData().EquipLevel >= Singleton<UserData>.me.player.TeamLevel)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name814),ErrorID.Def);
                return;
            }

            // Same lock rule as the single button, but it compares against the auto cost.
            if (Singleton<UserData>.me.player.Coin < int.Parse(strengthJinBi1.text))
            {
                isclick = true;
            }
            else
            {
                isclick = false;
            }
            isZiDong = true;
            // Level before the request, which UpdataZiDongUi then advances step by step.
            level = DataManager.getEquipStrengthData().EquipLevel;
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("equip/agg", EquipAggCallback, false, UrlParam.GenParams("id", DataManager.getEquipStrengthData().EquipId), UrlParam.GenParams("type", 2));
        }
    }

    public IEnumerator DesEffect(List<MsgData> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            // ACK_NEW_EQUIP reloads the strength data for the returned equipment id before
            // anything is drawn, and ACK_EQUIP_AGG_LEVELS supplies the step results.
            if (data[i].MsgId == (int)MsgId.ACK_NEW_EQUIP)
            {
                NewEquip newEquip = MsgJson.JsonDeserializeObject<NewEquip>(data[i].Data);
                DataManager.getEquipStrengthData().InitData(newEquip.Equip.Id);
            }
            if (data[i].MsgId == (int)MsgId.ACK_EQUIP_AGG_LEVELS)
            {
                strengValue = MsgJson.JsonDeserializeObject<EquipValue>(data[i].Data);
            }

        }
        // Open card and master growth panels are refreshed once, before the animation starts.
        if(PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
        {
            Singleton<UiCardData>.me.UpdateCard();
            PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
        }
        if (PanelManage.me.IsVisiblePanelById(PanelID.UIMasterGrowthPanel) && DataManager.getMasterGrowthData().showType == MasterGrowthType.EquipStrength)
        {
            DataManager.getMasterGrowthData().netBackUpdateData();
        }
        // More than one step means an auto result. For Value [1, 2, 1] from level 10 the labels
        // show +11, +13 and +14, and UpdateUi redraws from the stored data only after the loop.
        if (strengValue.Value.Length > 1)
        {
            for (int i = 0; i < strengValue.Value.Length; i++)
            {
                QiangHuaEffect1.SetActive(true);
                // Each step waits 0.65 s between the first and second effect, then 1 s before
                // clearing them, so a step takes about 1.65 s.
                yield return new WaitForSeconds(0.65f);
                QiangHuaEffect2.SetActive(true);
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0010", AudioManager.ChannelName.Sound, false, false);
                PlayBaoJiEffect(strengValue.Value[i]);
                UpdataZiDongUi(strengValue.Value[i]);
                UpdataPropertyShow();
                yield return new WaitForSeconds(1f);
                if (BaoJiTu != null)
                {
                    Destroy(BaoJiTu);
                }
                QiangHuaEffect2.SetActive(false);
                QiangHuaEffect1.SetActive(false);
                // Yielding a plain value makes Unity wait one frame before the next step.
                yield return !QiangHuaEffect2.activeSelf;
            }
            isZiDong = false;
            UpdateUi();
            isclick = true;
        }
        else
        {
            // With one step or none, isZiDong is cleared first so UpdateUi reads the reloaded
            // equipment's own level. isclick returns to true at the end of the step, and stays
            // unchanged if Value is empty.
            isZiDong = false;
            for (int i = 0; i < strengValue.Value.Length; i++)
            {
                QiangHuaEffect1.SetActive(true);
                yield return new WaitForSeconds(0.65f);
                QiangHuaEffect2.SetActive(true);
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0010", AudioManager.ChannelName.Sound, false, false);
                PlayBaoJiEffect(strengValue.Value[i]);
                UpdateUi();
                yield return new WaitForSeconds(1f);
                if (BaoJiTu != null)
                {
                    Destroy(BaoJiTu);
                }
                QiangHuaEffect2.SetActive(false);
                QiangHuaEffect1.SetActive(false);
                isclick = true;
            }
        }
    }

    void PlayBaoJiEffect(int value)
    {
        // A value of 1 is a normal step with no sprite; any other value picks the sprite by
        // number, so 2 shows BaoJi02.
        if (value != 1)
        {
            BaoJiTu = Singleton<ResourcesPoolMgr>.me.InstantiateObjectFromPathName("UIPrefab/UiEquip2/", "StrengethBaoji", false);
            BaoJiTu.transform.parent = gameObject.transform;
            BaoJiTu.transform.localPosition =new Vector3(-160, 0, 0);
            BaoJiTu.transform.localRotation = Quaternion.identity;
            BaoJiTu.GetComponent<UISprite>().spriteName = "Icon2/BaoJi/BaoJi0" + value;
        }
    }

    #endregion
    private void UpdataZiDongUi(int addlevel)
    {
        // Adds the step's levels to the running level and redraws level, costs and type from it
        // rather than from the stored equipment.
        level = level + addlevel;
        equipName.text = DataManager.getEquipStrengthData().EquipName;
        needLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name247) + DataManager.getEquipStrengthData().EquipNeedLevel.ToString();
        if (DataManager.getEquipStrengthData().cardid == 0)
        {
            needLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name815) + level + "/" + Singleton<UserData>.me.player.TeamLevel;
        }
        else
        {
            needLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name815) + level + "/" + Singleton<UserData>.me.player.TeamLevel;
        }
        strengthJinDu.text = "+" + level;
        // Both costs are computed at the running level, not the stored one.
        int zd = DataManager.getEquipStrengthData().GetZDCoin(level);
        int qh = DataManager.getEquipStrengthData().GetStrengthCoin(DataManager.getEquipStrengthData().m_CurrentEquip, level);
        strengthJinBi1.text = zd.ToString();
        strengthJinBi2.text = qh.ToString(); UpdateTextColor(qh, zd);
        equipType.text = DataManager.getEquipStrengthData().GetEquipType(DataManager.getEquipStrengthData().EquipCurrentPos);
    }

    public override void UpdateUi()
    {
        // Full redraw from the strength data; it runs on Show, after each single step and at the
        // end of an auto run.
        ParameterDef.SetItemAtlasAndIcon(equipIcon, DataManager.getEquipStrengthData().IconName, false);
        equipQuaity.spriteName = CardUtils.getQualityBoxName(DataManager.getEquipStrengthData().EquipQuality);
        equipName.text = DataManager.getEquipStrengthData().EquipName;
        Color[] equipColor = Singleton<UiCardData>.me.GetColorsByQuality(DataManager.getEquipStrengthData().EquipQuality);
        equipName.color = equipColor[0];
        equipDes.text = DataManager.getEquipStrengthData().EquipDes;
        // Quality 1 maps to index 0 of m_BgQuality.
        mDi.spriteName = GameData.m_BgQuality[DataManager.getEquipStrengthData().EquipQuality - 1];
        if (DataManager.getEquipStrengthData().cardid == 0)
        {
            needLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name815) + DataManager.getEquipStrengthData().EquipLevel + "/" + Singleton<UserData>.me.player.TeamLevel;
        }
        else
        {
            needLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name815) + DataManager.getEquipStrengthData().EquipLevel + "/" + Singleton<UserData>.me.player.TeamLevel;
        }
        strengthJinDu.text = "+" + DataManager.getEquipStrengthData().EquipLevel;
        // The auto cost comes from GetZiDongStrCoin for the equipment, and the single cost from
        // GetStrengthCoin at its stored level.
        int zd = DataManager.getEquipStrengthData().GetZiDongStrCoin(DataManager.getEquipStrengthData().m_CurrentEquip);
        int qh = DataManager.getEquipStrengthData().GetStrengthCoin(DataManager.getEquipStrengthData().m_CurrentEquip, DataManager.getEquipStrengthData().m_CurrentEquip.equip.Level);
        strengthJinBi1.text = zd.ToString();
        strengthJinBi2.text = qh.ToString();
        UpdateTextColor(qh, zd);
        equipType.text = DataManager.getEquipStrengthData().GetEquipType(DataManager.getEquipStrengthData().m_CurrentEquip.EquipDatas.Type);
        UpdataPropertyShow();
        UpdataFixBapPro();
        UpdateMasterGrowth();
    }

    /// <summary>
    /// coin1 is the single cost and coin2 the auto cost. If the single cost exceeds the player's
    /// coins, both labels turn red. Otherwise the single cost is yellow and the auto cost is red
    /// only when it exceeds the coins. With 500 coins, single 300 and auto 800, the single cost
    /// shows yellow and the auto cost red.
    /// </summary>
    void UpdateTextColor(int coin1, int coin2)
    {
        if (coin1 > Singleton<UserData>.me.player.Coin)
        {
            strengthJinBi1.color = Utils.getRedColor();
            strengthJinBi2.color = Utils.getRedColor();
        }
        else
        {
            strengthJinBi2.color = newYellor;
            if (coin2 > Singleton<UserData>.me.player.Coin)
            {
                strengthJinBi1.color = Utils.getRedColor();
            }
            else
            {
                strengthJinBi1.color = newYellor;
            }
        }
    }
    /// <summary>
    ///强化后属性变化
    /// </summary>
    void UpdataPropertyShow()
    {
        // The value is BaseAttrValue plus growth for each level above 1: base 100, growth 5 and
        // level 10 give 100 + 9 × 5 = 145.
        mequip = DataManager.getEquipStrengthData().m_CurrentEquip;
        if (isZiDong)
        {
            pEquipAddAttr[0].text = DataManager.getEquipStrengthData().ShowPropertyToChinese1(mequip.EquipDatas.BaseAttrProperty, mequip.EquipDatas.BaseAttrValue + (level - 1) * mequip.EquipDatas.BaseAttrGrowth);
        }
        else
        {
            pEquipAddAttr[0].text = DataManager.getEquipStrengthData().ShowPropertyToChinese1(mequip.EquipDatas.BaseAttrProperty, mequip.EquipDatas.BaseAttrValue + (mequip.equip.Level - 1) * mequip.EquipDatas.BaseAttrGrowth);
        }
    }
    /// <summary>
    /// 固定附加属性
    /// </summary>
    void UpdataFixBapPro()
    {
        Equip mequip = DataManager.getEquipStrengthData().m_CurrentEquip;
        // addA counts full stars at 10 Star points each. Once at least one star is full, the entry
        // for that count in AddadAttr1Value or AddadAttr2Value is added to growth × Star. Star 25
        // with growth 3 gives 75 plus index 1 of the bonus array; Star 5 gives 15 and no bonus.
        int addA = mequip.equip.Star / 10;
        string starAttr1Text = string.Empty;
        if (addA == 0)
        {
            starAttr1Text = DataManager.getEquipStrengthData().ShowPropertyToChinese1(mequip.EquipDatas.StarAttr1, mequip.EquipDatas.StarAttr1Growth * mequip.equip.Star);
        }
        else
        {
            starAttr1Text = DataManager.getEquipStrengthData().ShowPropertyToChinese1(mequip.EquipDatas.StarAttr1, mequip.EquipDatas.StarAttr1Growth * mequip.equip.Star + mequip.EquipDatas.AddadAttr1Value[addA - 1]);
        }
        pEquipAddAttr[2].text = starAttr1Text;
        string starAttr2Text = string.Empty;
        if (addA == 0)
        {
            starAttr2Text = DataManager.getEquipStrengthData().ShowPropertyToChinese1(mequip.EquipDatas.StarAttr2, mequip.EquipDatas.StarAttr2Growth * mequip.equip.Star);
        }
        else
        {
            starAttr2Text = DataManager.getEquipStrengthData().ShowPropertyToChinese1(mequip.EquipDatas.StarAttr2, mequip.EquipDatas.StarAttr2Growth * mequip.equip.Star + mequip.EquipDatas.AddadAttr2Value[addA - 1]);
        }
        pEquipAddAttr[3].text = starAttr2Text;
    }

    #region 列表拖动处理

    void ItemSet(GameObject parent, int idx, object item)
    {
        // Rows whose equipment has a nonzero CardId show the equip tag; selected rows get a gray
        // icon and their select tag shown.
        EquipStrengthItem t = item as EquipStrengthItem;
        parent.GetComponent<uiEquipBagItem>().UpdateEquipBagItemUi(t);
        if (t != null && t.EQUIP.equip.CardId != 0)
        {
            parent.GetComponent<uiEquipBagItem>().EquipTag.SetActive(true);
        }
        else
        {
            parent.GetComponent<uiEquipBagItem>().EquipTag.SetActive(false);
        }
        if (t.isSelect)
        {
            parent.GetComponent<uiEquipBagItem>().pTuBiaoSprite.color = Color.gray;
        }
        else
        {
            parent.GetComponent<uiEquipBagItem>().pTuBiaoSprite.color = Color.white;
        }
        parent.GetComponent<uiEquipBagItem>().SetSelectTagState(t.isSelect);
    }

    void ClearListItems()
    {
    }

    void CheckIsClickBox(GameObject go)
    {
    }

    #endregion

    #region 按钮

    void OnAutoHandle(GameObject go)
    {
        // Empties the auto selection list.
        AutoItems.Clear();
    }

    void OnReleaseHandle()
    {
    }

    #endregion

}
