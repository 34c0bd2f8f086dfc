/*
 * Draws one drop row in the booty list: the item, how many times it was tried, how many applied,
 * and whether the player applied to this slot. UpdateUI resets the row to the not-applied look. It
 * then switches to the applied look if the player's LootsOrder matches the current chapter
 * (mOpenId - 300) and this row's index. Apply raises SendMsg with the index unless already
 * applied, which shows a tip instead. Detail raises ShowXiangQing with id and index. Pressing and
 * holding shows item tips using the bag count.
 */
using Client;
using Client.Data;
using Common;
using DataMgr;
using UI;
using UnityEngine;

public class UiLabourInsBootyItem : MonoBehaviour
{
    public event ClickSendMsg SendMsg;
    public event ClickXiangQing ShowXiangQing;
     public UISprite mkuang;
     public UISprite mIcon;
     public UISprite mDi;
     public UILabel mName;
     public UILabel Des;
     public GameObject xiangXi;
     public GameObject shenqing;
     public UILabel btnShow;
     public UILabel btnShow1;
     public GameObject suiPian;
     public UIButton btn;
    /// <summary>
    /// Set by the list panel at runtime, so it is kept out of Unity serialisation.
    /// </summary>
    [System.NonSerialized]
     public int id;
    bool isShenQing;
     public int index ;
    Item mItemData = new Item();
  
    void Start()
    {
        UIEventListener.Get(shenqing).onClick = OnShenQingClick;
        UIEventListener.Get(xiangXi).onClick = OnXiangQingClick;
        UIEventListener.Get(gameObject).onPress = OnPressHander;
    }
    
    public void UpdateUI()
    {
        // The applied state is cleared on every refresh and set again only if the order check
        // below matches.
        isShenQing = false;
        ItemData item = Table<ItemData>.me.GetById(id);
        // The fragment marker shows only for items of type EquipPicec.
        suiPian.SetActive(item.ItemType == (int)ENUM_ITEMTYPE.EquipPicec ? true : false);
        ParameterDef.SetItemAtlasAndIcon(mIcon, item.Icon,false);
        mkuang.spriteName = CardUtils.getQualityBoxName(item.Quality);
        mDi.spriteName = GameData.m_BgQuality[item.Quality-1];
        mName.text = item.Name;

        int tryTimes = 0;
        int sqTimes=0;
        if (DataManager.getLabourData().mInsChapterData.LootsTable.ContainsKey(id))
        {
            tryTimes = DataManager.getLabourData().mInsChapterData.LootsTable[id];
        }
        // A missing or null applicant entry counts as 0 applicants.
        if (DataManager.getLabourData().mInsChapterData.LootsOrderList.ContainsKey(index) && DataManager.getLabourData().mInsChapterData.LootsOrderList[index] != null)
        {
            sqTimes = DataManager.getLabourData().mInsChapterData.LootsOrderList[index].Length;
        }
        mItemData.item = item;
        mItemData.count = 0;
        // Count is the number held in the bag, or 0 when the item is absent.
        Singleton<UserData>.me.player.Bag.Item.TryGetValue(id, out mItemData.count);
        btnShow.text = StringManager.me.GetById(StringIndex.Name834);
        btn.normalSprite = "Button13";
        Des.text = StringManager.me.GetById(StringIndex.Name835) + tryTimes + StringManager.me.GetById(StringIndex.Name836) + sqTimes +
                    StringManager.me.GetById(StringIndex.Name837);

        // The second button's label depends on isHuiZhang.
        btnShow1.text = DataManager.getLabourData().isHuiZhang ? StringManager.me.GetById(StringIndex.Name842) : StringManager.me.GetById(StringIndex.Name841);

        // With no order held, the row keeps the not-applied look set above.
        if (Singleton<UserData>.me.player.Labour.InstanceData.LootsOrder == null)
        {
            return;
        }
        if ((Singleton<UserData>.me.player.Labour.InstanceData.LootsOrder.Chapter == DataManager.getLabourData().mOpenId - 300) && (Singleton<UserData>.me.player.Labour.InstanceData.LootsOrder.Index == index))
        {
            btnShow.text = StringManager.me.GetById(StringIndex.Name838);
            btn.normalSprite = "Button12";
            isShenQing = true;
        }

    }
    void OnPressHander(GameObject go, bool b)
    {
        UiItemTips tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
        // Pressing shows the tip and releasing hides it.
        if (b)
        {
            tips.Display(mItemData.count, mItemData.item, go);
        }
        else
        {
            tips.Hide();
        }
    }
    void OnShenQingClick(GameObject go) 
    {
        // A slot already applied for shows a tip and sends nothing.
        if (isShenQing)
        {
            PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name855),ErrorID.Def);
            return;
        }
        if (SendMsg != null)
        {
            SendMsg(index);
        }
    }
    void OnXiangQingClick(GameObject go)
    {
        if (ShowXiangQing != null)
        {
            ShowXiangQing(id, index);
        }
    }

   
}
