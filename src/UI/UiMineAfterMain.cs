/*
 * Panel for the mine after mining has started, laid over the 3D scene that MineModelMgr manages.
 * Initimp builds one MineAfterItem under each numbered child of "Kuang" and adds a hand pointer.
 * onShow takes the mine data and model from DataManager, places the items once by projecting the
 * model anchors to the UI, switches the scene to the after-mining set and calls UpdateShow.
 * UpdateShow fills the cave name, the labourer bonus, the items and scene models for the current
 * cave and page, the page arrows and the hand. A page-change effect takes priority over the name
 * effect. onHide hides the model and the hand.
 */
using System.Collections.Generic;
using UnityEngine;
using Net.Data;
using Client.Data;
using DataMgr;
using UI;
namespace UI
{
    public class UiMineAfterMain : PanelBase
    {
        const PanelID id = PanelID.MineAfterMainPanel;

        /// <summary>
        /// Set to false while the page effect plays and back to true in EffectEndBack, which then
        /// shows the name effect, so the two effects never overlap.
        /// </summary>
        bool canShowNameEffect = true;
        MineUtilsButton utilsPart;
        #region 组件引用
        GameObject chatBtn;
        GameObject backBtnParent;
        UILabel mineName;
        GameObject shareBtn;

        GameObject arrowLeft;
        GameObject arrowRight;

        GameObject additionParent;
        UILabel labourName;
        UISprite additionIcon;
        UILabel additionNum;

        /// <summary>
        /// Item positions are computed on the first show only; later shows keep those positions.
        /// </summary>
        bool isPosSetted;
        MineAfterItem[] itemArray;
        Dictionary<int, Net.Data.Mine> mineCaveDic;
        /// <summary>
        /// Number of children under "Kuang". It is both the number of item slots and the number of
        /// mines per page in UpdateItem, and InitItemPos needs a model anchor for each slot, of
        /// which MineModelMgr has five.
        /// </summary>
        int itemCount;
        #endregion
        UiMineData mineData;
        MineModelMgr mineModel;

        GameObject itemPrefab;
        GameObject handGo;

        GameObject nameEffectPrefab;
        GameObject nameEffectGo;
        public UiMineAfterMain()
        {
        }

        public override string GetResPath()
        {
            return "UiMine/UiMineMain1.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.MineAfterMainPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Prefab slots used: 1 is the item template, 2 is the hand pointer and 3 is the name
            // effect.
            this.itemPrefab = prefabs[1];
            this.nameEffectPrefab = prefabs[3];
            #region 组件找寻
            utilsPart = new MineUtilsButton(Root,new System.Action(Close),MinePanelType.MainAfter);
            chatBtn = PanelTools.Find(this.Root, "BottonLeft/Chat");
            chatBtn.SetActive(false);
            backBtnParent = PanelTools.Find(this.Root, "MineName");
            mineName = PanelTools.Find<UILabel>(this.backBtnParent, "Name");
            shareBtn = PanelTools.Find(this.backBtnParent, "Share");
            shareBtn.SetActive(false);

            arrowLeft = PanelTools.Find(this.Root, "HuaDong/Zuo");
            arrowRight = PanelTools.Find(this.Root, "HuaDong/You");

            additionParent = PanelTools.Find(Root, "LabourAdd");
            labourName = PanelTools.Find<UILabel>(additionParent, "LabourName");
            additionIcon = PanelTools.Find<UISprite>(additionParent, "Num/Sprite");
            additionNum = PanelTools.Find<UILabel>(additionParent, "Num/Label");

            GameObject parent = PanelTools.Find(this.Root, "Kuang");
            itemCount = parent.transform.childCount;
            itemArray = new MineAfterItem[itemCount];
            // Children are named "1" to the child count, and the item under child "n" is stored at
            // index n-1.
            for (int i = 1; i <= itemCount; i++)
            {
                GameObject itemParent = PanelTools.Find(parent, i.ToString());
                GameObject itemGo = PanelTools.AddChild(itemParent, itemPrefab);
                MineAfterItem item = new MineAfterItem(itemGo);
                this.itemArray[i - 1] = item;
            }
            handGo=PanelTools.AddChild(parent, prefabs[2]);
            
            #endregion
            UIEventListener.Get(this.shareBtn).onClick = this.OnShareClick;
            UIEventListener.Get(this.chatBtn).onClick = this.OnChatClick;
            UIEventListener.Get(this.arrowLeft).onClick = this.OnArrowLeftClick;
            UIEventListener.Get(this.arrowRight).onClick = this.OnArrowRightClick;

            m_clostBtn = PanelTools.Find(Root, "BackButton");
            SetVisible(false);
        }
        private void Close()
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // The data and model are fetched again on every show. The items are positioned before
            // SetModelType resets the camera.
            this.mineData = DataManager.getMineData();
            this.mineModel = mineData.GetMineModel();
            InitItemPos();
            SetModelType();
            UpdateShow();
        }

