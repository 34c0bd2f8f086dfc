/*
 * Shows the player's labour skills as a scrolling list with one row per skill type, and handles
 * changing the active skill and starting an upgrade. On show, it clears the rows left in the grid,
 * refreshes the header labels and requests "labour/getskills". The reply stores the player's skill
 * ids and experience, then builds the rows and sets their status. A change goes through
 * OnSkillChangeHandle, which hands OnSureChange to UiLabourSkillData; confirming sends
 * "labour/changeskill", and the reply moves the current marker between rows. An upgrade hides this
 * panel and LabourMainNew and opens LabourSkillUpPanel, and hiding this panel refreshes the
 * UiLabourMain panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Client;
using Client.Data;
using Common;
using Net;
using Net.Data;

namespace UI
{
    public class UiLabourSkill:PanelBase
    {
        private Labour labour;
        private LabourMember PlayerLabourData;

        private GameObject Grid;

        private GameObject UiLabourSkillPanel;
        private GameObject UiSkillItem;

        private GameObject skillButton;

        private SkillLabourData[] skillDataList;
        private List<UiLabourSkillItem> mSkillItemList;
        /// <summary>
        /// Cached list with one Level 0 table row per skill type; null makes the next SkillItemInit
        /// rebuild it from the table, which is what ClearSkillList does.
        /// </summary>
        private List<SkillLabourData> skillList;

        private const PanelID id = PanelID.LabourSkillPanel;

        private UIScrollView mScrollView;

        private SkillLabourData targetSkillData;

        private UILabel GongXianDu;
        private UILabel GongXianDuShu;
        private UILabel GongHuiDengJi;
        private UILabel GongHuiDengJiShu;
        private UILabel YanFaCiShu;
        private UILabel GongHuiBi;
        private UILabel GongHuiBiShu;
        private int SkillUpType;
        
        /// <summary>
        /// Row id of the active skill type, recorded before a change request so the reply handler
        /// can take the current marker off that row.
        /// </summary>
        private int oldSkill;

        private List<Vector3> posList;
        private int MaxLabourLevel = 10;
        public UiLabourSkill()
        { }

        public override string GetResPath()
        {
            return "UiLabourSkill.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourSkillPanel;
        }

        /// <summary>
        /// The prefab order matters: index 0 is the panel and index 1 is the row template that
        /// every UiLabourSkillItem clones.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            UiLabourSkillPanel = prefabs[0];
            UiSkillItem = prefabs[1];

            mSkillItemList = new List<UiLabourSkillItem>();

            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            Grid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find<UIScrollView>(Root,"ScrollViewBody/ScrollView");
            YanFaCiShu = PanelTools.FindChild<UILabel>(Root, "YanFaShu");
            GongHuiBi = PanelTools.FindChild<UILabel>(Root, "GongHuiBi");
            GongXianDu = PanelTools.FindChild<UILabel>(Root, "GongXianDu");
            GongHuiDengJi = PanelTools.FindChild<UILabel>(Root, "GongHuiDengJi");
            GongHuiDengJiShu = PanelTools.FindChild<UILabel>(Root, "GongHuiDengJiShu");
            GongHuiBiShu = PanelTools.FindChild<UILabel>(Root, "GongHuiBiShu");
            GongXianDuShu = PanelTools.FindChild<UILabel>(Root, "GongXianDuShu");
            posList = new List<Vector3>();
            SetVisible(false);
        }

        /// <summary>
        /// Linear search over the built rows by skill Type; returns the first match's data or null.
        /// </summary>
        private SkillLabourData IsExit(int type)
        {
            for (int i = 0; i < mSkillItemList.Count; i++)
            {
                if (mSkillItemList[i].mSkillData.Type == type)
                {
                    return mSkillItemList[i].mSkillData;
                }
            }
            return null;
        }

        public void ClearSkillList()
        {
            skillList = null;
        }

        /// <summary>
        /// Rebuilds the row objects from skillList against the player's current Labour data; the
        /// grid children must already be destroyed, which onShow does before requesting data.
        /// </summary>
        private void SkillItemInit()
        {
            mSkillItemList.Clear();
            if (skillList == null)
            {
                skillDataList = Table<SkillLabourData>.me.datas;
                skillList = new List<SkillLabourData>();
                for (int i = 0; i < skillDataList.Length; i++)
                {
                    // Only Level 0 rows are kept, so each skill type enters through its base row.
                    if (skillDataList[i] != null && skillDataList[i].Level == 0 &&IsExit(skillDataList[i].Type)==null)
                    {
                        skillList.Add(skillDataList[i]);
                    }
                }
            }
            SkillLabourData[] tmpSkillList = skillList.ToArray();
            Vector3 t = new Vector3(0.0f, 0.0f, 0.0f);
            // Where the player owns a type, the Skills map gives the id of the owned level row,
            // and that row replaces the base row inside the cached skillList, so it carries over
            // to later rebuilds until ClearSkillList.
            for (int i = 0; i < tmpSkillList.Length; i++)
            {
                //如果有就用最新的
                if (UserData.me.player.Labour.Skills.ContainsKey(tmpSkillList[i].Type))
                {
                    skillList[i] = Table<SkillLabourData>.me.GetById(UserData.me.player.Labour.Skills[tmpSkillList[i].Type]);
                }
                // Rows are laid out 115 units apart from y = 100; for example, i = 2 gives y =
                // -130.
                t.Set(20.0f, 100.0f - i * 115, 0.0f);
                posList.Add(new Vector3(t.x,t.y,t.z));
                LabourSkillItemStatus shu;
                // A row is current when its type equals LabourSkill; otherwise, the labour Level
                // is compared with the base row's LabourLevel requirement.
                if (UserData.me.player.Labour.LabourSkill == skillList[i].Type)
                {
                    shu = LabourSkillItemStatus.currentSkill;
                }
                else
                {
                    if (UserData.me.player.Labour.Level >= tmpSkillList[i].LabourLevel)
                        shu = LabourSkillItemStatus.Activated;
                    else
                    {
                        shu = LabourSkillItemStatus.NotActivated;
                    }
                }
                
                mSkillItemList.Add(new UiLabourSkillItem(Grid, UiSkillItem, skillList[i], t, UserData.me.player.Labour.Members[UserData.me.player.User.Pid].Profession, OnSkillChangeHandle, OnSkillUpgradekHandle, shu, MaxLabourLevel));
            }
        }

        /// <summary>
        /// Skills maps type to row id, so this gives the id of the active skill's owned row; the
        /// trailing 0 selects change mode.
        /// </summary>
        private void OnSkillChangeHandle(SkillLabourData skillItemData)
        {
            oldSkill = UserData.me.player.Labour.Skills[UserData.me.player.Labour.LabourSkill] ;
            targetSkillData = skillItemData;
            UiLabourSkillData.me.UpdateChangeSkillData(IsExit(UserData.me.player.Labour.LabourSkill), skillItemData,OnSureChange,0);
        }

        private void OnSureChange()
        {
            HttpMgr.me.SendMsg("labour/changeskill", OnChangeSkillHandle, false, UrlParam.GenParams("skill", targetSkillData.Type), UrlParam.GenParams("buy", 0));
        }
        

        /// <summary>
        /// ACK_LABOUR_SKILL gives the new active type in Id and the row id to mark current in
        /// Value; without it, olId stays oldSkill and the old row is marked current again.
        /// </summary>
        private void OnChangeSkillHandle(List<MsgData> jsonList)
        {
            int olId = oldSkill;
            for (int i = 0; i < jsonList.Count; i++)
            {
                int msgID = jsonList[i].MsgId;

                if (msgID == Convert.ToInt32(Net.MsgId.ACK_LABOUR_SKILL))
                {
                    LabourSkillChange skillChange = MsgJson.JsonDeserializeObject<LabourSkillChange>(jsonList[i].Data);
                    UserData.me.player.Labour.LabourSkill = skillChange.Id;
                    olId = skillChange.Value;
                }
            }

            for (int i = 0; i < mSkillItemList.Count; i++)
            {
                // Demoting comes before promoting, so if both ids match, the row ends up current.
                if (mSkillItemList[i].mSkillData.Id == oldSkill)
                {
                    mSkillItemList[i].itemStatus = LabourSkillItemStatus.Activated;
                }
                
                if (mSkillItemList[i].mSkillData.Id == olId)
                {
                    mSkillItemList[i].itemStatus = LabourSkillItemStatus.currentSkill;
                }
                mSkillItemList[i].UpdateSkillItemShow();
            }
            UpdateLabelShow();
            SortItemByStatus();
        }

        /// <summary>
        /// Stores the chosen row for the upgrade panel, then hides this panel and the LabourMainNew
        /// panel before switching.
        /// </summary>
        private void OnSkillUpgradekHandle(SkillLabourData skillData)
        {
            UiLabourSkillData.me.UpdateUpSkillData(skillData);
            SetVisible(false);
            PanelManage.me.getPanelById(PanelID.LabourMainNew).SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourSkillUpPanel, null, true);
        }

        protected override void onHide()
        {
            base.onHide();
            UiLabourMain skillPanel = PanelManage.me.GetPanel<UiLabourMain>(PanelID.LabourPanel);
            skillPanel.UpdateUiFromLabour();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        /// <summary>
        /// Each depth step puts the scroll view above the panel background; old rows are destroyed
        /// here because SkillItemInit only adds new ones.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();

            mDepthCount += 1;
            GameUIManager.me.SetUIPanelDepth(UiLabourSkillPanel.gameObject);

            mDepthCount += 1;
            GameUIManager.me.SetUIPanelDepth(mScrollView.gameObject);
            int count = Grid.transform.childCount;
            for (int i = count - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(Grid.transform.GetChild(i).gameObject);
            }
            UpdateLabelShow();
            SendServerGetData();
        }

        private void SendServerGetData()
        {
            HttpMgr.me.SendMsg("labour/getskills", OnOpenPanelSkillHandle, false);
        }

        /// <summary>
        /// Only the ACK_LABOUR_SKILLS message triggers the rebuild; the player data must be stored
        /// first because SkillItemInit and UpdateItemByStatus read it.
        /// </summary>
        private void OnOpenPanelSkillHandle(List<MsgData> jsonList)
        {
            for (int i = 0; i < jsonList.Count; i++)
            {
                if (jsonList[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_SKILLS))
                {
                    LabourSkillOpen skillOpen = MsgJson.JsonDeserializeObject<LabourSkillOpen>(jsonList[i].Data);
                    UserData.me.player.Labour.Skills = skillOpen.IDs;
                    UserData.me.player.Labour.SkillsExp = skillOpen.Exps;
                    SkillItemInit();
                    UpdateItemByStatus();
                    SortItemByStatus();
                    mScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Reads only cached player data, so it is also called after a change reply to update the
        /// coin, experience and level figures.
        /// </summary>
        private void UpdateLabelShow()
        {
            YanFaCiShu.text = UiLabourSkillData.me.GetDailyUpSkillTime().ToString();
            GongHuiBi.text = Singleton<StringManager>.me.GetById(StringIndex.Name49);
            GongHuiBiShu.text = UserData.me.player.Labour.Coin.ToString();
            GongXianDu.text = Singleton<StringManager>.me.GetById(StringIndex.Name25);
            GongXianDuShu.text = UserData.me.player.Labour.Exp.ToString();
            GongHuiDengJi.text = Singleton<StringManager>.me.GetById(StringIndex.Name50);
            GongHuiDengJiShu.text = UserData.me.player.Labour.Level.ToString();
        }

        private void SortItemByStatus()
        {
        }

        /// <summary>
        /// A row that failed the level check is still shown as activated when its type already
        /// appears in the player's Skills map.
        /// </summary>
        private void UpdateItemByStatus()
        {
            for (int i = 0; i < mSkillItemList.Count; i++)
            {
                if (mSkillItemList[i].itemStatus == LabourSkillItemStatus.NotActivated)
                {
                    if (UserData.me.player.Labour.Skills.Keys.Contains(mSkillItemList[i].mSkillData.Type))
                    {
                        mSkillItemList[i].itemStatus = LabourSkillItemStatus.Activated;
                        mSkillItemList[i].UpdateSkillItemShow();
                    }
                }
            }
        }

    }
}
