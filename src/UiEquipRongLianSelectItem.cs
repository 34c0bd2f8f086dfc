/*
 * Drives one row of the smelt and resolve selection list, following the relife data's current
 * _tapType. UpdateShow fills the row through UpdateEquipRonglian, with flags for the equip and
 * artifact tabs, and sets whether the collider is enabled. UpdateEquipRonglian sets icon, frame,
 * name and a remaining count, equal to the bag count minus copies already in _itemList, and then
 * the per-tab labels, stars and talent icon. The button goes through OnChooseClick: fragments
 * listed in _fp5 first show a confirm tip whose action is ChooseAc, and everything else calls
 * ChooseAc directly. Holding the frame shows a card or item tip until release.
 */
using UnityEngine;
using Common;

public class UiEquipRongLianSelectItem : MonoBehaviour
{
	public UISprite sprIcon;
	public UISprite sprKuang;
	public UISprite sprDi;
	public UILabel lblName;
	public UILabel lblType;
	public UILabel lblEquipLevel;
	public UILabel lblRefineLv;
	public UILabel ming;
	public UISprite[] objStars = new UISprite[6];
	public GameObject objBtn;
	public UISprite talent;
	public Client.Data.Item mItem;
	public BoxCollider box;
	public GameObject lblRefineKuang;
	public UILabel coutLable;
	private ItemData itemdata;

	/// <summary>
	/// Unity calls Start once, before the first frame the component is active, so the handlers are
	/// attached only once.
	/// </summary>
	void Start ()
	{
		UIEventListener.Get(objBtn).onClick = OnChooseClick;
		UIEventListener.Get(sprKuang.gameObject).onPress = onTipsPressHandle;
	}

	public void UpdateShow (Client.Data.Item item,bool drag)
	{
		mItem = item;
		// The heroRelife tab draws nothing, but the collider is still set below.
		switch (DataMgr.DataManager.getRelifiData()._tapType)
		{
		case Client.Data.TapType.suiPian:
			UpdateEquipRonglian( item);
		break;
		case Client.Data.TapType.heroRelife:
		break;
		case Client.Data.TapType.fumoResove:
			UpdateEquipRonglian(item);
		break;
		case Client.Data.TapType.equip:
			UpdateEquipRonglian(item,true);
		break;
		case Client.Data.TapType.artifact:
			UpdateEquipRonglian(item,false,true);
		break;
		case Client.Data.TapType.cailiao:
		case Client.Data.TapType.artifactpiect:
		case Client.Data.TapType.GemPieceResolve:
			UpdateEquipRonglian(item);
		break;
		}
		box.enabled =drag;
	}

