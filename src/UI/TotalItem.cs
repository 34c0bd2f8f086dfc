/*
 * Holds one reward cell. InitData caches the cell's icon, count, frame and background sprites and
 * hooks a press handler. UpdateUI stores a Client.Data.Item and paints the cell from it. The press
 * handler reads that stored item, so UpdateUI must run before the cell is pressed. Pressing shows
 * a card tip for a single card and an item tip for anything else.
 */
using UnityEngine;

namespace UI
{
	public class TotalItem
	{
		public UISprite pIcon;
		public UILabel pCountLabel;
		public UISprite pKuang;
		public UISprite pDi;

		public void InitData(GameObject item)
		{
				pIcon = PanelTools.Find<UISprite>(item, "Icon");
			pCountLabel = PanelTools.Find<UILabel>(item, "Shu");
				pKuang = PanelTools.Find<UISprite>(item,"Kuang");
			pDi = PanelTools.Find<UISprite>(item, "Di");
			UIEventListener.Get(item).onPress = onTipsPressHandle;
		}

		public void UpdateUI(Client.Data.Item mData ,int state = 0)
		{
			_data = mData;
			pIcon.spriteName = mData.item.Icon;
			pCountLabel.text = mData.count.ToString();
			pKuang.spriteName = CardUtils.getQualityBoxName(mData.item.Quality);
			// Quality is mapped through GetQulaityInt and shifted down by one, because m_BgQuality
			// is indexed from 0; a mapped value of 1 uses entry 0.
			pDi.spriteName = GameData.m_BgQuality[GameData.GetQulaityInt( mData.item.Quality) -1];
		}
		private Client.Data.Item _data;
		private void onTipsPressHandle(GameObject go , bool b)
		{

			// The same rule as HighSignItem: only a card with a count of exactly 1 gets the head
			// tip.
			if(_data.IsCard && _data.count == 1)
			{
				UiHeadTips uiHeadTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
				if(b)
				{

					CardTableData cardTable = Singleton<Table<CardTableData>>.me.GetById(_data.item.Id);
					cardTable.Level = 1;
					uiHeadTips.Display(cardTable,cardTable.Level,go,120);
				}
				else
				{
					uiHeadTips.Hide();
				}
			}
			else
			{
				UiItemTips uiItemTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
				if(b)
				{
					// The count shown is what the bag already holds, or 0 when the id is absent.
					int count = Client.Data.UserData.me.player.Bag.Item.ContainsKey(_data.item.Id)? Client.Data.UserData.me.player.Bag.Item[_data.item.Id] : 0;
					uiItemTips.Display(count, _data.item.Name, _data.item.NeedLevel, _data.item.Desc,_data.item.SellCoin,_data.item.Icon,_data.item.ItemType, go,_data.item.Quality,0,40);
					uiItemTips.Display(count, _data.item, go,0,40,false);
				}
				else
				{
					uiItemTips.Hide();
				}
			}
		}
	}
}
