/*
 * Builds a reward popup from GameData.Ins.TaskReward. Initimp looks up the widgets, takes the row
 * template and wires the confirm button, and it must run before any show because it also creates
 * goArr. Each onShow marks team updates as coming from tasks, rebuilds every row through UpdateUi
 * and schedules the pConfirm lookup. UpdateUi first destroys the rows held in goArr, then makes
 * one row per reward, fills it by matching the reward's runtime type, and sizes the background to
 * the row count. SureBtnClick hides the panel and runs the callback stored by WaitClose.
 */
using System.Collections.Generic;
using UnityEngine;
using Net.Data;


namespace UI
{
	/// <summary>
	/// Lists the task rewards in GameData.Ins.TaskReward, one row each, and calls the WaitClose
	/// callback on confirm.
	/// </summary>
	public class UiTaskReward :PanelBase
	{
		public UISprite bg;
		public UIButton btn;
		public GameObject grid;
		public GameObject taskItem;
		public GameObject	pConfirm;
		/// <summary>
		/// Holds every row that UpdateUi creates so ClearItem can destroy them on the next rebuild;
		/// it is created in Initimp, so UpdateUi depends on Initimp having run.
		/// </summary>
		List<GameObject> goArr;
        const PanelID id = PanelID.TaskRewardPanel;

        public override string GetResPath()
        {
            return "UiTaskReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.TaskRewardPanel;
        }

		protected override void Initimp(List<GameObject> prefabs)
		{
			mIsCanEase = true;
			goArr = new List<GameObject>();
			bg = PanelTools.Find<UISprite>(Root,"Bg/Background");
			btn = PanelTools.Find<UIButton>(Root,"BtnPos/Button");
			grid = PanelTools.Find(Root,"gridPos/Grid");
			// The row template is the second prefab loaded for this panel.
			taskItem = prefabs[1];
			UIEventListener.Get(btn.gameObject).onClick = SureBtnClick;
			SetVisible(false);
		}

		protected override void onShow()
		{
			base.onShow();
			// This is set before UpdateUi builds the rows, on every show.
			GameData.Ins.m_TeamUpdteFrom =TeamUpdtaFromType.Task;
			UpdateUi();
			// pConfirm is looked up 0.1 s after showing.
			Game.Ins.InvokeFun(onDelay, 0.1f);
		}

		System.Action mBack;

		/// <summary>
		/// Only one callback is kept, and a later call replaces it. It is not cleared after it
		/// runs, so each later confirm runs it again until it is replaced.
		/// </summary>
		public void WaitClose(System.Action Back)
		{
			mBack = Back;
		}

		private void onDelay()
		{
			pConfirm = PanelTools.Find(Root,"BtnPos/Button");
		}

