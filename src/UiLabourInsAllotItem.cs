/*
 * Fills one row of an instance allotment record from a LabourInstanceOrder. It shows the item's
 * icon and quality sprites, the receiver's nickname if they are still in the player's member map,
 * a description chosen by whether the president gave the order, and the receive time.
 */
using UnityEngine;
using Common;
using Net.Data;
using Client.Data;
using Net;

public class UiLabourInsAllotItem : MonoBehaviour
{
    public UILabel mName;
    public UISprite mIcon;
    public UISprite mDi;
    public UISprite mKuang;
    public UILabel mDes;
    public UILabel mTime;
    public GameObject pSuiPian;
    public void UpdateUI(LabourInstanceOrder data)
    {
        ItemData itemData = Singleton<Table<ItemData>>.me.GetById(data.Item);
        ParameterDef.SetItemAtlasAndIcon(mIcon, itemData.Icon,false); 
        // The fragment marker is hidden when the item type is any of the four listed values and
        // shown for every other type.
        pSuiPian.SetActive(itemData.ItemType != 101 && itemData.ItemType != 8 && itemData.ItemType != 21 && itemData.ItemType != 20);
        // Quality is 1-based, so Quality 1 selects m_BgQuality[0].
        mDi.spriteName = GameData.m_BgQuality[itemData.Quality - 1];

        mKuang.spriteName = CardUtils.getQualityBoxName(itemData.Quality);

        // Only receivers still in the member map get their name filled in; otherwise the label
        // is cleared.
        if (Singleton<UserData>.me.player.Labour.Members.ContainsKey(data.PID))
        {
            mName.text = Singleton<UserData>.me.player.Labour.Members[data.PID].Nick;
        }
        else
        {
            mName.text = string.Empty;
        }

        if (data.PresidentOrder)
        {
            mDes.text = Singleton<StringManager>.me.GetById(StringIndex.Name851);
        }
        else
        {
            mDes.text = Singleton<StringManager>.me.GetById(StringIndex.Name852);
        }

        // The displayed time is the date in the localized Name860 format followed by HH:mm.
        System.DateTime v = Utils.GetTime(data.ReceiveTime.ToString());
        string time1 = string.Format("{0:HH:mm}", v);
        string time2 = v.ToString(Singleton<StringManager>.me.GetById(StringIndex.Name860));   
        mTime.text = time2 + time1;
    }
    
}
