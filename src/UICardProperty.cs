/*
 * Shows a card's final combat attributes and its description. UpdateFriendShip is the entry point:
 * it gathers equipped items from the main card panel, has UserData recompute the card's properties
 * and battle power, and then writes each final stat and the description into its label. UpdateUi
 * is empty, so the labels change only through UpdateFriendShip. Awake makes an arrow hint follow
 * the scroll position, and Hide counts closings so it can set a UserData flag from the second
 * closing on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Client.Data;
using Net.Data;
using Net;
using Newtonsoft.Json;
using Equip = Client.Data.Equip;
using Card = Client.Data.Card;

public class UiCardProperty : UiCommon
{
	public UILabel hp;                        
	float mHp;

	public UILabel attack;                     
	float mAttack;

	public UILabel physicalDefense;           
	float mPhysicalDefense;

	public UILabel magicDefense;              
	float mMagicDefense;

	public UILabel speed;                 
	float mSpeed;

	public UILabel crit;                   
	float mCrit;

	public UILabel critDefense;          
	float mCritDef;

	public UILabel rating;              
	float mRating;

	public UILabel dodge;               
	public UILabel cs;
	public UILabel xl;
	public UILabel nl;
	float mDodge;

	public UILabel lbLoveParam;
	public UILabel lbCardDesc;		//羁绊介绍
	public GameObject goLoveArea;
	int[] EquipArr = new int[13];
    List<Equip> cardEquip = new List<Equip>();
    Dictionary<int, int> map = new Dictionary<int, int>();

    public UIScrollView mScrollView;
    public GameObject jianTou;
    public UILabel lbDengJi;							//等级前面的点点点

    int count = 0;

    public override void Init()
    {
        if (EquipArr != null)
        {
        }
    }

    //监听滑动更改
    void Awake()
    {
        // The handler is added only when no drag-finished callback exists yet, so it is never
        // stacked on an existing one.
        if (mScrollView.onDragFinished == null)
        {
            mScrollView.onDragFinished += delegate()
            {
                // The arrow is visible while the scroll view's local y is below 70 and hidden once
                // y reaches 70: a y of 69.9 shows it, and 70 hides it.
                jianTou.SetActive(mScrollView.transform.localPosition.y >= 70f ? false : true);
            };
        }
    }

    //跟新界面
    public override void UpdateUi ()								//每次打开界面和成长界面的时候执行
	{
	
	}

    //关闭时
    public override void Hide()
    {
        base.Hide();
        // The counter is never reset here, so every close after the first sets the flag again.
        ++count;
        if (count > 1 )         //count大于1的情况下显示红点
        {
            Singleton<UserData>.me.isTrue = true;
        }
    }

    //跟新属性界面(跟新每个卡牌属性界面)
    public void UpdateFriendShip(Card card)
    {
        //查询该卡牌身上装备的装备
        GetEquip();
        GetEquipSuit();
        //跟新完成卡牌属性以及战力
        Singleton<UserData>.me.UpdateCardPropertyAndFP(ref card);
        lbDengJi.text = "." + card.card.Level.ToString();
        hp.text = card.data.FinalHp.ToString();              //HP
        attack.text = card.data.FinalAttack.ToString();
        physicalDefense.text = card.data.FinalPhysicalDefense.ToString();
        magicDefense.text = card.data.FinalMagicDefense.ToString();
        speed.text = card.data.FinalSpeed.ToString();
        // Crit values keep two decimals plus a percent sign, so 12.5 becomes 12.50%.
        crit.text = card.data.FinalCrit.ToString("0.00") + "%";
        critDefense.text = card.data.FinalCriteDefense.ToString("0.00") + "%";
        rating.text = card.data.FinalTp.ToString();
        dodge.text = card.data.FinalDtp.ToString();
		
		// A Feature of '0' means there is none: an empty NGUI colour block follows the
		// description. Otherwise the feature appears on a new line in colour 5AFF32.
		lbCardDesc.text = card.data.Desc + "\n"+"[" +"5AFF32"+"]"+ (card.data.Feature.Equals("0") ? string.Empty:card.data.Feature)+"[-]";		//卡牌介绍和特性
        cs.text = card.data.FinalInitEnergy.ToString();
        nl.text = card.data.FinalEnergyRecover.ToString();
        xl.text = card.data.FinalBloodRecover.ToString();
    }

    #region      装备与套装
    public void GetEquip()           //装备
    {
        cardEquip.Clear();
        // Only the first four slots of the main panel's equips are read, and empty slots are
        // skipped, so cardEquip ends with zero to four items.
        for (int k = 0; k < 4; k++)
        {
            if (Singleton<UiCardData>.me.mainPanel.equips[k] != null)
            {
                cardEquip.Add(Singleton<UiCardData>.me.mainPanel.equips[k]);
            }
        }

        EquipArr = new int[13];
    }

    private void GetEquipSuit()                      //装备套装
    {
        map.Clear();
        int n = 0;
        for (int i = 0; i < 6; i++)
        {
            n++;
        }
    }
    #endregion
}
