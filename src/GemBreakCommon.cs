/*
 * Shows a gem's current break stage beside the next one, with the two materials and the coin cost
 * the next stage needs and a button that sends the break request. Init finds the child objects,
 * builds the two stage views and two material slots, and loads five colour effect prefabs.
 * UpdateUi reads the selected gem from the gem data's detail entry, then runs UpdateBreakItem
 * first, because it sets preBreaKDate, which UpdateBreakNeedItem and UpdateCoin both read.
 * UpdateCoin caches the player's coins in haveCount. BreakHandle uses that cached value, after
 * checking each material, before it sends the request.
 */
using UnityEngine;
using Client.Data;
using Common;
using UI;

public class GemBreakCommon : UiCommon
{
    GameObject Root;
    GemBreakItem[] gemBreaks = new GemBreakItem[2];
    GemBreakNeedItem[] breakNeedItems = new GemBreakNeedItem[2];
    UILabel costCoin;
    GameObject breakBtn;
    private GemStoneData m_gemData;



    GameObject maxObj;
    GameObject breakBtnObj;

    GameObject oriPos;
    GameObject maxPos;

    GameObject bfObj;
    GameObject afObj;

    GameObject greenEffect;
    GameObject blueEffect;
    GameObject purpleEffect;
    GameObject origeEffect;
    GameObject redEffect;

    GemStone gemStoneData;
    GemStoneBreak preBreaKDate;
    long haveCount;
    GameObject effect;
    int lastIndex;
    GameObject beforeEffect;

    /// <summary>
    /// Fetched from the data manager on first access and cached in m_gemData.
    /// </summary>
    public GemStoneData GemData
    {
        get
        {
            if (null == m_gemData)
            {
                m_gemData = DataMgr.DataManager.getGemData();
            }
            return m_gemData;
        }
    }

    public override void Init()
    {
        base.Init();
        Root = gameObject;
        bfObj = PanelTools.Find(Root, "Before");
        // Slot 0 is the current stage (isBefore true) and slot 1 is the next stage.
        gemBreaks[0] = new GemBreakItem(bfObj, true);
        afObj = PanelTools.Find(Root, "After");
        gemBreaks[1] = new GemBreakItem(afObj, false);

        breakBtnObj = PanelTools.Find(Root, "BreakBtnObj");
     
        for (int i = 0; i < breakNeedItems.Length;i++ )
        {
            // Material slots are the children ItemIcon1 and ItemIcon2 under TuPoMaterial.
            breakNeedItems[i] = new GemBreakNeedItem(PanelTools.Find(breakBtnObj, "TuPoMaterial/ItemIcon" + (i + 1)));
        }

        costCoin = PanelTools.Find<UILabel>(breakBtnObj, "Gold/Num");
        breakBtn = PanelTools.Find(breakBtnObj, "TuPoButton");
        maxObj = PanelTools.Find(Root, "Max");

        oriPos = PanelTools.Find(Root, "Postions/OriPos");
        maxPos = PanelTools.Find(Root, "Postions/MaxPos");

        UIEventListener.Get(breakBtn).onClick = BreakHandle;

        greenEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Green");
        blueEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Blue");
        purpleEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Purple");
        origeEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Orange");
        redEffect = Singleton<ResourcesPoolMgr>.me.GetResource("Effects/Ui_Effects/UI_Effect_Tarot_Red");
    }

    void BreakHandle(GameObject go)
    {
        // Checks run in a fixed order: first material, then second material, then coins. The first
        // shortfall found opens its own help and stops the request.
        long haveMate = Singleton<UiBagData>.me.GetDrugCountById(preBreaKDate.Item1);
        if (haveMate < preBreaKDate.Item1Number)
        {
            GetWay(preBreaKDate.Item1, preBreaKDate.Item1Number);
            return;
        }
        long haveMate1 = Singleton<UiBagData>.me.GetDrugCountById(preBreaKDate.Item2);
        if (haveMate1 < preBreaKDate.Item2Number)
        {
            GetWay(preBreaKDate.Item2, preBreaKDate.Item2Number);
            return;
        }

        // haveCount holds the coin total read by the last UpdateCoin, not a fresh read.
        if (haveCount < preBreaKDate.NeedCoin)
        {
            PanelManage.me.ShowGainPanel(1, 1);
            return;
        }
        GemData.SendBreakMsg(gemStoneData.gemStone.Id);
    }