		/// <summary>
		/// Old rows are destroyed first so repeated shows don't stack rows; rows sit 60 units apart
		/// going down.
		/// </summary>
		public void UpdateUi()
		{
			ClearItem();
			for(int i =0; i< GameData.Ins.TaskReward.Count; i++)
			{	
				GameObject go = PanelTools.AddChild(grid,taskItem);
				go.SetActive(true);
				goArr.Add(go);
				// Row i sits at y = -60 * i; for example, the third row (i = 2) is at -120.
				go.transform.localPosition = (new Vector3(0f,(float)-i*60,0));
				// Each reward is matched by type in turn; a reward of none of these types keeps an
				// empty active row.
				Coin coin = GameData.Ins.TaskReward[i] as Coin;
				if(coin!=null)
				{
					Client.Data.Item item2 = new Client.Data.Item();

					// For every reward type, the count on the data item stays 0. The amount shown
					// comes from the second argument to UpdateUi, here coin.Changed.
					item2.count = 0;
					item2.item = new ItemData();
					// The coin quality is computed from the amount gained, so larger amounts can
					// show a different frame.
					item2.item.Quality =  Utils.UpdateCoinOrDiamondQuality(10000,coin.Changed,100002);
					item2.item.Icon = "100000";
					item2.item.Name = Singleton<StringManager>.me.GetById(StringIndex.Name174);
					UiTaskRewarditem item = go.GetComponent<UiTaskRewarditem>();
					item.mSprite.atlas = Game.Ins.m_atlasALlPrefab.atlasCommon;
					item.UpdateUi(item2,coin.Changed,false);
				}
				else
				{
					VigourChange vigour = GameData.Ins.TaskReward[i] as VigourChange;
					if(vigour!=null)
					{
						Client.Data.Item item2 = new Client.Data.Item();

						item2.count = 0;
						item2.item = new ItemData();
						item2.item.Quality =  1;
						item2.item.Icon = "TiLi01";
						item2.item.Name = Singleton<StringManager>.me.GetById(StringIndex.Name175);
						UiTaskRewarditem item = go.GetComponent<UiTaskRewarditem>();
						item.mSprite.atlas = Game.Ins.m_atlasALlPrefab.atlasCommon;
						item.UpdateUi(item2,vigour.Changed,false);
					}
					else
					{
						Diamond diamond = GameData.Ins.TaskReward[i] as Diamond;
						if(diamond !=null)
						{
							Client.Data.Item item2 = new Client.Data.Item();

							item2.count = 0;
							item2.item = new ItemData();
							item2.item.Quality =  Utils.UpdateCoinOrDiamondQuality(10001,diamond.Changed,100001);
							item2.item.Icon = "ZuanShi01";
							item2.item.Name = Singleton<StringManager>.me.GetById(StringIndex.Name173);
							UiTaskRewarditem item = go.GetComponent<UiTaskRewarditem>();
							item.mSprite.atlas = Game.Ins.m_atlasALlPrefab.atlasCommon;
							item.UpdateUi(item2,diamond.Changed,false);
						}
						else
						{
							Item item = GameData.Ins.TaskReward[i] as Item;

							if(item!=null)
							{
								Client.Data.Item item2 = new Client.Data.Item();
								item2.count = 0;
								// This uses the item table entry itself instead of building a new
								// ItemData, so its name, icon and quality come from the table.
								item2.item = Singleton<Table<ItemData>>.me.GetById(item.Id);
								// Unlike the other types, this does not replace the row sprite's
								// atlas.
								go.GetComponent<UiTaskRewarditem>().UpdateUi(item2,item.Changed, false);
							}
							else
							{
								NewCard card = GameData.Ins.TaskReward[i] as NewCard;
								if(card!=null)
								{
									Client.Data.Item item2 = new Client.Data.Item();

									item2.count = 0;
									// Card rewards are flagged as cards and always show an amount
									// of 1, whatever the reward holds.
									item2.IsCard = true;
									item2.item = new ItemData();
									CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(card.Card.Id);


									// The icon is chosen from the card id and its Foster value,
									// and the quality comes from the card in the reward.
									item2.item.Icon = Utils.GetCard2DFigurelName(card.Card.Id,card.Card.Foster,false);
									item2.item.Quality = card.Card.Quality;
									go.GetComponent<UiTaskRewarditem>().UpdateUi(item2,1, false);
								}
								else
								{
									CardLevelAndExp cardExp = GameData.Ins.TaskReward[i] as CardLevelAndExp;
									if(cardExp!=null)
									{
										Client.Data.Item item2 = new Client.Data.Item();

										item2.count = 0;
										item2.item = new ItemData();
										item2.item.Quality =  1;
										item2.item.Icon = "100001";
										item2.item.Name = Singleton<StringManager>.me.GetById(StringIndex.Name176);
										// Only the card-experience row passes true as the third
										// argument; every other row passes false.
										go.GetComponent<UiTaskRewarditem>().UpdateUi(item2,cardExp.Changed,true);
									}
									else
									{
										NewEquip equip = GameData.Ins.TaskReward[i] as NewEquip;
										if(equip!=null)
										{
											Client.Data.Item item2 = new Client.Data.Item();

											item2.count = 0;
											// Equipment is looked up in the item table by EquipId
											// and, like cards, always shows an amount of 1.
											item2.item = Singleton<Table<ItemData>>.me.GetById(equip.Equip.EquipId);
											go.GetComponent<UiTaskRewarditem>().UpdateUi(item2,1, false);
										}
									}
								}
							}
						}
					}
				}
			}

			// Fewer than three rewards use a fixed 300-high background; otherwise height is 210 +
			// 50n, e.g. n = 4 gives 410 at y = -45.
			if( GameData.Ins.TaskReward.Count < 3)
			{
				bg.height = 300;
				bg.transform.localPosition = new Vector3(0,10,0);
			}
			else
			{
				bg.height = 210 + GameData.Ins.TaskReward.Count*50;
				bg.transform.localPosition = new Vector3(0,55-25*GameData.Ins.TaskReward.Count,0);
			}
		}

		/// <summary>
		/// Hides first, then runs the WaitClose callback if one was set.
		/// </summary>
		public void SureBtnClick(GameObject go)
		{
			SetVisible(false);

			if(mBack!=null)
			{
				mBack();
			}
		}

		private void ClearItem()
		{
			// Each row is destroyed and then the list is emptied, so it never keeps references to
			// destroyed objects.
			for(int i = 0 ; i < goArr.Count; i++)
			{
				GameObject.Destroy(goArr[i]);
			}
			goArr.Clear();
		}
	}

}
