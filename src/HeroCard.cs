/*
 * A hero card view that hides its chakan and chakan2 objects on Awake. When the UIReLifeMaster
 * panel's root is active at that moment, it also attaches a click handler. That handler stores
 * _card in the relife data, sets isFromRelife, hides the panel's heroRoot and calls ChaK(true,
 * _card) on that panel.
 */
using UnityEngine;
using Client.Data;
using UI;
using Common;

public class HeroCard : MonoBehaviour {
    public UILabel CardName;
    [HideInInspector]
    public int CardId;
    public UISprite CardPro;
    public GameObject pRedObj;
    public GameObject pRedObj1;
    public UISprite talentLable;
    public UISprite Icon;
    public UISprite quliaty;
    public GameObject chakan;
    public GameObject star;
    public GameObject chakan2;
    public GameObject headItemGrid;
    public Card _card;
    public UILabel Level;
    void Awake()
    {
        // The panel check runs only once, at Awake, so the click handler exists only if the
        // UIReLifeMaster root was active when this object woke.
        if (UI.PanelManage.me.GetPanel<UI.UIReLifeMaster>(UI.PanelID.UIRelifeMaster).Root.activeSelf.Equals(true))
        {
            UIEventListener.Get(gameObject).onClick = OnchakanHandle;
            if (chakan2 != null)
            {
                chakan2.SetActive(false);
            }
            if (chakan != null)
            {
                chakan.SetActive(false);
            }
        }
        else 
        {
            if (chakan != null)
            {
                chakan.SetActive(false);
            }
            if (chakan2 != null)
            {
                chakan2.SetActive(false);
            }
        }
	}

    void OnchakanHandle(GameObject go)
    {
        // With no _card assigned, the click does nothing.
        if (_card != null)
        {
            DataMgr.DataManager.getRelifiData()._tempCard = _card;
            UI.PanelManage.me.GetPanel<UI.UIReLifeMaster>(UI.PanelID.UIRelifeMaster).heroRoot.SetActive(false);
            DataMgr.DataManager.getRelifiData().isFromRelife = true;
            UI.PanelManage.me.GetPanel<UI.UIReLifeMaster>(UI.PanelID.UIRelifeMaster).ChaK(true, _card);
        }
    }
}
