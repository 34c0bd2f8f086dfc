/*
 * Builds the hero list screen's data from the owned cards in CardList and the card table. The two
 * Select overloads fill mHerolist with owned cards of one type, and fill m_HeroFraglist with
 * unowned displayable cards built from bag fragment counts. supportRedPoint and CheckHeroFrag
 * rebuild the fragment entries on their own list to find which ones are complete. SendCardBuy
 * posts a purchase, and OnCardBuyHandle records any new cards, opens the acquire panel and
 * rebuilds the lists. Init must run before any of these, since the three Card lists are null until
 * then.
 */
namespace Client.Data
{
    using System.Collections.Generic;
    using System;

    public class UiListHeroData : Singleton<UiListHeroData>
    {
		/// <summary>
		/// Owned cards of the selected type, with ready-to-buy fragment entries and any default
		/// card inserted at the front after sorting.
		/// </summary>
		public List<Card> mHerolist;
		public List<Card> m_HeroFraglist;
		public List<Card> m_HeroRedPointlist;
		public int FirsShowIndex = 1;
		/// <summary>
		/// Set only by Select(int, int); OnCardBuyHandle reuses it, so before that Select has run
		/// it rebuilds type 1.
		/// </summary>
		public int SwitchType = 1;
		public int FromGuideId;
		/// <summary>
		/// Ids of fragment entries whose progress has reached 1, refilled by CheckHeroFrag.
		/// </summary>
		public List<int> pHeroFragRedId = new List<int>();
        public UiListHeroData()
        {
        }

		public void Init()
		{
			this.mHerolist = new List<Card>();
			this.m_HeroFraglist = new List<Card>();
			this.m_HeroRedPointlist = new List<Card>();
		}

