/*
 * Shows a card portrait by card id, with a mask over it when the card is not open; the three
 * getters each return that stored id.
 */
using UnityEngine;

public class SaintSeiyaRingItem : UiCommon
{

    public UISprite head;

    public GameObject mask;

    public int id;

    public void init(int cardId,bool isOpen=true)
    {
        id = cardId;
        head.spriteName = Singleton<Table<CardTableData>>.me.GetById(cardId).Card2DFigure;
        mask.SetActive(!isOpen);
    }

	public int getAttak(){
		return id;
	}

	public int getDef(){
		return id;
	}

	public int getResist(){
		return id;
	}
}
