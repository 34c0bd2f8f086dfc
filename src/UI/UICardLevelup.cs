/*
 * Drives the card level-up panel: three experience-item slots each show one item's table data and
 * bag count, and tapping or holding a slot's button asks the server to use that item on the
 * currently selected card. A tap sends a single use, while a held button makes update send larger
 * batches the longer it stays down. Every server reply reloads the shared card data, redraws the
 * card panel and re-renders this panel through InitList, which also shows the batch size of the
 * last request.
 */
using System.Collections.Generic;
using System;
using Client.Data;
using Net;

namespace UI{

public class UICardLevelup : PanelBase
{
    private const PanelID id = PanelID.CardLevelUpPanel;

    /// <summary>
    /// Slot views in the order found in Initimp; index i shows _items[i], so both lists must keep
    /// the same three-entry order.
    /// </summary>
    private List<LevelUpCarditem> m_items;
    /// <summary>
    /// Item chosen by the last click or press; UpGradeLevel reads its id, so a handler must set it
    /// before each request.
    /// </summary>
    private Client.Data.Item m_curItemData;

    private List<Client.Data.Item> _items;

    private UILabel m_cardName;
    private UILabel m_cardLevel;
    private UILabel m_costLabel;
    private UISlider m_expSlider;
    /// <summary>
    /// Count sent by the last UpGradeLevel; InitList shows it after the reply, and it stays 0 until
    /// the first request.
    /// </summary>
    private int m_costNum;

    public override string GetResPath(){
        return "UiCard/UiCardLevelUpMain.prefab";
    }

    public override PanelID GetPanelID(){
        return PanelID.CardLevelUpPanel;
    }

    protected override void Initimp(List<UnityEngine.GameObject> prefabs)
    {
        _items = new List<Client.Data.Item>();
        m_items = new List<LevelUpCarditem>();
        // Slot order here matches the item ids 2001, 2002 and 2003 added in InitList.
        m_items.Add(new LevelUpCarditem(PanelTools.FindChild(Root,"XiaoJinYanYao")));
        m_items.Add(new LevelUpCarditem(PanelTools.FindChild(Root,"ZhongJinYanYao")));
        m_items.Add(new LevelUpCarditem(PanelTools.FindChild(Root,"DaJinYanYao")));
        m_cardName = PanelTools.FindChild<UILabel>(Root,"Name");
        m_cardLevel = PanelTools.FindChild<UILabel>(Root, "DengJi");
        m_costLabel = PanelTools.FindChild<UILabel>(Root, "XiaoHaoShuLiang");
        m_expSlider = PanelTools.FindChild<UISlider>(Root, "JinYanTiao");
        m_clostBtn = PanelTools.FindChild(Root,"CloseButton");
        // Starts hidden; onShow fills the labels when the panel is shown.
        SetVisible(false);
    }

    protected override void onShow()
    {
        base.onShow();
        m_cardName.text = UiCardData.me.card.data.CardName;
        InitList();
    }

    private void InitList()
    {
        m_cardLevel.text = "Lv." + UiCardData.me.card.card.Level.ToString();
        m_costLabel.text = StringManager.me.GetById(StringIndex.Name805) + m_costNum;
        // Bar fill is the card's current exp over the table exp for its level, e.g. 150 of 300
        // gives 0.5.
        int exp = Singleton<Table<LevelCardData>>.me.GetById(UiCardData.me.card.card.Level).Exp;
        float expRate = (float) UiCardData.me.card.card.Exp/(float) exp;
        m_expSlider.value = expRate;
        // Rebuilt on every refresh so the counts reflect the bag after each use; the slot
        // callbacks are reassigned each time as well.
        _items.Clear();
        _items.Add(GetItemDatas(2001));
        _items.Add(GetItemDatas(2002));
        _items.Add(GetItemDatas(2003));
        for (int i = 0; i < _items.Count; i++)
        {
            m_items[i].UpdateItemView(_items[i],HeroClickHandle,HeroPressHandle);
        }
    }

    /// <summary>
    /// Pairs an item's table row with its bag count, using 0 when the bag has no key for the id.
    /// </summary>
    Client.Data.Item GetItemDatas(int id){
        Client.Data.Item item = new Client.Data.Item();
        item.item = Singleton<Table<ItemData>>.me.GetById(id);
        if (UserData.me.player.Bag.Item.ContainsKey(id)){
            item.count = UserData.me.player.Bag.Item[id];
        }
        else{
            item.count = 0;
        }
        return item;
    }

    /// <summary>
    /// A tap sends a request for one use of the slot's item.
    /// </summary>
    private void HeroClickHandle(UnityEngine.GameObject go,Client.Data.Item itemData){
        AudioManager.me.Play("Audios/ui/U_0034", AudioManager.ChannelName.Sound, false, false);
        m_curItemData = itemData;
        UpGradeLevel(1);
    }

