/*
 * Drives one buff entry in the buff panel. Init finds its labels, icon and sold tag and hooks the
 * click, and Show fills them from a QCTBuffData and stores it with its bought flag, so Init and
 * then Show must run before any click. On click the entry is refused when it is already bought or
 * costs more stars than the tower has left. Otherwise a Target of 1 buys at once through a
 * "tower/bugbuff" request whose reply calls MsgBack. Any other Target stores the buff in the
 * shared QCT data and opens the hero list so a card can be picked.
 */
using UnityEngine;
using UI;
using Client.Data;
using Net.Data;
using Net;
using DataMgr;

namespace UI
{
    public class QCTBuffItem
    {
        private UILabel useStar;
        private UISprite icon;
        private GameObject sellOverObj;
        private UILabel desc;
        private QCTBuffData data;
        private UILabel proType;
        private UILabel proValue;
        private UiQianCengTaBuffPanel buffPanel;
        /// <summary>
        /// Bought flag from the last Show or MsgBack; while it is true a click only shows the
        /// Name1014 tip.
        /// </summary>
        private bool IsBuy = false;
        public void Init(GameObject obj,UiQianCengTaBuffPanel _buffPanel)
        {
            this.desc = PanelTools.Find<UILabel>(obj, "Item/WuPinTu/MingCheng");
            this.proType= PanelTools.Find<UILabel>(obj, "Item/Title/Label");
            this.proValue= PanelTools.Find<UILabel>(obj, "Item/WuPinTu/XiaoHao");
            this.sellOverObj = PanelTools.Find(obj, "Item/SellTag");
            this.buffPanel = _buffPanel;
            this.icon = PanelTools.Find<UISprite>(obj, "Item/WuPinTu/TuPian/Tu");
            UIEventListener.Get(obj).onClick = OnBtnClick; 
        }
        public void Show(QCTBuffData buffId,bool isbuy)
        {
            IsBuy = isbuy;
            data = buffId;
            sellOverObj.SetActive(isbuy);
            this.desc.text=data.Desc;
            this.proType.text = DataManager.getQCTdata().getValueType(data.Property);
            // Percent values are stored in ten-thousandths, e.g. Value 1500 gives 0.15 and the
            // text "15.0%"; other values are shown as plain integers.
            if (data.ValueType == 1 || data.Property==(int)QCTTool.BuffAdd.Multiple)
            {
                this.proValue.text = (data.Value/10000.0f).ToString("0.0%");
            }
            else
            {
                this.proValue.text = data.Value.ToString();
            }
            icon.spriteName = data.Icon;
        }
        void OnBtnClick(GameObject go)
        {
            Tower tower = Client.Data.UserData.me.player.Tower;
            // Both branches run the same bought and star checks; they differ only in what follows.
            if (data.Target == 1)
            {
                if (IsBuy)
                {
                    PanelManage.me.ShowCommonTips(
                        StringManager.me.GetById(StringIndex.Name1014),
                        ErrorID.Def);
                }
                else
                {
                    // Stars left are OneceGetStar minus ConsumStar, e.g. 12 earned and 8 spent
                    // leave 4, so a buff with NeedStar 5 is refused here.
                    if (data.NeedStar > (tower.OneceGetStar - tower.ConsumStar))
                    {
                        PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1015), ErrorID.Def);
                        return;
                    }
                    // The card id is sent as 0 because this buff does not go through the hero
                    // list.
                    HttpMgr.me.SendMsg("tower/bugbuff", MsgBack, false, UrlParam.GenParams("id", data.Id), UrlParam.GenParams("cardid", 0));
                }
            }
            else
            {
                if (IsBuy)
                {
                    PanelManage.me.ShowCommonTips(
                        StringManager.me.GetById(StringIndex.Name1014),
                        ErrorID.Def);
                }
                else
                {
                    if (data.NeedStar  > (tower.OneceGetStar- tower.ConsumStar))
                    {
                        PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1015), ErrorID.Def);
                        return;
                    }
                    // Leaves the chosen buff in the shared QCT data for the hero list panel, which
                    // opens next, to read.
                    DataManager.getQCTdata().buffdata = data;
                    buffPanel.SetVisible(false);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QCTHeroList, null, true);
                }                   
            }
        }

        void MsgBack(System.Collections.Generic.List<MsgData> listdata)
        {
            // Redraws this entry with the bought flag the reply left in the tower's Buff
            // collection at data.Id, then lets the buff panel decide whether it should close.
            Show(data,Client.Data.UserData.me.player.Tower.Buff[data.Id]);
            (PanelManage.me.GetPanel<UiQianCengTaBuffPanel>(PanelID.QianCengTaBuffPanel)).CheckIsClose();
        }

    }
}
