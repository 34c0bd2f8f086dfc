/*
 * Drives a card training panel. Init looks up every widget by its path and wires the click
 * handlers. UpdateUi loads the selected card into the challenge data and reads its Foster record.
 * If that record exists, it redraws the progress bars, cost labels and pending temporary values.
 * Training posts "card/foster" with the card id, type and times, and MsgBack copies the returned
 * values into cardFoster.TempValue. Exchange posts "card/fosterapply", and MsgBack1 refreshes the
 * card and calls UpdateUi. Any method that reads cardFoster needs UpdateUi to have found a Foster
 * record first.
 */
using DataMgr;
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Net;
using UI;
using Client;
using Common;
using Net.Data;

public class UiChallengePanel : UiCommon {

    private UISprite trainBtnSpt;
    /// <summary>
    /// Each four-element array holds one entry per foster property row, and the same index is used
    /// across all of them.
    /// </summary>
    private UILabel[] propertyTexts = new UILabel[4];
    private UILabel[] valuePropertyProgress = new UILabel[4];
    private UISlider[] proptertySliders = new UISlider[4];
    private UILabel[] properTypes = new UILabel[4];
    private UILabel[] properValues = new UILabel[4];
    private UISprite[] properUps = new UISprite[4];
    private UISprite[] properDowns = new UISprite[4];
    /// <summary>
    /// The two-element arrays hold one entry per cost option; index 0 of the need labels is the
    /// item count and index 1 is the coin or diamond cost.
    /// </summary>
    private UISprite[] propIcon = new UISprite[2];
    private UILabel[] nomalNeedNum = new UILabel[2];
    private UILabel[] highNeedNum = new UILabel[2];

    public GameObject trainTimes;
    private GameObject closeTimeBtn;
    private GameObject[] timeBtns = new GameObject[3];
    /// <summary>
    /// Training multiplier: 1, 5 or 10. OnTimeSelectHandle sets it, SetNeedNum scales costs by it,
    /// and it is sent as "times".
    /// </summary>
    private int time = 1;

    private UISprite propTexture;
    private UILabel propText;
    private GameObject wayBtn;

    private UISprite[] zhiye = new UISprite[2];
    private UISprite[] headPorter = new UISprite[2];
    private UILabel[] zhandouli = new UILabel[2];

    private UILabel[,] propretySuccess = new UILabel[4, 3];
    private GameObject[] starBtns = new GameObject[8];

    private UILabel trainTimesText;
    private GameObject trainTimesBtn;

    private UIToggle midleTrainToggle;
    private UIToggle highTrainToggle;

    public GameObject  exchangeBtn;
    public GameObject trainBtn;
    private UILabel[] totalPorptyLables = new UILabel[4];
    private UILabel[] totalProptyValuesLables = new UILabel[4];
    /// <summary>
    /// Foster level of the current card; UpdateValue uses it to pick which limit array the progress
    /// bars use.
    /// </summary>
    private int level = 0;
    /// <summary>
    /// 0 when the middle toggle is checked, 1 otherwise; sent as the "type" parameter of
    /// "card/foster".
    /// </summary>
    private int type = 0;

    private GameObject[] upEffects = new GameObject[4];

    private UILabel daShiProgress;
    private UILabel daShiLv;

     private List<int> indexArray = new List<int>();
    private int tempIndexnew = 0;

    public int newNeedCoinCount;
    public int newNeedPropCount;
    public int currentIndex = 0;
    private int propId = 0;

    private GameObject[] redPoints=new GameObject[8];
    /// <summary>
    /// Foster record of the current card, assigned in UpdateUi; every TempValue or Value read in
    /// this class goes through it.
    /// </summary>
    private CardFoster cardFoster;
    /// <summary>
    /// These flags only cache the last result of IsFullLevel, IsCanExchange and IsAllTrue.
    /// </summary>
    private bool isFull;
    private int ItemID = 0;
    private ItemData itemData1;
    private bool isCan = false;
    private bool isAllTrue = false;
    private int nowProp;

