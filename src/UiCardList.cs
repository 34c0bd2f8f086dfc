/*
 * Lays out cards as a three-column grid of GridCardItem objects under a scroll view and keeps it
 * in step with GridDragDrop events. Awake finds the grid and subscribes to the event, and
 * OnDestroy unsubscribes. Init clears the items it created before and sets the list type Id. In a
 * type-1 list, clicking a card that is in battle clears its matching upper slot and fires
 * GridDragDrop. That event comes back into OnGridDrogLaterUpdate, which marks the card's item as
 * no longer in battle.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using UI;

public class UiCardList : MonoBehaviour
{
    private int Id;
    public GameObject PrefabCardItem;
    public List<GameObject> UpGridCard;
    List<GameObject> AllCreateItem;
    private GameObject scrollView;

 
    void Awake()
    {
        AllCreateItem = new List<GameObject>();
		scrollView = UI.PanelTools.Find(gameObject, "ScrollViewList/Scroll View/grid");
        SLG.GlobalEventSet.SubscribeEvent(SLG.eEventType.GridDragDrop, OnGridDrogLaterUpdate);
    }
    void OnDestroy()
    {
        SLG.GlobalEventSet.UnsubscribeEvent(SLG.eEventType.GridDragDrop, OnGridDrogLaterUpdate);
    }
    /// <summary>
    /// Does nothing while the object is inactive in the hierarchy. A positive m_obj is a card id:
    /// it refreshes the list when m_type equals Id and unmarks every created item whose card has
    /// that id. Zero or a negative value only refreshes the list. The handler always returns true.
    /// </summary>
    bool OnGridDrogLaterUpdate(SLG.EventArgs msg)
    {
		if(gameObject.activeInHierarchy)
		{
			// m_obj must hold a boxed int, or this cast throws.
			if((int)msg.m_obj >0)
			{
				if(msg.m_type == Id)
				{
					ShowUpGridHero();
				}
				for (int i = 0; i < AllCreateItem.Count; i++)
				{
					GameObject item = AllCreateItem[i];
					GridCardItem gridItem = item.GetComponent<GridCardItem>();
					// Every created item must carry a GridCardItem whose Card is set, because both
					// are read without checks.
					if(gridItem.Card.data.Id == (int)msg.m_obj)
					{
						gridItem.SetCLickBattle(false);
					}
				}
			}
			else 
			{
				ShowUpGridHero();
            }
		}
        return true;
    }
    bool GetIsbattle(int id)
    {
        return false;
    }

	public void Init ( int id)
	{
		// Returns with Id and the existing items unchanged until the game has started.
		if(!GameData.Ins.IsStartGame)
		{
			return;
		}
		Id = id;
		for (int i = 0; i < AllCreateItem.Count; i++)
		{
			GameObject item = AllCreateItem[i];
            // Removes the click handler before destroying the item. Destroy only takes effect at
            // the end of the frame, but the list is cleared at once.
            UIEventListener.Get(item).onClick -= OnClickCard;
			Destroy(item);
		}
		AllCreateItem.Clear();
		ShowUpGridHero ();
	}

    /// <summary>
    /// 表现添加item
    /// </summary>
    /// <param name="pCard"></param> 
    void Additem(Card pCard, int index)
    {
        GameObject ins = Object.Instantiate(PrefabCardItem);
        AllCreateItem.Add(ins);

        ins.transform.parent = scrollView.transform;
        // Places items three per row, 100 units apart. For example, index 4 gives column 4 % 3 = 1
        // and row 4 / 3 = 1, so its position is (100, -40, 0).
        ins.transform.localPosition = new Vector3((float)(100 * (index % 3)), (float)(60 - 100 * (index / 3)), 0f);
        ins.transform.rotation = Quaternion.identity;
        ins.transform.localScale = Vector3.one;

        ins.name = "UiGridItem_" + pCard.data.Id;
        GridCardItem item = ins.GetComponent<GridCardItem>();

        item.Card = pCard;
        // Each item records the type of the list that created it.
        item.Type = Id;
        item.SetCLickBattle(GetIsbattle(pCard.data.Id));
        item.SetHead(pCard.GetCard2DFigurelName(), pCard.card.Quality, pCard.data.CardProf, pCard.data.Level);
        item.SetStars(pCard.card.Star);
        UIEventListener.Get(ins).onClick += this.OnClickCard;
    }
    void OnClickCard(GameObject go)
    {
        GridCardItem item = go.GetComponent<GridCardItem>();	

		// Only a list of type 1 reacts to clicks.
		if(Id == 1)
		{
	        if (!item.IsBattle)
	        {
	            int pMaxcAporityy = 0;

                if (pMaxcAporityy >= 5 )
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name155),2);
	                return;
	            }
	        }
	        else
	        {
	            int pId = item.Card.data.Id;
	            SLG.EventArgs arg = new SLG.EventArgs(pId);
	            arg.m_type = item.Card.data.Type;// 0 上 1 下	
	            // Scans the first six upper slots, so UpGridCard needs at least six entries. On
	            // the first slot whose card id matches, it clears that slot's card and zeroes the
	            // battle-grid entry keyed by the slot's id.
	            for (int i = 0; i < 6; i++)
	            {
	                if (UpGridCard[i].GetComponent<GridCardItem>().Card != null && UpGridCard[i].GetComponent<GridCardItem>().Card.card.Id == pId)
	                {
	                    UpGridCard[i].GetComponent<GridCardItem>().Card = null;
	                    UtilsGrid.GetBattleGrids()[UpGridCard[i].GetComponent<GridCardItem>().id] = 0;
                         
	                    break;
	                }
	            }
	            // Fires even when no slot matched. The positive id brings it back to
	            // OnGridDrogLaterUpdate, which unmarks this card's item.
	            SLG.GlobalEventSet.FireEvent(SLG.eEventType.GridDragDrop, arg);
	        }
		}
    }
    void ShowUpGridHero()
    {
    }
}
