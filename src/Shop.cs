/*
 * Abstract base for a shop view. Subclasses build their UI in Init and UpdateUiFromShop. onShow
 * loads the background texture picked by mBgType, and ClearItems destroys every spawned item
 * object.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;
using Client;
using Client.Data;

public abstract class Shop
{
    public GameObject Root;
    protected ShopType mBgType = ShopType.Null;
    public List<GameObject> ShopItemArr = new List<GameObject>();
    public abstract void Init( GameObject root , GameObject item);
    public abstract void UpdateUiFromShop();

    public virtual void onShow()
    {
        string name = GameData.m_ShopBg[(int)mBgType];  //获取bg纹理名字
        Texture bgTexture = Singleton<ResourceManager>.me.GetTexture("UiTexUseCode/Shop/" + name, name);
        if (bgTexture != null)
        {
            PanelTools.Find<UITexture>(Root, "PuTong").mainTexture = bgTexture;
        }
    }

    public void ClearItems()
    {
        for (int i = 0; i < ShopItemArr.Count; i++)
        {
            GameObject.Destroy(ShopItemArr[i]);
        }
        // The list is cleared after destroying so it keeps no references to destroyed objects.
        ShopItemArr.Clear();
    }
}
