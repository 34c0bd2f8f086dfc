/*
 * Runs the equipment part of the card screen, which switches between a list of equipment for the
 * selected slot and a list of equipment pieces. OptimizeScroll fills each list through callbacks
 * that read lists held on UiCardData.me. Init must run first: it finds the widgets, wires the
 * click handlers and places an enhance effect under the equipment scroll view. UpdateUi reads
 * ShowType, switches the tab art and the scroll views, refreshes the chosen list and sets the
 * wear-button label. One-key strengthening waits for a prompt-close event, posts a request and
 * plays the effect before refreshing the parent card panel; one-key wear or remove posts
 * "equip/on" and is throttled by a local lock.
 */
using UnityEngine;
using System.Collections;
using UI;
using System.Collections.Generic;
using Net;
using System;
using Client.Data;
using DataMgr;
using SLG;
using Common;

public class UICardEquipMain : UiCommon
{
    GameObject OneKeyWearButton;
    GameObject OneKeyReinButton;

    GameObject ResolveButton;
    GameObject ChaXunBtn;

    public UIScrollView ScrollView;
    public UIScrollView ScrollView1;
    OptimizeScroll myScoll;
    OptimizeScroll myEquipPicecScroll;
    private GameObject grid;
    private UIGrid equipPieceGrid;
    private GameObject ScrollGo;
    private UIDragScrollView ScrollViewBody;
    private UILabel equipText;

    public GameObject m_EquipItem;
    public GameObject m_EquipPieceItem;
    public GameObject noETiShi;
    public GameObject noPTiShi;

    private GameObject QiangHuaEffect1;
    private GameObject QiangHuaEffect2;

    public int ShowType; //0 装备； 1碎片

    //装备和碎片切换
    public GameObject equipTab;
    public GameObject equipPieceTab;
    public GameObject tab1;
    public GameObject tab2;
    public GameObject _tab1;
    public GameObject _tab2;

    public BoxCollider colliderbox;

    public GameObject m_guideItem;

    private GameObject redPoint;     //碎片小红点

    /// <summary>
    /// Set by OneKeyReinButtonClick when at least one equipped slot can still be strengthened.
    /// </summary>
    private bool isHaveStrEquip;
    /// <summary>
    /// Seconds counted while the local click lock is held; Update resets it to zero when the lock
    /// is released.
    /// </summary>
    private float net;

    /// <summary>
    /// Must run before UpdateUi, which uses redPoint, the tab objects, both scroll views and
    /// QiangHuaEffect1 found or created here.
    /// </summary>
    public override void Init()
    {
        ScrollGo = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView");
        QiangHuaEffect1 = ResourcesPoolMgr.me.InstantiateObjectFromPathName("UIPrefab/UiEquip2/", "ui_effect_equip_enhance", false);
        // The effect starts under the equipment scroll view with an identity local transform, so
        // it sits at that view's origin. UpdateUi later moves it to whichever view is shown.
        QiangHuaEffect1.transform.parent = ScrollGo.transform;
        QiangHuaEffect1.transform.localPosition = Vector3.zero;
        QiangHuaEffect1.transform.localRotation = Quaternion.identity;
        QiangHuaEffect1.transform.localScale = Vector3.one;

        QiangHuaEffect1.SetActive(false);

        base.Init();
        ChaXunBtn = PanelTools.Find(gameObject, "ChaXun/Input");

        OneKeyWearButton = PanelTools.Find(gameObject, "YiJianChuanDaiButton");
        OneKeyReinButton = PanelTools.Find(gameObject, "YiJianQiangHuaButton");

        UIEventListener.Get(OneKeyReinButton).onClick = OneKeyReinButtonClick;
        UIEventListener.Get(OneKeyWearButton).onClick = OneKeyWearOrUninstallButtonClick;
        UIEventListener.Get(ChaXunBtn).onClick = OnChaXunBtnClick;


        myScoll = PanelTools.Find<OptimizeScroll>(gameObject, "ScrollViewBody/ScrollView/Grid");
        myEquipPicecScroll = PanelTools.Find<OptimizeScroll>(gameObject, "ScrollViewBody/ScrollView1/EquipPicecGrid");

        ScrollView = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView").GetComponent<UIScrollView>();
        ScrollView1 = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView1").GetComponent<UIScrollView>();
        equipText = PanelTools.Find<UILabel>(gameObject, "YiJianChuanDaiButton/Label");
        grid = PanelTools.Find(gameObject, "ScrollViewBody/ScrollView/Grid");
        equipPieceGrid = PanelTools.Find<UIGrid>(gameObject, "ScrollViewBody/ScrollView1/EquipPicecGrid");
        equipTab = PanelTools.Find(gameObject, "AnNiu/ZhuangBei");
        equipPieceTab = PanelTools.Find(gameObject, "AnNiu/SuiPian");

        UIEventListener.Get(equipTab).onClick = SetTab;
        UIEventListener.Get(equipPieceTab).onClick = SetTab;

        tab1 = PanelTools.Find(gameObject, "AnNiu/ZhuangBei/Background");
        tab2 = PanelTools.Find(gameObject, "AnNiu/ZhuangBei/Background1");
        _tab1 = PanelTools.Find(gameObject, "AnNiu/SuiPian/Background");
        _tab2 = PanelTools.Find(gameObject, "AnNiu/SuiPian/Background1");

        redPoint = PanelTools.Find(gameObject, "AnNiu/SuiPian/RedPoint");
    }
    