    public UiChallengePanel()
    {

    }

    public override void Init()
    {
        base.Init();

        daShiProgress = PanelTools.Find<UILabel>(gameObject, "PeiYangZhi/DangQian");

        daShiLv = PanelTools.Find<UILabel>(gameObject, "Master/DengJi/Shu");

        UIEventListener.Get(PanelTools.Find(gameObject, "Master/DengJi")).onClick = OnDaShiClick;

        trainTimes = PanelTools.Find(gameObject, "PeiYangTimes");
        propTexture = PanelTools.Find<UISprite>(gameObject, "PeiYangJieMian/ZuanShi");
        propText = PanelTools.Find<UILabel>(gameObject, "PeiYangJieMian/ZuanShi/Num");
        wayBtn = PanelTools.Find(gameObject, "PeiYangJieMian/ZuanShi/JiaHao");

        UIEventListener.Get(wayBtn).onClick = OnGetWay;

        trainTimesText = PanelTools.Find<UILabel>(gameObject, "PeiYangJieMian/PeiYang/Num");
        trainTimesBtn = PanelTools.Find(gameObject, "PeiYangJieMian/PeiYang/JiaHao");

        UIEventListener.Get(trainTimesBtn).onClick = OnTimesHandle;

        closeTimeBtn = PanelTools.Find(trainTimes, "GuanBi");
        UIEventListener.Get(closeTimeBtn).onClick = OnHideTimePanle;

        midleTrainToggle = PanelTools.Find<UIToggle>(gameObject, "PeiYangJieMian/DiBan/ZuanShi0/DuiGou");
        highTrainToggle = PanelTools.Find<UIToggle>(gameObject, "PeiYangJieMian/DiBan/ZuanShi1/DuiGou");

        exchangeBtn = PanelTools.Find(gameObject, "TiHuanButton");
        UIEventListener.Get(exchangeBtn).onClick =OnExchangeHandle;

        trainBtn = PanelTools.Find(gameObject, "TiaoZhanButton");
        trainBtnSpt = PanelTools.Find<UISprite>(trainBtn, "Background");
        UIEventListener.Get(trainBtn).onClick = OnTrainHandle;

        // The three times buttons share one handler, which tells them apart by their object names.
        for (int i = 0; i < 3;i++ )
        {
            timeBtns[i] = PanelTools.Find(trainTimes, "PeiYang" + (i + 1));
            UIEventListener.Get(timeBtns[i]).onClick = OnTimeSelectHandle;
        }

        // Rows are numbered 1 to 4 in the paths; their up and down arrows start hidden until
        // temporary values are drawn.
        for (int i = 0; i < 4; i++)
        {
            valuePropertyProgress[i] = PanelTools.Find<UILabel>(gameObject, "YingXiongPeiYang/TiaozhanDes/JinDuTiao" + (i + 1) + "/valueProgress");

            proptertySliders[i] = PanelTools.Find<UISlider>(gameObject, "YingXiongPeiYang/TiaozhanDes/JinDuTiao" + (i + 1) + "/SpritePre");
            properTypes[i] = PanelTools.Find<UILabel>(gameObject, "YingXiongPeiYang/TiaozhanDes/JinDuTiao" + (i + 1) + "/GongJi");

            properValues[i] = PanelTools.Find<UILabel>(gameObject, "YingXiongPeiYang/TiaozhanDes/JinDuTiao" + (i + 1) + "/GongJiNum");

            properUps[i] = PanelTools.Find<UISprite>(gameObject, "YingXiongPeiYang/TiaozhanDes/JinDuTiao" + (i + 1) + "/BG");
            properDowns[i] = PanelTools.Find<UISprite>(gameObject, "YingXiongPeiYang/TiaozhanDes/JinDuTiao" + (i + 1) + "/BG1");

            properUps[i].gameObject.SetActive(false);
            properDowns[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < 2; i++)
        {
            // The icon path uses the option index, while the two Num labels of each option use
            // i+1, so index 0 is the item count and index 1 the currency cost.
            propIcon[i] = PanelTools.Find<UISprite>(gameObject, "PeiYangJieMian/DiBan/ZuanShi" + i + "/Zuan");
            nomalNeedNum[i] = PanelTools.Find<UILabel>(gameObject, "PeiYangJieMian/DiBan/ZuanShi0/Num" + (i + 1));
            highNeedNum[i] = PanelTools.Find<UILabel>(gameObject, "PeiYangJieMian/DiBan/ZuanShi1/Num" + (i + 1));

        }

        // Exchange stays hidden until UpdateExchangeBtn finds a positive temporary value.
        exchangeBtn.SetActive(false);

        midleTrainToggle.onChange.Add(new EventDelegate(() =>
        {
            // Any change of the middle toggle sets type, so unchecking it gives 1 even before the
            // high toggle is read.
            type = midleTrainToggle.value ? 0 : 1;

            Debuger.Log("type::::::::" + type);
        }));
    }

    //点击大师
    private void OnDaShiClick(GameObject go)
    {
        // Opens master growth for the current card and hides the card panel behind it.
        DataManager.getMasterGrowthData().OpenMasterGrowData(MasterGrowthType.CardCultivate,UiCardData.me.card);
        PanelManage.me.getPanelById(PanelID.CardPanel).SetVisible(false);
    
    }
    private void PlayUpTipsEffcet()
    {
        //播放数据更新效果
        for (int i = 0; i < 4; i++)
        {
            // BreakValues is flat, with four entries per index; for example, currentIndex 2 reads
            // entries 8 to 11. Only positive values get a label.
            int upValue = DataManager.getChallengeData().breakData.BreakValues[currentIndex * 4 + i];
            if (upValue > 0) { upEffects[i].SetActive(true); upEffects[i].GetComponent<UILabel>().text = DataManager.getChallengeData().propertyStr[i] + "  " + upValue;
            upEffects[i].GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
            upEffects[i].GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
            }
           
        }
    }

    public override void UpdateUi()
    {

        // The card must be set first, because the next line reads cardData.data.Id.
        DataManager.getChallengeData().SetCardData(UiCardData.me.card);

        cardFoster = UserData.me.player.Cards[DataManager.getChallengeData().cardData.data.Id].Foster;
        // Without a Foster record only the master area below is refreshed, and the training
        // widgets keep their old contents.
        if (cardFoster != null)
        {
            level = UserData.me.player.Cards[DataManager.getChallengeData().cardData.data.Id].Foster.Level;
            UpdateTrainScene();
        }

        UpdateDaShiArea();
    }
    private void UpdateDaShiArea()
    {
        daShiLv.text = "LV:" + DataManager.getChallengeData().getMasterGrowthLevel(UiCardData.me.card);
        // Shows the current fp of the card over the challenge data's nextProgress value.
        daShiProgress.text = DataManager.getChallengeData().getFp(UiCardData.me.card) + "/" + DataManager.getChallengeData().nextProgress;
    }

    /// <summary>
    /// Updates the train scene.
    /// </summary>
    private void UpdateTrainScene()
    {
        // The order matters: UpdateValue needs level, and the exchange and train buttons at the
        // end read the arrows that UpdatePropTempValues sets.
        UpdateTrainTimesText();
        GetProp();

        for (int i = 0; i < 4; i++)
        {
            properTypes[i].text = DataManager.getChallengeData().trainProptertyStr[i];
        }

        UpdateValue();
        SetNeedNum(level);
        UpdatePropTempValues();

        // When all four bars read exactly 1, level is re-read from the card and the bars are
        // redrawn against that level's limits.
        if (IsFullLevel())
        {
            level = UserData.me.player.Cards[DataManager.getChallengeData().cardData.data.Id].Foster.Level;
            UpdateValue();
        }
        UpdateExchangeBtn();
        UpdateTrainBtn();
    }

    //更新训练按钮状态，当个属性都代表不可以训练，调节按钮
    private void UpdateTrainBtn()
    {
        // Training is hidden when all four up arrows are showing or when IsNotHaveFu returns true.
        if (IsAllTrue()||IsNotHaveFu())
        {
             trainBtn.SetActive(false);
        }
        else
        {
            trainBtn.SetActive(true);
        }
       
    }
    /// <summary>
    /// Walks the first four temporary values. A missing or negative entry returns false at once,
    /// zeros are skipped, and a positive one sets true. For example, [0,0,3,0] gives true,
    /// [2,-1,0,0] gives false, and all zeros give false.
    /// </summary>
    public bool IsNotHaveFu()
    {
        
        bool temp = false;
        for (int i = 0; i < 4; i++)
        {
        int index = i >= cardFoster.TempValue.Length ? -1 : cardFoster.TempValue[i];
            if (index < 0)
            {
                temp = false;   
                return temp;
            }
            else if (index == 0)
            {
                continue;
                       
            }
            else
            {
                temp = true;
            }
           
            
        }
        return temp;

    }

    /// <summary>
    /// Updates the value.
    /// </summary>
    private void UpdateValue()
    {
        // Only levels 1 to 5 have limit arrays; any other level, such as 0, leaves the bars as
        // they were.
        switch (level)
        {
            case 1:
                SetProgress(DataManager.getChallengeData().breakData.Lv1Limit);
                break;
            case 2:
                SetProgress(DataManager.getChallengeData().breakData.Lv2Limit);
                break;
            case 3:
                SetProgress(DataManager.getChallengeData().breakData.Lv3Limit);
                break;
            case 4:
                SetProgress(DataManager.getChallengeData().breakData.Lv4Limit);
                break;
            case 5:
                SetProgress(DataManager.getChallengeData().breakData.Lv5Limit);
                break;
        }
    }

    /// <summary>
    /// Determines whether this instance is full level.
    /// </summary>
    /// <returns><c>true</c> if this instance is full level; otherwise, <c>false</c>.</returns>
    private bool IsFullLevel()
    {
        // Returns false at the first bar below 1, so true means all four sliders sit exactly at 1,
        // which is when Value equals its limit.
        for (int i = 0; i < 4;i++ )
        {
            if (proptertySliders[i].value == 1)
            {
                isFull = true;
            }
            else
            {
                isFull = false;
                return isFull;
            }
        }
        return isFull;
    }

    /// <summary>
    /// Sets the need number.
    /// </summary>
    /// <param name="level">Level.</param>
    private void SetNeedNum(int level)
    {

        // Costs come from the requirement row of the given level, times the multiplier; for
        // example, BasicItemCount 3 with time 5 shows 15.
        CardFosterRequireData require = DataManager.getChallengeData().GetRequireData(level);
        
        nomalNeedNum[0].text = (require.BasicItemCount * time).ToString();
        nomalNeedNum[1].text = (require.BasicCoin * time).ToString();
        highNeedNum[0].text = (require.AdvanceItemCount * time).ToString();
        highNeedNum[1].text = (require.AdvanceDiamond * time).ToString();
    }

    /// <summary>
    /// Sets the progress.
    /// </summary>
    /// <param name="limit">Limit.</param>
    private void SetProgress(int[] limit)
    {

        for (int i = 0; i < 4; i++)
        {
            // Value entries missing from the record count as 0. For example, a value of 40 with a
            // limit of 100 shows "40/100" and sets the slider to 0.4.
            int index = i >= cardFoster.Value.Length ? 0 : cardFoster.Value[i];
            valuePropertyProgress[i].text = index + "/" + limit[i];
            proptertySliders[i].value = (index) / ((float)limit[i]);
        }
    }

    /// <summary>
    /// Sets the type of the train.
    /// </summary>
    /// <returns>The train type.</returns>
    private int SetTrainType()
    {
        // If neither toggle is checked, the previous type is kept and returned.
        if (midleTrainToggle.value)
        {
            type = 0;
        }
        else if (highTrainToggle.value)
        {
            type = 1;
        }
        return type;
    }


    private void GetProp()
    {
        // The item shown and counted is the BasicItem of the current level's requirement. The same
        // icon is used for both cost options and for the top display.
        ItemID = DataManager.getChallengeData().GetRequireData(level).BasicItem;
        ItemData itemData = Singleton<Table<ItemData>>.me.GetById(ItemID);

        ParameterDef.SetItemAtlasAndIcon(propTexture, itemData.Icon, false);

        for (int i = 0; i < 2; i++)
        {
            ParameterDef.SetItemAtlasAndIcon(propIcon[i], itemData.Icon, false);
        }

        // The owned count comes from the bag data.
        propText.text = UiBagData.me.GetDrugCountById(ItemID).ToString();
    }

    public int GetChallengePropCount(int id)
    {
        return UiBagData.me.GetDrugCountById(id);
    }
    public void OnTrainHandle(GameObject go)
    {
        // Old arrows and values are cleared before the request, so they don't linger until the
        // reply is redrawn.
        ResetValue();

        exchangeBtn.SetActive(false);
        // Training is refused with a tip when all bars are full and level equals the number of
        // rows in the requirement table.
        if (IsFullLevel()&&level== Singleton<Table<CardFosterRequireData>>.me.count)
        {
            UI.PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1328), ErrorID.Def);
        }
        else
        {
            // Sends the card id, the current type and the multiplier; MsgBack handles the reply.
            HttpMgr.me.SendMsg("card/foster", MsgBack, false, UrlParam.GenParams("id", DataManager.getChallengeData().cardData.data.Id),UrlParam.GenParams("type", type), UrlParam.GenParams("times", time));

        }
    }

    private void UpdateExchangeBtn()
    {
        if (IsCanExchange())//如果临时值不为0，则换一换按钮可以点击
        {
            exchangeBtn.SetActive(true);
        }
        else
        {
            exchangeBtn.SetActive(false);
            Debuger.Log("current iscan is :false");
        }
    }


    /// <summary>
    /// Handles the train response.
    /// </summary>
    /// <param name="jsonList">Json list.</param>
    void MsgBack(List<MsgData> jsonList)
    {
        int i;
        // Scans every message in the reply, and only the foster acknowledgement updates the
        // temporary values.
        for (i = 0; i < jsonList.Count; i++)
        {
            if (jsonList[i].MsgId == (int)MsgId.ACK_CARD_FOSTER)
            {
                var msgBack = MsgJson.JsonDeserializeObject<Net.Data.FostValues>(jsonList[i].Data);

                for (int j = 0; j < 4 && j < cardFoster.TempValue.Length; j++)
                {
                    // Fills up to four slots that TempValue holds; assumes the reply has at least
                    // that many values.
                    cardFoster.TempValue[j] = msgBack.Values[j];
                }

                // Redrawing also re-evaluates the exchange and train buttons from the new
                // temporary values.
                UpdateTrainScene();


            }
        }
        // Guide step 30 is marked and saved the first time any reply arrives, whether or not it
        // held a foster acknowledgement.
        if (!Utils.getGuideValue(30))
        {
            Utils.setGuideValue(30);
            GuideManager.me.SendToSeverSave(false);
        }

    }

    public void UpdatePropTempValues()
    {
        for (int i = 0; i < 4; i++)
        {
            // Rows without a temporary value are blanked.
            if (i >= cardFoster.TempValue.Length)
            {
                properValues[i].text = string.Empty;
                properValues[i].color = Color.white;
                properUps[i].gameObject.SetActive(false);
                properDowns[i].gameObject.SetActive(false);
            }
            else
            {
                properValues[i].text = i >= cardFoster.TempValue.Length ? "0" : cardFoster.TempValue[i].ToString();
                // Positive values show "+n" in green with the up arrow, negative ones show in red
                // with the down arrow, and zero shows an empty white label.
                if (cardFoster.TempValue[i] > 0)
                {
                    properValues[i].text = "+" + cardFoster.TempValue[i].ToString();
                    properValues[i].color = Color.green;
                    properUps[i].gameObject.SetActive(true);
                    properDowns[i].gameObject.SetActive(false);
                }
                else if (cardFoster.TempValue[i] < 0)
                {
                    properValues[i].text = cardFoster.TempValue[i].ToString();
                    properValues[i].color = Utils.getRedColor();
                    properUps[i].gameObject.SetActive(false);
                    properDowns[i].gameObject.SetActive(true);
                }
                else
                {
                    properValues[i].text = cardFoster.TempValue[i] == 0 ? string.Empty : cardFoster.TempValue[i].ToString();
                    properValues[i].color = Color.white;
                    properUps[i].gameObject.SetActive(false);
                    properDowns[i].gameObject.SetActive(false);
                }
            }

        }
    }

    /// <summary>
    /// Blanks all four rows and hides their arrows; both request handlers call it before sending.
    /// </summary>
    public void ResetValue()
    {
        for (int i = 0; i < 4; i++)
        {
            properValues[i].text = string.Empty;
            properValues[i].color = Color.white;
            properUps[i].gameObject.SetActive(false);
            properDowns[i].gameObject.SetActive(false);

        } 
    }

    public void SetDowns()
    {
        for (int i = 0; i < 4; i++)
        {
            if(properUps[i].gameObject.activeSelf)
            {
                properUps[i].gameObject.SetActive(false);
            }
            if (properDowns[i].gameObject.activeSelf)
            {
                properDowns[i].gameObject.SetActive(false);
            }
        }
    }

    public bool IsCanExchange()
    {
        // Returns true at the first positive entry among the first four; for example, [-2,0,5,1]
        // stops at index 2. With an empty array the loop never runs and the previous isCan is
        // returned.
        for (int i = 0; i < 4 && i < cardFoster.TempValue.Length; i++)
        {
            if (cardFoster.TempValue[i] > 0)
            {
                isCan = true;
                return isCan;
            }
            else
            {
                isCan = false;
            }
        }
        return isCan;
    }

    /// <summary>
    /// Updates the up and down icon.
    /// </summary>
    /// <param name="i">The index.</param>
    private void UpdateUpAndDownIcon(int i)
    {
        // Both arrows are hidden first, so at most one is left showing for the row.
        properUps[i].gameObject.SetActive(false);
        properDowns[i].gameObject.SetActive(false);

        if (cardFoster.TempValue[i] > 0)
        {
            properUps[i].gameObject.SetActive(true);
            properUps[i].GetComponent<UISprite>().color = Color.green;
        }
        else if (cardFoster.TempValue[i] < 0)
        {
            properDowns[i].gameObject.SetActive(true);
            properDowns[i].GetComponent<UISprite>().color = Utils.getRedColor();
        }
        else
        {
            properUps[i].gameObject.SetActive(false);
            properDowns[i].gameObject.SetActive(false);
        }
    }

    private System.Collections.IEnumerator closeEffect()
    {
        // Waits one second, then re-reads the card's level and redraws the bars.
        yield return new WaitForSeconds(1);
        level = UserData.me.player.Cards[DataManager.getChallengeData().cardData.data.Id].Foster.Level;
        UpdateValue();       
    }


    /// <summary>
    /// Raises the exchange event.
    /// </summary>
    /// <param name="go">Go.</param>
    public void OnExchangeHandle(GameObject go)
    {
        ResetValue();
        exchangeBtn.SetActive(false);

        // Applies the pending temporary values to the card; MsgBack1 refreshes everything once the
        // reply arrives.
        HttpMgr.me.SendMsg("card/fosterapply", MsgBack1, false,
    UrlParam.GenParams("id", DataManager.getChallengeData().cardData.data.Id));
        exchangeBtn.SetActive(false);
        trainBtn.SetActive(true);
        for (int i = 0; i < 4; i++)
        {
            properUps[i].gameObject.SetActive(false);
            properDowns[i].gameObject.SetActive(false);
            // Reads TempValue[0] to [3] directly and starts one delayed bar refresh for each
            // nonzero value.
            if (cardFoster.TempValue[i] != 0)
            {
                Game.Ins.StartCoroutine(closeEffect());
            }
        }


    }

    private void MsgBack1(List<MsgData> jsonList)
    {

        // The reply contents are not read; the card data, bars, whole panel and the fp text on the
        // card profile are refreshed instead.
        UiCardData.me.UpdateCard();
        Debuger.Log("has enter this method ,method name is MsgBack222");
        UpdateValue();


        Debuger.Log("has enter this method ,method name is MsgBack1111");
        UpdateUi();

        UI.PanelManage.me.GetPanel<UiCard>(UI.PanelID.CardPanel).uiCardProfile.UpdateFpText();

    }

    /// <summary>
    /// Raises the times handle event.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnTimesHandle(GameObject go)
    {
        trainTimes.SetActive(true);
        // Brings the times popup above the other UI panels when it opens.
        Singleton<GameUIManager>.me.SetUIPanelDepth(trainTimes);
    }

    /// <summary>
    /// Raises the hide time panle event.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnHideTimePanle(GameObject go)
    {
        trainTimes.SetActive(false);
    }

    /// <summary>
    /// Raises the time select handle event.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnTimeSelectHandle(GameObject go)
    {
        // PeiYang1 gives 1, PeiYang2 gives 5 and needs Vip 2 or more, and PeiYang3 gives 10 and
        // needs Vip 6 or more. A refused choice shows a tip and leaves time unchanged.
        if (go.name == "PeiYang1")
        {
            time = 1;
        }
        else if (go.name == "PeiYang2")
        {
            if (UserData.me.player.Vip >= 2)
            {
                time = 5;
            }
            else
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1032), ErrorID.Def);
            }

        }
        else if (go.name == "PeiYang3")
        {
            if (UserData.me.player.Vip >= 6)
            {
                time = 10;
            }
            else
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1033), ErrorID.Def);
            }
        }
        // Costs and text are redrawn and the popup closes whether or not the choice was allowed.
        SetNeedNum(level);
        UpdateTrainTimesText();
        trainTimes.SetActive(false);
    }    

    /// <summary>
    /// Determines whether all up arrows are shown.
    /// </summary>
    /// <returns><c>true</c> if all up arrows are active; otherwise, <c>false</c>.</returns>
    public bool IsAllTrue()
    {
        // Reads the up arrows that UpdatePropTempValues set, so it reflects the last drawn
        // temporary values.
        if (properUps[0].gameObject.activeSelf && properUps[1].gameObject.activeSelf && properUps[2].gameObject.activeSelf && properUps[3].gameObject.activeSelf)
        {
            isAllTrue = true;
        }
        else
        {
            isAllTrue = false;
        }
        return isAllTrue;
    }

    public bool IsTop()
    {
        // True only at level 5 with all four bars exactly full.
        if (proptertySliders[0].value == 1 && proptertySliders[1].value == 1 && proptertySliders[2].value == 1 && proptertySliders[3].value == 1&&level==5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises the get way event.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnGetWay(GameObject go)
    {
        // Points the gain panel at ItemID, which GetProp last set from the current level's
        // requirement.
        UIHeroGain gain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        gain.m_GainTypeNum = 1;
        gain.m_GainItemId = ItemID;
        DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.me.tab, PanelID.Null);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GainPanel, null, true);
    }

    /// <summary>
    /// Updates the train times text.
    /// </summary>
    public void UpdateTrainTimesText()
    {
        // Formats the multiplier into a localized string.
        trainTimesText.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1034), time);
    }

    /// <summary>
    /// Determines whether all temporary values are zero.
    /// </summary>
    private bool IsAllActive()
    {
        bool temp = false;
        // True when the first four temporary values are all zero; the record must hold at least
        // four entries.
        if(cardFoster.TempValue[0]==0&&cardFoster.TempValue[1]==0&&cardFoster.TempValue[2]==0&&cardFoster.TempValue[3]==0)
        {
            temp = true;
        }
        else
        {
            temp = false;
        }
        return temp;
    }


    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
    }
}
