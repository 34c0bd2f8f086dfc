/*
 * Draws one equipment slot: the lock for its unlock level, icon, strengthen level, background and
 * frame by quality, stars, refine level, and a frame effect for a four-piece suit. Awake creates a
 * strengthen effect from the resource pool and parents it under the slot, hidden. The playEffect
 * coroutine shows that effect for one second. Call SetIndex before SetEquip, because the unlock
 * check reads index. SetEquip first resets the optional pieces, then fills them from eq, or shows
 * the empty state when eq is null.
 */
using UnityEngine;
using UI;
using System.Collections;
using Client.Data;

public class UiEquipItem : MonoBehaviour {

    public UISprite spIcon;     // 图标
    public GameObject pSelectObj;//选择状态
    public UILabel strengthLevel;  // 强化等级

    /// <summary>
    /// Six star objects, where each star stands for 10 star points.
    /// </summary>
    public GameObject[]  stars =new GameObject[6] ;  // 星级
    public UISprite equipKuang;  // 装备框
    public GameObject equipItem;  // 没穿装备显示加号
    public GameObject suo;// 系统等级锁
    public GameObject label;
    public GameObject effectXingXing;//满星特效
    public GameObject objBind;// 是否绑定
    private GameObject texiao;//升星特效

    public UILabel lblUnlockLv;
    public UILabel lblRefineLv;     
    public GameObject objRefineKuang;
    public int index;

    public UITexture effect_kuang;
    GameObject QiangHuaEffect2;
    public void Awake()
    {
        // Created once per slot and kept as a child at the slot's origin, then hidden until
        // playEffect shows it.
        QiangHuaEffect2 = Singleton<ResourcesPoolMgr>.me.InstantiateObjectFromPathName("UIPrefab/UiEquip2/", "Effect_EquipStrength_New", false);
        QiangHuaEffect2.transform.parent = this.transform;
        QiangHuaEffect2.transform.localPosition = Vector3.zero;
        QiangHuaEffect2.transform.localRotation = Quaternion.identity;
        QiangHuaEffect2.transform.localScale = Vector3.one;
        QiangHuaEffect2.SetActive(false);
    }
    public void SetIndex(int index)
    {
        this.index = index;
    }

    /// <summary>
    /// 设置装备信息
    /// </summary>
    public void SetEquip( Equip eq)
    {
        // The bind marker is hidden on every call.
        if (objBind != null)
        {
            objBind.SetActive(false);
        }
	    if (objRefineKuang != null)
	    {
		    objRefineKuang.SetActive(false);
	    }
        // The lock is only checked when suo is assigned, and lblUnlockLv and label must then be
        // assigned as well. The unlock id comes from this slot's index.
        if (suo != null)
        {
            if (!Singleton<UI.SystemUnlockShowData>.me.CanOpen(Client.Data.UiCardData.me.getUnlockId(index)))
            {
                lblUnlockLv.gameObject.SetActive(true);
                // Fills the Name455 format string with the NeedLevel of the SystemUnlockData row
                // for this slot's unlock id.
                lblUnlockLv.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), Singleton<Table<SystemUnlockData>>.me.GetById((int)Client.Data.UiCardData.me.getUnlockId(index)).NeedLevel);
                suo.SetActive(true);
                label.SetActive(false);
            }
            else
            {
                lblUnlockLv.gameObject.SetActive(false);
                suo.SetActive(false);
                label.SetActive(true);
            }
        }
        // Cleared before the null branch, so an empty slot shows no refine level and no frame
        // effect.
        lblRefineLv.text = string.Empty;
        effect_kuang.gameObject.SetActive(false);

        if (eq != null)
        {
            // 60 star points means all six stars are lit, which turns on the full-star effect.
            if (eq.equip.Star == 60)
                effectXingXing.SetActive(true);
            else
                effectXingXing.SetActive(false);

            if (lblRefineLv != null)
            {
                // A refine level of 0 shows empty text and keeps the refine frame hidden.
                lblRefineLv.text = eq.equip.RefineLevel == 0 ? string.Empty : eq.equip.RefineLevel.ToString();
            }
		    if (objRefineKuang != null)
		    {
                objRefineKuang.SetActive(eq.equip.RefineLevel == 0 ? false : true);
		    }

            equipItem.SetActive(true);

            ParameterDef.SetItemAtlasAndIcon(spIcon, eq.item.Icon);
            strengthLevel.text = "+" + eq.equip.Level.ToString();
            // Quality is 1-based while m_BgQuality is 0-based, so quality 3 uses entry 2. A
            // quality of 0 would index -1 and throw.
            PanelTools.Find<UISprite>(gameObject, "EquipItem/Di").spriteName = GameData.m_BgQuality[eq.item.Quality - 1];
            equipKuang.spriteName = CardUtils.getQualityBoxName(eq.item.Quality);

            // Integer division turns star points into lit stars. For example, 35 points lights
            // stars 0 to 2 and hides stars 3 to 5.
            int starNumber = eq.equip.Star / 10;
            for (int i = 0; i < 6; i++)
            {
                if (i < starNumber)
                {
                    stars[i].SetActive(true);
                }
                else
                {
                    stars[i].SetActive(false);
                }
            } 
            // The frame effect only appears when the main card panel reports haveFourSuit. Its
            // colour is the first colour returned for the equipment's quality.
            if (Client.Data.UiCardData.me.mainPanel.haveFourSuit)
            {
                effect_kuang.gameObject.SetActive(true);
                UI.PanelManage.me.GetPanel<UI.UiCard>(UI.PanelID.CardPanel).UpdateEffect(true, true, effect_kuang);
                effect_kuang.color = Client.Data.UiCardData.me.GetColorsByQuality(eq.EquipDatas.Quality)[0];
            }
        }
        else
        {
           equipItem.SetActive(false);//没有装备是加号
        }
    }

    public void SetSelectDis(bool isRt)
    {
        pSelectObj.SetActive(isRt);
    }


    /// <summary>
    /// Must be started with StartCoroutine. If two runs overlap, the earlier one hides the effect
    /// when its own second ends.
    /// </summary>
    public IEnumerator playEffect()
    {
        QiangHuaEffect2.SetActive(true);
        yield return new WaitForSeconds(1f);
        QiangHuaEffect2.SetActive(false);
    }
}
