/*
 * One achievement-reward cell in a shop, whose reward is gated by a condition tied to the shop
 * type now shown. Init finds the widgets and hooks the click; UpdateUi picks the player record for
 * that shop, reads from its bit set whether the reward with data.id was already taken and checks
 * the progress value against data.tiaoJian, then fills labels and icons. A click on a taken or
 * unmet reward shows a tip; otherwise the cell is registered with the shop data manager and the
 * buy panel opens.
 */
using UnityEngine;
using Net.Data;
using Client.Data;
using Client;
using UI;
using DataMgr;


public class UiShopItem4 : MonoBehaviour
{
    public UILabel name;
    public UILabel coin;
    public UILabel desc;
    public UILabel num;
    public UISprite kuang;
    public UISprite di;
    public UISprite icon;
    public UISprite currenty;
    public GameObject suipian;
    public GameObject objSellOver;
    public AchievementData ajData;

    public void Init()
    {
        name = PanelTools.Find<UILabel>(gameObject, "TiTle/MingCheng");
        coin = PanelTools.Find<UILabel>(gameObject, "WuPinTu/JiaGe/JiaGe");
        desc = PanelTools.Find<UILabel>(gameObject, "XuQiu/Label");
        num = PanelTools.Find<UILabel>(gameObject, "WuPinTu/WuPin/NumsLabel");

        kuang = PanelTools.Find<UISprite>(gameObject, "WuPinTu/WuPin/Kuang");
        di = PanelTools.Find<UISprite>(gameObject, "WuPinTu/WuPin/Di");
        icon = PanelTools.Find<UISprite>(gameObject, "WuPinTu/WuPin/Tu");
        currenty = PanelTools.Find<UISprite>(gameObject, "WuPinTu/JiaGe/JinQianBiao");
        objSellOver = PanelTools.FindChild(gameObject, "SellTag");
        suipian = PanelTools.Find(gameObject, "WuPinTu/WuPin/SuiPian");
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }
    private bool canGet;
    /// <summary>
    /// A null argument redraws with the data stored by the previous call.
    /// </summary>
    public void UpdateUi(AchievementData data)
    {
        if (data != null)
        {
            ajData = data;
        }
        else
        {
            data = ajData;
        }

        bool isBuyed = false;
        // Shop types not listed below leave both flags false, so the reward shows as not taken and
        // locked.
        canGet = false;
        switch (DataManager.getShopDataManager().nowShowShop)
        {
            case NewShopType.SEAWAYSHOP:
                isBuyed = (Singleton<UserData>.me.player.Seaway.seaBitSet.Get(data.id) == true);
                // In the first four shops the progress value must be at least tiaoJian.
                canGet = Singleton<UserData>.me.player.Seaway.TotalRobBoatTimes >= data.tiaoJian;
                //进入可购买判断逻辑
                break;
            case NewShopType.YIJISHOP:
                isBuyed = (Singleton<UserData>.me.player.Expd.expdBitSet.Get(data.id) == true);
                canGet = Singleton<UserData>.me.player.Expd.WinCount >= data.tiaoJian;
                //进入可购买判断逻辑
                break;
            case NewShopType.LABOURSHOP:
                isBuyed = (Singleton<UserData>.me.player.Labour.labourBitSet.Get(data.id) == true);
                canGet = Singleton<UserData>.me.player.Labour.MyExp >= data.tiaoJian;
                //进入可购买判断逻辑
                break;
            case NewShopType.NGem:
                isBuyed = (Singleton<UserData>.me.player.playMine.MineBitSet.Get(data.id) == true);
                canGet = Singleton<UserData>.me.player.playMine.MineLevel >= data.tiaoJian;
                //进入可购买判断逻辑
                break;
            case NewShopType.ArenaOnline:
                // Without a cross-arena record the reward counts as neither taken nor available.
                if (Singleton<UserData>.me.player.CrossArena == null)
                {
                    isBuyed = false;

                }
                else
                {
                    if (Singleton<UserData>.me.player.CrossArena.GloaryRewardBit == null)
                    {
                        // The reward bit set is built from the stored data first when it is
                        // missing, so the read below has something to check.
                        Singleton<UserData>.me.SerializationCrossRewardToBytes();
                    }
                    isBuyed = (Singleton<UserData>.me.player.CrossArena.GloaryRewardBit.Get(data.id) == true);
                }
                if (Singleton<UserData>.me.player.CrossArena == null)
                {
                    canGet = false;
                }
                else if (Singleton<UserData>.me.player.CrossArena.HistoryTop == 0)
                {
                    canGet = false;
                }
                else
                {
                    // Here the test is reversed: HistoryTop must be nonzero and at most tiaoJian,
                    // so with tiaoJian 100 a value of 37 passes while 0 or 150 fails.
                    canGet = Singleton<UserData>.me.player.CrossArena.HistoryTop <= data.tiaoJian;
                }
                break;
        }
        objSellOver.SetActive(isBuyed);
        // The condition text turns green when it is met and red otherwise.
        desc.color = canGet ?  Color.green : Utils.getRedColor();
        name.text = data.item.item.Name;
        coin.text = data.needCoin.ToString();
        // decs is a format string whose {0} is filled with tiaoJian.
        desc.text = string.Format(data.decs, data.tiaoJian);
        num.text = data.item.count.ToString();
        ParameterDef.SetItemAtlasAndIcon(icon, data.item.item.Icon, false);
        // Quality maps to a one-based index into the background list.
        di.spriteName = GameData.m_BgQuality[data.item.item.Quality-1];
        kuang.spriteName = CardUtils.getQualityBoxName(data.item.item.Quality);
        currenty.spriteName = Utils.getCurrencyIconName((int)DataManager.getShopDataManager().GetNowShowShopDataBase().currencyType);
        suipian.SetActive(data.item.item.ItemType == (int)ENUM_ITEMTYPE.EquipPicec);
            
    }

    void OnItemClick(GameObject go)
    {
        // Taken rewards are checked before unmet ones, so a taken reward always shows the first
        // tip.
        if (objSellOver.activeSelf)
        {
            PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1498), ErrorID.Def);
            return;
        }

        if (!canGet)
        {
            PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1499), ErrorID.Def);
            return;
        }
        
        DataManager.getShopDataManager().SetBuyCjItem(this);
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.NewShopBuyPanel);  //由此是成就界面
    }


    public int getIndex()
    {
        // Returns the reward's id, not the cell's place in the grid.
        return ajData.id;
    }


}