    private float fAddTime;
    private float mCurrentTime;
    private float mPreTime;
    private bool mPress = false;

    /// <summary>
    /// A press starts the hold timer and a looping sound, and both timestamps are set to now so
    /// update's first batch fires one second later. A release clears mPress, which stops the
    /// batches, and stops the Sound channel.
    /// </summary>
    private void HeroPressHandle(UnityEngine.GameObject go, Client.Data.Item cardData, bool isPress){
        m_curItemData = cardData;
        mPress = isPress;
        if (isPress){
            AudioManager.me.Play("Audios/ui/U_0034", AudioManager.ChannelName.Sound, true, false);
            mPreTime = UnityEngine.Time.time;
            mCurrentTime = UnityEngine.Time.time;
            Debuger.Log("press");
        }
        else{
            AudioManager.me.StopChannel(AudioManager.ChannelName.Sound);
            mCurrentTime = 0;
        }
    }

    private void UpGradeLevel(int count){
        m_costNum = count;
        // The reply is handled by UpgradCallBack; the request carries the chosen item id, the
        // selected card id and the count.
        HttpMgr.me.SendMsg("item/use", UpgradCallBack, false,
            UrlParam.GenParams("id", m_curItemData.item.Id),
            UrlParam.GenParams("cardid", UiCardData.me.card.card.Id),
            UrlParam.GenParams("count", count)
            );
    }

    /// <summary>
    /// While a button is held, this sends at most one request per second, sized by the total hold
    /// time: 3 at 1 s, 5 at 2 s, 10 from 3 s and 20 from 9 s. mPreTime paces the one-second steps
    /// while mCurrentTime keeps the press start.
    /// </summary>
    public override void update()
    {
        base.update();
        fAddTime += UnityEngine.Time.deltaTime;
        if (fAddTime > 0.5f){
            fAddTime = 0;
        }
        if (mPress){
            if (UnityEngine.Time.time - mPreTime >= 1){
                Debuger.Log("press time = " + (UnityEngine.Time.time - mPreTime));
                mPreTime = UnityEngine.Time.time;
                if (UnityEngine.Time.time - mCurrentTime >= 9){
                    UpGradeLevel(20);
                }
                else if (UnityEngine.Time.time - mCurrentTime >= 3){
                    UpGradeLevel(10);
                }
                else if (UnityEngine.Time.time - mCurrentTime >= 2){
                    UpGradeLevel(5);
                }
                else if (UnityEngine.Time.time - mCurrentTime >= 1){
                    UpGradeLevel(3);
                }
            }
        }
    }

    /// <summary>
    /// listData is not read here; the card is reloaded for the current index, the card panel
    /// redraws, and this panel re-renders with the new level, exp and counts.
    /// </summary>
    public void UpgradCallBack(List<MsgData> listData){
        UiCardData.me.Refresh(UiCardData.me.index);
        PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(true);
        InitList();
    }

    protected override void OnCloseBtnClick(UnityEngine.GameObject go){
        SetVisible(false);
    }
}

/// <summary>
/// Wraps one slot: its Button forwards click and press events, with the slot root and the item it
/// currently shows, to callbacks that only UpdateItemView supplies, so UpdateItemView must run
/// before the button is used.
/// </summary>
class LevelUpCarditem{
    public UnityEngine.GameObject m_root;
    public Client.Data.Item m_itemData;
    private Action<UnityEngine.GameObject,Client.Data.Item> m_callBack;
    private Action<UnityEngine.GameObject, Client.Data.Item,bool> m_callBackPress;

    public LevelUpCarditem(UnityEngine.GameObject go){
        m_root = go;
        UnityEngine.GameObject btn = PanelTools.FindChild(m_root, "Button");
        UIEventListener.Get(btn).onClick = onClickHandle;
        UIEventListener.Get(btn).onPress = OnUpgradeLevelHandle;
    }

    public void UpdateItemView(Client.Data.Item itemData,Action<UnityEngine.GameObject,Client.Data.Item> callBack, Action<UnityEngine.GameObject,Client.Data.Item,bool> callBackPress){
        m_itemData = itemData;
        m_callBack = callBack;
        m_callBackPress = callBackPress;
        PanelTools.FindChild<UILabel>(m_root, "Name").text = m_itemData.item.Name;
        PanelTools.FindChild<UILabel>(m_root, "MiaoShu").text = m_itemData.item.Desc;
        PanelTools.Find<UILabel>(m_root, "TuBiao/ShuLiang").text = m_itemData.count.ToString();
        ParameterDef.SetItemAtlasAndIcon(PanelTools.Find<UISprite>(m_root, "TuBiao/Icon"), m_itemData.item.Icon, false);
    }

    private void onClickHandle(UnityEngine.GameObject go){
        m_callBack(m_root,m_itemData);
    }

    private void OnUpgradeLevelHandle(UnityEngine.GameObject go, bool isPress){
        m_callBackPress(m_root,m_itemData,isPress);
    }
}
}
