/*
 * Drives the equipment star-upgrade panel: it shows the selected equipment's stars, progress bar
 * and attribute gains, sends upgrade requests and animates the server's answer. Every view reads
 * the shared equipment-strength data from DataManager. A click sends equip/upstar, and msgBackDo
 * refreshes that data and redraws the panel; about 0.2 seconds later Update calls PlayNext to play
 * the success or failure effects. Star values count ten steps per shown star, so Star/10 is the
 * number of shown stars and Star%10 is the progress inside the current one. CaiLiaoItem fills the
 * two material slots and works out the diamonds needed to cover any shortfall.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using UI;
using UnityEngine;
using Equip = Client.Data.Equip;

/// <summary>
/// Init must run before UpdateUi or any click, because every label, slot and effect reference is
/// looked up there.
/// </summary>
public class UiCommonEquipUpStar : UiCommon
{
    private UISprite icon;
    private UILabel Coin;
    private UILabel leijiaShuXing1;
    private UILabel leijiaShuXing2;
    private UILabel lucky;
    private UILabel xiaJi;
    private UILabel xiajieShuXing1;
    private UILabel xiajieShuXingValue1;
    private UILabel xiajieShuXing2;
    private UILabel xiajieShuXingValue2;
    private UILabel fujiaShuXing1;
    private UILabel fujiaShuXingValue1;
    private UILabel fujiaShuXing2;
    private UILabel fujiaShuXingValue2;
    private GameObject UpStarBtn;
    private Equip mEquipData;
    private UISlider JiDuTiao;
    private UILabel JiDuLab;
    private UILabel chenggonglv;
    private GameObject[] texiaos;
    private GameObject showPanel;
    private GameObject max;
    public GameObject startEffect;
    public GameObject EffectValueTips;
    /// <summary>
    /// Player coin total seen by the last UpdateUi; while the live total differs from it, Update
    /// keeps rewriting the cost label.
    /// </summary>
    private long coinNum;
    public GameObject effectValueParent;
    private GameObject mEffect;

    private GameObject DaShiBtn;
    private UILabel daShiLv;
    /// <summary>
    /// True until the first UpdateUi after Init or Hide; only that redraw rebuilds the bar from
    /// data.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// Set by PlayNext when a success completes a whole star, so UpdateStarShow plays the star
    /// effect; showStar clears it.
    /// </summary>
    private bool isUPstar;

    /// <summary>
    /// Last ACK_EQUIP_UPSTAR reply; PlayNext reads its Success flag and Equip.Star.
    /// </summary>
    private Net.Data.UpStarEquip item;
    private GameObject[] stars = new GameObject[6];
    private GameObject[] starsDi = new GameObject[6];
    private CaiLiaoItem[] cailiaoitem = new CaiLiaoItem[2];
    private GameObject effect;
    private GameObject effect1;
    private int luckyCha;
    private Color _color = new Color();
    private bool isPlay;
    /// <summary>
    /// Seconds since a request was sent; Update lifts the click lock once this reaches one second.
    /// </summary>
    private float net;
    public bool isCanClick = true;
    /// <summary>
    /// Pool of floating value tips reused by ShowUpStarValue; it never grows past two.
    /// </summary>
    private List<GameObject> effects = new List<GameObject>();
    /// <summary>
    /// Seconds since a success reply; PlayNext runs once this passes 0.2.
    /// </summary>
    private float fIndex;
    /// <summary>
    /// Steps left to the next whole star, recomputed for each attribute in UpdateShowPro.
    /// </summary>
    private int cha;
    /// <summary>
    /// False while a success reply waits for PlayNext; Update sets it back to true when it calls
    /// PlayNext.
    /// </summary>
    private bool canPlayNext = true;

    /// <summary>
    /// Looks up children by path and wires the click handlers; the outcome effects start hidden so
    /// nothing plays before a reply arrives.
    /// </summary>
    public override void Init()
    {
        base.Init();
        DaShiBtn = PanelTools.FindChild(gameObject, "DaShiButton");
        daShiLv = PanelTools.FindChild<UILabel>(DaShiBtn, "Label");
        UIEventListener.Get(DaShiBtn).onClick = OnDaShiClick;
        icon = PanelTools.Find<UISprite>(gameObject, "Icon");
        for (int i = 0; i < 6; i++)
        {
            stars[i] = PanelTools.Find(gameObject, "Stars/StarClone" + i);
            starsDi[i] = PanelTools.Find(gameObject, "Di/Di" + i);
        }
        lucky = PanelTools.Find<UILabel>(gameObject, "ShowPanel/XingYunZhi");
        xiaJi = PanelTools.Find<UILabel>(gameObject, "XiaJiShuXing/XiaJi");
        leijiaShuXing1 = PanelTools.Find<UILabel>(gameObject, "LeiJiaShuXing/ShuXing1/ShuXing");
        leijiaShuXing2 = PanelTools.Find<UILabel>(gameObject, "LeiJiaShuXing/ShuXing2/ShuXing");

        xiajieShuXing1 = PanelTools.Find<UILabel>(gameObject, "XiaJiShuXing/XinShuXing1/ShuXing");
        xiajieShuXingValue1 = PanelTools.Find<UILabel>(gameObject, "XiaJiShuXing/XinShuXing1/ShuZhi");
        xiajieShuXing2 = PanelTools.Find<UILabel>(gameObject, "XiaJiShuXing/XinShuXing2/ShuXing");
        xiajieShuXingValue2 = PanelTools.Find<UILabel>(gameObject, "XiaJiShuXing/XinShuXing2/ShuZhi");

        fujiaShuXing1 = PanelTools.Find<UILabel>(gameObject, "XiaJiShuXing/EWaiShuXing1/ShuXing");
        fujiaShuXingValue1 = PanelTools.Find<UILabel>(gameObject, "XiaJiShuXing/EWaiShuXing1/ShuZhi");
        fujiaShuXing2 = PanelTools.Find<UILabel>(gameObject, "XiaJiShuXing/EWaiShuXing2/ShuXing");
        fujiaShuXingValue2 = PanelTools.Find<UILabel>(gameObject, "XiaJiShuXing/EWaiShuXing2/ShuZhi");

        chenggonglv = PanelTools.Find<UILabel>(gameObject, "ShowPanel/ChengGongLv");
        UpStarBtn = PanelTools.Find(gameObject, "ShowPanel/ShengXingButton");
        JiDuTiao = PanelTools.Find<UISlider>(gameObject, "ShowPanel/JinDu");
        JiDuLab = PanelTools.Find<UILabel>(gameObject, "ShowPanel/JinDu/ShuZi");
        texiaos = new GameObject[4];
        texiaos[0] = PanelTools.Find(gameObject, "UI_Effect_ShengXing");
        texiaos[1] = PanelTools.Find(gameObject, "UI_Effect_UpStars_WenZi_01");
        texiaos[2] = PanelTools.Find(gameObject, "UI_Effect_UpStars_WenZi_02");
        texiaos[3] = PanelTools.Find(gameObject, "UI_Effect_UpStars_WenZi_03");
        for (int i = 0; i < texiaos.Length; i++)
            texiaos[i].SetActive(false);

        showPanel = PanelTools.Find(gameObject, "ShowPanel");
        max = PanelTools.Find(gameObject, "Max");
        UIEventListener.Get(UpStarBtn).onClick = OnUpStarBtnClick;
        for (int i = 0; i < 2; i++)
        {
            cailiaoitem[i] = new CaiLiaoItem();
            // Each material slot is rooted at ShowPanel/CaiLiao1 or ShowPanel/CaiLiao2;
            // OnTuBiaoClick recovers the slot index from that name.
            cailiaoitem[i].Init(PanelTools.Find(gameObject, "ShowPanel/CaiLiao" + (i + 1)));
            UIEventListener.Get(cailiaoitem[i].mItem).onClick = OnTuBiaoClick;
        }
        Coin = PanelTools.Find<UILabel>(gameObject, "ShowPanel/JinBi/Shu");
        // Keeps the label's designed colour so it can be restored after being turned red for lack
        // of coins.
        _color = Coin.color;
        startEffect.SetActive(false);
        mEffect = PanelTools.Find(gameObject, "UI_Effect_ShengXingChengGong_01");
        mEffect.SetActive(false);
    }

    
    /// <summary>
    /// Opens the gain panel for the clicked material's item and registers this panel as the one to
    /// come back from.
    /// </summary>
    private void OnTuBiaoClick(GameObject go)
    {
        var gain =
            PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        gain.m_GainTypeNum = 1;
        // Reads the eighth character of the clicked object's name as a one-based slot number: for
        // a name CaiLiao2 that character is '2', giving slot 1.
        int num = int.Parse(go.name.Substring(7, 1)) - 1;
        gain.m_GainItemId = cailiaoitem[num].m_Item.item.Id;
        DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.Tab.EquipChangeArea, PanelID.EquipUpStar);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
    }

    /// <summary>
    /// Ignored while isCanClick is false; Update turns it back on one second after a send, whether
    /// or not a reply came.
    /// </summary>
    private void OnUpStarBtnClick(GameObject go)
    {
        if (!isCanClick)
            return;
        // Clears any success or failure effects still showing from the previous attempt.
        ResetEffects();
        // The first request sends buy=0, so the server rejects the upgrade when stars are short
        // and replies with ACK_EQUIP_UPSTAR_NEED_DIAMOND instead of spending currency.
        HttpMgr.me.SendMsg("equip/upstar", msgBackDo, false, UrlParam.GenParams("id", DataManager.getEquipStrengthData().EquipId)
            , UrlParam.GenParams("buy", 0));
        isCanClick = false;
    }

    /// <summary>
    /// Used only as the confirm action of the diamond prompt in msgBackDo; it resends the request
    /// for the same equipment id with buy=1.
    /// </summary>
    private void SendUpStarMsg()
    {
        HttpMgr.me.SendMsg("equip/upstar", msgBackDo, false, UrlParam.GenParams("id", DataManager.getEquipStrengthData().EquipId),
            UrlParam.GenParams("buy", 1));
        isCanClick = false;
    }

    /// <summary>
    /// Handles every message in a reply batch: a success acknowledgement stores the result and
    /// schedules PlayNext, while a diamond notice asks the player to confirm.
    /// </summary>
    private void msgBackDo(List<MsgData> allData)
    {
        bool tmp = false;
        for (int i = 0; i < allData.Count; i++)
        {
            if (allData[i].MsgId == (int)MsgId.ACK_EQUIP_UPSTAR)
            {
                item =
                    MsgJson.JsonDeserializeObject<Net.Data.UpStarEquip>(allData[i].Data);
                // Turning the effect off and then on again restarts it, even if it was still
                // active.
                mEffect.SetActive(false);
                mEffect.SetActive(true);
                // Starts the countdown in Update that leads to PlayNext; resetting fIndex below
                // restarts the countdown for each new reply.
                canPlayNext = false;
                // Reloads the strength data for the returned equipment, so the UpdateUi call below
                // shows the new Star and Lucky values.
                DataManager.getEquipStrengthData().InitData(item.Equip.Id);
                fIndex = 0;
            }
            else if (allData[i].MsgId == (int)MsgId.ACK_EQUIP_UPSTAR_NEED_DIAMOND)
            {
                tmp = true;
                var notEnoug =
                    MsgJson.JsonDeserializeObject<EquipUpStarInt>(allData[i].Data);
                // The prompt text includes the reply's Id value; confirming it calls
                // SendUpStarMsg.
                PanelManage.me.ShowCommonTips_3(
                    string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name980), notEnoug.Id), ErrorID.Def, SendUpStarMsg);
                Debuger.Log(notEnoug);
            }
        }
        // The panel and the other views refresh only when no diamond notice came, so a prompt
        // leaves the screen unchanged until the player answers.
        if (!tmp)
        {
            Singleton<UiCardData>.me.UpdateCard();
            if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
            {
                PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
            }

            UpdateUi();
            // Master growth data is refreshed only when its panel is open on the equipment upstar
            // view.
            if (PanelManage.me.IsVisiblePanelById(PanelID.UIMasterGrowthPanel) && DataManager.getMasterGrowthData().showType == MasterGrowthType.EquipUpStar)
            {
                DataManager.getMasterGrowthData().netBackUpdateData();
            }
        }
    }

    /// <summary>
    /// Plays the outcome of the stored reply once Update's delay ends; msgBackDo has already
    /// reloaded the data, so Star and Lucky here are values from after the attempt.
    /// </summary>
    private void PlayNext()
    {
        mEffect.SetActive(false);
        isUPstar = false;
        if (item.Success)
        {
            // A success that lands on a multiple of ten has just completed a star: Star 30 shows
            // three stars and plays the star effect, while Star 0 is excluded.
            if ((item.Equip.Star%10) == 0 && item.Equip.Star != 0)
            {
                isUPstar = true;
                UpdateStarShow();
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0030", AudioManager.ChannelName.Sound);
            }
            else
            {
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0029", AudioManager.ChannelName.Sound);
            }

            texiaos[0].SetActive(true);
            texiaos[3].SetActive(true);
            // Floats the two attribute gains over the panel, then moves the bar.
            Game.Ins.StartCoroutine(ShowUpStarValue());
            UpdateJiDu();
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0031", AudioManager.ChannelName.Sound);
            // luckyCha holds the Lucky value from before this attempt, so this is how much luck the
            // failure added. With a gain of 200 or more, Range(1, 5) yields 1 to 4 and texiaos[2]
            // shows on 3 or 4 (half the time); otherwise only on 4 (a quarter of the time).
            if (DataManager.getEquipStrengthData().m_CurrentEquip.equip.Lucky - luckyCha >= 200)
            {
                var intValue = UnityEngine.Random.Range(1, 5);
                if (intValue > 2)
                    texiaos[2].SetActive(true);
                else
                    texiaos[1].SetActive(true);
            }
            else
            {
                var intValue = UnityEngine.Random.Range(1, 5);
                if (intValue > 3)
                    texiaos[2].SetActive(true);
                else
                    texiaos[1].SetActive(true);
            }
            UpdateJinDu();
        }
        // Becomes the baseline for the luck gain checked on the next failure.
        luckyCha = DataManager.getEquipStrengthData().m_CurrentEquip.equip.Lucky;
    }

    /// <summary>
    /// Stops and pauses the particles of each active success or failure effect, then hides that
    /// effect.
    /// </summary>
    private void ResetEffects()
    {
        ParticleSystem[] pars = mEffect.GetComponentsInChildren<ParticleSystem>();

        for (int i = 0; i < texiaos.Length; i++)
        {
            if (texiaos[i].activeSelf)
            {
                pars = texiaos[i].GetComponentsInChildren<ParticleSystem>();
                for (int j = 0; j < pars.Length; j++)
                {
                    pars[j].Stop();
                    pars[j].Pause();
                }
                texiaos[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the two attribute gains as floating tips: the first after 0.5 seconds, the second 0.2
    /// seconds later. The first run creates both tips under effectValueParent, and later runs
    /// reactivate those same two.
    /// </summary>
    private IEnumerator ShowUpStarValue()
    {
        yield return new WaitForSeconds(0.5f);
        if (effects.Count < 2)
        {
            effect = PanelTools.AddChild(effectValueParent, EffectValueTips);
            effects.Add(effect);
        }
        else
        {
            effect = effects[0];
            effect.SetActive(true);
        }

        effect.GetComponent<UILabel>().text =
    DataManager.getEquipStrengthData().ShowPropertyToChinese(
    DataManager.getEquipStrengthData().m_CurrentEquip.EquipDatas.StarAttr1, DataManager.getEquipStrengthData().UpstarValue1, true);
        yield return new WaitForSeconds(0.2f);
        if (effects.Count < 2)
        {
            effect1 = PanelTools.AddChild(effectValueParent, EffectValueTips);
            effects.Add(effect1);
        }
        else
        {
            effect1 = effects[1];
            effect1.SetActive(true);
        }

        effect1.GetComponent<UILabel>().text =
    DataManager.getEquipStrengthData().ShowPropertyToChinese(
    DataManager.getEquipStrengthData().m_CurrentEquip.EquipDatas.StarAttr2, DataManager.getEquipStrengthData().UpstarValue2, true);
    }

    /// <summary>
    /// Redraws the panel from the shared strength data. Once Star reaches maxUpStarNum*10 (60 for a
    /// cap of six stars), the upgrade controls are hidden and the max view is shown.
    /// </summary>
    public override void UpdateUi()
    {
        ParameterDef.SetItemAtlasAndIcon(icon, DataManager.getEquipStrengthData().IconName);
        UpdateStarShow();
        UpdateShowPro();
        // The number of whole stars selects the success-rate text.
        int starShow = DataManager.getEquipStrengthData().Star / 10;
        UpdateChengGonglv(starShow);
        if (DataManager.getEquipStrengthData().Star >=
            DataManager.getEquipStrengthData().maxUpStarNum*10)
        {
            showPanel.SetActive(false);
            max.SetActive(true);
        }
        else
        {
            showPanel.SetActive(true);
            max.SetActive(false);
            // After a reply the bar is left to PlayNext's animations; only the first redraw after
            // Init or Hide sets it here.
            if (isFirst)
            {
                for (int i = 0; i < texiaos.Length; i++)
                {
                    texiaos[i].SetActive(false);
                }
                UpdateJinDu();
                isFirst = false;
            }
            UpdateItem();
            // Snapshot that Update compares every frame, so coin changes made elsewhere update the
            // cost colour.
            coinNum = Singleton<UserData>.me.player.Coin;
            if (DataManager.getEquipStrengthData().upStarLevelData != null)
            {
                Coin.text = DataManager.getEquipStrengthData().upStarLevelData.NeedCoin.ToString();
                if (DataManager.getEquipStrengthData().upStarLevelData.NeedCoin > Singleton<UserData>.me.player.Coin)
                {
                    Coin.color = Utils.getRedColor();
                }
                else
                {
                    Coin.color = _color;
                }
            }
            else
            {
                // Without level data there is no cost to show, and the label colour stays as it
                // was.
                Coin.text = "0";
            }
            // Stores the current luck as the baseline for the luck gain check on the next failure,
            // unless a reply's outcome is still waiting to be played.
            if (canPlayNext)
                luckyCha = DataManager.getEquipStrengthData().m_CurrentEquip.equip.Lucky;
            UpdateMasterGrowth();
        }
    }


    /// <summary>
    /// The master button appears only when the strength data has a card, and is labelled with that
    /// card's upstar master level.
    /// </summary>
    private void UpdateMasterGrowth()
    {
        Client.Data.Card card = DataManager.getEquipStrengthData().getCard();
        if (card != null)
        {
            DaShiBtn.SetActive(true);
            daShiLv.text = "Lv." + DataManager.getEquipStrengthData().getMasterGrowthLevelUpstar(card);
        }
        else
        {
            DaShiBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the card panel. Unless the master growth panel is already showing, it also hides this
    /// panel and opens master growth on its equipment upstar view for the current card.
    /// </summary>
    private void OnDaShiClick(GameObject go)
    {
        if (UI.PanelManage.me.IsVisiblePanelById(UI.PanelID.CardPanel))
        {
            UI.PanelManage.me.getPanelById(UI.PanelID.CardPanel).SetVisible(false);
        }
        if (!UI.PanelManage.me.IsVisiblePanelById(UI.PanelID.UIMasterGrowthPanel))
        {
            UI.PanelManage.me.getPanelById(UI.PanelID.EquipUpStar).SetVisible(false);
            DataManager.getMasterGrowthData().OpenMasterGrowData(MasterGrowthType.EquipUpStar, Singleton<UiCardData>.me.card);
        }
    }


    /// <summary>
    /// Picks the success-rate text for 0 to 5 whole stars; for 6 or any other value the label keeps
    /// its previous text.
    /// </summary>
    private void UpdateChengGonglv(int star)
    {
        switch (star)
        {
            case 0:
                chenggonglv.text = Singleton<StringManager>.me.GetById(StringIndex.Name487);
                break;
            case 1:
                chenggonglv.text = Singleton<StringManager>.me.GetById(StringIndex.Name488);
                break;
            case 2:
                chenggonglv.text = Singleton<StringManager>.me.GetById(StringIndex.Name489);
                break;
            case 3:
                chenggonglv.text = Singleton<StringManager>.me.GetById(StringIndex.Name490);
                break;
            case 4:
                chenggonglv.text = Singleton<StringManager>.me.GetById(StringIndex.Name491);
                break;
            case 5:
                chenggonglv.text = Singleton<StringManager>.me.GetById(StringIndex.Name492);
                break;
            case 6:
                break;
        }
    }

    /// <summary>
    /// Sets the bar to the progress inside the current star plus luck. With Star 23 and Lucky 4000
    /// the value is 0.3 + 0.2 = 0.5 and the label reads 3/10; at the cap it shows a full bar and
    /// 10/10.
    /// </summary>
    private void UpdateJinDu()
    {
        Debuger.Log("更新进度条显示");
        if (DataManager.getEquipStrengthData().Star >= DataManager.getEquipStrengthData().maxUpStarNum*10)
        {
            JiDuTiao.value = 1;
            JiDuLab.text = "10/10";
        }
        else
        {
            int NumCount = DataManager.getEquipStrengthData().Star%10;
            float pro = (float)NumCount/10;
            JiDuTiao.value = pro + getLuckPro();
            JiDuLab.text = NumCount + "/10";
        }
    }

    /// <summary>
    /// Success-path version of UpdateJinDu: when Star%10 is zero below the cap, a star was just
    /// completed, so the bar drains from full instead of jumping.
    /// </summary>
    private void UpdateJiDu()
    {
        int NumCount = DataManager.getEquipStrengthData().Star%10;
        if (NumCount != 0)
        {
            float pro = (float)NumCount/10;
            JiDuTiao.value = pro + getLuckPro();
            JiDuLab.text = NumCount + "/10";
        }
        else if (DataManager.getEquipStrengthData().Star >=
                 DataManager.getEquipStrengthData().maxUpStarNum*10)
        {
            JiDuTiao.value = 1;
            JiDuLab.text = "10/10";
        }
        else
        {
            Game.Ins.StartCoroutine(JiDuAinima(NumCount));
        }
    }

    /// <summary>
    /// Fills the bar, lets Update drain it by 0.07 per frame for one second while isPlay is set,
    /// then settles it on the step fraction plus luck. Its only caller passes 0, so the label reads
    /// 0/10.
    /// </summary>
    private IEnumerator JiDuAinima(int num)
    {
        JiDuTiao.value = 1;
        JiDuLab.text = "10/10";
        isPlay = true;
        JiDuLab.text = num + "/10";
        yield return new WaitForSeconds(1);
        isPlay = false;
        JiDuTiao.value = ((float)num)/10 + getLuckPro();
    }

    /// <summary>
    /// Runs three timers each frame: the delay before PlayNext, the bar drain during JiDuAinima and
    /// the one-second click lock. It also rewrites the coin cost while the coin total differs from
    /// the snapshot.
    /// </summary>
    private void Update()
    {
        if (!canPlayNext)
        {
            fIndex += Time.deltaTime;
            // fIndex counts up only while a reply waits, so PlayNext runs once per success reply.
            if (fIndex > 0.2f)
            {
                canPlayNext = true;
                PlayNext();
            }
        }
        if (isPlay)
        {
            JiDuTiao.value -= 0.07f;
        }
        if (!isCanClick)
        {
            net += Time.deltaTime;
            if (net >= 1)
            {
                isCanClick = true;
                net = 0;
            }

        }
        if (coinNum != Singleton<UserData>.me.player.Coin)
        {
            if (DataManager.getEquipStrengthData().upStarLevelData != null && Coin != null)
            {
                Coin.text = DataManager.getEquipStrengthData().upStarLevelData.NeedCoin.ToString();
                if (DataManager.getEquipStrengthData().upStarLevelData.NeedCoin > Singleton<UserData>.me.player.Coin)
                {
                    Coin.color = Utils.getRedColor();
                }
                else
                {
                    Coin.color = _color;
                }
            }
            else
            {
                Coin.text = "0";
            }
        }
    }

    /// <summary>
    /// Turns luck into a share of the bar: 20000 Lucky would fill it alone, so 10000 Lucky adds 0.5
    /// on top of the step fraction.
    /// </summary>
    private float getLuckPro()
    {
        return (float) DataManager.getEquipStrengthData().m_CurrentEquip.equip.Lucky/20000;
    }

    /// <summary>
    /// Slot 0 shows the base material and slot 1 the special material.
    /// </summary>
    private void UpdateItem()
    {
        for (int i = 0; i < 2; i++)
        {
            cailiaoitem[i].Show(i);
        }
    }

    /// <summary>
    /// Resets the click lock, the pending outcome and the animation flags, so the next opening
    /// starts fresh and rebuilds the bar. StopAllCoroutines stops every coroutine started on
    /// Game.Ins, including this panel's star, bar and tip animations.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        isFirst = true;
        isPlay = false;
        isCanClick = true;
        canPlayNext = true;
        mEffect.SetActive(false);
        ResetEffects();
        isUPstar = false;
        Game.Ins.StopAllCoroutines();
    }

    /// <summary>
    /// Fills the accumulated, next-star and extra rows for both star attributes. The accumulated
    /// value is growth times Star plus the extra value of each completed star: with growth 5, Star
    /// 23 and extras 100, 200, 300, it is 115 + 100 + 200 = 415.
    /// </summary>
    private void UpdateShowPro()
    {
        Client.Data.Equip equipData = DataManager.getEquipStrengthData().m_CurrentEquip;
        int star = equipData.equip.Star/10;
        int stype = equipData.EquipDatas.StarAttr1;
        int svalue = 0;
        if (star != 0)
        {
            svalue = equipData.EquipDatas.StarAttr1Growth*equipData.equip.Star;
            for (int i = 0; i < equipData.EquipDatas.AddadAttr1Value.Length; i++)
            {
                if (i < star)
                    svalue = svalue + equipData.EquipDatas.AddadAttr1Value[i];
            }
        }
        else
        {
            svalue = equipData.EquipDatas.StarAttr1Growth*equipData.equip.Star;
        }

        leijiaShuXing1.text = DataManager.getEquipStrengthData().ShowPropertyToChinese1(stype, svalue);

        // From six whole stars on there is no next level, so the next-star and extra rows are
        // hidden.
        if (star >= 6)
        {
            xiaJi.gameObject.SetActive(false);
            xiajieShuXing1.gameObject.SetActive(false);
            xiajieShuXingValue1.gameObject.SetActive(false);
            fujiaShuXing1.gameObject.SetActive(false);
            fujiaShuXingValue1.gameObject.SetActive(false);
        }
        else
        {
            xiaJi.gameObject.SetActive(true);
            xiajieShuXing1.gameObject.SetActive(true);
            xiajieShuXingValue1.gameObject.SetActive(true);
            fujiaShuXing1.gameObject.SetActive(true);
            fujiaShuXingValue1.gameObject.SetActive(true);
            //下级属性
            cha = (star + 1) * 10 - equipData.equip.Star;
            xiaJi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name494), (star + 1));
            xiajieShuXing1.text = string.Empty;
            // Adds growth for the steps left in this star: with Star 23, cha is 30 - 23 = 7,
            // giving a next-star value of 415 + 7 × 5 = 450.
            DataManager.getEquipStrengthData().ShowPropertyToChinese1(stype,
                svalue + cha * equipData.EquipDatas.StarAttr1Growth, false, false, xiajieShuXing1, xiajieShuXingValue1);
            //额外属性
            fujiaShuXing1.text = "[42393AFF]" + Singleton<StringManager>.me.GetById(StringIndex.Name493);
            // The extra value gained on reaching the next star is the entry at index star, so each
            // extra array needs an entry for every star count below six.
            DataManager.getEquipStrengthData().ShowPropertyToChinese1(stype, equipData.EquipDatas.AddadAttr1Value[star], false, false, fujiaShuXing1, fujiaShuXingValue1);
        }

        // The second attribute repeats the same arithmetic with the StarAttr2 fields; the header
        // above both rows is toggled only in the first half.
        stype = equipData.EquipDatas.StarAttr2;
        if (star != 0)
        {
            svalue = equipData.EquipDatas.StarAttr2Growth*equipData.equip.Star;
            for (int i = 0; i < equipData.EquipDatas.AddadAttr2Value.Length; i++)
            {
                if (i < star)
                    svalue = svalue + equipData.EquipDatas.AddadAttr2Value[i];
            }
        }
        else
        {
            svalue = equipData.EquipDatas.StarAttr2Growth*equipData.equip.Star;
        }

        leijiaShuXing2.text = DataManager.getEquipStrengthData().ShowPropertyToChinese1(stype, svalue);
        if (star >= 6)
        {
            xiajieShuXing2.gameObject.SetActive(false);
            xiajieShuXingValue2.gameObject.SetActive(false);
            fujiaShuXing2.gameObject.SetActive(false);
            fujiaShuXingValue2.gameObject.SetActive(false);
        }
        else
        {
            xiajieShuXing2.gameObject.SetActive(true);
            xiajieShuXingValue2.gameObject.SetActive(true);
            fujiaShuXing2.gameObject.SetActive(true);
            fujiaShuXingValue2.gameObject.SetActive(true);
            cha = (star + 1) * 10 - equipData.equip.Star;
            xiajieShuXing2.text = string.Empty;
            DataManager.getEquipStrengthData().ShowPropertyToChinese1(stype,
                svalue + cha * equipData.EquipDatas.StarAttr2Growth, false, false, xiajieShuXing2, xiajieShuXingValue2);
            fujiaShuXing2.text = "[42393AFF]" + Singleton<StringManager>.me.GetById(StringIndex.Name493);
            DataManager.getEquipStrengthData().ShowPropertyToChinese1(stype, equipData.EquipDatas.AddadAttr2Value[star], false, false, fujiaShuXing2, fujiaShuXingValue2);
        }
    }

    /// <summary>
    /// Plays the star-gain effect only when PlayNext has flagged a completed star; otherwise the
    /// stars are set at once.
    /// </summary>
    private void UpdateStarShow()
    {
        int starCount = DataManager.getEquipStrengthData().Star/10;
        if (isUPstar && starCount != 0)
        {
            Game.Ins.StartCoroutine(PlayUpstarEffect(starCount));
        }
        else
        {
            showStar(starCount);
        }
    }

    /// <summary>
    /// Places the effect on the newest star, at slot num - 1, and shows the stars after 0.8
    /// seconds.
    /// </summary>
    private IEnumerator PlayUpstarEffect(int num)
    {
        startEffect.SetActive(false);
        startEffect.transform.localPosition = stars[num - 1].transform.localPosition;
        startEffect.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        startEffect.SetActive(false);
        showStar(num);
    }

    /// <summary>
    /// Lights the first num of the six stars, or none when num is 0, and shows a base slot for each
    /// star up to maxUpStarNum. Clearing isUPstar here ends the star-gain flag whichever path drew
    /// the stars.
    /// </summary>
    private void showStar(int num)
    {
        for (int i = 0; i < 6; i++)
        {
            if (num == 0)
            {
                stars[i].SetActive(false);
            }
            else
            {
                if (i < num)
                {
                    stars[i].SetActive(true);
                }
                else
                {
                    stars[i].SetActive(false);
                }
            }
        }
        for (int i = 0; i < 6; i++)
        {
            starsDi[i].SetActive(i < DataManager.getEquipStrengthData().maxUpStarNum);
        }
        isUPstar = false;
    }
}

/// <summary>
/// One material slot. It holds the slot's labels and icons and the current item; after Show it also
/// holds the diamonds needed to cover a shortfall and whether the bag already holds enough.
/// </summary>
internal class CaiLiaoItem
{
    public UILabel xiaohao;
    public UISprite kuang;
    public UISprite icon;
    public UILabel Name;
    public GameObject mItem;
    public int needDiamond;
    public bool IsEnough;
    public Client.Data.Item m_Item;

	public void Init(GameObject item)
    {
        xiaohao = PanelTools.Find<UILabel>(item, "XiaoHao");
        kuang = PanelTools.Find<UISprite>(item, "Kuang");
        icon = PanelTools.Find<UISprite>(item, "Icon");
        Name = PanelTools.Find<UILabel>(item, "Name");
        mItem = item;
        // Holder whose item is replaced on each Show.
        m_Item = new Client.Data.Item();
    }

    /// <summary>
    /// Type 0 shows the equipment's base material and any other value its special material, with
    /// counts taken from the current upstar level data.
    /// </summary>
    public void Show(int type)
    {
        needDiamond = 0;
        IsEnough = false;
        EquipStarLevelData temp = DataManager.getEquipStrengthData().upStarLevelData;
        EquipmentData equipdata = DataManager.getEquipStrengthData().m_CurrentEquip.EquipDatas;
	    bool isHave = false;
        // Without level data the slot keeps its previous display, with needDiamond at 0 and
        // IsEnough false.
        if (temp == null)
            return;
        int itemId;
        int count;
        if (type == 0)
        {
            itemId = equipdata.BaseItem;
            isHave = Singleton<UserData>.me.player.Bag.Item.ContainsKey(equipdata.BaseItem);
            count = temp.BaseItemCount;
            m_Item.item = Singleton<Table<ItemData>>.me.GetById(equipdata.BaseItem);
        }
        else
        {
            itemId = equipdata.SpecialItem;
	        isHave = Singleton<UserData>.me.player.Bag.Item.ContainsKey(equipdata.SpecialItem);
            count = temp.SpecialItemCount;
            m_Item.item = Singleton<Table<ItemData>>.me.GetById(equipdata.SpecialItem);
        }
        if (isHave)
        {
            xiaohao.text = Singleton<UserData>.me.player.Bag.Item[itemId] + "/" + count;
            if (count > Singleton<UserData>.me.player.Bag.Item[itemId])
            {
                // Only the missing units are priced: needing 5 with 2 held, at 10 diamonds each,
                // gives 30.
                needDiamond = (count - Singleton<UserData>.me.player.Bag.Item[itemId])*
                              Singleton<Table<ItemValueData>>.me.GetById(itemId).Diamond;
                xiaohao.color = Utils.getRedColor();
            }
            else
            {
                IsEnough = true;
                xiaohao.color = Color.white;
            }
        }
        else
        {
            // An item not in the bag is priced in full. IsEnough stays false even when count is 0,
            // although the label is then white.
            needDiamond = count*Singleton<Table<ItemValueData>>.me.GetById(itemId).Diamond;
            xiaohao.text = "0/" + count;
            xiaohao.color = (count == 0)?Color.white:Utils.getRedColor();
        }
        kuang.spriteName = CardUtils.getQualityBoxName(m_Item.item.Quality);
        ParameterDef.SetItemAtlasAndIcon(icon, m_Item.item.Icon);
        Name.text = m_Item.item.Name;
    }
}
