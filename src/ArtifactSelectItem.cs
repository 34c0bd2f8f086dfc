/*
 * Shows one artifact as a selectable entry and equips it on a card. UpdateShow fills the icon,
 * frame, background, name, talent sprite, four stat labels, one star marker and enhance level from
 * the item, and keeps both the item and its Artifact view. Clicking the button sends an equip
 * request for the card held in the shared ArtifactData. The reply hides the select panel, moves
 * slot and bag ownership to this artifact, stores it as the detail artifact and refreshes the card
 * and artifact panels. Holding the frame shows a tooltip that hides on release.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using DataMgr;
using Client.Data;

public class ArtifactSelectItem : MonoBehaviour
{
	public UISprite sprIcon;
	public UISprite sprKuang;
	public UISprite sprDi;
	public UILabel lblName;
	public UISprite talent;
	public UILabel enhanceLv;
	public UnityEngine.GameObject objBtn;
	public Item mItem;
	public GameObject[] objStars = new GameObject[5];
	public UILabel[] arrvayValus = new UILabel[4];
	private Artifact data;

	private void Start()
	{
		// Handlers are attached in Start, so clicks and presses work only after the component has
		// started. UpdateShow must also have run, since both handlers read mItem or data.
		UIEventListener.Get(this.objBtn).onClick = new UIEventListener.VoidDelegate(this.OnChooseClick);
		UIEventListener.Get(this.sprKuang.gameObject).onPress = new UIEventListener.BoolDelegate(this.onTipsPressHandle);
	}

	public void UpdateShow(Item item)
	{
		// mItem feeds the press tooltip, while data (the same object viewed as Artifact) feeds the
		// display and the equip request.
		this.mItem = item;
		this.data = (item as Artifact);
		ItemData equip = Singleton<Table<ItemData>>.me.GetById(this.data.artifectData.Id);
		ParameterDef.SetItemAtlasAndIcon(this.sprIcon, equip.Icon, false);
		this.sprKuang.spriteName = CardUtils.getTalentBoxName(this.data.artifect.Quality);
		int[] value = new int[13];
		// Only the first arrvayValus.Length entries of the computed stats are shown, which is four
		// with the default array size.
		value = Utils.SetArtifactProper(this.data);
		for (int i = 0; i < this.arrvayValus.Length; i++)
		{
			this.arrvayValus[i].text = value[i].ToString();
		}
		// Item quality is used as a 1-based index into the background table: quality 1 picks entry
		// 0.
		this.sprDi.spriteName = GameData.m_BgQuality[this.data.item.Quality - 1];
		this.lblName.text = equip.Name;
		this.talent.spriteName = Utils.ArtifactTalent(this.data.artifect.Quality);
		// At most one star object stays on, the one at index Star - 1. With Star 3, objStars[2] is
		// shown and the rest are hidden; with Star 0, all five are hidden.
		for (int j = 0; j < 5; j++)
		{
			if (j < this.data.artifect.Star && j == (this.data.artifect.Star - 1))
			{
				this.objStars[j].gameObject.SetActive(true);
			}
			else
			{
				this.objStars[j].gameObject.SetActive(false);
			}
		}
		this.enhanceLv.text = this.data.artifect.Level.ToString();
	}

	private void OnChooseClick(GameObject go)
	{
		this.ChooseAc();
	}

	public void ChooseAc()
	{
		// The card id comes from the shared ArtifactData's _card, so SetCard must have been called
		// before this request.
		HttpMgr.me.SendMsg("artifact/fitoutin", new MsgCallBackHandler(this.OnBackHandle), false, new UrlParam[]
		{
			UrlParam.GenParams("cardId", DataManager.getArtifaceData()._card.card.Id),
			UrlParam.GenParams("artifactId", this.data.artifect.Id),
			UrlParam.GenParams("actionType", 1)
		});
	}

	private void OnBackHandle(List<MsgData> jsonList)
	{
		// indexDetail in the shared ArtifactData selects which main panel slot the chosen artifact
		// fills.
		PanelManage.me.getPanelById(PanelID.ArtifactSelect).SetVisible(false);
		if (Singleton<UiCardData>.me.mainPanel.artifacts[DataManager.getArtifaceData().indexDetail] != null)
		{
			// This clears CardId on the artifact leaving the slot.
			Singleton<UserData>.me.player.Bag.Artifact[(long)(Singleton<UiCardData>.me.mainPanel.artifacts[DataManager.getArtifaceData().indexDetail] as Artifact).artifect.Id].CardId = 0;
			Singleton<UiCardData>.me.mainPanel.artifacts[DataManager.getArtifaceData().indexDetail] = null;
			// The slot is set to this artifact only inside this branch, that is, when it held
			// another artifact before.
			Singleton<UiCardData>.me.mainPanel.artifacts[DataManager.getArtifaceData().indexDetail] = this.data;
		}
		// The chosen artifact's bag entry is tagged with the card id after any previous occupant
		// was untagged, so the artifact that left is no longer tied to the card while the new one
		// is.
		Singleton<UserData>.me.player.Bag.Artifact[(long)this.data.artifect.Id].CardId = DataManager.getArtifaceData()._card.card.Id;
		DataManager.getArtifaceData().SetData(this.data);
		Singleton<UserData>.me.InitArtifact();
		Singleton<UiCardData>.me.UpdateCard();
		PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
		// The details view is refreshed only when it exists.
		if (PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).detialsCommon != null)
		{
			PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).detialsCommon.UpdateUi();
		}
		PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).UpdateTag(DataManager.getArtifaceData().mType);
		PanelManage.me.GetPanel<UIArtifactMain>(PanelID.ArtifactMain).baseInfoCommon.UpdateItemData(ArtifactRedType.none);
	}

	private void onTipsPressHandle(GameObject go, bool b)
	{
		// A card item with a count of exactly one gets the card tooltip; every other item gets the
		// item tooltip.
		if (this.mItem.IsCard && this.mItem.count == 1)
		{
			UiHeadTips headTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
			if (b)
			{
				CardTableData cardBaseData = Singleton<Table<CardTableData>>.me.GetById(this.mItem.item.Id);
				// Level is set to 1 on the fetched row before display, so the tip shows the card
				// at level 1.
				cardBaseData.Level = 1;
				headTips.Display(cardBaseData, cardBaseData.Level, go, 120);
			}
			else
			{
				headTips.Hide();
			}
		}
		else
		{
			UiItemTips itemTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
			if (b)
			{
				// The count falls back to 0 when the bag has no entry for this item id.
				int haveCount = Singleton<UserData>.me.player.Bag.Item.ContainsKey(this.mItem.item.Id) ? Singleton<UserData>.me.player.Bag.Item[this.mItem.item.Id] : 0;
				itemTips.Display(haveCount, this.mItem.item.Name, this.mItem.item.NeedLevel, this.mItem.item.Desc, this.mItem.item.SellCoin, this.mItem.item.Icon, this.mItem.item.ItemType, go, this.mItem.item.Quality, 0, 40);
				itemTips.Display(haveCount, this.mItem.item, go, 0, 40, false);
			}
			else
			{
				itemTips.Hide();
			}
		}
	}
}
