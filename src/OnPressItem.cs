/*
 * Holds card, item and grid position data for a UI object, and on Start removes itself, logging an
 * error, when a BagItem shares its GameObject.
 */
using UnityEngine;
using Client.Data;

public class OnPressItem : MonoBehaviour {
    public bool isCard;
    public bool isShowCardInfo;
    public Card card;
    public Item itemData = new Item();
    public int x;
    public int y; 
	// Use this for initialization
	void Start () {
        if(this.gameObject.GetComponent<BagItem>() != null)
        {
            Debug.LogError("OnPressItem can not use with BagItem");
            Destroy(this);
        }
	}
}
