/*
 * Holds the client-side labour state and exchanges it with the server. The request methods post an
 * HttpMgr message to a "labour/..." route and name a handler. Each handler walks the returned
 * MsgData list, matches MsgId values, deserializes the JSON payload and writes it into
 * Singleton<UserData>.me.player.Labour or into this object's fields, then refreshes panels through
 * PanelManage and Game.Ins. Some requests leave state for their replies, such as mAction from
 * GetLabourChange and m_curApplylabourId with isSearch for the apply reply, so a second request
 * sent before the first reply changes what the first handler reads. Init must run before the
 * collection fields are used. The red-point checks only read the stored Labour record, while the
 * instance region builds drops, boss lists and reward items from static tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DataMgr;
using Net;
using BattleClient;
using Net.Data;
using UI;

namespace Client.Data
{
    public partial class LabourData
    {
        public const int SYSTEM_REF_ID = 17;
        public bool isNotGuanLi = true;
        public int lv;
        public string nick;
        public string zhiwu;
        public string icon;
        public long time;
        public byte ifOnLine;
        public long pid;
        /// <summary>
        /// Working copy of the treasure dig log. LabourOpenDataOpenMerge rebuilds it from the
        /// player's TreasureDigLog, and UpdateDigLog writes it back as an array, so changes made
        /// here reach the player record only after UpdateDigLog runs.
        /// </summary>
        public List<int> digVectors;
        public LabourList mLabourList = null;
        public List<LabourMember> LabourMemList = null;
        /// <summary>
        /// Rows of the last labour list page received. OnlabourOpenHandle sets it to an empty list
        /// instead of null when the reply carries no Labours, and OnLabourApplyHandler sets Sign to
        /// 1 on the row whose ID matches the applied id.
        /// </summary>
        public List<LabourListItem> m_labourList;
        public int _index = 0;
        public long mWorshipPid = 0;
        public int mPage = 0;
        /// <summary>
        /// mCountPage and mCurPage are copied from PageCount and CurPage of each ACK_LABOUR_LIST
        /// reply that OnlabourOpenHandle handles.
        /// </summary>
        public int mCountPage = 0;
        public int mCurPage = 0;
        /// <summary>
        /// Result of the last search reply. OnLabourApplyHandler reads it instead of m_labourList
        /// while isSearch is true, so it must be set before an apply is sent in search mode.
        /// </summary>
        public LabourList mSearchLabour;
        public int ShopRefJifen;
        

        /// <summary>
        /// Id sent by the last GetLabourApply call. The apply handler uses it to find which list
        /// row to mark as applied, so it only matches the latest request.
        /// </summary>
        private int m_curApplylabourId;

        /// <summary>
        /// Action code of the last GetLabourChange call. It is kept after the reply, so
        /// OnlabourOpenHandle keeps refreshing the labour panel whenever it is above zero.
        /// </summary>
        private int mAction;
        /// <summary>
        /// Hour of day that CalcTime uses as the shop refresh boundary, compared against whole
        /// hours only.
        /// </summary>
        private int nTimeRefresh = 21;

        #region party_instance
        /// <summary>
        /// Chooses whether an apply reply updates mSearchLabour or m_labourList.
        /// </summary>
        public bool isSearch;
        public List<int> insId;
        /// <summary>
        /// Total monster HP per monster group id, filled by GetToalHp for each instance chapter
        /// found by GetIds.
        /// </summary>
        public Dictionary<int, float> bossToalHp;
        /// <summary>
        /// When true, the next OnlabourOpenHandle call refreshes the labour panel and then clears
        /// this flag.
        /// </summary>
        public bool isJiangji;
        public LabourInstanceChapter mInsChapterData;
        /// <summary>
        /// Open instance id. IsReach subtracts 300 from it to get the key into the instance damage
        /// dictionary.
        /// </summary>
        public int mOpenId;
        public int mBossId;
        public BootyDetailData bootyData;
        /// <summary>
        /// 是否是会长
        /// </summary>
        public bool isHuiZhang = false;

        /// <summary>
        /// Items a chapter can drop, keyed by item id, rebuilt from scratch by each GetDropItem
        /// call.
        /// </summary>
        public Dictionary<int, Item> DropItems;
        public List<LabourInstanceOrder> logData;
        public List<DamageData> mDamageData;
        /// <summary>
        /// Nonzero monster ids from the M1 to M6 slots of one monster group, in slot order, rebuilt
        /// by GetEnemyId.
        /// </summary>
        public List<int> bossIds;

        public class BootyDetailData
        {
            public int id;
            public int index;
        }

        public long maxDamage;
        #endregion
        #region init
        /// <summary>
        /// Leaves every collection field null; Init has to run before GetIds, UpdateLabourMemList,
        /// GetDropItem or GetEnemyId, which use them without null checks.
        /// </summary>
        public LabourData()
        {
            
        }
        /// <summary>
        /// Replaces every collection with a new empty one. Calling it again drops cached data such
        /// as insId, which lets GetIds rebuild its cache.
        /// </summary>
        public void Init()
        {
            digVectors = new List<int>();
            LabourMemList = new List<LabourMember>();
            bossToalHp = new Dictionary<int, float>();
            DropItems = new Dictionary<int, Item>();
            mDamageData = new List<DamageData>();
            m_labourList = new List<LabourListItem>();
            insId = new List<int>();
            bootyData = new BootyDetailData();
            logData = new List<LabourInstanceOrder>();
            bossIds = new List<int>();
        }
        #endregion
        #region LabourOpen
        /// <summary>
        /// 更新挖宝记录
        /// </summary>
        public void UpdateDigLog()
        {
            // ToArray makes a new array, so later edits to digVectors are not seen by the player
            // record until this runs again.
            Singleton<UserData>.me.player.Labour.TreasureDigLog = digVectors.ToArray();
        }
        /// <summary>
        /// Builds the list of instance chapter ids once. Each chapter with Type 3 in the
        /// InstanceChapterData table is added, and its monster HP totals are cached. The list is
        /// then ordered with the Utils.fubenid comparer.
        /// </summary>
        public void GetIds()
        {
            // The non-empty list acts as the "already built" flag. Without this guard a second
            // call would call GetToalHp again and Dictionary.Add would throw on keys that already
            // exist.
            if (insId.Count > 0)
            {
                return;
            }
            ArrayList arr = Singleton<Table<InstanceChapterData>>.me.GetAllData();
            for (int i = 0; i < arr.Count; i++)
            {
                InstanceChapterData data = arr[i] as InstanceChapterData;
                // Only chapters whose Type is 3 are kept; all other rows in the table are ignored.
                if (data.Type == 3)
                {
                    insId.Add(data.Id);
                    GetToalHp(data);
                }
            }
            insId.Sort(Utils.fubenid);
        }
        /// <summary>
        /// Caches the total HP of each monster group in the chapter's Start to End range. Both ends
        /// are included.
        /// </summary>
        private void GetToalHp(InstanceChapterData data)
        {
            // len is End minus Start and the loop runs while j <= len. For Start 5 and End 7, len
            // is 2 and keys 5, 6 and 7 are stored.
            for (int j = 0, len = data.End - data.Start; j <= len; j++)
            {
                float result = Formula.GetAllHpByMonstergroups(data.Start + j);
                Debuger.Log(data.Start + j + "/" + result);
                // Dictionary.Add throws if a group id is already a key, which happens when two
                // chapter ranges overlap.
                bossToalHp.Add(data.Start + j, result);
            }
        }
        /// <summary>
        /// 战团开启
        /// </summary>
        /// <param name="page"></param>
        public void GetLabourOpenMsg(int page)
        {
            // A request for page 0 also resets the creat panel's page counter, so the panel shows
            // the first page when the list reply arrives.
            if (page == 0)
            {
                PanelManage.me.GetPanel<UiLabourCreat>(PanelID.LabourCreatPanel).mPage = 0;
            }
            // The reply can carry both the player's labour record and a labour list page;
            // OnlabourOpenHandle handles both.
            HttpMgr.me.SendMsg("labour/open", OnlabourOpenHandle, false, UrlParam.GenParams("page", page));
        }

        /// <summary>
        /// Keeps client-held values when a fresh labour record arrives. Each listed field is copied
        /// from the current record onto the incoming one before the incoming one replaces it, so
        /// the server copy does not reset them. Fields not listed come from the incoming record.
        /// </summary>
        public void LabourOpenDataOpenMerge(LabourOpen labourOpen)
        {
            Net.Data.Labour curlabour = Singleton<UserData>.me.player.Labour;
            labourOpen.Labour.Coin = curlabour.Coin;
            labourOpen.Labour.Shop = curlabour.Shop;
            labourOpen.Labour.LabourSkill = curlabour.LabourSkill;
            labourOpen.Labour.DailyWorship = curlabour.DailyWorship;
            labourOpen.Labour.DailySkillDevTimes = curlabour.DailySkillDevTimes;
            labourOpen.Labour.IsGetTreasure = curlabour.IsGetTreasure;
            labourOpen.Labour.DailyDigBuyTimes = curlabour.DailyDigBuyTimes;
            labourOpen.Labour.DailyDigTimes = curlabour.DailyDigTimes;
            labourOpen.Labour.InstanceData = curlabour.InstanceData;
            labourOpen.Labour.Instance = curlabour.Instance;
            labourOpen.Labour.TreasureDigLog = curlabour.TreasureDigLog;
            labourOpen.Labour.WorshipIncome = curlabour.WorshipIncome;
            labourOpen.Labour.MyExp = curlabour.MyExp;
            // This save runs before labourBitSet is copied, so the bit set carried over is the one
            // on the current record after the save.
            Singleton<UserData>.me.SerializationLabourToBytes();
            labourOpen.Labour.labourBitSet = curlabour.labourBitSet;
            // Rebuilt from the current record's TreasureDigLog. A null log makes the List
            // constructor throw ArgumentNullException.
            digVectors = new List<int>(curlabour.TreasureDigLog);
            // From here on the incoming object is the player's labour record; references to the
            // old record held elsewhere no longer see updates.
            Singleton<UserData>.me.player.Labour = labourOpen.Labour;
        }
        /// <summary>
        /// Handles the open reply. ACK_LABOUR merges the record, rebuilds the member list, updates
        /// red points and saves. ACK_LABOUR_LIST stores the page rows and page counts and refreshes
        /// the creat panel. Both can appear in one reply.
        /// </summary>
        void OnlabourOpenHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR))
                {
                    LabourOpen labourOpen = MsgJson.JsonDeserializeObject<LabourOpen>(listData[i].Data);
                    LabourOpenDataOpenMerge(labourOpen);
                    // The main panel's labour red point is refreshed only when that panel is
                    // visible and the merged record has a Treasure.
                    if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel) && Singleton<UserData>.me.player.Labour.Treasure != null)
                    {
                        PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).RefLabourRedPoint();
                    }
                    UpdateLabourMemList();
                    PanelManage.me.GetPanel<UiLabourMainNewPanel>(PanelID.LabourMainNew).CheckRedPoint();
                    #region data save
                    Singleton<UserData>.me.SerializationLabourToBytes();
                    #endregion
                }
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_LIST))
                {
                    mLabourList = MsgJson.JsonDeserializeObject<LabourList>(listData[i].Data);
                    // A missing Labours list becomes an empty list, so readers of m_labourList
                    // never see null from this path.
                    if (mLabourList.Labours != null)
                        m_labourList = mLabourList.Labours;
                    else
                        m_labourList = new List<LabourListItem>();
                    mCountPage = mLabourList.PageCount;
                    PanelManage.me.GetPanel<UiLabourCreat>(PanelID.LabourCreatPanel).countPage = mLabourList.PageCount;
                    mCurPage = mLabourList.CurPage;
                    PanelManage.me.GetPanel<UiLabourCreat>(PanelID.LabourCreatPanel).ShowYeShu();
                    PanelManage.me.GetPanel<UiLabourCreat>(PanelID.LabourCreatPanel).UpdateUiFromLabour();
                }
            }
            // Runs once after all messages. mAction is never cleared here, so after any
            // GetLabourChange with an action above zero, every later open reply also refreshes the
            // labour panel.
            if (mAction > 0 || isJiangji)
            {
                PanelManage.me.GetPanel<UiLabourMain>(PanelID.LabourPanel).UpdateUiFromLabour();
                isJiangji = false;
            }
        }
        /// <summary>
        /// 更新战团成员的信息集合
        /// </summary>
        public void UpdateLabourMemList()
        {
            // The old list is cleared and then replaced by a new sorted list, so a caller still
            // holding the old reference sees an empty list.
            LabourMemList.Clear();
            foreach (LabourMember labourList in Singleton<UserData>.me.player.Labour.Members.Values)
            {
                LabourMemList.Add(labourList);
            }
            LabourMemList = UpdateLabourMemListTrue(LabourMemList);
        }
        /// <summary>
        /// Bubble sort on a copy by Profession, highest first. It swaps only when the left value is
        /// strictly lower, so members with equal Profession keep their order. For professions 0, 2
        /// and 1 the passes give 2, 1, 0.
        /// </summary>
        private List<LabourMember> UpdateLabourMemListTrue(List<LabourMember> src)
        {
            LabourMember[] tempArr = src.ToArray();
            for (int i = 0; i < tempArr.Length - 1; i++)
            {
                for (int j = 0; j < tempArr.Length - 1 - i; j++)
                {
                    if (tempArr[j].Profession < tempArr[j + 1].Profession)
                    {
                        LabourMember temp = tempArr[j];
                        tempArr[j] = tempArr[j + 1];
                        tempArr[j + 1] = temp;
                    }
                }
            }
            List<LabourMember> list = new List<LabourMember>();
            foreach (var Data in tempArr)
            {
                list.Add(Data);
            }
            return list;
        }
        #endregion

        #region LabourManager
        /// <summary>
        /// 战团申请
        /// </summary>
        /// <param name="id"></param>
        public void GetLabourAddMsg(int id)
        {
            // The id goes out as the "pid" parameter of the add request.
            HttpMgr.me.SendMsg("labour/add", OnLabourAddHandle, false, UrlParam.GenParams("pid", id));
        }
        /// <summary>
        /// Handles the reply to an add (accept) request. ACK_LABOUR_ADDMEM puts the new member into
        /// the labour's Members and removes it from the applicant list. ACK_LABOUR_REFUSE removes
        /// the applicant and shows a tip. After the loop the red points on both management panels
        /// are always rechecked.
        /// </summary>
        void OnLabourAddHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_ADDMEM))
                {
                    LabourApply labourAdd = MsgJson.JsonDeserializeObject<LabourApply>(listData[i].Data);
                    // Dictionary.Add throws if that pid is already a member.
                    Singleton<UserData>.me.player.Labour.Members.Add(labourAdd.Mem.Pid, labourAdd.Mem);
                    DataManager.getLabourApplyListData().applyerDic.Remove((int)labourAdd.Mem.Pid);
                    // When the last applicant on the page is gone and the page is not the first,
                    // the apply panel steps back one page. For example, page 2 with no applicants
                    // left becomes page 1. The clamp keeps the page at 0 or above.
                    if (DataManager.getLabourApplyListData().applyerDic.Count < 1 && PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage != 0)
                    {
                        PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage -= 1;
                        if (PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage < 0)
                        {
                            PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage = 0;
                        }
                    }
                    UpdateLabourMemList();
                    PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).UpdateUiFromLabour();
                    PanelManage.me.GetPanel<UiLabourMain>(PanelID.LabourPanel).UpdateUiFromLabour();
                }
                // The same reply can refuse instead of add; this path removes the applicant by the
                // reply's Id and shows a common tip without touching Members.
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_REFUSE))
                {
                    LabourRefuse labourOpen = MsgJson.JsonDeserializeObject<LabourRefuse>(listData[i].Data);
                    DataManager.getLabourApplyListData().applyerDic.Remove(labourOpen.Id);
                    if (DataManager.getLabourApplyListData().applyerDic.Count < 1 && PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage != 0)
                    {
                        PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage-=1;
                        if (PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage <0)
                        {
                            PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage = 0;
                        }
                    }
                    PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).UpdateUiFromLabour();
                    PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name11), ErrorID.Def);
                }
            }
            PanelManage.me.GetPanel<UiLabourMgr>(PanelID.LabourMgrPanel).CheckRedPoint();
            PanelManage.me.GetPanel<UiLabourMain>(PanelID.LabourPanel).CheckRedPoint();
        }
        /// <summary>
        /// 人员管理
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        public void GetLabourChange(long id, int type)
        {
            // Stored for OnLabourChangeHandler, which uses it to decide which panels to hide.
            mAction = type;
            HttpMgr.me.SendMsg("labour/changemem", OnLabourChangeHandler, false, UrlParam.GenParams("pid", id), UrlParam.GenParams("action", type));
        }
        /// <summary>
        /// Applies a member change from ACK_LABOUR_MANAGE. The result State picks the branch: Elder
        /// sets the member's profession, Marshal swaps it with the current Marshal, and Resign
        /// clears the player's labour id and name. After the loop it always reloads page 0 of the
        /// open data and refreshes the member panel.
        /// </summary>
        void OnLabourChangeHandler(List<MsgData> listData)
        {
            byte originalState = 0;
            Dictionary<long, LabourMember> labourPlayerList = Singleton<UserData>.me.player.Labour.Members;
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_MANAGE))
                {
                    LabourChangemem labourMgr = MsgJson.JsonDeserializeObject<LabourChangemem>(listData[i].Data);
                    // Action 2 hides the member and management panels whatever State the reply
                    // carries.
                    if (mAction == 2)
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourMgrMemberPanel, null, true);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourMgrPanel, null, true);
                    }
                    // Elder, Marshal and Resign are handled; any other State changes no
                    // profession.
                    if (labourMgr.State ==(int) LabourState.Elder)
                    {
                        // Indexed by the pid field, not by the id sent in the request, so pid must
                        // already hold the target member's pid. A missing key throws
                        // KeyNotFoundException.
                        labourPlayerList[pid].Profession = (byte)labourMgr.State;
                    }
                    else if (labourMgr.State ==(int) LabourState.Marshal)
                    {
                        // The target's old profession goes to the first member found as Marshal,
                        // then the target becomes Marshal. If the target had profession 1, the
                        // former Marshal ends with profession 1.
                        originalState = labourPlayerList[pid].Profession;
                        foreach (LabourMember player in labourPlayerList.Values)
                        {
                            if (player.Profession == (byte)LabourState.Marshal)
                            {
                                player.Profession = originalState;
                                break;
                            }
                        }
                        labourPlayerList[pid].Profession = (byte)labourMgr.State;
                    }
                    else if (labourMgr.State == (int)LabourState.Resign)
                    {
                        // Skips the panel hiding when action 2 has already done it.
                        if (mAction != 2)
                        {
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourMgrMemberPanel, null, true);
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourMgrPanel, null, true);
                        }
                        // Id 0 and an empty name are the "not in a labour" state that the
                        // red-point checks and GetLabourInfo test for.
                        Singleton<UserData>.me.player.Labour.Id = 0;
                        Singleton<UserData>.me.player.Labour.Name = string.Empty;
                    }
                }
            }
            // Reloads the labour record from the server so the local changes above are replaced by
            // server data.
            GetLabourOpenMsg(0);
            PanelManage.me.GetPanel<UiLabourMember>(PanelID.LabourMgrMemberPanel).UpdateUiFromLabour();
            //更新主面板帮会成员数量
            ObserverEvent.SendEvent(SLG.eEventType.SystemLabourMessage, new ObserverEventArgs());
        }
        /// <summary>
        /// （更改）基础设置
        /// </summary>
        /// <param name="iconValue"></param>
        /// <param name="requireValue"></param>
        public void GetLabourSet(int iconValue,int requireValue,int lvLimit)
        {
            // Sent as "icon", "require" and "lvllimit" query parameters.
            HttpMgr.me.SendMsg("labour/baseset", OnLabourBasesetHandler, false, UrlParam.GenParams("icon", iconValue), UrlParam.GenParams("require", requireValue), UrlParam.GenParams("lvllimit", lvLimit));
        }
        void OnLabourBasesetHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_SET))
                {
                    LabourSet labourSet = MsgJson.JsonDeserializeObject<LabourSet>(listData[i].Data);
                    // The reply reuses generic field names: Id holds the icon, Changed the join
                    // requirement and Value the level limit.
                    Singleton<UserData>.me.player.Labour.Icon = labourSet.Id;
                    Singleton<UserData>.me.player.Labour.Require = (byte)labourSet.Changed;
                    Singleton<UserData>.me.player.Labour.LvlLimit = labourSet.Value;
                }
            }
            // Runs even when no ACK_LABOUR_SET message was found, so the record is reloaded either
            // way.
            GetLabourOpenMsg(0);
        }
        #endregion

        #region LabourCreate
        /// <summary>
        /// 新建工会界面中点击加入某个工会的方法
        /// </summary>
        /// <param name="id"></param>
        /// <param name="require"></param>
        public void JoinGonghuiStyle(int id,int require)
        {
            Debuger.Log("当前的公会ID为:" + Singleton<UserData>.me.player.Labour.Id);
            Debuger.Log("当前的公会ID为:" + Singleton<UserData>.me.player.Labour.LvlLimit);
            // Requirements 0 and 1 both send the apply when the level check passes, 2 only shows a
            // tip, and any other value does nothing.
            switch (require)
            {
                case 0:
                    // Compares the player's TeamLevel with LvlLimit on the player's own current
                    // labour record. A failed check sends nothing and shows nothing.
                    if (Singleton<UserData>.me.player.TeamLevel >= Singleton<UserData>.me.player.Labour.LvlLimit)
                    {
                        GetLabourApply(id);
                    }
                    break;
                case 1:
                    if (Singleton<UserData>.me.player.TeamLevel >= Singleton<UserData>.me.player.Labour.LvlLimit)
                    {
                        GetLabourApply(id);
                    }
                    break;
                case 2:
                    // No request is sent for requirement 2.
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name16), 2);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 申请加入战团事件
        /// </summary>
        /// <param name="id"></param>
        void GetLabourApply(int id)
        {
            // Saved so the reply handler can find the row for this id.
            m_curApplylabourId = id;
            HttpMgr.me.SendMsg("labour/apply", OnLabourApplyHandler, false, UrlParam.GenParams("id", m_curApplylabourId));
        }
        /// <summary>
        /// 加入工会事件后的回调
        /// </summary>
        /// <param name="listData"></param>
        void OnLabourApplyHandler(List<MsgData> listData)
        {
            // Logs the message count and every message id before handling, for tracing the reply.
            Debuger.Log("当前申请信息的条数为：" + listData.Count);
            foreach (MsgData data in listData)
            {
                Debuger.Log("当前的信息为：" + data.MsgId);
            }
            for (int i = 0; i < listData.Count; i++)
            {
                // ACK_LABOUR means the player is now in the labour: the record is merged, the
                // member list rebuilt, the main labour panel shown alone, the record saved and the
                // creat panel removed from the back history.
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR))
                {
                    LabourOpen labourOpen = MsgJson.JsonDeserializeObject<LabourOpen>(listData[i].Data);
                    LabourOpenDataOpenMerge(labourOpen);
                    UpdateLabourMemList();
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMainNew, null, true);
                    Singleton<UserData>.me.SerializationLabourToBytes();
                    PanelManage.me.BackPrevPanelIDDel(PanelID.LabourCreatPanel);
                }
                else if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_APPLY))
                {
                    // Only rows whose ID equals m_curApplylabourId get Sign 1; in search mode
                    // mSearchLabour must be non-null or this throws.
                    if (isSearch)
                    {
                        for (int j = 0; j < mSearchLabour.Labours.Count; j++)
                        {
                            if (mSearchLabour.Labours[j].ID == m_curApplylabourId)
                            {
                                mSearchLabour.Labours[j].Sign = 1;
                            }
                        }
                        PanelManage.me.GetPanel<UiLabourCreat>(PanelID.LabourCreatPanel).SearchLabourHandler();
                    }
                    else
                    {
                        // Same marking on the normal list page, followed by a full redraw of the
                        // creat panel.
                        for (int j = 0; j < m_labourList.Count; j++)
                        {
                            if (m_labourList[j].ID == m_curApplylabourId)
                            {
                                m_labourList[j].Sign = 1;
                            }
                        }
                        PanelManage.me.GetPanel<UiLabourCreat>(PanelID.LabourCreatPanel).UpdateUiFromLabour();
                    }
                }
                else if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_LIST))
                {
                    // Unlike OnlabourOpenHandle, this stores only mLabourList and leaves
                    // m_labourList and the page counts as they were.
                    mLabourList = MsgJson.JsonDeserializeObject<LabourList>(listData[i].Data);
                    PanelManage.me.GetPanel<UiLabourCreat>(PanelID.LabourCreatPanel).UpdateUiFromLabour();
                }
                else
                {
                    // Any other message id in the reply hides the creat panel. This runs once per
                    // such message.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourCreatPanel, null, true);                
                }
            }
        }
        /// <summary>
        /// 创建战团
        /// </summary>
        /// <param name="GonghuiName"></param>
        /// <param name="GonghuiIcon"></param>
        public void GetLabourCreate(string GonghuiName, int GonghuiIcon)
        {
            // Sends the chosen name and icon id as "name" and "icon".
            HttpMgr.me.SendMsg("labour/create", OnLabourCreateHandler, false, UrlParam.GenParams("name", GonghuiName), UrlParam.GenParams("icon", GonghuiIcon));
        }
        void OnLabourCreateHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR))
                {
                    // A successful create answers with ACK_LABOUR, which is merged like an open
                    // reply so the client-held fields survive.
                    LabourOpen labourOpen = MsgJson.JsonDeserializeObject<LabourOpen>(listData[i].Data);
                    LabourOpenDataOpenMerge(labourOpen);
                    if (labourOpen.Labour.Skills != null)
                    {
                        Singleton<UserData>.me.player.Labour.Skills = labourOpen.Labour.Skills;
                        Singleton<UserData>.me.player.Labour.LabourSkill = labourOpen.Labour.LabourSkill;
                    }
                    // The creat panel is hidden before the main labour panel opens, and it is then
                    // removed from the back history so going back does not return to it.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourCreatPanel, null, true);
                    UpdateLabourMemList();
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMainNew, null, true);
                    #region data save
                    Singleton<UserData>.me.SerializationLabourToBytes();
                    #endregion
                    PanelManage.me.BackPrevPanelIDDel(PanelID.LabourCreatPanel);
                }
            }
        }
        /// <summary>
        /// 搜索公会
        /// </summary>
        /// <param name="_id"></param>
        public void GetLabourSearch(int _id)
        {
            // The search reply goes to mSearchLabour, not to m_labourList.
            HttpMgr.me.SendMsg("labour/search", OnLabourSearchHandler, false, UrlParam.GenParams("id", _id));
        }
        void OnLabourSearchHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_LIST))
                {
                    // The creat panel redraws its search results from mSearchLabour.
                    mSearchLabour = MsgJson.JsonDeserializeObject<LabourList>(listData[i].Data);
                    PanelManage.me.GetPanel<UiLabourCreat>(PanelID.LabourCreatPanel).SearchLabourHandler();
                }
            }
        }
        /// <summary>
        /// 解散工会
        /// </summary>
        public void GetLabourDel()
        {
            // Sends with no parameters; the server decides which labour is dissolved.
            HttpMgr.me.SendMsg("labour/del", OnLabourDelHandler);
        }
        void OnLabourDelHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_DEL))
                {
                    LabourDel labourDel = MsgJson.JsonDeserializeObject<LabourDel>(listData[i].Data);
                    // State 0 clears the labour id, name and LabourSkill; any other State leaves
                    // them as they were.
                    if (labourDel.State == 0)
                    {
                        Singleton<UserData>.me.player.Labour.Id = 0;
                        Singleton<UserData>.me.player.Labour.Name = string.Empty;
                        Singleton<UserData>.me.player.Labour.LabourSkill = 0;
                    }
                }
                // The reply can also carry a new LabourSkill id, which replaces the local one.
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_SKILL))
                {
                    LabourSkillChange labourSkillChange = MsgJson.JsonDeserializeObject<LabourSkillChange>(listData[i].Data);
                    Singleton<UserData>.me.player.Labour.LabourSkill = labourSkillChange.Id;
                }
                //关闭技能页面
                Singleton<UserData>.me.player.Labour.Skills.Clear();
                // These two clears sit inside the loop outside any MsgId check, so they run once
                // for every message in the reply, including when State is not 0.
                PanelManage.me.GetPanel<UiLabourSkill>(PanelID.LabourSkillPanel).ClearSkillList();
            }      
            // Both labour panels are hidden after any reply, whatever the State was.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourPanel, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourMainNew, null, false);
            //更新主面板帮会成员数量
            ObserverEvent.SendEvent(SLG.eEventType.SystemLabourMessage, new ObserverEventArgs());
        }
        /// <summary>
        /// 退出帮会
        /// </summary>
        public void GetLabourQuit()
        {
            // Sends with no parameters; the reply is checked for ACK_LABOUR_QUIT.
            HttpMgr.me.SendMsg("labour/quit", OnLabourQuitHandler);
        }
        void OnLabourQuitHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_QUIT))
                {
                    LabourQuit labourQuit = MsgJson.JsonDeserializeObject<LabourQuit>(listData[i].Data);
                    // Only State 0 clears the labour id, name, skill and skills; other States keep
                    // them.
                    if (labourQuit.State == 0)
                    {
                        Singleton<UserData>.me.player.Labour.Id = 0;
                        Singleton<UserData>.me.player.Labour.Name = string.Empty;
                        Singleton<UserData>.me.player.Labour.LabourSkill = 0;
                        Singleton<UserData>.me.player.Labour.Skills.Clear();
                        //关闭技能页面
                        PanelManage.me.GetPanel<UiLabourSkill>(PanelID.LabourSkillPanel).ClearSkillList();
                    }
                }               
            }
            // The panels are hidden and the labour event is sent even when State is not 0.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourPanel, null, true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourMainNew, null, false);
            //更新主面板帮会成员数量
            ObserverEvent.SendEvent(SLG.eEventType.SystemLabourMessage, new ObserverEventArgs());
        }
        /// <summary>
        /// 工会宣言
        /// </summary>
        /// <param name="_claim"></param>
        public void GetLabourClaim(string _claim)
        {
            // The text goes out as the "claim" parameter.
            HttpMgr.me.SendMsg("labour/changeclaim", OnLabourClaimHandler, false, UrlParam.GenParams("claim", _claim));
        }
        void OnLabourClaimHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_CLAIM))
                {
                    PanelManage.me.GetPanel<UiLabourMain>(PanelID.LabourPanel).UpdateUiFromLabour();
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabourMgrNoticePanel, null, true);
                }
            }
            // Reloads page 0 of the open data so the stored claim comes from the server.
            GetLabourOpenMsg(0);
        }
        /// <summary>
        /// 拒绝申请
        /// </summary>
        /// <param name="_pid"></param>
        public void GetLabourRefuse(int _pid)
        {
            // Sends the applicant id as "pid".
            HttpMgr.me.SendMsg("labour/refuse", OnRefuseHandler, false, UrlParam.GenParams("pid", _pid));
        }
        /// <summary>
        /// Removes the refused applicant from the apply list. If the list is empty and the page is
        /// not the first, the page steps back one. For example, page 1 with its last applicant
        /// refused becomes page 0. The page count and the list are then redrawn.
        /// </summary>
        void OnRefuseHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_REFUSE))
                {
                    LabourRefuse labourIds = MsgJson.JsonDeserializeObject<LabourRefuse>(listData[i].Data);
                    DataManager.getLabourApplyListData().applyerDic.Remove(labourIds.Id);

                    // Same page step rule as in OnLabourAddHandle; the clamp keeps the page at 0
                    // or above.
                    if (DataManager.getLabourApplyListData().applyerDic.Count < 1 && PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage != 0)
                    {                    
                        PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage--;

                        if (PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage < 0)
                        {
                            PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).mPage = 0;
                        }
                    }
                    PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).ShowYeShu();
                    PanelManage.me.GetPanel<UiLabourMgrApply>(PanelID.LabourMgrApplyPanel).UpdateUiFromLabour();
                }
            }
            // Red points on the management and labour panels are rechecked even when no refuse
            // message came back.
            PanelManage.me.GetPanel<UiLabourMgr>(PanelID.LabourMgrPanel).CheckRedPoint();
            PanelManage.me.GetPanel<UiLabourMain>(PanelID.LabourPanel).CheckRedPoint();
        }
        #endregion      

        /// <summary>
        /// 膜拜面板的数据请求
        /// </summary>
        public void GetLabourWorshipOpen()
        {
            // The reply is expected to carry ACK_LABOUR_WORSHIP with the daily worship count and
            // income.
            HttpMgr.me.SendMsg("labour/openworship", OnWorshipOpenHandler);
        }
        void OnWorshipOpenHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_LABOUR_WORSHIP))
                {
                    // Only DailyWorship is stored on the player record; the income is passed
                    // straight to the panel.
                    LabourWorship worshipSet = MsgJson.JsonDeserializeObject<LabourWorship>(listData[i].Data);
                    Singleton<UserData>.me.player.Labour.DailyWorship = worshipSet.DailyWorship;
                    // The worship panel is shown before UpdateUi is called on the instance that
                    // GetPanel returns.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourWorshipPanel, null, true);
                    UiLabourWorship worship = PanelManage.me.GetPanel<UiLabourWorship>(PanelID.LabourWorshipPanel);
                    worship.UpdateUi(worshipSet.DailyWorship, worshipSet.WorshipIncome);
                }
            }
        }
        /// <summary>
        /// 膜拜请求
        /// </summary>
        public void GetLabourWorship(long _pid)
        {
            // Sends the pid of the worshipped member.
            HttpMgr.me.SendMsg("labour/worship", OnWorshipHandler, false, UrlParam.GenParams("pid", _pid));
        }
        void OnWorshipHandler(List<MsgData> listData)
        {
            // The reply content is not read; only the worship button on the labour panel is
            // refreshed.
            PanelManage.me.GetPanel<UiLabourMain>(PanelID.LabourPanel).UpdateMoBaiBtn();
        }
        /// <summary>
        /// 领取膜拜奖励
        /// </summary>
        public void GetTakeWorshipCoin()
        {
            // Sends with no parameters.
            HttpMgr.me.SendMsg("labour/takeworship", OnTakeWorHander);
        }
        /// <summary>
        /// The reply content is not read; only the labour panel's red point is rechecked.
        /// </summary>
        void OnTakeWorHander(List<MsgData> listData)
        {
            PanelManage.me.GetPanel<UiLabourMain>(PanelID.LabourPanel).CheckRedPoint();
        }

        public void OpenLabourShop() //打开公会商店的方法
        {
        }

        /// <summary>
        /// 刷新战团商店
        /// </summary>
        private bool CalcTime()
        {
            // Tells whether the shop has passed a refresh point since LastRefTime. Server time and
            // LastRefTime are turned into DateTime values by Utils.GetTime, then compared by
            // calendar date and hour.
            System.DateTime nowTime = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
            string noewdate = string.Format("{0:HH:mm:ss}", nowTime);
            string ss = nowTime.ToString("yyyy-MM-dd");

            // Hour is read by splitting the "HH:mm:ss" text on colons; minutes and seconds do not
            // count.
            int Timenow1 = int.Parse(noewdate.Split(':')[0]);//最新的时间中时

            System.DateTime startTime = Utils.GetTime(Singleton<UserData>.me.player.Labour.Shop.LastRefTime.ToString());
            string data = string.Format("{0:HH:mm:ss}", startTime);
            string start = startTime.ToString("yyyy-MM-dd");
            int Timestart1 = int.Parse(data.Split(':')[0]);
            // True when the dates differ, or on the same date when now is at or after hour 21 and
            // the last refresh was before it. Last refresh 20:50 and now 21:05 on the same day
            // gives true; last refresh 21:10 and now 23:00 gives false.
            if ((ss.Equals(start) && (Timenow1 >= nTimeRefresh && Timestart1 < nTimeRefresh)) || !ss.Equals(start))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断公会名是否合法
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool IsUnlawCharacter(string text)
        {
            // Returns true at the first forbidden word found as a substring of text. An empty
            // table or no match gives false.
            bool isIllegal = false;
            foreach (FWordData i in Singleton<Table<FWordData>>.me.datas)
            {
                // Rows with an empty Name are skipped with a warning. An empty needle would match
                // every text.
                if (string.IsNullOrEmpty(i.Name))
                {
                    Debug.LogWarning("IsUnlawCharacter:error(" + i.Id + ")");
                    continue;
                }
                // string.IndexOf(string) uses the current culture's comparison, and a null text
                // throws here once a non-empty word is reached.
                if (text.IndexOf(i.Name) != -1)
                {
                    isIllegal = true;
                    return isIllegal;
                }
                else
                {
                    isIllegal = false;
                }
            }
            return isIllegal;
        }
        public void OpenLabourinstance()
        {
            // Uses the same route as SendLabourOpen, but with a fixed handler that only opens the
            // instance screen.
            HttpMgr.me.SendMsg("labour/iopen", OnlabourInaOpenHandle);
        }

        /// <summary>
        /// The instance data of the reply is stored by its triggers; the instance screen opens on it.
        /// </summary>
        void OnlabourInaOpenHandle(List<MsgData> listData)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsMainPanel, null);
        }


        /// <summary>
        /// 获取自己信息
        /// </summary>
        /// <returns></returns>
        public LabourMember GetLabourInfo()
        {
            // Returns the player's own member entry by matching User.Pid against each member's
            // Pid. It returns null when the player has no labour (Id 0), when Members is null, or
            // when no member matches.
            if (Singleton<UserData>.me.player.Labour.Id != 0 && Singleton<UserData>.me.player.Labour.Members != null)
            {
                foreach (LabourMember labourList in Singleton<UserData>.me.player.Labour.Members.Values)
                {
                    if (labourList.Pid == Singleton<UserData>.me.player.User.Pid)
                    {
                        return labourList;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 领取申请红点
        /// </summary>
        /// <returns></returns>
        public bool CheckRedPointForMain()
        {
            // The main red point lights when the treasure, hall or skill check lights; checks stop
            // at the first true result.
            if (CheckTreamsureRedPoint() || CheckRedPointForDaTing() || CheckKeJiRedPoint())
                return true;
            return false;
        }
        public bool CheckRedPointForDaTing()
        {
            if (CheckMoBaiRedPoint() || CheckMgrRedPoint())
                return true;
            return false;
        }
        public bool CheckTreamsureRedPoint()
        {
            if (Singleton<UserData>.me.player.Labour.Id == 0)
            {
                return false;
            }
            Net.Data.Labour t1 = Singleton<UserData>.me.player.Labour;
            // Three plus bought digs minus used digs. With one bought and two used, 3 + 1 - 2
            // gives 2 left and the point lights.
            int digCount = 3 + t1.DailyDigBuyTimes - t1.DailyDigTimes;
            if (digCount > 0)
            {
                return true;
            }
            else
            {
                // With no digs left and no Treasure on the record, the answer comes from the
                // player's Ext.LabourTreasure flag.
                if (Singleton<UserData>.me.player.Labour.Treasure == null)
                {
                    return Singleton<UserData>.me.player.Ext.LabourTreasure;
                }
                else
                {
                    // With a Treasure, the point lights only at Progress exactly 100 while the
                    // treasure has not been taken.
                    if (Singleton<UserData>.me.player.Labour.Treasure.Progress == 100 && !Singleton<UserData>.me.player.Labour.IsGetTreasure)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool CheckMgrRedPoint()
        {
            // Lights only for a member whose Profession is not 0 while the labour has at least one
            // applicant. GetLabourInfo runs twice, each time scanning Members.
            if (GetLabourInfo() != null && GetLabourInfo().Profession != 0 && Singleton<UserData>.me.player.Labour.Applyers.Count > 0)
            {
                return true;
            }
            return false;
        }
        public bool CheckMoBaiRedPoint()
        {
            // Lights when the player is in a labour and has worship income above zero.
            if (Singleton<UserData>.me.player.Labour.Id != 0 && Singleton<UserData>.me.player.Labour.WorshipIncome > 0)
            {
                return true;
            }
            return false;
        }
        public bool CheckKeJiRedPoint()
        {
            // Lights when the player is in a labour and UiLabourSkillData reports daily skill
            // upgrades above zero.
            if (Singleton<UserData>.me.player.Labour.Id != 0 && Singleton<UiLabourSkillData>.me.GetDailyUpSkillTime() > 0)
            {
                return true;
            }
            return false;
        }

        #region party_ins
        public void GetDropItem(InstanceData data)
        {
            // Rebuilds DropItems for one instance from up to five drop tables. A drop id of 0
            // means no table and is skipped.
            DropItems.Clear();
            if (data.Drop1 != 0)
            {
                AddDropToDic(Singleton<Table<DropItemData>>.me.GetById(data.Drop1));
            }
            if (data.Drop2 != 0)
            {
                AddDropToDic(Singleton<Table<DropItemData>>.me.GetById(data.Drop2));

            }
            if (data.Drop3 != 0)
            {
                AddDropToDic(Singleton<Table<DropItemData>>.me.GetById(data.Drop3));
            }
            if (data.Drop4 != 0)
            {
                AddDropToDic(Singleton<Table<DropItemData>>.me.GetById(data.Drop4));
            }
            if (data.Drop5 != 0)
            {
                AddDropToDic(Singleton<Table<DropItemData>>.me.GetById(data.Drop5));
            }
        }

        private void AddDropToDic(DropItemData itemData)
        {          
            // Each nonzero item id is added once. An id already present from an earlier table
            // keeps its first entry, and items are created without a count.
            for (int i = 0; i < itemData.Items.Length; i++)
            {            
                if (!DropItems.ContainsKey(itemData.Items[i]) && itemData.Items[i] != 0)
                {
                    Item item = new Item();
                    item.item = Singleton<Table<ItemData>>.me.GetById(itemData.Items[i]);
                    DropItems.Add(itemData.Items[i], item);
                }
            }
        }

        public void SendLabourOpen(MsgCallBackHandler callback)
        {
            // The caller's callback gets the reply; unlike OpenLabourinstance, no panel is
            // switched here.
            HttpMgr.me.SendMsg("labour/iopen", callback);
        }

        /// <summary>
        /// The Send methods below only post the route with the chapter id as "cid" and any extra
        /// parameters. Handling is left to the callback the caller passes.
        /// </summary>
        public void SendLabourChapterOpen(MsgCallBackHandler callback, int id)
        {
            HttpMgr.me.SendMsg("labour/ichapteropen", callback, false, UrlParam.GenParams("cid", id));
        }
        public void SendLabourReset(MsgCallBackHandler callback, int id)
        {
            HttpMgr.me.SendMsg("labour/ireset", callback, false, UrlParam.GenParams("cid", id));
        }
        public void SendLabourAssist(MsgCallBackHandler callback, int id, int times)
        {
            HttpMgr.me.SendMsg("labour/iassist", callback, false, UrlParam.GenParams("cid", id), UrlParam.GenParams("times", times));
        }
        public void SendLabourLootSorder(MsgCallBackHandler callback, int id, int itemid)
        {
            // The item argument is sent under the name "index".
            HttpMgr.me.SendMsg("labour/ilootsorder", callback, false, UrlParam.GenParams("cid", id), UrlParam.GenParams("index", itemid));
        }
        public void SendLabourDamagerReset(MsgCallBackHandler callback, int id)
        {
            HttpMgr.me.SendMsg("labour/idamagereset", callback, false, UrlParam.GenParams("cid", id));
        }
        public void SendLabourLootsDist(MsgCallBackHandler callback, int id, int itemid, int pid)
        {
            // Sends chapter, item index and target pid together for a loot distribution.
            HttpMgr.me.SendMsg("labour/ilootsdist", callback, false, UrlParam.GenParams("cid", id), UrlParam.GenParams("index", itemid), UrlParam.GenParams("pid", pid));
        }
        public void SendlootsLog(MsgCallBackHandler callback)
        {
            HttpMgr.me.SendMsg("labour/ilootslog", callback);
        }

        public Item getItem(LabourDamageRewardData data)
        {
            Item i;          
            // Turns a damage reward row into a display Item. Reward types 2, 4 and 7 build a
            // currency-style item through Utils.CreateClientItem with fixed ids and sprite names,
            // then set Quality from the count. Every other type looks up ItemData by ItemId.
            switch (data.RewardType)
            {
                case 2:// 钻石               
                    i = Utils.CreateClientItem(data.Count, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
                    // Quality is recomputed from the count after the item is created.
                    i.item.Quality = Utils.UpdateCoinOrDiamondQuality(10001, data.Count, 100001);
                    break;
                case 4:// 金币                
                    i = Utils.CreateClientItem(data.Count, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true);
                    i.item.Quality = Utils.UpdateCoinOrDiamondQuality(10000, data.Count, 100002);
                    break;
                case 7:// 公会贡献               
                    i = Utils.CreateClientItem(data.Count, 100004, Singleton<StringManager>.me.GetById(StringIndex.Name587), "GongHuiBi01", 10000, true);
                    i.item.Quality = Utils.UpdateCoinOrDiamondQuality(0, data.Count, 100005);
                    break;
                // For other reward types, ItemId is looked up in ItemData; the item shows its name
                // and carries the row's Count.
                default:
                    i = new Item();
                    i.item = Singleton<Table<ItemData>>.me.GetById(data.ItemId);
                    i.count = data.Count;
                    i.ShowName = true;
                    break;
            }
            return i;
        }
        public Item getItem(int id)
        {
            // Same mapping as the overload above, but the row is looked up by id first and Quality
            // is left as CreateClientItem set it.
            LabourDamageRewardData data = Singleton<Table<LabourDamageRewardData>>.me.GetById(id);
            Item i;
            switch (data.RewardType)
            {
                case 2:// 钻石               
                    i = Utils.CreateClientItem(data.Count, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
                    break;
                case 4:// 金币                
                    i = Utils.CreateClientItem(data.Count, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true);
                    break;
                case 7:// 公会贡献               
                    i = Utils.CreateClientItem(data.Count, 100004, Singleton<StringManager>.me.GetById(StringIndex.Name587), "GongHuiBi01", 10000, true);
                    break;
                default:
                    i = new Item();
                    i.item = Singleton<Table<ItemData>>.me.GetById(data.ItemId);
                    i.count = data.Count;
                    i.ShowName = true;
                    break;
            }
            return i;
        }

        /// <summary>
        /// 判断是否达到归属的标准
        /// </summary>
        /// <returns></returns>
        public bool IsReach(long damage)
        {
            // The key is mOpenId minus 300, so mOpenId 301 reads key 1. The result is true only
            // when that key exists and damage is at most the stored value; a missing key gives
            // false.
            if (Singleton<UserData>.me.player.Labour.InstanceData.Damage.ContainsKey(mOpenId-300) && damage <= Singleton<UserData>.me.player.Labour.InstanceData.Damage[mOpenId-300])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取当前章节boss的ID
        /// </summary>
        /// <param name="_monsterData"></param>
        public void GetEnemyId(MonsterGroupData _monsterData)
        {
            // Cleared first so each call lists only the bosses of the given group.
            bossIds.Clear();
            // Slots 1 to 6 are read in order, so bossIds keeps slot order.
            for (int i = 1; i <= 6; i++)
            {
                EnemyID(_monsterData, i);
            }
        }
        private void EnemyID(MonsterGroupData _monsterData,int index)
        {      
                int id = 0;
                // Index picks the M1 to M6 field; any other index leaves id at 0 and nothing is
                // added.
                switch (index)
                {
                    case 1:
                        id = _monsterData.M1;
                        break;
                    case 2:
                        id = _monsterData.M2;
                        break;
                    case 3:
                        id = _monsterData.M3;
                        break;
                    case 4:
                        id = _monsterData.M4;
                        break;
                    case 5:
                        id = _monsterData.M5;
                        break;
                    case 6:
                        id = _monsterData.M6;
                        break;
                    default:
                        break;
                }
                // Zero marks an empty slot and is skipped. Repeated nonzero ids are all kept.
                if (id != 0)
                {
                    bossIds.Add(id);
                }
                               
        }


        #endregion
    }
}