    /// <summary>
    /// Both tab buttons share this handler and are told apart by object name. A name containing
    /// "ZhuangBei" selects equipment (0), and "SuiPian" selects pieces (1). A name with neither
    /// changes nothing.
    /// </summary>
    void SetTab(GameObject go)
    {
        if (go.name.Contains("ZhuangBei"))
        {
            ShowType = 0;
            UpdateUi();
        }
        if (go.name.Contains("SuiPian"))
        {
            ShowType = 1;
            UpdateUi();
        }
    }

    /// <summary>
    /// Only stores the type; nothing redraws until UpdateUi is called.
    /// </summary>
    public void SetShowType(int type)
    {
        ShowType = type;
    }

    /// <summary>
    /// Each tab has two background objects switched in opposition. Type 0 shows the equipment tab's
    /// Background and the pieces tab's Background1, and type 1 reverses this. Any other value
    /// leaves all four as they were.
    /// </summary>
    void ShowTab(int type)   
    {
        if (type == 0)
        {
            _tab1.SetActive(false);
            _tab2.SetActive(true);
            tab1.SetActive(true);
            tab2.SetActive(false);
        }

        if (type == 1)
        {
            _tab1.SetActive(true);
            _tab2.SetActive(false);
            tab1.SetActive(false);
            tab2.SetActive(true);
        }
    }

    public override void Show()
    {
        base.Show();
    }

    public override void UpdateUi()
    {
        // The piece red point is copied to the parent UiCard panel so both indicators match.
        redPoint.SetActive(UiCardData.me.RedPointEquipPiece());
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateEquipPieceRedPoint(redPoint.activeSelf);

        ShowTab(ShowType);
        if (ShowType == 0)
        {
            // The enhance effect is moved under the visible scroll view so it plays in the active
            // list.
            QiangHuaEffect1.transform.parent = ScrollView.transform;
            if (!PanelManage.me.GetPanel<UIUpStartEquip>(PanelID.EquipUpStar).Root.activeSelf)
            {
                GameUIManager.me.SetUIPanelDepth(ScrollView.gameObject);
            }
            ScrollView1.gameObject.SetActive(false);
            ScrollView.gameObject.SetActive(true);
            UpdateEquip();
        }
        if (ShowType == 1)
        {
            QiangHuaEffect1.transform.parent = ScrollView1.transform;
            if (!PanelManage.me.GetPanel<UIUpStartEquip>(PanelID.EquipUpStar).Root.activeSelf)
            {
                GameUIManager.me.SetUIPanelDepth(ScrollView1.gameObject);
            }
            ScrollView.gameObject.SetActive(false);
            ScrollView1.gameObject.SetActive(true);
            UpdateEquipPiece();
        }
        // The label joins a shared prefix string with a second string chosen by isHaveAllEquip.
        // This matches the wear button, which removes everything when all slots are filled and
        // wears equipment otherwise.
        if (UiCardData.me.isHaveAllEquip())
        {
            equipText.text = StringManager.me.GetById(StringIndex.Name441) + StringManager.me.GetById(StringIndex.Name447);
        }
        else
        {
            equipText.text = StringManager.me.GetById(StringIndex.Name441) + StringManager.me.GetById(StringIndex.Name442); ;
        }
        
    }

