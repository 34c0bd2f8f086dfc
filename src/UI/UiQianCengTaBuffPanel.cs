/*
 * Runs the tower buff choice panel. Three QCTBuffItem buttons are filled from the tower's Buff
 * dictionary according to star cost, and a label shows the stars left. The panel closes itself
 * whenever the shared QCT data reports through IsCloseBuffPanel that it should. Closing sends
 * tower/buffcancel, and the reply clears the panel state and switches back to the main tower
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common;
using DataMgr;
namespace UI
{
    public class UiQianCengTaBuffPanel : PanelBase
    {
        const PanelID id = PanelID.QianCengTaBuffPanel;
         UILabel leftStars;
         QCTBuffItem[] buffBtns = new QCTBuffItem[3];
        public UiQianCengTaBuffPanel()
            : base()
        {

        }

        public override PanelID GetPanelID()
        {
            return PanelID.QianCengTaBuffPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            UIEventListener.Get(PanelTools.Find(Root, "Button")).onClick = OnOverClick;
            SetVisible(false);
            leftStars = PanelTools.Find<UILabel>(Root, "ShuoMing");
            // Buttons are bound by name, Button1 to Button3, in slot order.
            for (int i = 0; i < 3; i++)
            {
                buffBtns[i] = new QCTBuffItem();
                buffBtns[i].Init(PanelTools.Find(Root, "Button" + (i + 1)), this);
            }
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateShow();
        }

        public void UpdateShow()
        {
            // When IsCloseBuffPanel is true, the panel skips drawing and closes through the same
            // path as the button.
            if (DataManager.getQCTdata().IsCloseBuffPanel())
            {
                OnOverClick(null);
                return;
            }
            Net.Data.Tower tower = Singleton<UserData>.me.player.Tower;
            leftStars.text = (tower.OneceGetStar - tower.ConsumStar).ToString();
            if (tower.Buff == null) return;

            foreach (var buff in tower.Buff)
            {
                QCTBuffData data = Singleton<Table<QCTBuffData>>.me.GetById(buff.Key);
                // Buffs costing 3 stars go to the first button, 15 to the second, and all others
                // to the third. A later buff for the same slot overwrites an earlier one.
                if (data.NeedStar == 3)
                {
                    buffBtns[0].Show(data, buff.Value);
                }
                else if (data.NeedStar == 15)
                {
                    buffBtns[1].Show(data, buff.Value);
                }
                else
                {
                    buffBtns[2].Show(data, buff.Value);
                }
            }
        }

        /// <summary>
        /// Refreshes the star count, then closes the panel when IsCloseBuffPanel is true.
        /// </summary>
        public void CheckIsClose()
        {
            Net.Data.Tower tower = Singleton<UserData>.me.player.Tower;
            leftStars.text = (tower.OneceGetStar - tower.ConsumStar).ToString();
            if (DataManager.getQCTdata().IsCloseBuffPanel())
            {
                OnOverClick(null);
                return;
            }
       
        }

        void OnOverClick(GameObject go)
        {
            // When IsOverBuyBuffPanel is true, a confirmation tip is shown and OverPanel runs only
            // through its callback.
            if (DataManager.getQCTdata().IsOverBuyBuffPanel())
            {
                PanelManage.me.ShowCommonTips_3(Singleton<StringManager>.me.GetById(StringIndex.Name1016), ErrorID.Def,OverPanel);
                return;
            }
            OverPanel();
        }

        void OverPanel()
        {
            Net.HttpMgr.me.SendMsg("tower/buffcancel", BackDo, false);
        }

        void BackDo(System.Collections.Generic.List<Net.MsgData> data)
        {
            // The stored panel state and the back-jump are cleared before the main tower panel is
            // switched in on its own.
            DataMgr.DataManager.getQCTdata().UpdatePanelState(false);
            SetVisible(false);
            Game.Ins.BackJumpInitNull();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QianCengTaPanel,null,true);
        }
    }
}
