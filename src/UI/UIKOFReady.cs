/*
 * Runs the pre-battle screen of a three-versus-three match: the player's three ready cards and
 * models on the left, the opponent's three on the right, and both sides' name, level, head icon
 * and frame. Initimp looks up every widget once, pushes the side groups outward on screens that
 * are not normal, wires the start button and subscribes to grid drag-drop events. Each onShow
 * rebuilds both sides from the KOF data and starts a 15-second countdown that update ticks. When
 * the countdown reaches zero it calls the same handler as the start button. m_bIsCanIntobattle
 * lets the fight request go out only once per showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net.Data;
using BattleClient;
using SLG;
using Client.Data;

namespace UI
{
    public class UIKOFReady : PanelBase
    {
        const PanelID id = PanelID.KOFReadyPanel;
        /// <summary>
        /// 预置物体
        /// </summary>
        private GameObject m_gPrefabItem;
        /// <summary>
        /// 模型控制组件
        /// </summary>
        private List<UiKofModel> m_models;
        /// <summary>
        /// 卡牌列表
        /// </summary>
        private List<GameObject> SelfUpGridCard;
        /// <summary>
        /// 卡牌列表
        /// </summary>
        private List<GameObject> TargetUpGridCard;

        /// <summary>
        /// Placeholder children named "1" to "3" under SelfContent; the card object built for slot
        /// i copies the local position of entry i.
        /// </summary>
        private List<GameObject> SelfUpGridCardPos;
        /// <summary>
        /// 卡牌列表
        /// </summary>
        private List<GameObject> TargetUpGridCardPos;

        private GameObject SelfContent;
        private GameObject TargetContent;
        private GameObject pDragContain;
        /// <summary>
        /// Time.unscaledTime taken in onShow; because the countdown uses unscaled time, changing
        /// Time.timeScale neither slows nor stops it.
        /// </summary>
        private float StartCountDownTime;
        private UILabel m_countDown;
        /// <summary>
        /// Becomes true once the fight request has been sent in this showing; it blocks further
        /// clicks and stops the countdown in update, and onShow clears it.
        /// </summary>
        private bool m_bIsCanIntobattle;
        //已方信息
        private UILabel SelfName, SelfLevel, SelfVip;
        private UISprite SelfHead, SelfHeadBox;
        //敌方信息
        private UILabel TargetName, TargetLevel, TargetVip;
        private UISprite TargetHead, TargetHeadBox;
        //开始战斗按钮
        private GameObject m_objKaiShiButton;
        private BoxCollider m_colliderKaishi;

        public override string GetResPath()
        {
            return "UiKOF/UiKOFPrepare.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.KOFReadyPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_models = new List<UiKofModel>();
            SelfUpGridCard = new List<GameObject>();
            TargetUpGridCard = new List<GameObject>();
            SelfUpGridCardPos = new List<GameObject>();
            TargetUpGridCardPos = new List<GameObject>();
            // The second loaded prefab is the card item cloned for every slot, so prefabs must
            // hold at least two entries.
            m_gPrefabItem = prefabs[1];
            pDragContain = PanelTools.FindChild(Root, "DragAndDropPanel");

            for (int i = 1; i <= 3; i++)
            {
                m_models.Add(PanelTools.Find<UiKofModel>(Root, "AnchorLeft/model/UiModel_" + i));
            }
            for (int i = 4; i <= 6; i++)
            {
                m_models.Add(PanelTools.Find<UiKofModel>(Root, "AnchorRight/model/UiModel_" + i));
            }

            //已方阵容显示
            SelfContent = PanelTools.Find(Root, "AnchorLeft/WoFang/ZhenRong");
            for (int i = 1; i <= 3; i++)
            {
                SelfUpGridCardPos.Add(PanelTools.FindChild(SelfContent, i.ToString()));
            }

            TargetContent = PanelTools.Find(Root, "AnchorRight/DiFang/ZhenRong");
            for (int i = 1; i <= 3; i++)
            {
                TargetUpGridCardPos.Add(PanelTools.FindChild(TargetContent, i.ToString()));
            }

            m_countDown = PanelTools.Find<UILabel>(Root, "Time/Num");

            // Name, level and head widgets sit on the parent of the ZhenRong node, not on ZhenRong
            // itself.
            SelfName = PanelTools.FindChild<UILabel>(SelfContent.transform.parent.gameObject, "Name");
            SelfLevel = PanelTools.FindChild<UILabel>(SelfContent.transform.parent.gameObject, "Lv");
            SelfHead = PanelTools.Find<UISprite>(SelfContent.transform.parent.gameObject, "TouXiang/Icon");
            SelfHeadBox = PanelTools.Find<UISprite>(SelfContent.transform.parent.gameObject, "TouXiang/Kuang");
            TargetName = PanelTools.FindChild<UILabel>(TargetContent.transform.parent.gameObject, "Name");
            TargetLevel = PanelTools.FindChild<UILabel>(TargetContent.transform.parent.gameObject, "Lv");
            TargetHead = PanelTools.Find<UISprite>(TargetContent.transform.parent.gameObject, "TouXiang/Icon");
            TargetHeadBox = PanelTools.Find<UISprite>(TargetContent.transform.parent.gameObject, "TouXiang/Kuang");
            m_objKaiShiButton = PanelTools.FindChild(Root, "KaiShiButton");
            m_colliderKaishi = m_objKaiShiButton.GetComponent<BoxCollider>();

            if (ParameterDef.IsNormalScreen())
            {

            }
            else
            {
                // On screens other than the normal size, the left model group, its ShuZi group and
                // its picture move 60 units left, and the right ones move 60 units right,
                // spreading the two sides apart.
                GameObject AnchorLeft = PanelTools.Find(Root, "AnchorLeft/model");
                if (AnchorLeft != null)
                {
                    Vector3 target = AnchorLeft.transform.localPosition;
                    target.x -= 60f;
                    AnchorLeft.transform.localPosition = target;

                    GameObject AnchorLeftNameAndLevel = PanelTools.Find(Root, "AnchorLeft/WoFang/ShuZi");
                    Vector3 Posion = AnchorLeftNameAndLevel.transform.localPosition;
                    Posion.x -= 60f;
                    AnchorLeftNameAndLevel.transform.localPosition = Posion;

                    GameObject AnchorLeftName = PanelTools.Find(Root, "AnchorLeft/TuPian");
                    Vector3 Left = AnchorLeftName.transform.localPosition;
                    Left.x -= 60f;
                    AnchorLeftName.transform.localPosition = Left;
                }
                GameObject AnchorRight = PanelTools.Find(Root, "AnchorRight/model");
                if (AnchorRight != null)
                {
                    Vector3 target = AnchorRight.transform.localPosition;
                    target.x += 60f;
                    AnchorRight.transform.localPosition = target;

                    GameObject AnchorRightNameAndLevel = PanelTools.Find(Root, "AnchorRight/ShuZi");
                    Vector3 Posion = AnchorRightNameAndLevel.transform.localPosition;
                    Posion.x += 60f;
                    AnchorRightNameAndLevel.transform.localPosition = Posion;

                    GameObject AnchorRightName = PanelTools.Find(Root, "AnchorRight/TuPian");
                    Vector3 Left = AnchorRightName.transform.localPosition;
                    Left.x += 60;
                    AnchorRightName.transform.localPosition = Left;
                }

            }

            UIEventListener.Get(m_objKaiShiButton).onClick = OnStartFightHandle;
            // OnGridDrogLaterUpdate then runs on every GridDragDrop event, including ones raised
            // while this panel is hidden.
            GlobalEventSet.SubscribeEvent(eEventType.GridDragDrop, OnGridDrogLaterUpdate, -1);
            // The panel starts hidden, and its content is filled in only by onShow.
            SetVisible(false);
        }

        /// <summary>
        /// The first call sends the fight request, disables the start collider and has
        /// ResetReadyButtion re-enable it 2 seconds later; the flag stays true, so later clicks or
        /// an expired countdown return at once. update passes null for go, which this method does
        /// not read.
        /// </summary>
        private void OnStartFightHandle(GameObject go)
        {
            if (m_bIsCanIntobattle)
                return;

            m_bIsCanIntobattle = true;
            m_colliderKaishi.enabled = false;
            DataMgr.DataManager.getKofData().FightToServer();
            Game.Ins.InvokeFun(ResetReadyButtion, 2f);
        }

        private void ResetReadyButtion()
        {
            m_colliderKaishi.enabled = true;
        }

        /// <summary>
        /// Does work only while the panel is visible: it redraws the player's slots, plays a sound
        /// and switches the three left models to the cards now in ReadyCards order. It returns true
        /// every time.
        /// </summary>
        private bool OnGridDrogLaterUpdate(SLG.EventArgs msg)
        {
            if (this.IsVisible())
            {
                UpdateUpGridHero();
                AudioManager.me.Play("Audios/ui/U_0041");
                var readyData = DataMgr.DataManager.getKofData().GetKofData;
                // ReadyCards must hold at least three entries, with index i driving model i.
                m_models[0].SwitchModel(CardList.me.GetSingleCard(readyData.ReadyCards[0]).GetModelName());
                m_models[1].SwitchModel(CardList.me.GetSingleCard(readyData.ReadyCards[1]).GetModelName());
                m_models[2].SwitchModel(CardList.me.GetSingleCard(readyData.ReadyCards[2]).GetModelName());
            }
            return true;
        }

        /// <summary>
        /// For each of the three slots, a nonzero card id fills SelfUpGridCard[i] and writes the
        /// slot index into the item's id; zero marks an empty slot, which is reset and loses
        /// dragging. SetSelfGridItem must have built the three objects first.
        /// </summary>
        private void UpdateUpGridHero()
        {
            for (int i = 0; i < 3; i++)
            {
                if (UserData.me.player.Kof.ReadyCards[i] != 0)
                {
                    Client.Data.Card card = CardList.me.GetSingleCard(UserData.me.player.Kof.ReadyCards[i]);
                    SelfUpGridCard[i].GetComponent<UIGrid1Item>().id = i;
                    InitUpGrid(card, SelfUpGridCard[i], true);
                }
                else
                {
                    InitUpGrid(null, SelfUpGridCard[i], false);
                }
            }
        }

        /// <summary>
        /// When showOrHide is true, gridCard must not be null because its data.Type is read. The
        /// drag flag changes only on objects that carry UiKofGridDragDropItem, and SetSelfGridItem
        /// adds that only to the player's slots.
        /// </summary>
        private void InitUpGrid(Client.Data.Card gridCard, GameObject go, bool showOrHide)
        {
            var item= go.GetComponent<UIGrid1Item>();
            if (showOrHide)
            {
                if (go.GetComponent<UiKofGridDragDropItem>())
                {
                    go.GetComponent<UiKofGridDragDropItem>().IsDragDrop = true;
                }
                item.Card = gridCard;
                item.Type = gridCard.data.Type;
                item.SetShow(gridCard, false, false, true);

            }
            else
            {
                if (go.GetComponent<UiKofGridDragDropItem>())
                {
                    go.GetComponent<UiKofGridDragDropItem>().IsDragDrop = false;
                }
                item.ResetForDrag(false);
            }
        }

        /// <summary>
        /// Destroys the previous slot objects, then builds three fresh copies of the card prefab at
        /// 0.58 scale on the placeholder positions. Each gets a drop surface and a drag item that
        /// clones itself on drag, so the player can rearrange the lineup. Because onShow calls this
        /// every time, the old copies are cleared first and do not pile up.
        /// </summary>
        private void SetSelfGridItem()
        {
            PanelTools.DestroyGameObject(SelfUpGridCard);
            SelfUpGridCard.Clear();
            for (int i = 0; i < 3; i++)
            {
                GameObject go = PanelTools.AddChild(SelfContent, m_gPrefabItem);
                go.transform.localScale = new Vector3(0.58f, 0.58f, 0.58f);
                go.name = "herocard" + i;
                go.transform.localPosition = SelfUpGridCardPos[i].transform.localPosition;
                UIGrid1Item card = go.GetComponent<UIGrid1Item>();
                card.ResetForDrag(false);
                card.SetCLickBattle(false, 0);
                go.AddComponent<ExampleDragDropSurface>();
                UiKofGridDragDropItem item = go.AddComponent<UiKofGridDragDropItem>();
                item.cloneOnDrag = true;
                item.IsClick = true;
                SelfUpGridCard.Add(go);
            }

        }

        /// <summary>
        /// Builds a display-only Card for each opponent slot from the server battle cache: quality,
        /// star and level come from the target entry, and the static data is looked up by Id in the
        /// card table. An Id of zero marks an empty slot.
        /// </summary>
        private void UpdateTargetUpGridHero()
        {
            for (int i = 0; i < 3; i++)
            {
                if (DataMgr.DataManager.getKofData().mKofReadyData.PvpCache.Target[i].Id != 0)
                {
                    Client.Data.Card targetCard = new Client.Data.Card();
                    targetCard.card = new Net.Data.Card();
                    targetCard.card.Quality = DataMgr.DataManager.getKofData().mKofReadyData.PvpCache.Target[i].Quality;
                    targetCard.card.Star = DataMgr.DataManager.getKofData().mKofReadyData.PvpCache.Target[i].Star;
                    targetCard.card.Level = DataMgr.DataManager.getKofData().mKofReadyData.PvpCache.Target[i].Level;
                    targetCard.data = Singleton<Table<CardTableData>>.me.GetById(DataMgr.DataManager.getKofData().mKofReadyData.PvpCache.Target[i].Id);
                    TargetUpGridCard[i].GetComponent<UIGrid1Item>().id = i;
                    InitUpGrid(targetCard, TargetUpGridCard[i], true);
                }
                else
                {
                    InitUpGrid(null, TargetUpGridCard[i], false);
                }
            }
        }

        /// <summary>
        /// Builds the opponent's slots the same way as SetSelfGridItem but adds no drag or drop
        /// components, so these cards cannot be moved.
        /// </summary>
        private void SetTargetGridItem()
        {
            PanelTools.DestroyGameObject(TargetUpGridCard);
            TargetUpGridCard.Clear();
            for (int i = 0; i < 3; i++)
            {
                GameObject go = PanelTools.AddChild(TargetContent, m_gPrefabItem);
                go.transform.localScale = new Vector3(0.58f, 0.58f, 0.58f);
                go.name = "tarHerocard" + i;
                go.transform.localPosition = TargetUpGridCardPos[i].transform.localPosition;

                UIGrid1Item card = go.GetComponent<UIGrid1Item>();
                card.ResetForDrag(false);
                card.SetCLickBattle(false, 0);
                TargetUpGridCard.Add(go);
            }

        }

        /// <summary>
        /// The order matters: SetSelfGridItem must run before UpdateUpGridHero, and
        /// SetTargetGridItem before UpdateTargetUpGridHero, because the update methods index the
        /// lists those calls fill.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            m_bIsCanIntobattle = false;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(pDragContain);
            // The drag container gets its panel depth set, and its child nodes are removed before
            // this showing's slots are built.
            ParameterDef.RemoveChildrenNodes(pDragContain);
            StartCountDownTime = Time.unscaledTime;

            #region Self
            Net.Data.Kof readyData = DataMgr.DataManager.getKofData().GetKofData;
            m_models[0].SwitchModel(CardList.me.GetSingleCard(readyData.ReadyCards[0]).GetModelName());
            m_models[1].SwitchModel(CardList.me.GetSingleCard(readyData.ReadyCards[1]).GetModelName());
            m_models[2].SwitchModel(CardList.me.GetSingleCard(readyData.ReadyCards[2]).GetModelName());

            #endregion

            #region Target
            KofReady readyTarget = DataMgr.DataManager.getKofData().mKofReadyData;
            PVPServerBattleData targetDataServer = readyTarget.PvpCache;
            // Opponent models come from the raw server card ids through GetServerCardModelName, so
            // Target must hold at least three entries.
            m_models[3].SwitchModel(GetServerCardModelName(targetDataServer.Target[0]));
            m_models[4].SwitchModel(GetServerCardModelName(targetDataServer.Target[1]));
            m_models[5].SwitchModel(GetServerCardModelName(targetDataServer.Target[2]));

            #endregion
            //显示昵称
            SelfName.text = UserData.me.player.User.Nick;
            //显示等级
            SelfLevel.text = UserData.me.player.TeamLevel.ToString();
            ParameterDef.SetHeadAtlasAndIcon(SelfHead, UserData.me.GetHeadPort());
            SelfHeadBox.spriteName = UserData.me.GetFrameHead(UserData.me.player.User.Frame);
            TargetName.text = readyTarget.Target.Nick;
            TargetLevel.text = readyTarget.Target.Level.ToString();
            ParameterDef.SetHeadAtlasAndIcon(TargetHead, UserData.me.GetHeadPort(readyTarget.Target.Head));
            TargetHeadBox.spriteName = UserData.me.GetFrameHead(readyTarget.Target.Frame);

            //自己阵容
            SetSelfGridItem();
            UpdateUpGridHero();
            //敌人阵容
            SetTargetGridItem();
            UpdateTargetUpGridHero();

            // Re-enables the start collider, which a click in an earlier showing may have left
            // disabled.
            ResetReadyButtion();
        }

        public override void update()
        {
            if (!m_bIsCanIntobattle)
            {
                // Convert.ToInt32 rounds to the nearest whole number. For example, 3.4 s elapsed
                // gives 15 - 3.4 = 11.6, which shows as 12. At 14.6 s, 0.4 rounds to 0 and the
                // fight starts, about half a second before a full 15 s.
                int second = Convert.ToInt32(15f - (Time.unscaledTime - StartCountDownTime));
                if (second <= 0f)
                {
                    OnStartFightHandle(null);
                }
                string readyReadyText;
                // Values under 10 get a leading zero, so 7 shows as "07" and the last frame shows
                // "00". After that the flag stops further updates.
                if (second < 10)
                    readyReadyText = "0" + second.ToString();
                else
                    readyReadyText = second.ToString();

                m_countDown.text = readyReadyText;
            }
        }

        /// <summary>
        /// Looks up the card table row for the server card's Id and passes that row's Id and its
        /// first ModelName entry to UiCardData to get the model to show.
        /// </summary>
        private string GetServerCardModelName(BattleClient.BattleServerCard cardServer)
        {
            CardTableData card = Singleton<Table<CardTableData>>.me.GetById(cardServer.Id);
            return UiCardData.me.GetCardModelName(card.Id, card.ModelName[0]);
        }

    }
}