    /// <summary>
    /// Raises the sweep flag and shows a tip. It stores the item id and the needed count on both
    /// UIHeroGain and UiCardData, then switches to the gain panel as the only panel.
    /// </summary>
    void GetWay(int itemid,int needCount)
    {
        DataMgr.DataManager.getInstaceDescData().isCanSweep = true;
        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1427), 2);
        UIHeroGain uiHeroGain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        uiHeroGain.m_GainTypeNum = 1;
        DataMgr.DataManager.getGainData().SetType(PanelFromType.Bag);
        Singleton<UiCardData>.me.__itemId = itemid;
        Singleton<UiCardData>.me.__ItemNeedCout = needCount;
        uiHeroGain.m_GainItemId = itemid;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null);
    }

    public override void UpdateUi()
    {
        gemStoneData = GemData._detailData;
        UpdateBreakItem();
        UpdateBreakNeedItem();
        UpdateCoin();
    }

    void UpdateBreakItem()
    {
        // Builds the break table key from the gem id and its stage. For example, GemId 12 at
        // BreakLevel 3 gives 1203, and the next stage is 1204. Stages of one gem stay on
        // consecutive keys while BreakLevel stays below 100.
        int index = (gemStoneData.gemStone.GemId * 100) + gemStoneData.gemStone.BreakLevel;
        preBreaKDate = Singleton<Table<GemStoneBreak>>.me.GetById(index);
        // The previous current-stage effect goes back to the pool before a new one is taken, so
        // repeated refreshes do not pile up instances.
        Singleton<ObjectsPoolMgr>.me.RevoveryItemPrefabToPool(beforeEffect);
        beforeEffect = GetEffectObj(gemStoneData.gemStone.BreakLevel);
        gemBreaks[0].UpdateItem(gemStoneData.item, gemStoneData.gemStone.BreakLevel, gemStoneData.gemStone.Quality, preBreaKDate, beforeEffect);
        int nextIndex = index + 1;
        GemStoneBreak nextBreakData = Singleton<Table<GemStoneBreak>>.me.GetById(nextIndex);
        int level = gemStoneData.gemStone.BreakLevel + 1;
        // The next-stage effect is swapped only when the target level changes. lastIndex remembers
        // the level it was built for.
        if (effect == null)
        {
            effect = GetEffectObj(level);
        }
        else if (lastIndex != level)
        {
            Singleton<ObjectsPoolMgr>.me.RevoveryItemPrefabToPool(effect);
            effect = null;
            effect = GetEffectObj(level);
        }
        lastIndex = level;
       
        gemBreaks[1].UpdateItem(gemStoneData.item, level, gemStoneData.gemStone.Quality, nextBreakData,effect);
            // With no next stage, the current view moves to the max position and the next-stage
            // view is hidden.
            if (nextBreakData == null)//如果下一个数据没有了，表示满级了
            {
                bfObj.transform.position = maxPos.transform.position;
                afObj.SetActive(false);
            }
            else
            {
                bfObj.transform.position = oriPos.transform.position;
                afObj.SetActive(true);
            }
       
    }

    void UpdateBreakNeedItem()
    {
        maxObj.SetActive(false);
        breakBtnObj.SetActive(true);
        // A material id of 0 in either slot means the row asks for nothing more. The max marker
        // replaces the button, and the material slots keep their earlier values.
        if (preBreaKDate.Item1 == 0 || preBreaKDate.Item2 == 0)
        {
            maxObj.SetActive(true);
            breakBtnObj.SetActive(false);
            return;
        }
        breakNeedItems[0].UpdateItem(preBreaKDate.Item1, preBreaKDate.Item1Number);
        breakNeedItems[1].UpdateItem(preBreaKDate.Item2, preBreaKDate.Item2Number);
    }

    void UpdateCoin()
    {
        costCoin.text = preBreaKDate.NeedCoin.ToString();
       haveCount = Singleton<Client.Data.UserData>.me.player.Coin;
        // Green when the cached coins cover the cost, red otherwise.
        costCoin.color = haveCount >= preBreaKDate.NeedCoin ? Color.green : Color.red;
    }

    /// <summary>
    /// Maps a level through CardUtils.getDiIndex to one of the five effect prefabs (1 to 5) and
    /// takes a pooled instance of it. Any other index passes null to the pool.
    /// </summary>
    GameObject GetEffectObj(int qua)
    {
        int index = CardUtils.getDiIndex(qua);
        GameObject go = null;
        switch (index)
        {
            case 1:
                go = greenEffect;
                break;
            case 2:
                go = blueEffect;
                break;
            case 3:
                go = purpleEffect;
                break;
            case 4:
                go = origeEffect;
                break;
            case 5:
                go = redEffect;
                break;
            default:
                break;
        }
        return Singleton<ObjectsPoolMgr>.me.GetItemPrefabInPool(go);
    }

    public override void Hide()
    {
        base.Hide();
    }
}
