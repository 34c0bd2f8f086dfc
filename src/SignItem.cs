/*
 * Shows one day's sign-in reward on a tile and marks whether it has been claimed. UpdateItemUi
 * picks the icon, frame and background by reward type and sets the day, count and VIP labels.
 * RefreshUi then shows one of two markers and greys the tile or restores it. Call UpdateItemUi
 * before RefreshUi, because SetGray reads the stored m_data to decide whether the icon atlas may
 * be swapped.
 */
using Common;
using Net.Data;
using UI;
using UnityEngine;

public class SignItem : MonoBehaviour
{
    public SignDayData m_data;

    public GameObject pKeling;
    public GameObject pYiLing;

    public UISprite pIcon;
    public UILabel pCountLabel;
    public UILabel pVipDoubleLabel;
    public GameObject pVipDoubleObj;
    public UILabel pDayLabel;
    public UISprite pKuang;
    public UISprite pBiao;
    public GameObject suiPian;
    public UISprite pDi;
    public UISprite pSprVip;

    public UISprite talentLable;

    internal void UpdateItemUi(SignDayData signDayData)
    {
		// Stored before anything else so that SetGray, run later through RefreshUi, can see the
		// reward type and leave a card head icon on its own atlas.
		m_data = signDayData;
		switch(signDayData.Type)
		{
			case 1:		// 道具	
				ParameterDef.SetItemAtlasAndIcon (pIcon, Singleton<Table<ItemData>>.me.GetById (signDayData.ItemId).Icon, false);
				pKuang.spriteName = CardUtils.getQualityBoxName (Singleton<Table<ItemData>>.me.GetById (signDayData.ItemId).Quality);
				// The item's quality picks both the frame and the background; the background array
				// is read at quality minus one, so quality is treated as one-based (quality 3
				// reads m_BgQuality[2]).
				UI.PanelTools.FindChild<UISprite> (gameObject, "Di").spriteName = GameData.m_BgQuality [Singleton<Table<ItemData>>.me.GetById (signDayData.ItemId).Quality - 1];
				break;
			case 2:		// 钻石	
				pIcon.spriteName = "ZuanShi01";
				// For this reward type the quality comes from Utils.UpdateCoinOrDiamondQuality
				// with the reward count, so larger amounts can get a different frame; the same
				// value minus one picks the background.
				pKuang.spriteName = CardUtils.getQualityBoxName (Utils.UpdateCoinOrDiamondQuality (10001, signDayData.Count, 0));
                UI.PanelTools.FindChild<UISprite>(gameObject, "Di").spriteName = GameData.m_BgQuality[Utils.UpdateCoinOrDiamondQuality(10001, signDayData.Count, 0) - 1];
                break;
			case 3:		// 卡牌		
				CardTableData card = Singleton<Table<CardTableData>>.me.GetById(signDayData.ItemId);
				ParameterDef.SetHeadAtlasAndIcon (pIcon, Singleton<Client.Data.UiCardData>.me.GetCardIconName (card.Id, card.Card2DFigure));
				pKuang.spriteName = CardUtils.getQualityBoxName (Singleton<Table<ItemData>>.me.GetById (signDayData.ItemId).Quality);
				UI.PanelTools.FindChild<UISprite> (gameObject, "Di").spriteName = GameData.m_BgQuality [Singleton<Table<ItemData>>.me.GetById (signDayData.ItemId).Quality - 1];
				break;
			case 4:		// 金币
				pIcon.spriteName = "JinBi01";
				pKuang.spriteName = CardUtils.getQualityBoxName (Utils.UpdateCoinOrDiamondQuality (10000, signDayData.Count, 0));
                UI.PanelTools.FindChild<UISprite>(gameObject, "Di").spriteName = GameData.m_BgQuality[Utils.UpdateCoinOrDiamondQuality(10000, signDayData.Count, 0) - 1];
                break;
			default:	
				break;
		}
		// Integer division makes this true only for ids 1000 to 1999 (1234 / 1000 == 1, 2001 /
		// 1000 == 2). Only those rewards show the talent sprite, and only when GetShowCard finds a
		// card for the id.
		if(m_data.ItemId/1000==1)
		{
			talentLable.gameObject.SetActive(true);
			Client.Data.Card card=DataMgr.DataManager.getHeroTuJianData().GetShowCard(m_data.ItemId);
			if(card!=null)
			{
				Utils.TalentShow(card,talentLable);
			}
		}
		else
		{
			talentLable.gameObject.SetActive(false);
		}
		pDayLabel.text = signDayData.Day.ToString ();
		pCountLabel.text ="X"+ signDayData.Count.ToString ();
		// A DoubleLevel of zero hides the VIP double badge. Otherwise the label reads "V" plus the
		// level plus a localized string, so level 3 gives "V3" and then that text.
		if(signDayData.DoubleLevel==0)
		{
			pVipDoubleObj.SetActive(false);
		}
		else
		{
			pVipDoubleObj.SetActive(true);
			pVipDoubleLabel.text= "V"+signDayData.DoubleLevel+Singleton<StringManager>.me.GetById(StringIndex.Name169);
		}
    }

	//刷新颜色
	public void RefreshUi(bool isHadLingQU)
	{
		// True shows pYiLing and greys the tile; false shows pKeling and restores the normal
		// atlases, so calling it again can undo an earlier grey state.
		if (isHadLingQU)
		{
			pKeling.SetActive(false);
			pYiLing.SetActive(true);
			SetGray(true);
		}
		else
		{
			pKeling.SetActive(true);
			pYiLing.SetActive(false);
			SetGray(false);
		}
	}

    /// <summary>
    /// Swaps each sprite, except a card icon, between its normal and grey atlas, so the grey atlases need matching
    /// sprite names.
    /// </summary>
    private void SetGray(bool b)
    {
		// 道具
		if (m_data == null || m_data.Type != 3)
			pIcon.atlas = b ? Game.Ins.m_atlasALlPrefab.atlasItemsGrey : Game.Ins.m_atlasALlPrefab.atlasItems;
		// 边框
		pKuang.atlas	= b ? Game.Ins.m_atlasALlPrefab.atlasCommonGrey : Game.Ins.m_atlasALlPrefab.atlasCommon;
		// 角标
		pBiao.atlas = b ? Game.Ins.m_atlasALlPrefab.atlasAdventureGrey : Game.Ins.m_atlasALlPrefab.atlasAdventure;
		// 底
		UI.PanelTools.FindChild<UISprite> (gameObject, "Di").atlas = b ? Game.Ins.m_atlasALlPrefab.atlasCommonGrey : Game.Ins.m_atlasALlPrefab.atlasCommon;
	}
}
