/*
 * Highlights one bottom tab button: Init stores its tag and finds the Select and JianTou children,
 * and UpdateState shows both only while the god data's showTag equals that tag.
 */
using DataMgr;
using UI;
using UnityEngine;

public class GodUpTypeItem : MonoBehaviour
{
    GameObject selectObj;
    GameObject jianTou;
    GodTag curTag;


    public void Init(GodTag tag) 
    {
        curTag = tag;
        selectObj = PanelTools.Find(gameObject, "Select");
        jianTou = PanelTools.Find(gameObject, "JianTou");
    }

    public void UpdateState() 
    {
        selectObj.SetActive(DataManager.getGodData().showTag == curTag);
        jianTou.SetActive(DataManager.getGodData().showTag == curTag);
    }

}