	public void UpdateEquipRonglian (Client.Data.Item item,bool isEquip = false,bool isArtifact = false)
	{
		Client.Data.Equip equip = item as Client.Data.Equip;
		// The equip tab looks up the table row through the equip's EquipDatas id; other tabs use
		// item.item.Id.
		itemdata = isEquip ? Table<ItemData>.me.GetById (equip.EquipDatas.Id) : Table<ItemData>.me.GetById (item.item.Id);
		ParameterDef.SetItemAtlasAndIcon(sprIcon,itemdata.Icon,false);
		sprKuang.spriteName = CardUtils.getQualityBoxName(itemdata.Quality);
		// Quality is converted with GetQulaityInt before the minus-one index into m_BgQuality.
		sprDi.spriteName = GameData.m_BgQuality [GameData.GetQulaityInt (itemdata.Quality) - 1];
		lblName.text = itemdata.Name;
		talent.transform.parent.gameObject.SetActive(false);

		lblType.text = StringManager.me.GetById(StringIndex.Name94);

		ming.text = StringManager.me.GetById(StringIndex.Name1283);
		int counts = Client.Data.UiBagData.me.GetDrugCountById(item.item.Id);
		int selectItem = 0;
		// For example, 5 in the bag with two matching entries already in _itemList shows "3".
		for (int i = 0; i < DataMgr.DataManager.getRelifiData()._itemList.Count; i++)
		{
			if(DataMgr.DataManager.getRelifiData()._itemList[i].item.Id == item.item.Id)
				selectItem++;
		}
		coutLable.text = (counts - selectItem).ToString();
		// The count is hidden on the artifact tab; the artifact branch below hides it as well.
		coutLable.gameObject.SetActive(DataMgr.DataManager.getRelifiData()._tapType != Client.Data.TapType.artifact);
		if (isEquip)
		{
			for (int i = 0;i < 6;i++)
			{
				// Star is divided by 10 with integer division, so Star 35 lights 3 stars. The loop
				// caps the display at six.
				if(i < equip.equip.Star / 10)
					objStars[i].gameObject.SetActive(true);
				else
					objStars[i].gameObject.SetActive(false);
			}
		}
		else
		{
			// Non-equip rows first clear stars, refine text, level text and the refine frame
			// before the tab-specific settings.
			for (int i = 0;i < 6;i++)
			{
				objStars[i].gameObject.SetActive(false);
			}
			lblRefineLv.text = string.Empty;
			lblEquipLevel.text = string.Empty;
			lblRefineKuang.SetActive(false);
			switch (DataMgr.DataManager.getRelifiData()._tapType)
			{
			case Client.Data.TapType.suiPian:
				lblType.text = StringManager.me.GetById(StringIndex.Name94);
				ming.text = StringManager.me.GetById(StringIndex.Name1283);
				talent.transform.parent.gameObject.SetActive(true);
				Client.Data.Card card = DataMgr.DataManager.getHeroTuJianData().GetShowCard(itemdata.Id);
				// If no card is found, the talent parent stays visible with its previous sprite.
				if(card != null)
				{
					Utils.TalentShow(card,talent);
				}
			break;
			case Client.Data.TapType.heroRelife:
			break;
			case Client.Data.TapType.fumoResove:
				lblType.text = StringManager.me.GetById(StringIndex.Name104);
				ming.text = StringManager.me.GetById(StringIndex.Name1283);
			break;
			case Client.Data.TapType.equip:
				ming.text = StringManager.me.GetById(StringIndex.Name1284);
				talent.transform.parent.gameObject.SetActive(false);
			break;
			case Client.Data.TapType.cailiao:
				talent.transform.parent.gameObject.SetActive(false);
				lblType.text = StringManager.me.GetById(StringIndex.Name100);
				ming.text = StringManager.me.GetById(StringIndex.Name1283);
			break;
			case Client.Data.TapType.artifact:
				lblType.text = StringManager.me.GetById(StringIndex.Name1424);
				ming.text = StringManager.me.GetById(StringIndex.Name1283);
				talent.transform.parent.gameObject.SetActive(true);
				talent.spriteName =Utils.ArtifactTalent(Table<ArtifactTableData>.me.GetById(itemdata.Id).Quality);
				talent.MakePixelPerfect();
			break;
			case Client.Data.TapType.artifactpiect:
				lblType.text = StringManager.me.GetById(StringIndex.Name1425);
				ming.text = StringManager.me.GetById(StringIndex.Name1283);
				talent.transform.parent.gameObject.SetActive(true);
				// Artifact pieces use their id divided by 10 as the artifact row id; for example,
				// 1234 looks up 123.
				talent.spriteName =Utils.ArtifactTalent(Table<ArtifactTableData>.me.GetById(itemdata.Id / 10).Quality);
				talent.MakePixelPerfect();
			break;
			case Client.Data.TapType.GemPieceResolve:
				lblType.text = StringManager.me.GetById(StringIndex.Name1505);
				ming.text = StringManager.me.GetById(StringIndex.Name1283);
				talent.transform.parent.gameObject.SetActive(true);
				// Takes the tens digit of the id; for example, 5432 / 10 = 543 and 543 % 10 = 3.
				int talentIndex = itemdata.Id / 10 % 10;
				talent.spriteName = Utils.GemStoneTalent(talentIndex);
				talent.MakePixelPerfect();
				break;
			}
			// Artifacts show the level only when it is nonzero, and light one star per Star point
			// with no division by 10.
			if (isArtifact)
			{
				lblName.text = itemdata.Name;
				coutLable.gameObject.SetActive(false);
				Client.Data.Artifact Artifact = item as Client.Data.Artifact;
				lblEquipLevel.gameObject.SetActive(true);
				lblEquipLevel.text = Artifact.artifect.Level == 0 ? string.Empty : Artifact.artifect.Level.ToString();
				for (int i = 0; i < 6; i++)
				{
					if (i < Artifact.artifect.Star)
						objStars[i].gameObject.SetActive(true);
					else
						objStars[i].gameObject.SetActive(false);
				}
			}
			isArtifact = false;
		}
	}

