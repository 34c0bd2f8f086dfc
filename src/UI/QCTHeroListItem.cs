/*
 * Backs one row of the hero picker used to apply a tower buff to a single hero. UpdateShow draws
 * the card and fills the HP and MP sliders from the player's tower state. The choose button checks
 * those slider values, then sends the purchase for the buff held in the shared QCT data. The reply
 * updates the tower's per-card info or buff MP, and backDo is then invoked with null. Sending
 * locks the row against further clicks until UpdateShow runs again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common;
namespace UI
{
    public class QCTHeroListItem
    {
        UIGrid1Item item;
        UISlider hp;
        UISlider mp;
        UILabel name;
        UISprite icon;
        Card data;
        public System.Action<UnityEngine.GameObject> backDo;
        UIDragScrollView dragView;
        GameObject obj;
        /// <summary>
        /// This is cleared when a purchase is sent and reset only by UpdateShow, so one row cannot
        /// send twice while showing the same data.
        /// </summary>
        bool IsCanClick = true;
        public QCTHeroListItem()
        {
              
        }
        
        public void DesThis()
        { 
            GameObject.Destroy(obj);
        }

        public void Init(GameObject go, System.Action<UnityEngine.GameObject> backDo)
        {
            obj = go;
            this.backDo = backDo;
            item = PanelTools.Find<UIGrid1Item>(go, "UiGrid1Item");
            hp = PanelTools.Find<UISlider>(go, "UiHeadItemGird/Hp");
            mp = PanelTools.Find<UISlider>(go, "UiHeadItemGird/MP");
            name = PanelTools.Find<UILabel>(go, "Name");
            dragView = go.GetComponent<UIDragScrollView>();
            UIEventListener.Get(PanelTools.Find(go, "XuanZeiButton")).onClick = OnChoseClick;
        }

        public void UpdateShow(Card card,bool _enable)
        {
            IsCanClick = true;
            dragView.enabled = _enable;
            data = card;
            item.ResetForDrag(false);
            item.SetShow(card, false, false, false);
            name.text = card.data.CardName;
            Net.Data.Tower QCT = Singleton<UserData>.me.player.Tower;
            if (QCT.CardsInfo != null)
            {
                if (QCT.CardsInfo.ContainsKey(card.card.Id))
                {
                    // HP is the stored HP divided by the card's FinalHp, so 450 of 900 gives 0.5.
                    hp.value = ((float)QCT.CardsInfo[card.card.Id].Hp) / (float)card.data.FinalHp;
                    int buffMp = 0;
                    if (QCT.CardsBuffMp != null)
                    {
                        if (QCT.CardsBuffMp.ContainsKey(card.card.Id))
                        {
                            buffMp = QCT.CardsBuffMp[card.card.Id];
                        }
                    }
                    // MP adds any buff MP to the stored MP and scales by 1000, so 600 plus 200
                    // gives 0.8.
                    mp.value = (QCT.CardsInfo[card.card.Id].Mp + buffMp) / 1000f;
                }
                else
                {
                    // A card without stored tower info is shown at full HP, with its
                    // FinalInitEnergy as the base MP.
                    hp.value = 1f;
                    int buffMp = 0;
                    if (QCT.CardsBuffMp != null)
                    {
                        if (QCT.CardsBuffMp.ContainsKey(card.card.Id))
                        {
                            buffMp = QCT.CardsBuffMp[card.card.Id];
                        }
                    }
                    mp.value = (data.data.FinalInitEnergy + buffMp) / 1000f;
                }
            }
            else
            {
                hp.value = 1f;
                int buffMp = 0;
                if (QCT.CardsBuffMp != null)
                {
                    if (QCT.CardsBuffMp.ContainsKey(card.card.Id))
                    {
                        buffMp = QCT.CardsBuffMp[card.card.Id];
                    }
                }
                mp.value = (data.data.FinalInitEnergy + buffMp) / 1000f;
            }
        }

        void OnChoseClick(GameObject go)
        {
            if (!IsCanClick) return;
            // buffdata must be set before this row is clicked. An anger buff is refused when MP is
            // already 0.98 or more, and any other buff is refused when HP is.
            if (DataMgr.DataManager.getQCTdata().buffdata.Property == (int)QCTTool.BuffAdd.Anger)
            {
                if (mp.value >= 0.98)
                {
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1017));
                    return;
                }
                IsCanClick = false;
                Net.HttpMgr.me.SendMsg("tower/bugbuff", MsgBack, false, Net.UrlParam.GenParams("id", DataMgr.DataManager.getQCTdata().buffdata.Id), Net.UrlParam.GenParams("cardid", data.card.Id));
                return;
            }
            if (hp.value >= 0.98)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1018));
                return;
            }
            IsCanClick = false;
            Net.HttpMgr.me.SendMsg("tower/bugbuff", MsgBack, false, Net.UrlParam.GenParams("id", DataMgr.DataManager.getQCTdata().buffdata.Id), Net.UrlParam.GenParams("cardid", data.card.Id));
        }

        void MsgBack(System.Collections.Generic.List<Net.MsgData> datas)
        {
            Net.Data.Tower QCT = Singleton<UserData>.me.player.Tower;
            for (int i = 0; i < datas.Count; i++)
            {
                // Only messages with MsgId 238 are parsed as a TowerBuff result; all others are
                // ignored.
                if (datas[i].MsgId == 238)
                {
                    Net.Data.TowerBuff msg = Net.MsgJson.JsonDeserializeObject<Net.Data.TowerBuff>(datas[i].Data);
                    // A card with stored info has its whole CardInfo replaced. Otherwise its buff
                    // MP is replaced, or added if missing. When both dictionaries are null,
                    // nothing is stored.
                    if (QCT.CardsInfo != null && QCT.CardsInfo.ContainsKey(data.card.Id))
                    {
                        QCT.CardsInfo[data.card.Id] = msg.CardInfo;
                    }
                    else if (QCT.CardsBuffMp != null && QCT.CardsBuffMp.ContainsKey(data.card.Id))
                    {
                        QCT.CardsBuffMp[data.card.Id] = msg.BuffMp;
                    }
                    else if (QCT.CardsBuffMp != null)
                    {
                        QCT.CardsBuffMp.Add(data.card.Id, msg.BuffMp);
                    }
                }
            }
            // This runs with null after every reply, whether or not a 238 message was present.
            backDo(null);
        }
    }
}
