/*
 * The main tower panel shows progress, stars, bonus stats and a 3D scene with the team and the
 * next enemy. Initimp wires the buttons, and onShow caches the shared QCT data and refreshes the
 * stat labels and the red point. Each frame, update runs one step picked by qctData.stateIndex and
 * then sets it back to -1 so the step runs only once. The steps update the progress text, load
 * models, and point the enemy button either at the list panel or at the chest reward. They can
 * also play the clear animation or hand off to the buff or sweep panels. An animation puts up the
 * UI mask and blocks the back button, and when the mask ends it sets stateIndex to 0 so the next
 * frame redraws the normal state.
 */
using UnityEngine;
using UI;
using Client.Data;
using Net.Data;
using DataMgr;
using Net;
using Common;
using System.Collections.Generic;

namespace UI
{
    public class UiQianCengTaPanel : PanelBase
    {
        private const PanelID id = PanelID.QianCengTaPanel;
        private UILabel currentProgressLab;
        private QianCengTaScene mSceneCS;
        private UILabel proDesc;
        private UILabel[] proLabs = new UILabel[5];
        private UILabel tipLabel;
        private UILabel nowProgress;
        /// <summary>
        /// Cached in onShow; until then update returns at once.
        /// </summary>
        private QianCengTaData qctData;
        private bool IsCanClick = true;
        /// <summary>
        /// Is false while the clear animation's mask is up; OnCloseBtnClick ignores the back button
        /// until OnMaskHidden sets it true again.
        /// </summary>
        private bool isClosePanel = true;
        private GameObject redPoint;
        /// <summary>
        /// Scene object whose click handler changes with the state: it opens the list panel, claims
        /// the chest, or does nothing when set to null.
        /// </summary>
        private GameObject ennemyBtn; 
        public override PanelID GetPanelID()
        {
            return PanelID.QianCengTaPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnNiuQu/AnchorTopLeft/ButtonBack");
            SetVisible(false);
            currentProgressLab = PanelTools.Find<UILabel>(Root, "JinDu/Sprite/Label"); // 当前进度文本
            ennemyBtn = PanelTools.Find(Root, "Enemy");
            UIEventListener.Get(PanelTools.Find(Root, "AnNiuQu/ChaKanGuiZe")).onClick = OnMaskClick;
            // The restart button goes to OnPaiHangClick, which only asks the QCT data for top
            // data.
            UIEventListener.Get(PanelTools.Find(Root, "AnNiuQu/ChongXinKaiShi")).onClick = OnPaiHangClick;
            for (int i = 0; i < proLabs.Length; i++)
            {
                proLabs[i] = PanelTools.Find<UILabel>(Root, "MoShi/ShuXingNum" + i); // 多个属性文本
            }
            tipLabel = PanelTools.Find<UILabel>(Root, "Label");
            nowProgress = PanelTools.Find<UILabel>(Root, "JinDu/Label1");
            // Assigning with = replaces the OnMaskClick handler set above on the same button, so
            // the rule button ends up calling OnRuleClick.
            UIEventListener.Get(PanelTools.Find(Root, "AnNiuQu/ChaKanGuiZe")).onClick = OnRuleClick;
            UIEventListener.Get(PanelTools.Find(Root, "AnNiuQu/ChengJiuJiangLi")).onClick = OnChengJiuClick;
            redPoint = PanelTools.Find(Root, "AnNiuQu/ChengJiuJiangLi/RedPoint");
            UIEventListener.Get(PanelTools.Find(Root, "AnNiuQu/Shop")).onClick = OPenShop; // 打开商店

        }
        void OnChengJiuClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QianCengTaRank, null, true);
        }
        void OnRuleClick(GameObject go)
        {
            // The rule panel opens only from the reply to the "tower/selfrank" request.
            HttpMgr.me.SendMsg("tower/selfrank", OpenRulePanel, false);
        }
        void OpenRulePanel(System.Collections.Generic.List<MsgData> data)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QCTRule, null, true);
        }
        protected override void onShow()
        {
            base.onShow();
            qctData = DataManager.getQCTdata();
            // Brings the shared UI mask to this panel's depth so the animation mask covers it.
            GameUIManager.me.SetUIPanelDepth(UIMask.GetInstance().gameObject);
            Debuger.Log(UserData.me.player.Tower);
            UpdateProperty();
            UpdateRedPoint();
            GuideManager.me.ActivityTextTips();
        }

        void OPenShop(GameObject go)
        {
            // The callback is set before opening the shop so this panel is hidden once the shop
            // has opened.
            DataMgr.DataManager.getShopDataManager().SetOpenBack(OpenShopBack);
            DataMgr.DataManager.getShopDataManager().OpenShop(NewShopType.QianCengTa);
        }

        void OpenShopBack()
        {
            SetVisible(false);
        }

        public void UpdateRedPoint()
        {
            redPoint.SetActive(qctData.qctRedPoint());
        }
        public void ResetSceneCS()
        {
            mSceneCS = null; // 还原场景
        }
        public override void update()
        {
            base.update();
            // Nothing runs until SetSceneCS supplies the scene, and ResetSceneCS stops the steps
            // again.
            if (mSceneCS == null)
                return;
            if(qctData==null)
            {
                return;
            }
            // -1 means no step is pending.
            if (qctData.stateIndex == -1)
                return;
            Tower tower = UserData.me.player.Tower;
            tipLabel.gameObject.SetActive(true); // 界面进度文本对象显示
            switch (qctData.stateIndex)// 判断显示过程
            {
                case 0: // 初始化进度界面
                    // Shows OneceProgress-1 floors cleared and the stars earned and left. Every
                    // fifth floor loads enemy model 1038 and the rest load 20101; e.g.
                    // OneceProgress 10 gives "9 cleared", floor label 10, and model 1038.
                    ShowCurrentProgress(tower.OneceProgress - 1, tower.OneceGetStar, (tower.OneceGetStar - tower.ConsumStar)); // 文本显示进度
                    UpdateCardModel(tower.OneceProgress%5==0?1038:20101); // 加载新的敌人模型
                    qctData.stateIndex = -1;
                    UpdateBoxClick(true);
                    UpdateTipLabel(true, StringManager.me.GetById(StringIndex.Name1022));
                    break;
                case 1: // 进度前移
                    // Steps 1 to 5 count cleared floors as OneceProgress-2.
                    ShowCurrentProgress(tower.OneceProgress -2, tower.OneceGetStar, (tower.OneceGetStar - tower.ConsumStar));
                    UpdateCardModel(-2);
                    PlayAnimation(); // 播放动画
                    qctData.stateIndex = -1;
                    // The enemy button is turned off during the animation; BackMask later sets
                    // stateIndex to 0, and step 0 turns it back on for the list panel.
                    UIEventListener.Get(ennemyBtn).onClick = null;
                    UpdateTipLabel(false,string.Empty);
                    break;
                case 2: // 最后一步进度
                    ShowCurrentProgress(tower.OneceProgress - 2, tower.OneceGetStar, (tower.OneceGetStar - tower.ConsumStar));
                    UpdateCardModel(0);
                    // Points the enemy button at claiming the chest instead of at the list panel.
                    UpdateBoxClick(false);
                    qctData.stateIndex = -1;
                    UpdateTipLabel(true, StringManager.me.GetById(StringIndex.Name1023));
                    break;
                case 3: // 通关了最后一小层，状态
                    // No model reload here; step 0 reloads the models after the mask.
                    PlayAnimation(); // 播放通关动画效果
                    UpdateTipLabel(false, string.Empty);
                    qctData.stateIndex = -1;
                    break;
                case 4: // 通关最后一层，播放完动画
                    ShowCurrentProgress(tower.OneceProgress - 2, tower.OneceGetStar, (tower.OneceGetStar - tower.ConsumStar)); 
                    UpdateCardModel(-2);
                    qctData.stateIndex = -1;
                    UIEventListener.Get(ennemyBtn).onClick = null;
                    SetVisible(false);
                    // Hides this panel and opens the buff panel; the enemy button is left off.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QianCengTaBuffPanel, null, true);
                    UpdateTipLabel(false, string.Empty);
                    break;
                case 5: // 通关最后层中间层
                    ShowCurrentProgress(tower.OneceProgress - 2, tower.OneceGetStar, (tower.OneceGetStar - tower.ConsumStar));
                    UpdateCardModel(0);
                    SetVisible(false);
                    // Unlike step 4, this loads model 0 and points the enemy button at the chest
                    // before opening the buff panel.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QianCengTaBuffPanel, null, true);
                    qctData.stateIndex = -1;
                    UpdateBoxClick(false);
                    UpdateTipLabel(true, StringManager.me.GetById(StringIndex.Name1023));
                    break;
                case 6:
                    ShowCurrentProgress(0, 30, 30); // 显示进度0层
                    UpdateCardModel(20101); // 显示第一步
                    qctData.stateIndex = -1;
                    UpdateTipLabel(true, StringManager.me.GetById(StringIndex.Name1022));
                    UIEventListener.Get(ennemyBtn).onClick = null;
                    // Fixed "0 cleared, 30 stars" display. The dialog offers a sweep: confirming
                    // sends the sweep request, and cancelling leads to CanelBack's second dialog.
                    PanelManage.me.ShowCommonTips_3(string.Format(StringManager.me.GetById(StringIndex.Name1010), tower.HardProgress), ErrorID.Def, GotuSaoDang, CanelBack, false); // 已经达到历史最高层数
                    break;
                case 7:
                case 8:
                    ShowCurrentProgress(0, 30, 30); // 显示进度0层
                    UpdateCardModel(20101); // 显示第一步
                    qctData.stateIndex = -1;
                    UIEventListener.Get(ennemyBtn).onClick = null;
                    SetVisible(false);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QCTSaoDang, null, true);
                    // The label is hidden, so the text passed in is not shown.
                    UpdateTipLabel(false, StringManager.me.GetById(StringIndex.Name1022));
                    break;
            }
        }

        void UpdateTipLabel(bool isShow,string des)
        {
            // The text is only written when the label is shown; hiding it keeps the old text.
            tipLabel.gameObject.SetActive(isShow);
            if (isShow)
            {
                tipLabel.text = des;
            }          
        }
        void GotuSaoDang()
        {
            DataManager.getQCTdata().SendSweepMsg();
        }

        void CanelBack()
        {
            // Second dialog: confirming turns the enemy button back on for the list panel, and
            // cancelling goes back to the sweep offer through CanelBack1, so the two dialogs
            // alternate until one is confirmed.
            PanelManage.me.ShowCommonTips_3(StringManager.me.GetById(StringIndex.Name1013), ErrorID.Def, UpdateClickHandle,CanelBack1, false);
        }
        void UpdateClickHandle()
        {
            UpdateBoxClick(true);
        }

        void CanelBack1()
        {
            PanelManage.me.ShowCommonTips_3(string.Format(StringManager.me.GetById(StringIndex.Name1010), UserData.me.player.Tower.HardProgress), ErrorID.Def, GotuSaoDang, CanelBack, false);
        }
        void UpdateBoxClick(bool _b)
        {
            if (_b)
            {
                UIEventListener.Get(ennemyBtn).onClick = OnGoToListPanel;
            }
            else
            {
                UIEventListener.Get(ennemyBtn).onClick = OnGetReward;
            }
        }
        void OnGetReward(GameObject go)
        {
            // Asks for the reward only when the tower's FreeBox flag is false; otherwise the click
            // does nothing.
            if (!UserData.me.player.Tower.FreeBox)
            {
                DataManager.getQCTdata().GetReward(true);
            }
            
        }

        public void desBaoXiang()
        {
            UpdateTipLabel(false, string.Empty);
            // Needs the scene set by SetSceneCS.
            mSceneCS.DesEnemy();
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            if (!isClosePanel)
                return;
            base.OnCloseBtnClick(go);
            UIMask.GetInstance().gameObject.SetActive(false); // 关闭遮罩
        }

        void OnGoToListPanel( GameObject go)
        {
            // At or below the highest floor reached, offers a jump. E.g. with HardProgress 20,
            // progress 15 shows the dialog and progress 21 goes straight to the list. Confirming
            // calls UpdateState, and cancelling still opens the list.
            if (UserData.me.player.Tower.OneceProgress <= UserData.me.player.Tower.HardProgress)
            {
                PanelManage.me.ShowCommonTips_3(string.Format(StringManager.me.GetById(StringIndex.Name1011), UserData.me.player.Tower.HardProgress), ErrorID.Def,UpdateState,CloseOpenList, true);
            }
            else
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QianCengTaListPanel, null, true);               
            }

                
        }
        void CloseOpenList()
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QianCengTaListPanel, null, true);
        }
        void UpdateState()
        {
            // Turns off the enemy button before the request so it cannot be clicked again while
            // the jump is pending.
            UIEventListener.Get(ennemyBtn).onClick = null;
            HttpMgr.me.SendMsg("tower/jump", JumpBackDo, false);
        }

        void JumpBackDo(System.Collections.Generic.List<MsgData> data)
        {
            IsCanClick = true;
            // Once the die animation finishes, JumpDo sets the panel state in the QCT data to
            // false.
            mSceneCS.PlayDieAnima(JumpDo);//播放爆炸动画
        }
        void JumpDo()
        {
            DataMgr.DataManager.getQCTdata().UpdatePanelState(false);
        }
        void OnPaiHangClick(GameObject go)
        {
            DataMgr.DataManager.getQCTdata().GetTopData();
        }
        void OnMaskClick(GameObject go)
        {
        }
        void ShowCurrentProgress(int _progress,int _stars,int _leftStars)
        {
            Debuger.Log(string.Format("已经闯过{0}层，已得{1}星，剩余{2}星",_progress,_stars,_leftStars));
            // Name1012 is filled with cleared floors, stars earned and stars left; the floor label
            // shows _progress + 1.
            currentProgressLab.text = string.Format(StringManager.me.GetById(StringIndex.Name1012), _progress, _stars, _leftStars);// 设置进度
            nowProgress.text = string.Format(StringManager.me.GetById(StringIndex.Name1026), (_progress + 1));
        }
        void UpdateProperty()
        {
            // Refreshes proValue before the labels read it.
            DataMgr.DataManager.getQCTdata().getProData();
            for (int i = 0; i < 5; i++)
            {
                // Label i shows property types 1, 2, 3, 6 and 9 in that order, each with
                // proValue[i] in ten-thousandths; e.g. 250 becomes "+2.5%".
                switch (i)
                {
                    case 0:
                        proLabs[i].text = DataMgr.DataManager.getQCTdata().getValueType(1) + "+" + (DataMgr.DataManager.getQCTdata().proValue[i]/10000.0f).ToString("0.0%");
                        break;
                    case 1:
                        proLabs[i].text = DataMgr.DataManager.getQCTdata().getValueType(2) + "+" + (DataMgr.DataManager.getQCTdata().proValue[i] / 10000.0f).ToString("0.0%");
                        break;
                    case 2:
                        proLabs[i].text = DataMgr.DataManager.getQCTdata().getValueType(3) + "+" + (DataMgr.DataManager.getQCTdata().proValue[i] / 10000.0f).ToString("0.0%");
                        break;
                    case 3:
                        proLabs[i].text = DataMgr.DataManager.getQCTdata().getValueType(6) + "+" + (DataMgr.DataManager.getQCTdata().proValue[i] / 10000.0f).ToString("0.0%");
                        break;
                    case 4:
                        proLabs[i].text = DataMgr.DataManager.getQCTdata().getValueType(9) + "+" + (DataMgr.DataManager.getQCTdata().proValue[i] / 10000.0f).ToString("0.0%");
                        break;
                    default:
                        break;
                }
            }
            
        }

        void UpdateCardModel(int _enemy)
        {
            Debuger.Log("开始加载模型当前类型" + DataMgr.DataManager.getQCTdata().stateIndex);
            int[] cards = null;
            if (UserData.me.player.Tower.Embattle == null)
            {
                // With no saved formation, a default team of five card ids and an empty sixth slot
                // is loaded.
                cards = new int[] { 1001, 1002, 1003, 1004, 1005,0 };
            }
            else
            {
                cards = UtilsGrid.GetBattleGrids(UserData.me.player.Tower.Embattle);
            }
            // _enemy is passed through to the scene unchanged; the callers here pass -2, 0, 1038
            // or 20101.
            mSceneCS.LoadModels(cards,_enemy);
        }
        /// <summary>
        /// isClosePanel blocks the back button until the mask has faded out and OnMaskHidden runs.
        /// </summary>
        void PlayAnimation()
        {
            // Mask and animation start together, and BackMask runs when the mask has finished
            // showing.
            mSceneCS.PlayAnimation(); // 播放场景动画
            isClosePanel = false;
            UIMask.GetInstance().BeginShowMask(0.5f, 3f, BackMask);
        }
        void BackMask()
        {
            // Setting stateIndex to 0 makes the next update frame run step 0, which redraws the
            // progress and model and turns the enemy button back on.
            DataMgr.DataManager.getQCTdata().stateIndex = 0;
            GameUIManager.me.SetUIPanelDepth(UIMask.GetInstance().gameObject);
            UIMask.GetInstance().HideMask(0.5f, 0.5f, OnMaskHidden);// 关闭
        }

        void OnMaskHidden()
        {
            isClosePanel = true;
            // Runs after the mask is gone.
            mSceneCS.PlayDidAnimation();
        }
        public void SetSceneCS(QianCengTaScene _sceneCs)
        {
            mSceneCS = _sceneCs; // 上边场景
        }

    }
    /// <summary>
    /// A property type with its value; ResetValue clears the value and keeps the type.
    /// </summary>
    public class ProLabel
    {
        public int type;
        public int value;
        public void ResetValue()
        {
            value = 0;
        }
    }
}
