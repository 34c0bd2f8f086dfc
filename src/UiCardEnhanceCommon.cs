/*
 * Drives the strengthen tab of the card advancement screen for the selected step of the shown
 * card. UpdateUi reads the step from UiCardAdvancedData and looks up its quality entry. It then
 * fills in the icon, the current and next level with their property values, and the cost of one
 * strengthen and of several. A button click stores the level, property value and count from before
 * the request, then sends the request through StrengthenData. When PlayStrengthEffect is called
 * later, ShowUpPro compares the card's new level with those stored values to show the gain and any
 * crit.
 */
using UnityEngine;
using Client.Data;
using Client;
using Client;
using Common;
using UI;
using DataMgr;
/// <summary>
/// 卡牌强化公用类
/// </summary>
public class UiCardEnhanceCommon : UiCommon
{
    //卡牌信息
    private UISprite sprIcon;
    private UILabel lblName;
    private UILabel lblLevel;
    private UISprite sprKuang;
    //强化前属性
    private UILabel lblProBefore;
    private UILabel lblProAfter;
    private UILabel lblBeforeLevel;
    private UILabel lblAfterLevel;
    //消耗
    private UILabel lblCoinOne;
    private UILabel lblCoinTen;
    private UILabel lblTimes;
    private GameObject maxTiShi;

    private ParticleSystem[] particle;
    private MyParticleSystem effect;

    private UILabel lbltext;
    private UILabel lblproTiSHi;
    private GameObject baojiObj;
    private GameObject baojiTip;
    private UITweener tween;

    private UiCardAdvancedData advanData;
    private CardQualityLevelData qualityData;

    //强化消耗
    private int _times;

    private int strbeforeValue;
    private int beforeLevel;
    private int strTimes;

    public UiCardEnhanceCommon()
    {
    }

    public override void Init()
    {
        base.Init();
        // The particles under IconEffectBg are tinted by quality in updateEffectColor. The
        // separate strengthen effect is loaded from Resources, placed at a fixed offset and kept
        // off until PlayStrengthEffect.
        particle = PanelTools.Find(gameObject, "Talen/IconEffectBg").GetComponentsInChildren<ParticleSystem>();
        GameObject talent = PanelTools.Find(gameObject, "Talen");
        GameObject go = PanelTools.AddChild(talent, Resources.Load("UIPrefab/UiCard/UI_Effect_QiangHua") as GameObject);
        effect = go.GetComponentInChildren<MyParticleSystem>();
        go.transform.localPosition = new Vector3(-132,4,0);
        effect.mParticle.gameObject.SetActive(false);

        sprIcon = PanelTools.Find<UISprite>(gameObject, "Talen/ItemIcon/Icon");
        sprKuang = PanelTools.Find<UISprite>(gameObject, "Talen/ItemIcon/IconBianKuang");
        lblName = PanelTools.Find<UILabel>(gameObject, "Talen/TalentName");
        lblLevel = PanelTools.Find<UILabel>(gameObject, "Talen/DengJi");

        lbltext = PanelTools.Find<UILabel>(gameObject, "QiangHuaChengGong/QiangHuaCiShu/Label");
        lblproTiSHi = PanelTools.Find<UILabel>(gameObject, "QiangHuaChengGong/ShuXing/Label");
        baojiObj = PanelTools.Find(gameObject, "QiangHuaChengGong/BaoJi");
        lblProBefore = PanelTools.Find<UILabel>(gameObject, "Before/ShuXing1");
        lblBeforeLevel = PanelTools.Find<UILabel>(gameObject, "Before/DengJi");
        baojiTip = PanelTools.Find(gameObject, "QiangHuaChengGong");
        lblProAfter = PanelTools.Find<UILabel>(gameObject, "After/ShuXing1");
        lblAfterLevel = PanelTools.Find<UILabel>(gameObject, "After/DengJi");
        //配置强化提升特效
        tween = baojiTip.GetComponent<UITweener>();

        lblCoinOne = PanelTools.Find<UILabel>(gameObject, "QiangHua1/Gold/Num");
        lblCoinTen = PanelTools.Find<UILabel>(gameObject, "QiangHua10/Gold/Num");
        UIEventListener.Get(PanelTools.Find(gameObject, "QiangHua1/QiangHua1Button")).onClick = OnOneClick;
        // Both buttons call OnOneClick, which tells them apart by the name QiangHua10Button.
        UIEventListener.Get(PanelTools.Find(gameObject, "QiangHua10/QiangHua10Button")).onClick = OnOneClick;
        lblTimes = PanelTools.Find<UILabel>(gameObject, "QiangHua10/QiangHua10Button/Label");
        maxTiShi = PanelTools.FindChild(gameObject, "Max");
        // When the banner's tween ends, it hides the banner, so each result message disappears on
        // its own.
        tween.onFinished.Add(new EventDelegate(delegate()
        {
            baojiTip.SetActive(false);
        }));
        baojiTip.SetActive(false);

    }
    /// <summary>
    /// The argument is a quality, not a slot: getColorValue maps it to one of five tints, so
    /// quality 8 gives slot 3. Each system is stopped before it is recoloured and then played
    /// again.
    /// </summary>
    private void updateEffectColor(int index)
    {
        for (int i = 0; i < particle.Length; i++)
        {
            particle[i].Stop();
            particle[i].startColor = DataManager.getUiCardAdvancedData().getColorValue(index);
            particle[i].Play();
        }
    }