		/// <summary>
		/// Returns false as soon as an owned card's data.Id equals id, and true if no owned card
		/// matches; the list builders keep only entries where this returns true.
		/// </summary>
		bool GetCardIsExsit(int id)
		{
			for (int i = 0; i <  Singleton<CardList>.me.cards.Count; i++)
			{
				if(id == Singleton<CardList>.me.cards[i].data.Id)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Rebuilds both lists for one card type, pulling the owned card whose card.Id equals
		/// cardid out of the sorted list and placing it first.
		/// </summary>
		public void Select(int type, int cardid)
		{
			mHerolist.Clear ();
			Card deftcard = null;
			SwitchType = type;
			mHerolist.Clear();
			for (int i = 0; i <  Singleton<CardList>.me.cards.Count; i++)
			{
				if(type == Singleton<CardList>.me.cards[i].data.Type)
				{
					// Each owned card of the type gets a fresh SoulStone, which mutates the shared
					// CardList entries.
					Singleton<CardList>.me.cards[i].Soulstone = new SoulStone();
					if(Singleton<CardList>.me.cards[i].card.Id != cardid)
						mHerolist.Add(Singleton<CardList>.me.cards[i]);
					else
						deftcard = Singleton<CardList>.me.cards[i];
				}
			}

			// Sorting happens before fragment entries and the default card are inserted, so those
			// inserted items stay unsorted at the head.
			mHerolist.Sort(Utils.CompareByHeroCards);

			#region 卡牌碎片
			m_HeroFraglist.Clear ();
			for (int i = 0; i < Singleton<Table<CardTableData>>.me.datas.Length; i++) {
				CardTableData t = Singleton<Table<CardTableData>>.me.datas[i];
				if (t != null &&  t.Type == 1 && GetCardIsExsit (t.Id)) {
					if(t.DisplayStat == 1)
					{
						CardStarData SCARDATA = Singleton<Table<CardStarData>>.me.GetById(t.Id);
						if(SCARDATA == null)
						{
							continue;
						}
						SoulStone s = new SoulStone ();
						
						if (Singleton<UserData>.me.player.Bag.Item.ContainsKey (t.Id)) {
							s.CurrentNum = Singleton<UserData>.me.player.Bag.Item [t.Id];
						}
						//总数量计算
						int totalnum = 0;
						// Total needed is the sum of the first t.Star entries of the star table
						// row; for example, with Star = 2 and entries 10 and 20 the total is 30,
						// so holding 15 gives progress 0.5.
						for(int j = 0; j < t.Star; j++)
						{
							totalnum += SCARDATA.Star[j];
						}
						s.TotalNum = totalnum;
						Net.Data.Card c = new Net.Data.Card ();
						c.Quality = 1;
						c.Star = t.Star;
						c.Level = 1;
						
						Card n = new Card ();
						n.data = t;
						n.card = c;
						n.Soulstone = s;
						// Float division: a zero total gives Infinity when fragments are held,
						// which counts as ready, or NaN when none are held, which does not.
						n.m_progress = (float)s.CurrentNum / (float)s.TotalNum;
						if(n.m_progress >= 1)
						{
							// Each ready entry goes to index 0, so ready entries end up in reverse
							// table order ahead of the owned cards.
							mHerolist.Insert(0,n);
						}
						else
						{
							m_HeroFraglist.Add(n);
						}
					}
				}
			}
			m_HeroFraglist.Sort (Utils.CompareProgressForCard);
			if(deftcard != null)
			{
				// Inserted last, so the default card ends up at index 0, ahead of the ready
				// fragment entries.
				mHerolist.Insert(0,deftcard);
			}
			#endregion
		}
		
		/// <summary>
		/// Rebuilds the same fragment entries as Select into m_HeroRedPointlist, without splitting
		/// them by progress or touching mHerolist.
		/// </summary>
		public void supportRedPoint()
		{
			m_HeroRedPointlist.Clear();
			//卡牌碎片
			for(int i = 0; i < Singleton<Table<CardTableData>>.me.datas.Length; i++)
			{
				CardTableData t = Singleton<Table<CardTableData>>.me.datas[i];
				if(t != null &&  t.Type == 1 && GetCardIsExsit(t.Id)  )
				{
					if(t.DisplayStat == 1)
					{
						CardStarData SCARDATA = Singleton<Table<CardStarData>>.me.GetById(t.Id);
						if(SCARDATA == null)
						{
							continue;
						}
						//持有数量计算
						SoulStone s = new SoulStone();
						if( Singleton<UserData>.me.player.Bag.Item.ContainsKey(t.Id)){
							s.CurrentNum = Singleton<UserData>.me.player.Bag.Item[t.Id];
						}
						//总数量计算
						int totalnum = 0;
						for(int j = 0; j < t.Star; j++)
						{
							totalnum += SCARDATA.Star[j];
						}
						s.TotalNum = totalnum;
						
						Net.Data.Card c = new Net.Data.Card();
						c.Quality = 1;
						c.Star = t.Star;
						c.Level = 1;
						
						Card n = new Card();
						n.data = t;
						n.card = c;
						n.Soulstone = s;
						n.m_progress = (float)s.CurrentNum / (float)s.TotalNum;
						m_HeroRedPointlist.Add(n);
						
					}
				}
			}
		}

		
		/// <summary>
		/// Calls ResetCardState first and has no default card; passing b as true keeps even
		/// complete fragment entries in m_HeroFraglist.
		/// </summary>
		public void Select(int type,bool b = false)
		{
			GameData.Ins.ResetCardState ();

			mHerolist.Clear ();
			for (int i = 0; i <  Singleton<CardList>.me.cards.Count; i++)
			{
				if(type == Singleton<CardList>.me.cards[i].data.Type)
				{
					Singleton<CardList>.me.cards[i].Soulstone = new SoulStone();
					mHerolist.Add(Singleton<CardList>.me.cards[i]);
				}
			}

			mHerolist.Sort(Utils.CompareByHeroCards);

			#region 卡牌碎片
			m_HeroFraglist.Clear ();
			for (int i = 0; i < Singleton<Table<CardTableData>>.me.datas.Length; i++) {
				CardTableData t = Singleton<Table<CardTableData>>.me.datas[i];
				if (t != null &&  t.Type == 1 && GetCardIsExsit (t.Id)) {
					if(t.DisplayStat == 1)
					{	
						CardStarData SCARDATA = Singleton<Table<CardStarData>>.me.GetById(t.Id);
						if(SCARDATA == null)
						{
							continue;
						}
						SoulStone s = new SoulStone ();
						
						if (Singleton<UserData>.me.player.Bag.Item.ContainsKey (t.Id)) {
							s.CurrentNum = Singleton<UserData>.me.player.Bag.Item [t.Id];
						}
						//总数量计算
						int totalnum = 0;
						for(int j = 0; j < t.Star; j++)
						{
							totalnum += SCARDATA.Star[j];
						}
						s.TotalNum = totalnum;
						Net.Data.Card c = new Net.Data.Card ();
						c.Quality = 1;
						c.Star = t.Star;
						c.Level = 1;
						
						Card n = new Card ();
						n.data = t;
						n.card = c;
						n.Soulstone = s;
						n.m_progress = (float)s.CurrentNum / (float)s.TotalNum;

						if(n.m_progress >= 1 && !b)
						{
							mHerolist.Insert(0,n);
						}
						else
						{
							m_HeroFraglist.Add(n);
						}
					}
				}
			}
			m_HeroFraglist.Sort (Utils.CompareProgressForCard);
			#endregion
		}

		/// <summary>
		/// Returns true if any rebuilt fragment entry has progress of at least 1, and records each
		/// such id in pHeroFragRedId.
		/// </summary>
		public bool CheckHeroFrag()
		{
			bool ret = false;
			pHeroFragRedId.Clear ();
			supportRedPoint ();
			for (int i = 0; i < m_HeroRedPointlist.Count; i++) {
				Card card = m_HeroRedPointlist[i];
				if(card != null && card.data.Type  == 1 && card.data.DisplayStat == 1 && card.m_progress >= 1)
				{
					ret = true;
					pHeroFragRedId.Add(card.data.Id);
				}
			}
			
			return ret;
		}

        public void SendCardBuy(int id)
        {
            List<Net.UrlParam> param = new List<Net.UrlParam>();

            param.Add(Net.UrlParam.GenParams("id", id));
            // OnCardBuyHandle is passed as the callback for the card/buy request, which carries
            // the card id.
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("card/buy", OnCardBuyHandle, false, param.ToArray());
        }

        void OnCardBuyHandle(List<Net.MsgData> listData)
        {
            // Cleared before the loop, so the reward list holds only the cards from this response.
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();

            for (int i = 0; i < listData.Count; i++)
            {
                int type = listData[i].MsgId;
                if(type == Convert.ToInt32(Net.MsgId.ACK_NEW_CARD))                     //增加新卡牌
                {
                    Net.Data.NewCard Data = Net.MsgJson.JsonDeserializeObject<Net.Data.NewCard>(listData[i].Data);

                    AddCarditem(Data, true);

                    DataMgr.DataManager.getCallRewardData().mCardList.Add (Data);
                    
                    #region 弹出UiAccquireTalk
                    
                    UI.PanelManage.me.GetPanel<UI.UiAccquireTalk>(UI.PanelID.AccquireTalkPanel).m_actionBackFun = onBackFun;
                    // The back callback is set on the panel before switching to it; this happens
                    // once for each new-card message.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.AccquireTalkPanel, null, true);
                    
                    SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0015", AudioManager.ChannelName.Sound, false, false);
                    #endregion
                }
            }
			
			// The bool argument selects the Select(int, bool) overload, so fragment entries are
			// rebuilt after the purchase before the hero panel redraws.
			Select(SwitchType, false);
			UI.UiListhero acho = UI.PanelManage.me.GetPanel<UI.UiListhero>(UI.PanelID.HeroListPanel);
			acho.CreateList();
        }

        public void AddCarditem(Net.Data.NewCard newCard, bool b = false)
        {
            Item TemItem = new Item();
            // Looks up the ItemData row with the card's own id, then sets that row's Name from the
            // card table.
            TemItem.item = Singleton<Table<ItemData>>.me.GetById(newCard.Card.Id);
            TemItem.item.Name = Singleton<Table<CardTableData>>.me.GetById(newCard.Card.Id).CardName;
            TemItem.count = 1;
            TemItem.ShowName = true;
            TemItem.IsCard = b;

            Utils.AddToArrayList(TemItem, DataMgr.DataManager.getMailData().mItemList, true);
        }

        void onBackFun(UI.ActionObject aobj)
        {
            // Unregisters itself from the acquire panel's m_actionBackFun.
            UI.PanelManage.me.GetPanel<UI.UiAccquireTalk>(UI.PanelID.AccquireTalkPanel).m_actionBackFun = null;
        }
    }
}
