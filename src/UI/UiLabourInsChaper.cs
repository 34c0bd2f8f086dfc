/*
 * Drives the main screen of the labour instance chapter. It shows the remaining challenge count,
 * the chapter name, four boss checkpoints, accumulated damage, and the next damage reward icon.
 * onShow asks the server to open the chapter, and UpdateUI redraws when the reply arrives.
 * Clicking an open checkpoint stores its boss id and sends a battle request. On a reply without
 * error, this panel hides and the description panel is shown for that checkpoint. CheckPointItem
 * wraps one checkpoint object and chooses its locked, in-progress or killed look from the player's
 * boss HP data.
 */
using Client;
using Client.Data;
using Common;
using DataMgr;
namespace UI
{
    using System.Collections.Generic;
    using Net;
    using LabourMember = Net.Data.LabourMember;
    using StringIndex = global::StringIndex;
    using StringManager = global::StringManager;
    using UnityEngine;

    public class UiLabourInsChaper : PanelBase
    {
        private UILabel mTimes;
        private UILabel chapter;
        private UISlider mDamage;
        private UILabel mDamageLabel;
        private UISprite bossIcon;
        private UISprite mKuang;
        private UISprite mDi;
        const PanelID id = PanelID.LabourInsChapter;
        /// <summary>
        /// Four checkpoint slots, bound to the root children named "1" to "4".
        /// </summary>
        CheckPointItem[] mPointItem = new CheckPointItem[4];
        public UiLabourInsChaper()
        {
        }
        public override string GetResPath()
        {
            return "UiLabourInstanceMain.prefab";
        }
       
        public override PanelID GetPanelID()
        {
            return PanelID.LabourInsChapter;
        }
        protected override void Initimp(System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
        {
            bossIcon = PanelTools.Find<UISprite>(Root, "TuBiao/Icon");
            mKuang = PanelTools.Find<UISprite>(Root, "TuBiao/Kuang");
            mDi = PanelTools.Find<UISprite>(Root, "TuBiao/Di");
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            mDamage = PanelTools.Find<UISlider>(Root, "ShuChuShangHai");
            chapter = PanelTools.Find<UILabel>(Root, "Name");
            mTimes = PanelTools.Find<UILabel>(Root, "TiaoZhanCiShu");
            mDamageLabel = PanelTools.Find<UILabel>(Root, "ShuChuShangHai/Label");

            UIEventListener.Get(PanelTools.Find(Root, "ChongZhiButton")).onClick = OnResetFuben;
            UIEventListener.Get(PanelTools.Find(Root, "ShangHaiButton")).onClick = HarmRanking;
            UIEventListener.Get(PanelTools.Find(Root, "ShenQingButton")).onClick = ApplySpoils;
            UIEventListener.Get(PanelTools.Find(Root, "ChaKanButton")).onClick = CheckTheReward;

            for (int i = 0; i < mPointItem.Length; i++)
            {
                // The child names "1" to "4" double as boss indexes: OnChapterClick parses the
                // name, and mBossId - 1 picks the slot back.
                mPointItem[i] = new CheckPointItem(PanelTools.Find(Root, (i + 1).ToString()));
            }
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            // Nothing is drawn until the reply arrives, because UpdateUI is passed as the
            // callback.
            DataManager.getLabourData().SendLabourChapterOpen(UpdateUI, DataManager.getLabourData().mOpenId - 300);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // Switches to GainPanel in the main scene only when this panel was opened from it.
            if (DataManager.getGainData().m_panelType != PanelFromType.Null && GameData.m_curPanelId == DataManager.getGainData().m_panelId)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GainPanel, GameData.MainSceneName);
            }
        }
        public void UpdateUI(List<MsgData> msgdata)
        {
            int openId = DataManager.getLabourData().mOpenId;
            // Remaining count = 2 + extra times - times used today; for example, 1 extra and 2
            // used gives 1. With no entry for the chapter, none are counted as used.
            if (Singleton<UserData>.me.player.Labour.InstanceData.DailyTimes.ContainsKey(openId - 300))
            {
                mTimes.text = StringManager.me.GetById(StringIndex.Name843) + (2 + Singleton<UserData>.me.GetRelationExtTimes(3) - Singleton<UserData>.me.player.Labour.InstanceData.DailyTimes[openId - 300]);
            }
            else
            {
                mTimes.text = StringManager.me.GetById(StringIndex.Name843) + (2 + Singleton<UserData>.me.GetRelationExtTimes(3));
            }
           
            // The chapter table is keyed by mOpenId itself, while player data is keyed by mOpenId
            // - 300.
            InstanceChapterData data = Table<InstanceChapterData>.me.GetById(openId);
            chapter.text = data.Desc + " " + data.Name;
            for (int i = 0; i < mPointItem.Length; i++)
            {
                // Checkpoint ids run consecutively from data.Start, so slot i gets Start + i.
                mPointItem[i].UpdateUi(data.Start + i, OnChapterClick, i);
            }
            UpdateLeiJiDam();
        }