	private void OnChooseClick(GameObject go)
	{
		// Only the suiPian case can hold the choice back; every other tab falls through to
		// ChooseAc.
		switch (DataMgr.DataManager.getRelifiData()._tapType)
		{
		case Client.Data.TapType.suiPian:
			// Get5FPCard is called before _fp5 is scanned for this item's id.
			DataMgr.DataManager.getRelifiData().Get5FPCard();
			for (int i = 0; i < DataMgr.DataManager.getRelifiData()._fp5.Count; i++)
			{
				// A match sets the suiPian collect mode and gives the tip ChooseAc as its action,
				// then returns. The choice is applied only if the tip runs that action.
				if(DataMgr.DataManager.getRelifiData()._fp5[i] == mItem.item.Id)
				{
					DataMgr.DataManager.getRelifiData()._sType = Client.Data.SusType.suipianshouji;
					UI.PanelManage.me.GetPanel<UI.TipRelife>(UI.PanelID.UIRelifeTip).SetString(StringManager.me.GetById(StringIndex.Name1285));
					UI.PanelManage.me.GetPanel<UI.TipRelife>(UI.PanelID.UIRelifeTip).SetAct(ChooseAc);
					Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.UIRelifeTip,null,true);
					GameUIManager.me.SetUIPanelDepth(UI.PanelManage.me.GetPanel<UI.TipRelife>(UI.PanelID.UIRelifeTip).Root);
					return;
				}
			}
		break;
		case Client.Data.TapType.heroRelife:
		break;
		case Client.Data.TapType.fumoResove:
		break;
		case Client.Data.TapType.equip:
		break;
		case Client.Data.TapType.cailiao:
		break;
		}
		ChooseAc();
	}

	private void onTipsPressHandle(GameObject go, bool b)
	{
		if(mItem.IsCard && mItem.count == 1)		//英雄碎片并且数量是1的时候是完整英雄了，不用tips
		{
			UI.UiHeadTips tipPanel = UI.PanelManage.me.GetPanel<UI.UiHeadTips>(UI.PanelID.HeadTips);
			// b is true while pressed, which shows the tip, and false on release, which hides it.
			if(b)
			{
				CardTableData data = Table<CardTableData>.me.GetById(mItem.item.Id);
				// The shared table row is set to level 1 only while the tip is built, then restored.
				var oldLevel = data.Level;
				data.Level = 1;		//等级默认设置为1避免星星数是0
				tipPanel.Display(data,data.Level, go,120);
				data.Level = oldLevel;
			}
			else
			{
				tipPanel.Hide();
			}
		}
		else
		{
			UI.UiItemTips tipPanel = UI.PanelManage.me.GetPanel<UI.UiItemTips>(UI.PanelID.ItemTips);
			if(b)
			{
				// The owned amount comes from the bag dictionary and is 0 when the id is absent.
				int haveNum = Client.Data.UserData.me.player.Bag.Item.ContainsKey(mItem.item.Id) ? Client.Data.UserData.me.player.Bag.Item[mItem.item.Id] : 0;
				tipPanel.Display(haveNum,mItem.item.Name,mItem.item.NeedLevel,mItem.item.Desc,mItem.item.SellCoin,mItem.item.Icon,mItem.item.ItemType,go,mItem.item.Quality);
				tipPanel.Display(haveNum,mItem.item,go);
			}
			else
			{
				tipPanel.Hide();
			}
		}
	}

	public void ChooseAc()
	{
		// Tells UpdateSingleItem whether the current tab is the equip tab, then hides the
		// selection panel.
		DataMgr.DataManager.getRelifiData().UpdateSingleItem(mItem,DataMgr.DataManager.getRelifiData()._tapType == Client.Data.TapType.equip);
		UI.PanelManage.me.getPanelById(UI.PanelID.EquipRongLianSelect).SetVisible(false);
	}
}