    private void CheckGuide()
    {
        // Step 86 is tried only when step 85 does not start, and nothing else happens here.
        if (Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep85))
        {
        }
        else if (Singleton<GuideManager>.me.StartGuide(GuideType.GuideStep86))
        {
        }
    }

    /// <summary>
    /// Reads the selected step through ItemIndex, which is 1-based; the level arrays are indexed by
    /// ItemIndex - 1.
    /// </summary>
    public override void UpdateUi()
    {
        CheckGuide();
        // advanData and qualityData are cached here and read by every later method, including
        // OnOneClick and ShowUpPro, so UpdateUi must run before a button is used.
        advanData = DataManager.getUiCardAdvancedData();
        qualityData = TupoData.getCardQualityLevelData(advanData.ItemIndex);
        UpdateIcon();
    }

    private void UpdateIcon()
    {
        sprIcon.spriteName = qualityData.StepIcon;
        sprKuang.spriteName = CardUtils.getQualityBoxName(qualityData.Quality);
        lblName.text = qualityData.StepName;

        Color[] colors = Singleton<UiCardData>.me.GetColorsByQuality(qualityData.Quality);
        lblName.gradientTop = colors[0];
        lblName.gradientBottom = colors[1];
        lblName.effectColor = colors[2];

        // Each step keeps its own strengthen level, so with ItemIndex 2 the level comes from entry
        // 1.
        int level = advanData.m_showCard.card.StepEnhanceLevel[advanData.ItemIndex - 1];

        int calevel = (level / 10 + 1) * 10;
        int maxLevel = StrengthenData.getMaxLevel();
        lblLevel.text = level + "/" + maxLevel;
        updateEffectColor(qualityData.Quality);
        Updatebefore(level);
        UpdateAfter(level);
        // The remaining levels, maxLevel minus level, become the requested multi count. At the
        // maximum this is 0, which UpdateNeedCoin turns into 5.
        UpdateNeedCoin(level, maxLevel - level);
    }

    private void Updatebefore(int lv)
    {
        lblBeforeLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1249), lv);
        // The property value is looked up by card id, level and step, so the same level can give
        // different values on different steps.
        lblProBefore.text = Utils.GetProTypeDesc((ENUM_EQUIPATT)qualityData.Property) + ":" + StrengthenData.getProValue(advanData.m_showCard.data.Id, lv, advanData.ItemIndex);
    }

    private void UpdateAfter(int lv)
    {
        maxTiShi.SetActive(false);
        // At the cap of 200 the after column repeats the current level and shows the max hint.
        if (lv + 1 > 200)
        {
            maxTiShi.SetActive(true);
            lblAfterLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1249), lv);
            lblProAfter.text = Utils.GetProTypeDesc((ENUM_EQUIPATT)qualityData.Property) + ":" + StrengthenData.getProValue(advanData.m_showCard.data.Id, lv, advanData.ItemIndex);
        }
        else
        {
            lblAfterLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1249), lv + 1);
            lblProAfter.text = Utils.GetProTypeDesc((ENUM_EQUIPATT)qualityData.Property) + ":" + StrengthenData.getProValue(advanData.m_showCard.data.Id, lv + 1, advanData.ItemIndex);
        }
    }

    /// <summary>
    /// Multi-strengthen count is capped at 5, and 0 or negative remaining levels also become 5. It
    /// then drops until the player's coins cover the cost, but never below 1. For example, with 3
    /// levels left and coins for only 2, the button shows 2.
    /// </summary>
    public void UpdateNeedCoin(int lv, int times)
    {
        if (times >= 5 || times <= 0)
        {
            times = 5;
        }
        _times = times;
        int coin = StrengthenData.getNeedCoin(lv, _times);
        // Coin checks stop at one level, so the single-level cost may still exceed the player's
        // coins.
        while (Singleton<UserData>.me.player.Coin < coin && _times > 1)
        {
            _times--;
            coin = StrengthenData.getNeedCoin(lv, _times);
        }
        // The single label always shows the cost of one level, whatever the multi count was
        // reduced to.
        lblCoinOne.text = StrengthenData.getNeedCoin(lv, 1).ToString();
        lblCoinTen.text = coin.ToString();
        lblTimes.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1250), _times);
    }

    public void OnOneClick(GameObject go)
    {
        int times = 1;
        if (go != null && go.name == "QiangHua10Button")
        {
            // Uses the count computed by the last UpdateNeedCoin call.
            times = _times;
        }
        // Saves the level and value from before the request so ShowUpPro can show the gain once
        // the server replies.
        beforeLevel = advanData.m_showCard.card.StepEnhanceLevel[advanData.ItemIndex - 1];
        strbeforeValue = StrengthenData.getProValue(advanData.m_showCard.data.Id, beforeLevel, advanData.ItemIndex);
        strTimes = times;
        // No coin or level check is made here; the request goes out with the chosen count.
        DataMgr.DataManager.getUiCardAdvancedData().getStrengthenData().SendNetMsg(times);
    }

    public GameObject getOBJGuide()
    {
        return PanelTools.Find(gameObject, "QiangHua1/QiangHua1Button");
    }

    public void PlayStrengthEffect()
    {
        // Turning the effect off and on restarts it even while it is still playing.
        effect.mParticle.gameObject.SetActive(false);
        effect.mParticle.gameObject.SetActive(true);
        ShowUpPro();
    }

    private void ShowUpPro()
    {
        baojiTip.SetActive(true);
        // The crit mark starts hidden and only the over-gain branch below turns it on. If the gain
        // is below the requested count, the text from the previous result stays.
        baojiObj.SetActive(false);
        tween.ResetToBegin();
        tween.PlayForward();
        int lv = advanData.m_showCard.card.StepEnhanceLevel[advanData.ItemIndex - 1];
        // An exact gain shows a plain message. A gain larger than requested shows the crit note
        // with the extra levels; for example, asking 5 and gaining 7 reports 7 with 2 extra.
        if (lv - beforeLevel == strTimes)
        {
            if (strTimes == 1)
            {
                lbltext.text = Singleton<StringManager>.me.GetById(StringIndex.Name1318);
            }
            else
            {
                baojiObj.SetActive(false);
                lbltext.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1319), strTimes);
            }
        }
        if (lv - beforeLevel - strTimes >= 1)
        {
            baojiObj.SetActive(true);
            lbltext.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1319), lv - beforeLevel) + string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1320), (lv - beforeLevel - strTimes));
        }
        // The shown gain is the value at the new level minus strbeforeValue, which OnOneClick
        // stored.
        lblproTiSHi.text = Utils.GetProTypeDesc((ENUM_EQUIPATT)qualityData.Property) + ":" + (StrengthenData.getProValue(advanData.m_showCard.data.Id, lv, advanData.ItemIndex) - strbeforeValue);
    }

    void OnDisable()
    {
        // Hiding the banner and effect when the tab is disabled keeps a running result from
        // showing when the tab comes back.
        baojiTip.SetActive(false);
        effect.mParticle.gameObject.SetActive(false);
    }
}
