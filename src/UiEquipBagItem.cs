/*
 * Renders one equipment slot in a bag grid and turns touches on it into either a selection or a
 * held tips popup. The two UpdateEquipBagItemUi overloads fill the widgets from an Equip or an
 * EquipStrengthItem, and the setters toggle the selected, equipped and can't-equip markers.
 * OnPress records the press state, and Update measures press time in net: a short tap calls
 * OnEquipClick, a hold of 0.2 seconds opens the tips panel through OnDropClick, and release hides
 * it. Both handlers read mEquip, and presses are ignored while UiCardData.me.isCanClick is false.
 */
using UnityEngine;
using Client.Data;
using DataMgr;

public class uiEquipBagItem : MonoBehaviour
{

    #region 控件
    public EquipStrengthItem equipstrengthItem;
    public Equip equipItem;
    public Item cailiaoItem;

    /// <summary>
    /// 装备品质框
    /// </summary>
    public UISprite pKuangSprite;

    /// <summary>
    /// 装备图标
    /// </summary>
    public UISprite pTuBiaoSprite;

    /// <summary>
    /// 强化等级
    /// </summary>
    public UILabel pStrDengjiLabel;

    /// <summary>
    /// 名称
    /// </summary>
    public UILabel pMingChengLabel;

    /// <summary>
    /// 已装备装备角标
    /// </summary>
    public GameObject EquipTag;

    /// <summary>
    /// 被选中装备角标
    /// </summary>
    public GameObject SelectTag;

    /// <summary>
    /// 被选中装备Bool
    /// </summary>
    public bool SelectBool;

    /// <summary>
    /// 是否已装备装备Bool
    /// </summary>
    public bool IsHadEquip;

    /// <summary>
    /// Neither update method assigns this, so it must be set before a press, because the tips and
    /// click handlers read it.
    /// </summary>
    public Equip mEquip;

    /// <summary>
    /// 不能装备的label
    /// </summary>
    public GameObject CantEquipLabel;

    /// <summary>
    /// 装备底
    /// </summary>
    public UISprite pBj;

    /// <summary>
    /// 是否可装备
    /// </summary>
    public GameObject isCanEquip;

    public UILabel lblRefineLv;

    public GameObject lblRefineKuang;
    #endregion
    private bool isOnpress = false;
    /// <summary>
    /// Seconds the current press has lasted; Update grows it while held and judges the tap on
    /// release.
    /// </summary>
    private float net = 0;
    /// <summary>
    /// Gate for OnEquipClick: it is set true on idle frames and cleared after a selection, so one
    /// tap selects once.
    /// </summary>
    private bool isclick = false;
    public GameObject[] stars = new GameObject[6];

    void Awake()
    {
        
    }


    /// <summary>
    /// 刷新装备界面
    /// </summary>
    public void UpdateEquipBagItemUi(Equip equip)
    {
        // Clears leftover press time so the next idle frame is not read as a tap.
        net = 0;

        EquipmentData equipment = equip.EquipDatas;
        ItemData item = equip.item;

        // Integer division: Star 35 gives 3 stars, and values of 60 or more still show only six,
        // the loop's limit.
        int starCount = equip.equip.Star / 10;

        for (int i = 0; i < 6; i++)
        {
            if (i < starCount)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }

        // Quality is 1-based, so quality 1 reads element 0 of m_BgQuality.
        UI.PanelTools.FindChild<UISprite>(this.gameObject, "Di").spriteName = GameData.m_BgQuality[equipment.Quality - 1];
        pKuangSprite.spriteName = CardUtils.getQualityBoxName(equipment.Quality);
        ParameterDef.SetItemAtlasAndIcon(pTuBiaoSprite, item.Icon);
        pStrDengjiLabel.text = "+" + equip.equip.Level;
        pMingChengLabel.text = equipment.Name;
        if (lblRefineKuang != null)
        {
            lblRefineKuang.SetActive(equip.equip.RefineLevel != 0);
        }
        // Refine level 0 blanks the text; level 3 shows "3".
        lblRefineLv.text = equip.equip.RefineLevel == 0 ? string.Empty : equip.equip.RefineLevel.ToString();
    }