        protected override void onHide()
        {
            // mineData is still null if the panel is hidden before it was ever shown.
            if (this.mineData != null)
            {
                this.mineData.HideMineModel();
            }
            HideHand();
            base.onHide();
        }

        public override void update()
        {
            if (this.utilsPart != null)
            {
                this.utilsPart.UpdateTime();
                this.utilsPart.Update(Time.deltaTime);
            }
        }
        #region 点击事件
        private void OnShareClick(GameObject go)
        {
            Debuger.Log("OnShareClick");
        }

        private void OnChatClick(GameObject go)
        {
            Debuger.Log("OnChatClick");
        }

        private void OnArrowLeftClick(GameObject go)
        {
            ChangePage(true);
        }

        private void OnArrowRightClick(GameObject go)
        {
            ChangePage(false);
        }

        private void ChangePage(bool preOrNext)
        {
            // true moves to the previous page (left arrow) and false to the next; the hand is
            // hidden because it points at a slot on the old page.
            mineData.GotoCaveArrow(preOrNext);
            HideHand();
        }
        #endregion

        /// <summary>
        /// 设置矿洞中模型的显示状态
        /// </summary>
        private void SetModelType()
        {
            this.mineModel.SetPanelType(MinePanelType.MainAfter);
        }

        /// <summary>
        /// <para>初始化每个矿脉的位置</para>
        /// <para>通过点击的icon位置通过摄像机，将模型位置投影到uicamera所在的平面即可</para>
        /// </summary>
        private void InitItemPos()
        {
            if (!isPosSetted)
            {
                for (int i = 0; i < itemArray.Length; i++)
                {
                    Vector3 pos = this.mineModel.GetAfterItemUIPos(i);

                    MineAfterItem item = this.itemArray[i];
                    item.SetPos(pos);
                }
                this.isPosSetted = true;
            }
        }

        /// <summary>
        /// 先显示特效，再显示名字特效
        /// </summary>
        public void UpdateShow()
        {
            // The page effect flag is cleared once used, so the effect plays once per page change.
            // While it plays, the name effect waits for EffectEndBack.
            if (this.mineData.m_bIsShowPageEffect)
            {
                this.ShowPageEffect();
                mineData.m_bIsShowPageEffect = false;
            }
            else if (this.canShowNameEffect)
            {
                UpdateNameEffect();
            }
            UpdateMineCaveName();
            UpdateLabourAdd();
            UpdateItem();
            UpdateHandShow();
            this.utilsPart.UpdateShow();
        }