    /// <summary>
    /// Rebuilds _posEquipList for slot equipIndex + 1 (index 2 requests 3) and shows the empty hint
    /// when the list has no entries. It then binds the list to the scroll through ItemSet and
    /// repositions the grid and view.
    /// </summary>
    void UpdateEquip()
    {
        UiCardData.me.PosEquipList(UiCardData.me.mainPanel.equipIndex + 1, true);

        noETiShi.SetActive(UiCardData.me._posEquipList.Count > 0 ? false : true);

        myScoll.SetData(ItemSet, UiCardData.me._posEquipList, m_EquipItem);

        grid.GetComponent<UIGrid>().repositionNow = true;
        ScrollView.GetComponent<UIScrollView>().ResetPosition();
        colliderbox.gameObject.GetComponent<UIDragScrollView>().scrollView = ScrollView.GetComponent<UIScrollView>();

        // With 8 or fewer entries, the background collider is disabled, and ItemSet also disables
        // each item's drag, so a short list cannot be scrolled. With 9 or more, dragging is on.
        if (UiCardData.me._posEquipList.Count <= 8)
        {
            colliderbox.enabled = false;
        }
        else
        {
            colliderbox.enabled = true;
        }


    }

    /// <summary>
    /// Moves the first entry whose EquipDatas.Id is 12001 to the front of _posEquipList, in place.
    /// ItemSet then stores it as m_guideItem at index 0. Lists with zero or one entry are left
    /// unchanged. The list is not rebuilt here, so it holds whatever UpdateEquip last produced.
    /// </summary>
    public void GuideUpdateEquip()
    {
        List<Equip> styleCardDatas = UiCardData.me._posEquipList;
        if (styleCardDatas.Count > 1)
        {
            for (int j = 0; j < styleCardDatas.Count; j++)
            {
                if(styleCardDatas[j].EquipDatas.Id == 12001)
                {
                    Equip cs = styleCardDatas[j];
                    styleCardDatas.RemoveAt(j);
                    styleCardDatas.Insert(0, cs);
                    break;
                }
            }
        }

        myScoll.SetData(ItemSet, UiCardData.me._posEquipList, m_EquipItem);

        grid.GetComponent<UIGrid>().repositionNow = true;
        ScrollView.GetComponent<UIScrollView>().ResetPosition();
        colliderbox.gameObject.GetComponent<UIDragScrollView>().scrollView = ScrollView.GetComponent<UIScrollView>();

        if (UiCardData.me._posEquipList.Count <= 8)
        {
            colliderbox.enabled = false;
        }
        else
        {
            colliderbox.enabled = true;
        }
    }

    /// <summary>
    /// Same flow as UpdateEquip for pieces, but with a threshold of 3: fewer than 3 pieces turns
    /// dragging off, and 3 or more turns it on.
    /// </summary>
    void UpdateEquipPiece()
    {
        UiCardData.me.GetEquipPicec();

        noPTiShi.SetActive(UiCardData.me.equipPicecs.Count > 0 ? false : true);

        myEquipPicecScroll.SetData(EquipPicecItemSet, UiCardData.me.equipPicecs, m_EquipPieceItem);
        equipPieceGrid.repositionNow = true;
        ScrollView1.GetComponent<UIScrollView>().ResetPosition();

        colliderbox.gameObject.GetComponent<UIDragScrollView>().scrollView = ScrollView1.GetComponent<UIScrollView>();
        if (UiCardData.me.equipPicecs.Count < 3)
        {
            colliderbox.enabled = false;
        }
        else
        {
            colliderbox.enabled = true;
        }
    }

    /// <summary>
    /// arg2 is the row index into equipPicecs. Each item's drag follows the same fewer-than-3 rule
    /// as the collider.
    /// </summary>
    private void EquipPicecItemSet(GameObject arg1, int arg2, object arg3)
    {
        UiEquipPicecsItem item = arg1.GetComponent<UiEquipPicecsItem>();
        item.UpdateItem(UiCardData.me.equipPicecs[arg2]);
       
        if (UiCardData.me.equipPicecs.Count < 3)
        {
            arg1.GetComponent<UIDragScrollView>().enabled = false;
        }
        else
        {
            arg1.GetComponent<UIDragScrollView>().enabled = true;
        }
    }

