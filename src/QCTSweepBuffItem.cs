/*
 * Drives one buff button on the sweep buff purchase view. Init binds the child widgets and the
 * click handler, and Show fills them from a QCTBuffData and its bought flag. A click either asks
 * the server to buy the buff or hands it to the hero list so a target can be picked. IsBuy and
 * data are set by Show and read by the click handler, so Show must run before the button can be
 * clicked. After a purchase reply the item redraws itself and asks its owning UiQCTSweepBuffBuy to
 * refresh the star count.
 */
using UnityEngine;
using UI;
using Client.Data;
using Net;

public class QCTSweepBuffItem
{
    UILabel useStar;
    UISprite icon;
    GameObject sellOverObj;
    UILabel desc;
    QCTBuffData data;
    UILabel proType;
    UILabel proValue;
    UiQCTSweepBuffBuy buffPanel;
    bool IsBuy;
    public QCTSweepBuffItem()
    {

    }

    /// <summary>
    /// Widget paths are relative to obj, and the whole button object receives the click, not a
    /// child.
    /// </summary>
    public void Init(GameObject obj, UiQCTSweepBuffBuy _buffPanel)
    {
        desc = PanelTools.Find<UILabel>(obj, "Item/ShuoMing");
        proType = PanelTools.Find<UILabel>(obj, "Item/Title/Label");
        proValue = PanelTools.Find<UILabel>(obj, "Item/WuPinTu/XiaoHao");
        sellOverObj = PanelTools.Find(obj, "Item/SellTag");
        buffPanel = _buffPanel;
        icon = PanelTools.Find<UISprite>(obj, "Item/WuPinTu/TuPian/Tu");
        UIEventListener.Get(obj).onClick = OnBtnClick;
    }


    public void Show(QCTBuffData buffId, bool isbuy)
    {
        IsBuy = isbuy;
        data = buffId;
        sellOverObj.SetActive(isbuy);
        desc.text = data.Desc;
        proType.text = DataMgr.DataManager.getQCTdata().getValueType(data.Property);
        // The percent form divides by 10000, so a Value of 2500 shows as 25.0%. Other values show
        // as the raw integer.
        if (data.ValueType == 1 || data.Property == (int)QCTTool.BuffAdd.Multiple)
        {
            proValue.text = (data.Value / 10000f).ToString("0.0%");
        }
        else
        {
            proValue.text = data.Value.ToString();
        }
        icon.spriteName = data.Icon;
    }

    /// <summary>
    /// Both branches refuse a buff that is already bought. They also refuse one whose NeedStar
    /// exceeds the remaining stars, OneceGetStar minus ConsumStar: with 20 gained and 8 consumed, a
    /// NeedStar of 15 is refused. The branches differ only in what happens on success.
    /// </summary>
    void OnBtnClick(GameObject go)
    {
        Net.Data.Tower QCT = Singleton<UserData>.me.player.Tower;
        
        if (data.Target == (int)QCTTool.BuffTarget.OneRole)
        {
            if (IsBuy)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1014));
            }
            else 
            {
                if (data.NeedStar > (QCT.OneceGetStar - QCT.ConsumStar))
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1015));
                }
                else
                {
                    // A one-role buff is bought at once with cardid 0, because no hero has to be
                    // chosen.
                    Net.HttpMgr.me.SendMsg("tower/bugbuff", MsgBack, false, Net.UrlParam.GenParams("id", data.Id), Net.UrlParam.GenParams("cardid", 0));
                }
            }
           
        }
        else
        {
            if (IsBuy)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1014));
            }
            else
            {
                if (data.NeedStar > (QCT.OneceGetStar - QCT.ConsumStar))
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1015));
                }
                else
                {
                    // Other targets store the buff in the shared QCT data. QCTHeroListItem reads
                    // it from there to send the purchase for the hero picked in the hero list.
                    DataMgr.DataManager.getQCTdata().buffdata = data;
                    PanelManage.me.GetPanel<UiQianCengTaSaoDangPanel>(PanelID.QCTSaoDang).SetVisible(false);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QCTHeroList, null, true);                   
                }
            }
        }
    }

    void MsgBack(System.Collections.Generic.List<Net.MsgData> listdata)
    {
        // The bought flag is read back from Tower.Buff by the buff id, so the sell tag shows the
        // state after the reply.
        Show(data, Singleton<UserData>.me.player.Tower.Buff[data.Id]);
        buffPanel.CheckIsClose();
    }

}