    public void UpdateEquipBagItemUi(EquipStrengthItem Item)
    {
        equipstrengthItem = Item;
        equipItem = equipstrengthItem.EQUIP;
        // A level of -1 takes the material path, which also sets the quality frame and cailiaoItem
        // and leaves the level text empty; the other path keeps the previous frame sprite.
        if (equipItem.equip.Level != -1)
        {
            ParameterDef.SetItemAtlasAndIcon(pTuBiaoSprite, equipItem.item.Icon);
            pStrDengjiLabel.text = "+" + equipItem.equip.Level;
            pMingChengLabel.text = equipItem.item.Name;
        }
        else
        {
            pKuangSprite.spriteName = CardUtils.getQualityBoxName(equipItem.item.Quality);
            cailiaoItem = equipItem;
            ParameterDef.SetItemAtlasAndIcon(pTuBiaoSprite, equipItem.item.Icon);
            pStrDengjiLabel.text = string.Empty;
            pMingChengLabel.text = equipItem.item.Name;
        }
    }
    /// <summary>
    /// 设置被选中装备角标
    /// </summary>
    /// <param name="b"></param>
    public void SetSelectTagState(bool b)
    {
        // Writes the flag onto the shared EquipStrengthItem, so the EquipStrengthItem overload
        // must have run first.
        equipstrengthItem.isSelect = b;
        SelectTag.SetActive(b);
    }
    /// <summary>
    /// 设置被选中装备角标（切换界面）
    /// </summary>
    /// <param name="b"></param>
    public void SetSelectTagStateInChange(bool b)
    {
        SelectBool = b;
        SelectTag.SetActive(b);
    }
    public void SetIsCanEquip(bool b)
    {
        if (b == true)
        {
            pKuangSprite.color = Color.white;
            pTuBiaoSprite.alpha = 1.0f;
            pBj.color = Color.white;
            pBj.alpha = 1.0f;
        }
        else
        {
            pKuangSprite.color = Color.gray;
            pTuBiaoSprite.alpha = 0.5f;
            pBj.color = Color.gray;
            pBj.alpha = 0.5f;
        }
        CantEquipLabel.SetActive(!b);
    }
    public void SetHadEquip(bool b)
    {
        IsHadEquip = b;
        EquipTag.SetActive(b);
    }
    /// <summary>
    /// Lets a held press open the tips once; OnPress resets it on release.
    /// </summary>
    bool isTipsShow = true;
    /// <summary>
    /// 开启tip
    /// </summary>
    public void OnDropClick()
    {
        if (isTipsShow)
        {
            // mEquip is handed over before the switch, and UpdataUI runs after it so the shown
            // panel is filled.
            UI.PanelManage.me.GetPanel<UI.UiEquipTips>(UI.PanelID.EquipTips).mEquip = mEquip;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.EquipTips);
            UI.PanelManage.me.GetPanel<UI.UiEquipTips>(UI.PanelID.EquipTips).UpdataUI();
            isTipsShow = false;
        }
    }
    /// <summary>
    /// 按下
    /// </summary>
    /// <param name="isbool"></param>
    void OnPress(bool isbool)
    {
        if (UiCardData.me.isCanClick == false)
        {
            return;
        }
        if (isbool)
        {
            isOnpress = true;
        }
        else
        {
            isOnpress = false;
            isTipsShow = true;
            UI.PanelManage.me.GetPanel<UI.UiEquipTips>(UI.PanelID.EquipTips).SetVisible(false);
        }
    }
    void Update()
    {
        if (isOnpress == true)
        {
            net += Time.deltaTime;
            if (net >= 0.2f)
            {
                // Runs on every held frame once 0.2 s pass; isTipsShow stops it from reopening the
                // panel.
                OnDropClick();
            }
        }
        else
        {
            // A short tap calls OnEquipClick once and clears net, so the next frame resets isclick.
            if (net != 0 && net < 0.14f)
            {
                OnEquipClick();
                net = 0;
            }
            else
            {
                // Idle frames and releases of 0.14 s or more land here, so no selection happens
                // and isclick is re-armed.
                net = 0;
                isclick = true;
            }
        }
    }
    /// <summary>
    /// 选中装备
    /// </summary>
    public void OnEquipClick()
    {
        if (UiCardData.me.isCanClick == false)
        {
            return;
        }
        if (isclick)
        {

            UiCardData.me.mainPanel.isNowEquip = false;
            UiCardData.me.SetTab(UiCardData.Tab.EquipChangeArea);
            UiCardData.me.mainPanel.showEquip = mEquip;
            UiCardData.me.mainPanel.isOnEquip = false;
            // Type is 1-based, so type 1 becomes slot index 0.
            UiCardData.me.mainPanel.equipIndex = mEquip.EquipDatas.Type - 1;

            // Strength data is loaded for this equipment before the right-hand UI refreshes from
            // it.
            DataManager.getEquipStrengthData().InitData(mEquip.equip.Id);

            UI.PanelManage.me.GetPanel<UI.UiCard>(UI.PanelID.CardPanel).UpdataRightUI();

            GuideManager.me.StartEquipGuide();

            isclick = false;
        }
    }
}
