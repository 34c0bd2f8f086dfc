/*
 * Shows one reward cell. init resets the frames and the counter, sizes the cell, picks a display
 * name from the item type string and spawns one bag-item child under scroll from a Gift built from
 * the same arguments. After that, the caller drives highlighting with setSelect, playAction and
 * setFinal, and setUnusual swaps the background sprite. init must run first because it creates
 * itemArr, which ClearItems and createItem use.
 */
using UnityEngine;
using UI;
using DataMgr;
using Client.Data;
using Net.Data;
using System.Collections.Generic;
using Item = Client.Data.Item;


public class LegendRewardsItem : UiCommon
{

    public GameObject bottomBg;//底部背景
	public GameObject selectBg;//当前选中框
	public GameObject finalBg;//最后选中奖励框
	public GameObject scroll;
	public UISprite icon;//奖励图标
	public UILabel itemName;//奖励名称
	public UILabel itemCount;//奖励数量
	public UILabel turnNum;//第几次收获


	/// <summary>
	/// Bag-item children spawned by createItem; destroyed and emptied on each rebuild so repeated
	/// init calls do not stack icons.
	/// </summary>
	private List<GameObject> itemArr;


    public int id;


    /// <summary>
    /// How many times this cell has been the final pick; turnNum shows it only when it is above 1.
    /// </summary>
    private int count;

	private string normal="Legend-Summon_zpbg_1";

	private string unusual="Legend-Summon_zpbg_2";
	
	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="_itemId">Item identifier.</param>
	/// <param name="_itemCount">Item count.</param>
	/// <param name="_itemType">Item type.</param>
	/// <param name="isBig">If set to <c>true</c> is big.</param>
	public void init(int _itemId,int _itemCount,string _itemType,bool isBig=false){
		// Created once; later init calls reuse the list so ClearItems can remove the earlier
		// children.
		if (itemArr == null) itemArr=new List<GameObject>();
        bottomBg.GetComponent<UISprite>().spriteName = normal;
		
		selectBg.SetActive(false);
		finalBg.SetActive(false);
		// Resets the multiplier on every init, so a count from an earlier use of the cell is
		// dropped.
		setCount (0);
        
		if (isBig) {
            setBigSize();
		} else {
            setNormalSize();
		}

        itemCount.text = _itemCount+string.Empty;
        // Item-table types, diamonds, cards, gold and '碎片' each take their name from a different
        // source; any other type string leaves itemName with its previous text.
        if (_itemType == "礼包" || _itemType == "装备" || _itemType == "道具")
        {
            itemName.text = Singleton<Table<ItemData>>.me.GetById(_itemId).Name;
        }
        else if (_itemType == "钻石")
        {
            itemName.text = Singleton<StringManager>.me.GetById(StringIndex.Name578);

        }
        else if (_itemType == "卡牌")
        {
            itemName.text = Singleton<Table<CardTableData>>.me.GetById(_itemId).CardName;
        }
        else if (_itemType == "金币")
        {
            itemName.text = Singleton<StringManager>.me.GetById(StringIndex.Name577);
        }
        else if (_itemType == "碎片")
        {
            itemName.text = Singleton<Table<ItemData>>.me.GetById(_itemId).Name+" chip";
        }
		
        Gift _gift = new Gift();
        // '碎片' is given gift type 1 directly rather than through GetGiftType, while the name above
        // gets " chip" appended.
        if (_itemType == "碎片")
            _gift.Type = 1;
        else
            _gift.Type = DataManager.getAllActivityData().GetGiftType(_itemType);
        _gift.ItemId = _itemId;
        _gift.Count = _itemCount;
        createItem(_gift);
	}


	public void setCount(int _count){
		count = _count;
		if (count>1) {
			turnNum.text="*"+count;
		}else{
			turnNum.text=string.Empty;
		}
	}


    public void SetItemAtlasAndIcon(UISprite sprite, string strIcon)
    {
        AtlasAllPrefab atlasAll = Game.Ins.m_atlasALlPrefab;
        // Icons found in the card-head atlas are set here directly; every other icon name goes to
        // the shared ParameterDef helper.
        if (ParameterDef.IsItem2Atlas(strIcon, atlasAll.atlasCardhead))
        {
            sprite.spriteName = strIcon;
            sprite.atlas = atlasAll.atlasCardhead;
        }
        else
        {
            ParameterDef.SetItemAtlasAndIcon(sprite, strIcon);
        }
    }

    /// <summary>
    /// 设置存子最小size
    /// </summary>
    public void setNormalSize(){
		bottomBg.GetComponent<UISprite> ().width = 204;
		bottomBg.GetComponent<UISprite> ().height = 138;
		
		selectBg.GetComponent<UISprite> ().width = 236;
		selectBg.GetComponent<UISprite> ().height = 170;
		
		finalBg.GetComponent<UISprite> ().width =236;
		finalBg.GetComponent<UISprite> ().height = 170;
	}
	/// <summary>
	/// 设置存子最大size
	/// </summary>
	public void setBigSize(){
		bottomBg.GetComponent<UISprite> ().width = 260;
		bottomBg.GetComponent<UISprite> ().height =138;
		
		selectBg.GetComponent<UISprite> ().width = 294;
		selectBg.GetComponent<UISprite> ().height = 172;
		
		finalBg.GetComponent<UISprite> ().width = 294;
		finalBg.GetComponent<UISprite> ().height = 172;
	}
    /// <summary>
    /// 设置选中框是否显示
    /// </summary>
    /// <param name="_select"></param>
	public void setSelect(bool _select=true){
		selectBg.SetActive (_select);
	}
	/// <summary>
	/// 高亮一闪
	/// </summary>
	public void playAction(){
		selectBg.SetActive (true);
		// Rewinding before PlayForward makes every call replay the alpha tween from its start,
		// even if an earlier flash is still running.
		selectBg.GetComponent<TweenAlpha> ().ResetToBegin ();
		selectBg.GetComponent<TweenAlpha> ().PlayForward();
	}

    /// <summary>
    /// 最终奖励显示
    /// </summary>
    /// <param name="_final"></param>
	public void setFinal(bool _final=true){
		// Only a true call increments; e.g. two final picks give count 2 and show "*2", while
		// count 0 or 1 shows nothing. A false call just hides the frame and keeps the count.
		if (_final) {
			count++;
			setCount(count);
		}
		finalBg.SetActive (_final);
	}

	public void setUnusual(){
		bottomBg.GetComponent<UISprite> ().spriteName = unusual;
	}

	
	
	void ClearItems()
	{
		for (int i = 0; i < itemArr.Count; i++)
		{
			GameObject item = itemArr[i];
			Destroy(item);
		}
		
		itemArr.Clear();
	}
    void createItem(Gift _gift)
    {
        ClearItems();
        GameObject item = null;

        // When CreateItemByGift returns null the cell is left without an icon, because the old one
        // was already cleared.
        Item cItem = DataManager.getAllActivityData().CreateItemByGift(_gift);
        if (cItem != null)
        {
            item = PanelTools.AddChild(scroll, Game.Ins.mBagItemPrefab);

            UIEventListener.Get(item).onPress = DataManager.getAllActivityData().onPressTips;
            cItem.ShowName = true;
            item.GetComponent<BagItem>().InitShow(cItem, true, BagItem.BagItemPanelType.Default);

            item.transform.localPosition = new Vector3(0, 2, 0);
            itemArr.Add(item);
        }

    }


}
