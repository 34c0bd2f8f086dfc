/*
 * Lists the enemy teams to fight on the current floor: three normal teams under "Easy", or a
 * single boss team under "Boss". Initimp builds the three normal rows with types 0 to 2 and the
 * boss row with type 3, then hides the panel. Each time the panel is shown, UpdateEnemy asks the
 * QCT data whether this is a boss floor, fills the matching rows from the tower's EnemyCards and
 * shows only that group. Closing it goes back to the main tower panel.
 */
using UnityEngine;
using UI;
using Client.Data;
using DataMgr;
using Client;

namespace UI
{
    public class UiQianCengTaListPanel : PanelBase
    {
        private const PanelID id = PanelID.QianCengTaListPanel;
        private GameObject mEnemyParent;
        private GameObject mBossParent;
        QianCengTaListItem[] mItems = new QianCengTaListItem[3];
        /// <summary>
        /// The boss row is built when the field is set up, while the three normal rows are only
        /// built in Initimp.
        /// </summary>
        QianCengTaListItem BossItem = new QianCengTaListItem();
        public override PanelID GetPanelID()
        {
            return PanelID.QianCengTaListPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            mItems[0] = new QianCengTaListItem();           
            mItems[0].Init(PanelTools.Find(Root, "Easy/JianDan"),0);
            mItems[1] = new QianCengTaListItem();
            mItems[1].Init(PanelTools.Find(Root, "Easy/ZhongDeng"), 1);
            mItems[2] = new QianCengTaListItem();
            mItems[2].Init(PanelTools.Find(Root, "Easy/KunNan"), 2);
            BossItem.Init(PanelTools.Find(Root, "Boss/KunNan"), 3);
            mEnemyParent = PanelTools.Find(Root, "Easy");
            mBossParent = PanelTools.Find(Root, "Boss");
            SetVisible(false);
            
        }
        protected override void onShow()
        {
            base.onShow();
            UpdateEnemy();
        }

        void UpdateEnemy()
        {
            // In normal mode EnemyCards must hold at least three teams, one for each row in order.
            if (!DataManager.getQCTdata().GetIsBoss())
            {
                mEnemyParent.SetActive(true);
                mBossParent.SetActive(false);
                for (int i = 0; i < 3; i++)
                {
                    mItems[i].UpdateShow( UserData.me.player.Tower.EnemyCards[i].Cards);
                }
            }
            else
            {
                // In boss mode only the first team in EnemyCards is used.
                BossItem.UpdateShow(UserData.me.player.Tower.EnemyCards[0].Cards);
                mEnemyParent.SetActive(false);
                mBossParent.SetActive(true);
            }
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            // Clears the back-jump state before switching panels.
            Game.Ins.BackJumpInitNull();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QianCengTaPanel, null, true);
        }
    }
}