    /// <summary>
    /// Stores the Equip on the row and redraws it from _posEquipList[arg2]. The row bound at index
    /// 0 becomes m_guideItem.
    /// </summary>
    private void ItemSet(GameObject arg1, int arg2, object arg3)
    {
        uiEquipBagItem item = arg1.GetComponent<uiEquipBagItem>();
        item.mEquip = UiCardData.me._posEquipList[arg2];
        item.UpdateEquipBagItemUi(UiCardData.me._posEquipList[arg2]);

        if (arg2 == 0)
        {
            m_guideItem = arg1;
        }

        if (UiCardData.me._posEquipList.Count <= 8)
        {
            arg1.GetComponent<UIDragScrollView>().enabled = false;
        }
        else
        {
            arg1.GetComponent<UIDragScrollView>().enabled = true;
        }
    }

    /// <summary>
    /// Slot indices (0 to 3) chosen by the last one-key strengthen click. They are passed to UiCard
    /// after the effect so it animates only those slots.
    /// </summary>
    List<int> equipid = new List<int>();
    /// <summary>
    /// Local lock for the wear/remove button. It is separate from UiCardData.me.isCanClick, which
    /// blocks the other buttons while the strengthen effect plays.
    /// </summary>
    bool isCanClick = true;

    void OneKeyReinButtonClick(GameObject go)
    {
        if (!UiCardData.me.isCanClick)
        {
            return;
        }
        int i = 0;
        isHaveStrEquip = false;

        // When all four slots are empty there is nothing to strengthen, so a tip is shown and
        // nothing else happens.
        if ((UiCardData.me.mainPanel.equips[0] == null) &&
            (UiCardData.me.mainPanel.equips[1] == null) &&
            (UiCardData.me.mainPanel.equips[2] == null) &&
            (UiCardData.me.mainPanel.equips[3] == null))
        {

            PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name446), ErrorID.Def);
            return;
        }
        equipid.Clear();
        // Each filled slot whose equip level is below the team level adds its cost and its index.
        // For example, slots 0 and 2 at level 5 with team level 10 give equipid [0, 2], and i
        // becomes the sum of both costs.
        for (int k = 0; k < 4; k++)
        {
            if ((UiCardData.me.mainPanel.equips[k] != null) && (UiCardData.me.mainPanel.equips[k].equip.Level < UserData.me.player.TeamLevel))
            {
                i += DataManager.getEquipStrengthData().GetOneKeyRenCoin(UiCardData.me.mainPanel.equips[k], UiCardData.me.mainPanel.equips[k].equip.Level);
                equipid.Add(k);
                isHaveStrEquip = true;
            }
        }
        if (isHaveStrEquip)
        {
            // The confirmation shows the total cost, but no request is sent here; it is sent when
            // PormoptCloseMsg fires. Removing the listener before adding it keeps repeated clicks
            // from stacking handlers.
            PanelManage.me.ShowCommonTips_2(string.Format(StringManager.me.GetById(StringIndex.Name443), i), ErrorID.Def);
            ObserverEvent.RemoveEvent(eEventType.PormoptCloseMsg);
            ObserverEvent.AddEventListener(eEventType.PormoptCloseMsg, OneKeyReinBack);
        }
        else
        {
            PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name445), ErrorID.Def);
        }
    }

    void OneKeyReinBack(ObserverEventArgs args)
    {
        // The listener is removed first so one confirmation sends exactly one request.
        ObserverEvent.RemoveEvent(eEventType.PormoptCloseMsg);
        HttpMgr.me.SendMsg("equip/onekeyagg", OnOneKeyEquipOnBack, false, UrlParam.GenParams("id", UiCardData.me.card.card.Id)); 
    }

    void OnOneKeyEquipOnBack(List<MsgData> data)
    { 
        // Blocks strengthening, resolve and query clicks until EffectPlay finishes and clears the
        // flag.
        UiCardData.me.isCanClick = false;
        Game.Ins.starupStartCoroutine(EffectPlay(data));
    }

    /// <summary>
    /// Plays two cycles of effect on for 0.6 s, a sound, then off after another 0.4 s, about 2 s in
    /// total. It then unlocks clicks, tells UiCard which slots in equipid to animate, and refreshes
    /// the card data and panel.
    /// </summary>
    public IEnumerator EffectPlay(List<MsgData> data)
    {
        int i = 0;
        while (i < 2)
        {
            QiangHuaEffect1.SetActive(true);
            yield return new WaitForSeconds(0.6f);
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0010");
            yield return new WaitForSeconds(0.4f);
            QiangHuaEffect1.SetActive(false);
            i++;
        }
        yield return !QiangHuaEffect1.activeSelf;
        yield return i == 1;
        UiCardData.me.isCanClick = true;

        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).OnKeyStrengeEffectPlay(equipid);
        UiCardData.me.UpdateCard();
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
    }

    /// <summary>
    /// While the local lock is held, frame time is added to net. Once net passes 0.75 s, it resets
    /// and the lock opens; at 60 fps this takes about 46 frames.
    /// </summary>
    void Update()
    {
        if (!isCanClick)
        {
            net += Time.deltaTime;
            if (net > 0.75f)
            {
                net = 0;
                isCanClick = true;
            }
        }

    }
    /// <summary>
    /// The lock is set before the unlock check, so even a refused click blocks the next one for
    /// 0.75 s.
    /// </summary>
    void OneKeyWearOrUninstallButtonClick(GameObject go)
    {
        if (!isCanClick)
        {
            return;
        }
        isCanClick = false;
        if (!SystemUnlockShowData.me.CanOpen(SystemUnlockType.EquipOpen, true))
        {
            return;
        }

        if (UiCardData.me.isHaveAllEquip())
        {
            SenMegEquipDown();
        }
        else
        {
            // ScreeningEquip picks what to wear and fills addrId and onEquipId, which
            // SenMegEquipOn sends.
            UiCardData.me.ScreeningEquip();
            // When ScreeningEquip leaves addrId empty, nothing is sent. The tip shown depends on
            // whether all four slots are empty.
            if (UiCardData.me.addrId == string.Empty)
            {
                if ((UiCardData.me.mainPanel.equips[0] == null) &&
                    (UiCardData.me.mainPanel.equips[1] == null) &&
                    (UiCardData.me.mainPanel.equips[2] == null) &&
                    (UiCardData.me.mainPanel.equips[3] == null))
                {

                    PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name481), ErrorID.Def);
                }
                else
                {
                    PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name482), ErrorID.Def);
                }
                return;
            }
            SenMegEquipOn();
        }
    }

    /// <summary>
    /// Sends the chosen slot addresses and equipment ids for the current card to "equip/on".
    /// </summary>
    void SenMegEquipOn()
    {
        HttpMgr.me.SendMsg("equip/on", OnOneKeyWeapBack, false,
            UrlParam.GenParams("cardid", UiCardData.me.card.card.Id),
            UrlParam.GenParams("addr", UiCardData.me.addrId),
            UrlParam.GenParams("equipid", UiCardData.me.onEquipId));
    }

    /// <summary>
    /// Shared callback for wear and remove. It notifies the guide, reloads the card, clears
    /// isClickQuality and redraws UiCard.
    /// </summary>
    void OnOneKeyWeapBack(List<MsgData> data)
    {
        GuideManager.me.SendEquipGuide();
        UiCardData.me.UpdateCard();
        UiCardData.me.isClickQuality = false;
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
    }

    /// <summary>
    /// Removing everything uses the same endpoint, with all four slot addresses and a zero id for
    /// each, joined by dashes.
    /// </summary>
    void SenMegEquipDown()
    {
        HttpMgr.me.SendMsg("equip/on", OnOneKeyWeapBack, false,
            UrlParam.GenParams("cardid", UiCardData.me.card.card.Id),
            UrlParam.GenParams("addr", "1-2-3-4"),
            UrlParam.GenParams("equipid", "0-0-0-0"));
    }

    /// <summary>
    /// Marks the resolve screen as opened from the card before switching panels, and refuses while
    /// the strengthen effect holds UiCardData.me.isCanClick.
    /// </summary>
    void ResolveButtonClick(GameObject go)
    {
        if (!UiCardData.me.isCanClick)
        {
            return;
        }
        if (!SystemUnlockShowData.me.CanOpen(SystemUnlockType.EquipDecomposeOpen, true))
        {
            return;
        }
        DataMgr.DataManager.getEquipResolveData()._from = ResolveFrom.card;
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeMaster, null, true);
    }

    /// <summary>
    /// Opens the equipment query panel unless the strengthen effect lock is held.
    /// </summary>
    void OnChaXunBtnClick(GameObject go)
    {
        if (!UiCardData.me.isCanClick)
        {
            return;
        }
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipQuery, null, true);
    }
}