        public void UpdateLeiJiDam()
        {
            // Reward rows are keyed mOpenId * 100 + tier (tiers 1 to 6), and tier 6 supplies the
            // total damage the bar measures against.
            LabourDamageRewardData data = Table<LabourDamageRewardData>.me.GetById(DataManager.getLabourData().mOpenId*100+6);
            long need = data.NeedDamage;
            long curHadDam = 0;
            if (Singleton<UserData>.me.player.Labour.InstanceData.Damage.ContainsKey(DataManager.getLabourData().mOpenId-300))
            {
                curHadDam = Singleton<UserData>.me.player.Labour.InstanceData.Damage[DataManager.getLabourData().mOpenId-300];
            }
            mDamage.value = (float)curHadDam / (float)need;
            mDamageLabel.text = curHadDam + "/" + need;

            UpdateGetReward();
        }

        void UpdateGetReward()
        {
            int count = 0;
            int iId =0;
            // Finds the first of six tiers not yet reached. For example, if tiers 1 and 2 are
            // reached but 3 is not, count is mOpenId*100+3. If all six are reached, it stays at
            // tier 6.
            for (int i = 0; i < 6; i++)
            { 
                LabourDamageRewardData data = Table<LabourDamageRewardData>.me.GetById(DataManager.getLabourData().mOpenId * 100 + i + 1);
                if (!DataManager.getLabourData().IsReach(data.NeedDamage))
                {
                    count = DataManager.getLabourData().mOpenId * 100 + i + 1;
                    break;
                }
                count = DataManager.getLabourData().mOpenId * 100 + i + 1;
            }
            iId = count;
            Item item = DataManager.getLabourData().getItem(iId);
            UpdateItemIcon(item);
        }
        private void UpdateItemIcon(Item mItem)
        {
            ParameterDef.SetItemAtlasAndIcon(bossIcon, mItem.item.Icon,false);
            mKuang.spriteName = CardUtils.getQualityBoxName(mItem.item.Quality);
            mDi.spriteName = GameData.m_BgQuality[mItem.item.Quality - 1];
        }
        void OnResetFuben(GameObject go)
        {
            if (Singleton<UserData>.me.player.Labour.Members.ContainsKey(Singleton<UserData>.me.player.User.Pid))
            {
                LabourMember mlmem = Singleton<UserData>.me.player.Labour.Members[Singleton<UserData>.me.player.User.Pid];
                // Only members with profession 1 or 2 get the reset confirmation; everyone else,
                // including a player missing from Members, sees the Name844 tip.
                if (mlmem.Profession == 2 || mlmem.Profession == 1)
                {
                    PanelManage.me.ShowCommonTips_3(StringManager.me.GetById(StringIndex.Name853), ErrorID.Def, SendResetMsg, null, true);
                    return;
                }
            }
            PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name844), ErrorID.Def);
        }


        void SendResetMsg()
        {
            // The reset reply reuses UpdateUI, so the screen redraws from the new state.
            DataManager.getLabourData().SendLabourReset(UpdateUI, DataManager.getLabourData().mOpenId - 300);
        }

        void HarmRanking(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsRank);
        }

        void ApplySpoils(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBooty);
        }
        void CheckTheReward(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsPersonalRew);
        }

        void OnChapterClick(GameObject go)
        {
            // The boss index comes from the clicked object's name, "1" to "4".
            DataManager.getLabourData().mBossId = int.Parse(go.name);
            // The battle request carries type 3, the chapter as mOpenId - 300, and the boss index.
            HttpMgr.me.SendMsg("labour/iembattle", ChapterDecOpenHandle, false, Net.UrlParam.GenParams("type", 3), Net.UrlParam.GenParams("cid", DataManager.getLabourData().mOpenId - 300),
                Net.UrlParam.GenParams("index", DataManager.getLabourData().mBossId));
        }
        void ChapterDecOpenHandle(List<MsgData> jsonList)
        {
            // Any ACK_ERROR in the reply stops here and leaves this panel showing.
            for (int i = 0; i < jsonList.Count; i++)
            {
                if (jsonList[i].MsgId == Net.Convert.MsgId2Int(MsgId.ACK_ERROR))
                {
                    return;
                }
            }
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsDesc);
            // mBossId - 1 turns the boss index back into the slot, and that slot is handed to the
            // description panel.
            PanelManage.me.GetPanel<UiLabourInsDesc>(PanelID.LabourInsDesc).UpdateUI(mPointItem[DataManager.getLabourData().mBossId - 1]);
        }
    }

    /// <summary>
    /// Wraps one checkpoint object, holding its id, its predecessor's id and its HP values for
    /// drawing the progress bar.
    /// </summary>
    public class CheckPointItem
    {
        public int id;
        public int lastId;
        public UISlider progress;
        private GameObject killed;
        private GameObject noOpen;
        private UITexture m_Tex;
        private GameObject mGa;
        /// <summary>
        /// mLeftHp and mMaxHp persist between UpdateUi calls, so a boss missing from bossToalHp
        /// keeps its previous values.
        /// </summary>
        private long mLeftHp;
        private long mMaxHp;
        public CheckPointItem(GameObject go)
        {
            progress = PanelTools.Find<UISlider>(go, "JinDu");
            killed = PanelTools.Find(go, "YiJiSha");
            noOpen = PanelTools.Find(go, "WeiKaiQi");
            m_Tex = PanelTools.Find<UITexture>(go, "Tu");
            mGa = go;
        }
        public void UpdateUi(int id,UIEventListener.VoidDelegate c,int index)
        {
            // Picks the texture number from the hundreds digit of id and the slot. For example, id
            // 1203 in slot 2 gives (2 - 1) * 4 + 2 + 1 = 7, which loads "FuBenTu07".
            int pictureId = ((id % 1000) / 100 - 1) * 4 + index + 1;
            Debuger.Log("id:" + id + "图片id:" + pictureId);
            string str = "FuBenTu" + string.Format("{0:D2}",pictureId);
            ResourceManager.me.SetTexture(m_Tex, "UiTexUseCode/Labour/FuBenTu/"+str,str);
            this.id = id;
            // An id ending in 1 has no predecessor, and lastId 0 marks it as always open.
            if (id % 10 != 1)
            {
                lastId = id - 1;
            }
            else
            {
                lastId = 0;
            }
            bool preIsOpen =false ;
            bool tongGuan = false;
            if (DataManager.getLabourData().bossToalHp.ContainsKey(id))
            {
                // Both values start at the full HP, so the bar reads 0 until player HP data lowers
                // mLeftHp.
                mLeftHp = (long)DataManager.getLabourData().bossToalHp[id];
                mMaxHp = mLeftHp; 
            }
            if (lastId != 0)
            {
                // The predecessor counts as cleared only if it appears in BossesHp with 0 HP; a
                // missing entry keeps this checkpoint locked.
                if (Singleton<UserData>.me.player.Labour.Instance.BossesHp.ContainsKey(lastId))
                {
                    if (Singleton<UserData>.me.player.Labour.Instance.BossesHp[lastId] == 0)
                    {
                        preIsOpen = true;
                    }
                }
            }
            else
            {
                preIsOpen = true;
            }
            // HP 0 marks the boss as killed; a non-zero entry becomes the remaining HP.
            if (Singleton<UserData>.me.player.Labour.Instance.BossesHp.ContainsKey(id))
            {
                if (Singleton<UserData>.me.player.Labour.Instance.BossesHp[id] == 0)
                {
                    tongGuan = true;
                }
                else
                {
                    mLeftHp = Singleton<UserData>.me.player.Labour.Instance.BossesHp[id];
                }
            }
            UpdateEvent(preIsOpen,tongGuan,c);
        }

        void UpdateEvent(bool isOpen,bool isTongGuan,UIEventListener.VoidDelegate c)
        {
            // All three states are hidden first, then at most one is shown, so an earlier state
            // never stays visible.
            noOpen.SetActive(false);
            progress.gameObject.SetActive(false);
            killed.SetActive(false);
            if (isOpen)
            {
               
                if (isTongGuan)
                {
                    killed.SetActive(true);
                    progress.value = 1f;
                    UIEventListener.Get(mGa).onClick = OnYiJiShaClick;
                }
                else
                {
                    progress.gameObject.SetActive(true);
                    UIEventListener.Get(mGa).onClick = c;
                    // The bar shows damage dealt; for example, 30 left of 120 gives 1 - 0.25 =
                    // 0.75.
                    progress.value =1f- (float)mLeftHp / (float)mMaxHp;
                    Debuger.Log((float)mLeftHp + "/" + (float)mMaxHp + "/" + (1f - (float)mLeftHp / (float)mMaxHp));
                    // Values above 0.98 but below 1 are capped at 0.99, so a live boss never shows
                    // a full bar; for example, 0.995 becomes 0.99.
                    if (progress.value != 1 && progress.value > 0.98f)
                    {
                        progress.value = 0.99f;
                    }
                }
            }
            else
            {
                noOpen.SetActive(true);
                UIEventListener.Get(mGa).onClick = OnWeiKaiQiClick;
            }
        }

        void OnWeiKaiQiClick(GameObject go)
        {
            PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name845),ErrorID.Def);
        }
        void OnYiJiShaClick(GameObject go)
        {
            PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name846),ErrorID.Def);
        }
    }
}