        /// <summary>
        /// 翻页后需要显示的特效
        /// </summary>
        private void ShowPageEffect()
        {
            canShowNameEffect = false;
            UiDenseFog panel = PanelManage.me.GetPanel <UiDenseFog>(PanelID.FullScreenEffectPanel);
            panel.SetClick(EffectEndBack);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.FullScreenEffectPanel, null, true);
            // The full-screen panel is switched in before its effect is set, so the panel instance
            // already exists when it receives the name, the 2.1 value and the offset.
            panel.SetEffectName("Effects/Ui_Effects/", "UI_Effect_BattleInformations", 2.1f, new Vector3(110, 130, 0));
        }

        private void EffectEndBack()
        {
            canShowNameEffect = true;
            UpdateNameEffect();
        }

        /// <summary>
        /// 设置当前矿洞名
        /// </summary>
        private void UpdateMineCaveName()
        {
            mineName.text = this.mineData.GetMineCaveName();
        }


        /// <summary>
        /// 如果开采人数不少于3个，则显示杂工信息，否则不显示
        /// </summary>
        private void UpdateLabourAdd()
        {
            MineCave data=mineData.GetCaveNetData(mineData.mineAfterShowId );
            // The bonus block is hidden first, so it stays hidden when cave data is missing. It
            // shows only with a nonzero labourer id and at least three members, so two members
            // hide it even with a labourer.
            additionParent.SetActive(false);
            if (data != null)
            {
                int memberNum = data.MemberNum;
                long labourId = data.LabourId;
                string labourName = data.LabourName;
                if (labourId != 0 && memberNum >= 3)
                {
                    additionParent.SetActive(true);

                    this.labourName.text = labourName;
                    // The member count is followed directly by a localized string from the string
                    // table.
                    this.additionNum.text = memberNum+ Singleton<StringManager>.me.GetById(StringIndex.Name1558);
                    ParameterDef.SetIconAtlasAndIcon(this.additionIcon, DataMgr.DataManager.getMineData().GetAddIcon(memberNum),false);
                }
            }
        }

        /// <summary>
        /// 设置内部矿脉显示
        /// </summary>
        private void UpdateItem()
        {
            //矿洞杂工id，用于计算矿脉的额外加成
            MineCave cave=mineData.GetCaveNetData(mineData.mineAfterShowId );
            long caveLabourId=0L;
            if (cave != null)
            {
                caveLabourId = cave.LabourId;
            }
            // Models from the previous page are returned to the pool before new ones are spawned,
            // so turning pages does not pile models up.
            mineModel.ClearMineIcon();
            this.mineCaveDic = mineData.mineCaveDic;
            int mineCaveId = mineData.mineAfterShowId;
            int page = mineData.mineAfterShowPage;

            MineCaveConfigData caveData = Singleton<Table<MineCaveConfigData>>.me.GetById(mineCaveId);
            int[] mineIdArray = caveData.MineId;
            // Pages are one-based: with 5 slots, page 2 gives idIndex 5 and shows MineId[5] to
            // MineId[9]. The cave config must hold at least page × itemCount ids.
            int idIndex = (page - 1) * itemCount;
            for (int i = 0; i < itemCount; i++)
            {
                MineConfigData configData = Singleton<Table<MineConfigData>>.me.GetById(mineIdArray[i + idIndex]);
                MineAfterItem item = this.itemArray[i];
                item.SetActive(true);
                Net.Data.Mine data=null;
                if (this.mineCaveDic != null)
                {
                    // The mine is looked up by config id; a missing entry leaves data null, and
                    // the item is filled with no owner, a count of 0 and not owned.
                    this.mineCaveDic.TryGetValue(configData.Id, out data);
                }
                
                int num = 0;

                bool isMineOwner = false;
                if (data != null)
                {
                    // The count is the cave's member number only when the mine owner's labourer id
                    // equals the cave's labourer id, and 0 otherwise.
                    if (cave != null && data.MineOwner.LabourId == caveLabourId)
                    {
                        num = cave.MemberNum;
                    }
                    // The mine counts as the player's own when the owner's pid matches the
                    // signed-in player's.
                    if (data.MineOwner.Pid == Singleton<UserData>.me.player.User.Pid)
                    {
                        isMineOwner = true;
                    }
                }
                
                if (cave != null && data != null && data.MineOwner.LabourId == caveLabourId)
                {
                    num = cave.MemberNum;
                }

                item.SetMineData(configData, data, i, num, isMineOwner );
                // Model anchor i matches UI slot i, so each slot gets a 3D model of its mine's
                // quality.
                mineModel.SetAfterIcon(i, configData.MineQuality);
            }
            // The left arrow hides only on the first page of the first mine, and the right arrow
            // only on the last page of the last mine.
            arrowLeft.SetActive(!IsFirstMinePage(mineCaveId, page));
            arrowRight.SetActive(!IsLastMinePage(mineCaveId, page));
        }

        private bool IsFirstMinePage(int mineId, int page)
        {
            return this.mineData.IsFirstMine(mineId)&&mineData.IsPageFirst(page);
        }

        private bool IsLastMinePage(int mineId, int page)
        {
            return this.mineData.IsLastMine(mineId)&&mineData.IsPageLast(mineId, page);
        }
        
        private void UpdateHandShow()
        {
            // The hand index is one-based and 0 means no hand, so index 1 points at itemArray[0].
            // This method never hides the hand; HideHand does that.
            int index=mineData.m_iShowHandIndex;
            if (index > 0)
            {
                MineAfterItem item = this.itemArray[index-1];
                handGo.transform.position = item.GetWorldPos();
                handGo.SetActive(true);
            }
            
        }
        public void HideHand()
        {
            // Setting the shared index back to 0 stops the next UpdateShow from showing the hand
            // again.
            if (handGo.activeSelf)
            {
                this.handGo.SetActive(false);
            }
            if(mineData!=null)
            mineData.m_iShowHandIndex = 0;
        }

        /// <summary>
        /// 显示矿洞名
        /// </summary>
        private void UpdateNameEffect()
        {
            // The flag is consumed, so the name shows once per request. Any earlier effect object
            // is destroyed first, and the new one destroys itself when its alpha tween finishes.
            if (this.mineData.m_bShowNameEffect)
            {
                DestoryNameEffect();
                mineData.m_bShowNameEffect = false;
                nameEffectGo = PanelTools.AddChild(Root, nameEffectPrefab);
                UILabel label = nameEffectGo.GetComponent<UILabel>();
                label.text = mineData.GetMineCaveName();
                TweenAlpha tween = nameEffectGo.GetComponent<TweenAlpha>();
                tween.AddOnFinished(DestoryNameEffect);
            }
        }

        private void DestoryNameEffect()
        {
            GameObject.Destroy(nameEffectGo);
        }
    }
}
