/*
 * Shows one equipment entry in the resolve list and toggles its membership in the resolve data's
 * selection lists. UpdataResolveItem fills the icon, frame, background, name, level and stars from
 * _mEquip, sets the click handler if none is set, and syncs the highlight. A click adds or removes
 * the equip in the list matching its quality (2, 3, or above 3), recomputes the highlight from
 * that list, and asks the resolve panel to update.
 */
using UnityEngine;
using Client.Data;
using DataMgr;


public class UIEquipResolveItem : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before UpdataResolveItem, UpdataSelect or a click runs, since all of them
    /// dereference it.
    /// </summary>
    public Equip _mEquip;
    public UISprite equipIcon;
    public UISprite equipKuang;
    public UISprite Di;
    public UILabel equipName;
    public UILabel equipType;
    public UILabel[] jiBenShuXing = new UILabel[2];
    public UILabel[] fuJiaShuXing = new UILabel[4];
    public GameObject selectBtn;
    public GameObject kuang;
    public UILabel addlevel;

    private Item _item = new Item();
    /// <summary>
    /// UpdataResolveItem indexes all six entries, so every slot must be filled in the inspector.
    /// </summary>
    public GameObject[] Stars = new GameObject[6];
    UIDragScrollView mDragScoll;

    void Awake()
    {
        // Cached here because UpdataResolveItem toggles it on each refresh, so Awake must run
        // before the first refresh.
        mDragScoll = gameObject.GetComponent<UIDragScrollView>();
    }
    public void Init()
    {

    }
    public void UpdataResolveItem()
    {

        // With fewer than 4 entries in pChangeEquips, dragging on this item is turned off; with 4
        // or more it is turned on.
        if (Singleton<Client.Data.UiCardData>.me.pChangeEquips.Count < 4)
        {
            mDragScoll.enabled = false;
        }else
        {
            mDragScoll.enabled = true;
        }
        // The icon comes from the item table row for the equip's item Id, not from EquipDatas.
        _item.item = Singleton<Table<ItemData>>.me.GetById(_mEquip.item.Id);
        EquipmentData equipData = _mEquip.EquipDatas;
        ParameterDef.SetItemAtlasAndIcon(equipIcon, _item.item.Icon, false);
        equipKuang.spriteName = CardUtils.getQualityBoxName(equipData.Quality);
        // Quality is shifted down by one to index m_BgQuality, so quality 3 reads entry 2; quality
        // must be at least 1.
        Di.spriteName = GameData.m_BgQuality[equipData.Quality - 1];
        equipName.text = equipData.Name;
        equipName.color = DataManager.getEquipStrengthData().NameColor(equipData.Quality);
        addlevel.text = "+" + _mEquip.equip.Level;
        // Star holds ten per shown star: Star 35 gives QStar 3, which lights Stars[0..2] and hides
        // Stars[3..5]. A value of 60 or more lights all six.
        int QStar = _mEquip.equip.Star / 10;
        for (int i = 0; i < 6; i ++)
        {
            if (i < QStar)
            {
                Stars[i].SetActive(true);
            }else
            {
                Stars[i].SetActive(false);
            }
        }     
        UpdataProperty();
        // The handler is only set when onClick is null, so a handler already on this object is
        // kept.
        if (UIEventListener.Get(gameObject).onClick == null)
        {
            UIEventListener.Get(gameObject).onClick = OnSelectClick;
        }
        //添加点击事件
        UpdataSelect();

    }
    void UpdataProperty()
    {
    }
    /// <summary>
    /// 选中按钮状态更新
    /// </summary>
    public void UpdataSelect()
    {        
        // Each quality band is matched by reference against its own list: 2 uses greenEquip, 3
        // uses blueEquip, and above 3 uses resolveEquipList. Qualities below 2 leave the highlight
        // as it was.
        if (_mEquip.EquipDatas.Quality == 2)
        {
            if (DataManager.getEquipResolveData().greenEquip.Count > 0)
            {
                for(int i = 0;i < DataManager.getEquipResolveData().greenEquip.Count;i ++)
                {
                    // Each non-match calls IsSelect(false), but the loop stops at the first match
                    // after IsSelect(true), so the highlight ends on only when the equip is in the
                    // list.
                    if (DataManager.getEquipResolveData().greenEquip[i] == _mEquip)
                    {
                        IsSelect(true);
                        break;
                    }else
                    {
                        IsSelect(false);
                    }
                }
            }else
            {
                IsSelect(false);
            }           
        }
        if (_mEquip.EquipDatas.Quality == 3)
        {
            if (DataManager.getEquipResolveData().blueEquip.Count > 0)
            {
                for (int i = 0; i < DataManager.getEquipResolveData().blueEquip.Count; i++)
                {
                    if (DataManager.getEquipResolveData().blueEquip[i] == _mEquip)
                    {
                        IsSelect(true);
                        break;
                    }else
                    {
                        IsSelect(false);
                    }
                }
            }else
            {
                IsSelect(false);
            }
        }
        if (_mEquip.EquipDatas.Quality > 3)
        {
            if (DataManager.getEquipResolveData().resolveEquipList.Count > 0)
            {
                for (int i = 0; i < DataManager.getEquipResolveData().resolveEquipList.Count; i++)
                {
                    if (DataManager.getEquipResolveData().resolveEquipList[i] == _mEquip)
                    {
                        IsSelect(true);
                        break;
                    }else
                    {
                        IsSelect(false);
                    }
                }
            }else
            {
                IsSelect(false);
            }
        }       
    }
    
    void OnSelectClick(GameObject go)
    {
        // Whether kuang is active serves as the selected flag: clicking a highlighted entry
        // removes it, and clicking any other entry adds it.
        if (kuang.activeSelf == true)
        {
            if (_mEquip.EquipDatas.Quality == 2)
            {
                DataManager.getEquipResolveData().RemoveItem(DataManager.getEquipResolveData().greenEquip, _mEquip, true);
            }else if(_mEquip.EquipDatas.Quality == 3)
            {
                DataManager.getEquipResolveData().RemoveItem(DataManager.getEquipResolveData().blueEquip, _mEquip, true);
            }else
            {
                // Any quality other than 2 or 3, including one below 2, is removed from
                // resolveEquipList.
                DataManager.getEquipResolveData().RemoveItem(DataManager.getEquipResolveData().resolveEquipList, _mEquip, true);
            }
           
        }else
        {
            if (_mEquip.EquipDatas.Quality == 2)
            {
                DataManager.getEquipResolveData().AddItem(DataManager.getEquipResolveData().greenEquip, _mEquip);
            }
            if (_mEquip.EquipDatas.Quality == 3)
            {
                DataManager.getEquipResolveData().AddItem(DataManager.getEquipResolveData().blueEquip, _mEquip);
            }
            // Qualities below 2 match none of these branches, so nothing is added for them.
            if (_mEquip.EquipDatas.Quality > 3)
            {
                DataManager.getEquipResolveData().AddItem(DataManager.getEquipResolveData().resolveEquipList, _mEquip);
            }
            
        }
        // The highlight is recomputed from the updated lists instead of being flipped, so it
        // follows whatever AddItem or RemoveItem left in them.
        UpdataSelect();
        // The EquipResolve panel's UpdateDioNum then runs, so the panel reflects the changed
        // selection.
        UI.PanelManage.me.GetPanel<UI.UIEquipResolve>(UI.PanelID.EquipResolve).UpdateDioNum();
    }
    /// <summary>
    /// 是否被选中
    /// </summary>
    /// <param name="_isSelect"></param>
    public void IsSelect(bool _isSelect)
    {
        if (_isSelect)
        {
            kuang.SetActive(true);
        }else
        {
            kuang.SetActive(false);
        }
    }
}
