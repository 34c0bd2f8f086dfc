/*
 * Reveals the rewards of a treasure dig or claim one at a time. OnRollCardBack fills the shared
 * reward data from the server messages and makes the panel visible. onShow hides the pooled item
 * views, destroys the previous quality effects and calls ShowReward, which lays out one pooled
 * view per drop entry on a five-column grid and starts the first fly-in. Each finished fly-in adds
 * a quality effect where needed and starts the next, and the OK button appears after the last one.
 * onHide removes the tween components so that reused views start clean.
 */
using System.Collections.Generic;
using Client;
using Client.Data;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
    public class UiLabourTreasureCallReward : PanelBase
    {
        private const PanelID id = PanelID.LabourTreasureCallReward;

        public UILabel buttonname;
        public UILabel clickbuttonname;
        public GameObject m_okBtn;
        private GameObject m_callBtn;
        private GameObject mItem;
        private GameObject mItemParent;

        /// <summary>
        /// Quality effects spawned during the current showing; they are destroyed at the next
        /// onShow.
        /// </summary>
        private List<GameObject> m_effectes = new List<GameObject>();

        private GameObject m_effectBlue;
        private GameObject m_effectPurple;
        private GameObject m_effectOrange;
        private GameObject m_effectBlueStartAnimation;
        private bool isClose = false;
        private GameObject m_BiaoTiObj;
        private UILabel mBtnLbl;
        private UILabel mCoinLbl;
        private GameObject m_glowGo;
        private UISprite m_Icontype;
        /// <summary>
        /// Index of the item currently animating, shared by ExecAnimation, OnAnimationBack and
        /// DelayExec.
        /// </summary>
        private int m_indexLoop;
        /// <summary>
        /// Pool of item views, reused by index across showings and never shrunk.
        /// </summary>
        private List<GameObject> items = new List<GameObject>();
        private bool m_bIsStartCardRoll = false;
        private int m_times;
        private int m_type;
        private GameObject m_vipCallPanel;

        private string[] buttonsname = new string[] {"ButtonAC1", "Button2AC", "ButtonAC2", "ButtonAC3", "ButtonAC4"};
        /// <summary>
        /// Target local position of each item view, one per drop entry.
        /// </summary>
        private List<Vector3> TargetPos = new List<Vector3>();


        public UiLabourTreasureCallReward()
        {

        }

        public override string GetResPath()
        {
            return "UiCallReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourTreasureCallReward;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the item view template, prefabs 2 to 4 are the effects for quality 3,
            // 4 and 5, and prefabs[5] is the glow.
            mItem = prefabs[1];
            m_effectBlue = prefabs[2];
            m_effectPurple = prefabs[3];
            m_effectOrange = prefabs[4];

            m_effectBlueStartAnimation = prefabs[5];

            m_vipCallPanel = PanelTools.FindChild(Root, "DiTu");
            m_vipCallPanel.SetActive(false);
            items.Clear();
            TargetPos.Clear();
            m_effectes.Clear();

            mItemParent = PanelTools.FindChild(Root, "Items");
            m_Icontype = PanelTools.Find<UISprite>(Root, "Label/IconTepy");
            mBtnLbl = PanelTools.Find(Root, "Acbuttons/ZhaoHuan/Label").GetComponent<UILabel>();
            mCoinLbl = PanelTools.Find(Root, "Label").GetComponent<UILabel>();
            m_okBtn = PanelTools.Find(Root, "Acbuttons/QueDing");
            m_callBtn = PanelTools.Find(Root, "Acbuttons/ZhaoHuan");
            m_BiaoTiObj = PanelTools.FindChild(Root, "BiaoTi");
            UIEventListener.Get(m_okBtn).onClick = OnButtonQueDing;
            m_okBtn.transform.localPosition = new Vector3(0, m_okBtn.transform.localPosition.y, 0);
            if (buttonsname != null)
            {
            }
            m_BiaoTiObj.SetActive(false);
            mCoinLbl.gameObject.SetActive(false);
            m_okBtn.SetActive(false);
            m_callBtn.SetActive(false);
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            m_bIsStartCardRoll = false;
            m_okBtn.SetActive(false);
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetActive(false);
            }
            
            PanelTools.DestroyGameObject(m_effectes);
            m_effectes.Clear();
            onAimationFinish();
            if (m_glowGo == null)
            {
                // The glow is created once and then reused for every item.
                m_glowGo = PanelTools.AddChild(mItemParent, m_effectBlueStartAnimation);
            }
            m_glowGo.SetActive(false);
        }

        public void setState(bool b)
        {
            isClose = b;
        }

     
        public void OnButtonQueDing(GameObject go)
        {
            SetVisible(false);
        }

        public void OnRollCardBack(List<MsgData> jsonData)
        {
            m_bIsStartCardRoll = false;
            // The reward data is filled before the panel is made visible, so the layout built on
            // show reads this batch.
            DataMgr.DataManager.getLabourTreaCallData().OnGetReward(jsonData);
            SetVisible(true);
        }



        /// <summary>
        /// Starts the fly-in of the item at m_indexLoop. The item begins at scale zero with its
        /// white mask showing, and three tween components are added fresh. Only the move tween
        /// reports back, through OnAnimationBack.
        /// </summary>
        private void ExecAnimation()
        {
            items[m_indexLoop].transform.localScale = Vector3.zero;
            items[m_indexLoop].GetComponent<BagItem>().WhiteMask.SetActive(true);
            EffectMoveTween move = items[m_indexLoop].AddComponent<EffectMoveTween>();
            EffectRotateTween rotate = items[m_indexLoop].AddComponent<EffectRotateTween>();
            EffectScaleTween scale = items[m_indexLoop].AddComponent<EffectScaleTween>();
            move.gameObject.SetActive(true);
            move.Onback = OnAnimationBack;
            move.Init(TargetPos[m_indexLoop]);
            AudioManager.me.Play("Audios/ui/U_0027", AudioManager.ChannelName.TiShi);
        }
        private void OnAnimationBack(GameObject go)
        {
            // Quality 3, 4 and 5 each get their own effect at the item's target position; other
            // qualities get none. The glow is switched off and on again to restart it at the new
            // spot.
            BagItem barItem = go.GetComponent<BagItem>();
            if (barItem.ItemData.item.Quality == 3)
            {
                m_glowGo.SetActive(false);
                m_glowGo.SetActive(true);
                m_glowGo.transform.localPosition = TargetPos[m_indexLoop];

                GameObject effectBlue = PanelTools.AddChild(mItemParent, m_effectBlue);
                effectBlue.transform.localPosition = TargetPos[m_indexLoop];
                effectBlue.GetComponent<UIWidget>().depth = 1;
                m_effectes.Add(effectBlue);

            }
            if (barItem.ItemData.item.Quality == 4)
            {
                m_glowGo.SetActive(false);
                m_glowGo.SetActive(true);
                m_glowGo.transform.localPosition = TargetPos[m_indexLoop];
                GameObject effectPurple = PanelTools.AddChild(mItemParent, m_effectPurple);
                effectPurple.transform.localPosition = TargetPos[m_indexLoop];
                effectPurple.GetComponent<UIWidget>().depth = 1;
                m_effectes.Add(effectPurple);
            }
            if (barItem.ItemData.item.Quality == 5)
            {

                m_glowGo.SetActive(false);
                m_glowGo.SetActive(true);
                m_glowGo.transform.localPosition = TargetPos[m_indexLoop];
                GameObject effectOrange = PanelTools.AddChild(mItemParent, m_effectOrange);
                effectOrange.transform.localPosition = TargetPos[m_indexLoop];
                effectOrange.GetComponent<UIWidget>().depth = 1;
                m_effectes.Add(effectOrange);
            }
            DelayExec();
        }
        /// <summary>
        /// Chains the fly-ins; after the last index, the OK button is shown instead.
        /// </summary>
        public void DelayExec()
        {
            m_indexLoop++;
            if (m_indexLoop < TargetPos.Count)
            {
                ExecAnimation();
            }
            else
            {
                m_okBtn.SetActive(true);
            }
        }

        /// <summary>
        /// Pressing shows a tip and releasing hides it. A card entry with count 1 gets the card tip
        /// with the card's level; anything else gets the item tip.
        /// </summary>
        private void onRewardPressHandle(GameObject go, bool b)
        {
            BagItem barItem = go.GetComponent<BagItem>();
            if (barItem.ItemData.IsCard && barItem.ItemData.count == 1)
            {
                UiHeadTips tips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
                if (b)
                {
                    CardTableData card = Singleton<Table<CardTableData>>.me.GetById(barItem.ItemData.item.Id);
                    tips.Display(card, card.Level, go,120);
                }
                else
                {
                    tips.Hide();
                }
            }
            else
            {
                UiItemTips tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
                if (b)
                {
                    // Shows the bag count minus this reward's count; for example, 12 in the bag
                    // and 5 received shows 7. It shows 0 when the item is not in the bag.
                    int count = 0;
                    if (UserData.me.player.Bag.Item.ContainsKey(barItem.ItemData.item.Id))
                    {
                        count = UserData.me.player.Bag.Item[barItem.ItemData.item.Id] - barItem.ItemData.count;
                    }
                    tips.Display(count,barItem.ItemData.item, go, 0, 40);
                }
                else
                {
                    tips.Hide();
                }
            }
        }

        public void ShowReward()
        {
            TargetPos.Clear();
            Vector3 pos;
            // A single reward starts below the center with the parent at the origin. Several
            // rewards start lower right, while the parent shifts left and up.
            if (DataMgr.DataManager.getLabourTreaCallData().mDropItem.Count == 1)
            {
                pos = new Vector3(0, -153, 0);
                mItemParent.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                pos = new Vector3(250, -261, 0);
                mItemParent.transform.localPosition = new Vector3(-250, 100, 0);
            }
            for (int i = 0; i < DataMgr.DataManager.getLabourTreaCallData().mDropItem.Count; i++)
            {
                GameObject go = GetPoolObject(i);
                if (go == null)
                {
                    go = PanelTools.AddChild(mItemParent, mItem);
                    items.Add(go);
                }
                go.SetActive(false);

                // Five per row, 120 units apart, with rows going down from y 30; index 7 targets
                // (240, -90).
                TargetPos.Add(new Vector3((i % 5) * 120, 30 - (i / 5) * 120, 0));
                // Every view starts at the shared start point and flies to its own target.
                go.transform.localPosition = pos;
                BagItem item = go.GetComponent<BagItem>();

                item.InitShow(DataMgr.DataManager.getLabourTreaCallData().mDropItem[i], true, BagItem.BagItemPanelType.Default);
                UIEventListener.Get(go).onPress = onRewardPressHandle;
            }
            m_indexLoop = 0;
            ExecAnimation();
        }

        private void onAimationFinish()
        {
            initReward();
            m_BiaoTiObj.SetActive(true);
        }

        private void initReward()
        {
            ShowReward();
        }

        /// <summary>
        /// Returns the pooled view at index, or null when the pool is not yet that large.
        /// </summary>
        public GameObject GetPoolObject(int index)
        {
            if (index < items.Count)
            {
                return items[index];
            }
            return null;
        }

        protected override void onHide()
        {
            base.onHide();
            // Item tips opened by a press are hidden along with this panel.
            PanelManage.me.getPanelById(PanelID.ItemTips).SetVisible(false);
            for (int i = 0; i < items.Count; i++)
            {
                EffectMoveTween move = items[i].GetComponent<EffectMoveTween>();
                if (move != null)
                {
                    move.DestroySelf();
                }
                EffectRotateTween rotate = items[i].GetComponent<EffectRotateTween>();
                if (rotate != null)
                {
                    rotate.DestroySelf();
                }
                EffectScaleTween scale = items[i].GetComponent<EffectScaleTween>();
                if (scale != null)
                {
                    scale.DestroySelf();
                }
            }
        }
    }
}
