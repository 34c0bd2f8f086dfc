/*
 * A popup that shows one reward described by the main activity data. Initimp caches the icon,
 * name, count and quality widgets, then hides the panel. onShow rereads the activity data each
 * time, so the popup reflects the latest reward. The close button only hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	public class UISignReward: PanelBase
	{
		private const PanelID id = PanelID.SignReward; 
		UISprite pIcon;
		UILabel pNameLabel;
		UILabel pNumLabel;
		UISprite Di;
		UISprite kuang;
		public override string GetResPath()
		{
			return "UiSignReward.prefab";
		}

		public override PanelID GetPanelID()
		{
			return PanelID.SignReward;
		}

		protected override void Initimp(List<GameObject> prefabs)
		{
			m_clostBtn = PanelTools.FindChild(Root, "Button");
			pIcon = PanelTools.Find<UISprite>(Root, "Icon/ItemIcon");
			pNameLabel = PanelTools.Find<UILabel>(Root, "Icon/NameLabel");
			pNumLabel = PanelTools.Find<UILabel>(Root, "Icon/Label");
			Di = PanelTools.Find<UISprite>(Root, "Icon/Di");
			kuang = PanelTools.Find<UISprite>(Root, "Icon/bg");
			SetVisible(false);
		}

		protected override void onShow()
		{
			base.onShow();
			pIcon.spriteName = DataMgr.DataManager.getMainActivityData().rewardspriteName;
			pNameLabel.text = DataMgr.DataManager.getMainActivityData().rewardname;
			pNumLabel.text = DataMgr.DataManager.getMainActivityData().rewardcount.ToString();
			// Quality defaults to 1 when the reward id has no ItemData row, so the first
			// background entry and the quality-1 frame are used.
			int qulaity = 1;
			ItemData itemData = Singleton<Table<ItemData>>.me.GetById(DataMgr.DataManager.getMainActivityData().id);
			if(itemData != null)
			{
				qulaity = itemData.Quality;
			}
			Di.spriteName = GameData.m_BgQuality[qulaity - 1];
			kuang.spriteName = CardUtils.getQualityBoxName(qulaity);
		}

		protected override void OnCloseBtnClick(GameObject go)
		{
			SetVisible(false);
		}

	}

}
