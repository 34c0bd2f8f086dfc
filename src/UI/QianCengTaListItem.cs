/*
 * Drives one enemy team row in the list panel: rows of type 0 to 2 for normal mode, or type 3 for
 * the boss. Init finds six card slots, the lock mark and the challenge button. UpdateShow fills
 * the slots from the enemy array and then locks or unlocks the row. When the row is unlocked, a
 * click sets the grid type and scene type, records the row's type as the enemy index, and opens
 * the formation panel.
 */
using UnityEngine;
using Client.Data;
using DataMgr;
using Client;
using UI;
using EnumType;

namespace UI
{
    public class QianCengTaListItem
    {
        GameObject obj;
        /// <summary>
        /// Six fixed slots; UpdateShow reads _enemy[0] to _enemy[5], so the array it gets must hold
        /// at least six entries.
        /// </summary>
        UIGrid1Item[] cardItem = new UIGrid1Item[6];
        /// <summary>
        /// Set by UpdateShow; when it is false a click shows the Name1024 tip instead of going on.
        /// </summary>
        private bool isCanClcik = true;
        GameObject suo;
        private UIButton btnBg;
        UILabel tiaojian;
        /// <summary>
        /// Row type from Init: 0 to 2 for the three normal rows, 3 for the boss row.
        /// </summary>
        int type = 0;
        public void Init(GameObject obj,int type)
        {
            this.type = type;
            this.obj = obj;
            for (int i = 0; i < 6; i++)
            {
                cardItem[i] = PanelTools.Find<UIGrid1Item>(obj, "RenWu/Touxiang" + (i + 1) + "/UiGrid1Item");
                cardItem[i].ResetForDrag(false);
            }
            suo = PanelTools.Find(obj, "Lock");
            UIEventListener.Get(PanelTools.Find(obj, "XiaYiBu")).onClick = OnTiaoZhanClick;
            btnBg = PanelTools.Find<UIButton>(obj, "XiaYiBu");

            if(type==3)
            {
                // The condition label is looked up only for the boss row, so UpdateShow touches it
                // only when type is 3.
                tiaojian = PanelTools.Find<UILabel>(obj, "ShuoMing");
            }
        }

        public void UpdateShow(Net.Data.Card[] _enemy)
        {
            if(type==3)
            {
                tiaojian.text = DataManager.getQCTdata().getType();
            }
            for (int i = 0; i < 6; i++)
            {
                // A null entry leaves that position empty, and its slot is hidden.
                if(_enemy[i]==null)
                {
                    cardItem[i].gameObject.SetActive(false);
                }
                else
                {
                    cardItem[i].gameObject.SetActive(true);
                    // Pairs the table row for the card id with the server card data, which is the
                    // form SetShow needs.
                    Client.Data.Card item = new Client.Data.Card();
                    Debuger.Log("敌方位置id：" +i+ "----敌方卡牌id：" + _enemy[i].Id);
                    item.data = Singleton<Table<CardTableData>>.me.GetById(_enemy[i].Id);
                    item.card = _enemy[i];
                    cardItem[i].SetShow(item, false, false, true);
                }
            }
            // Resets to the unlocked look on each refresh, because the same row object is reused
            // and may have been greyed before.
            btnBg.normalSprite = "Button14";
            isCanClcik = true;
            // The boss row is never locked.
            if (type == 3)
            {
                suo.SetActive(false);
                return;
            }
            // A HardMode of 3 unlocks every normal row.
            if(UserData.me.player.Tower.HardMode == 3)
            {
                suo.SetActive(false);
                return;
            }
            // Otherwise only the row whose type equals HardMode is unlocked; e.g. with HardMode 1,
            // only the row of type 1 stays open and rows 0 and 2 are greyed and locked.
            if ((int)UserData.me.player.Tower.HardMode == type)
            {
                suo.SetActive(false);
            }
            else
            {
                btnBg.normalSprite = "ButtonHui";
                isCanClcik = false;
                suo.SetActive(true);
            }
        }
        void OnTiaoZhanClick(GameObject go)
        {
            if (!isCanClcik)
            {
                PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1024), ErrorID.Def);
                return;
            }
            Debuger.Log("进入布阵界面");
            DataManager.getGridData().m_gridType = GridType.ThousandLayersTower;
            PanelManage.me.getPanelById(PanelID.QianCengTaListPanel).SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridQianCengTa, null, true);
            // The chosen row's type becomes the enemy index in the shared QCT data.
            DataManager.getQCTdata().SetEnemyIndex(type);
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_ThousandLayersTower;
        }
    }
}
