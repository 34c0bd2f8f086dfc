/*
 * Drives one suit slot in the gem detail view: it shows a suit item's icon and name, masks the
 * slot when the card does not carry that item, lights a border effect when the item belongs to one
 * of the card's suits, and opens the gain panel when tapped.
 */
using System.Collections.Generic;
using Client.Data;
using UI;
using UnityEngine;

public class GemDetailItme
{
	private UISprite mIcon;

	private UILabel mName;

	private GameObject maskObj;

	private GameObject suitEffect;

	private int _itemId;

	private List<int> suitIds = new List<int>();

	public GemDetailItme(GameObject root)
	{
		this.mIcon = PanelTools.Find<UISprite>(root, "Icon");
		this.mName = PanelTools.Find<UILabel>(root, "Name");
		this.maskObj = PanelTools.Find(root, "Mask");
		this.suitEffect = PanelTools.Find(root, "UI_Effect_GemstoneMain_BianKuang_01");
		this.suitEffect.getComponentSingleton<UIParticleMaskRenderQ>();
		UIEventListener.Get(root).onClick = new UIEventListener.VoidDelegate(this.GetWayHandle);
	}

	private void GetWayHandle(GameObject go)
	{
		// Passes ten times the item id last given to UpdateItem.
		this.GetWay(this._itemId * 10);
	}

	public void UpdateItem(int itemId)
	{
		this._itemId = itemId;
		ItemData itemData = Singleton<Table<ItemData>>.me.GetById(itemId);
		this.mIcon.spriteName = itemData.Icon;
		// The mask is hidden only when the card holds a gem of this item; the border check below
		// runs only in that case, scanning every suit id on the card's GemSuit list for this item.
		this.maskObj.SetActive(!this.IsHaveGem(itemId));
		GemStoneData gemData = DataMgr.DataManager.getGemData();
		this.suitIds.Clear();
		bool active = false;
		if (!this.maskObj.activeSelf)
		{
			Card card = gemData.GetCard(gemData._card.card.Id);
			if (card.card.GemSuit != null && card.card.GemSuit.Length > 0)
			{
				for (int i = 0; i < card.card.GemSuit.Length; i++)
				{
					GemStoneSuit suit = Singleton<Table<GemStoneSuit>>.me.GetById(card.card.GemSuit[i]);
					for (int j = 0; j < suit.GemstoneGroup.Length; j++)
					{
						if (suit.GemstoneGroup[j] == this._itemId)
						{
							active = true;
						}
					}
				}
			}
		}
		this.suitEffect.SetActive(active);
		// Owned items get the second color string and others the first, inside the Name1495
		// format.
		string nameColor = (!this.IsHaveGem(itemId)) ? "CDB997FF" : "FF7832FF";
		this.mName.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1495), nameColor, itemData.Name);
	}

	private bool IsHaveGem(int itemId)
	{
		// Resolves each gem id on the card through GemStoneList, skipping ids that resolve to
		// null, and matches on item id.
		long[] gem = Singleton<UiCardData>.me.card.card.Gem;
		if (gem != null)
		{
			for (int i = 0; i < gem.Length; i++)
			{
				GemStone gemById = Singleton<GemStoneList>.me.GetGemById(gem[i]);
				if (gemById != null)
				{
					if (gemById.item.Id == itemId)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	private void GetWay(int itemid)
	{
		DataMgr.DataManager.getInstaceDescData().isCanSweep = true;
		UIHeroGain panel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
		panel.m_GainTypeNum = 1;
		DataMgr.DataManager.getGainData().SetType(PanelFromType.Bag);
		Singleton<UiCardData>.me.__itemId = itemid;
		panel.m_GainItemId = itemid;
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
	}
}
