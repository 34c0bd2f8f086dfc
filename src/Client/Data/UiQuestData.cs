/*
 * Builds the quest list behind the task panel, works out each quest's completion state and
 * progress text from player data, sends reward claims and opens the screen where a quest can be
 * done. SetFilter rebuilds listArea.quests from player.Quest.Quests for the main or daily tab, and
 * SetTaskStateByTaskType raises a quest's state from 2 to 1 when its goal is met. CheckTaskState
 * then copies the state-1 quests into stateCompleteQueseList, and GetAllReward sends their ids
 * joined with "|" to the server. Both claim requests reply into OnTaskFinish, which turns the
 * reply messages into reward entries, opens the reward panel and refreshes the task panel. The red
 * point checks and isDaliyNull call SetFilter, so they replace listArea's tab and contents as a
 * side effect. Init must run first, because listArea.quests is null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.ComponentModel;
using Net;
using UI;
using Net.Data;
using DataMgr;
namespace Client.Data
{
    /// <summary>
    /// Shared state lives in two lists: listArea.quests holds the tab built by the last SetFilter,
    /// and stateCompleteQueseList holds the claimable quests taken from it by CheckTaskState.
    /// </summary>
    public class UiQuestData
    {
        /// <summary>
        /// Overwritten on each IdIntToString call, so it only holds the most recent joined id
        /// string. GetAllReward sends the return value rather than reading this field.
        /// </summary>
        public string questIds;
        public bool isFromTask = false;
        /// <summary>
        /// Empty until CheckTaskState fills it. GetAllReward and OnTaskFinish both clear it, so a
        /// new claim needs CheckTaskState to run again first.
        /// </summary>
        public List<Quest> stateCompleteQueseList = new List<Quest>();

        /// <summary>
        /// Holds the tab that is shown and the quests built for it.
        /// </summary>
        public class ListArea
        {
            /// <summary>
            /// The numbers match the TaskData Type values tested when the list is built: 1 in
            /// AddCommonQuestToList and 2 in AddDaliyQuestToList.
            /// </summary>
            public enum Filter
            {
                [Description("任务")] CommonQuest = 1,     //主线
                [Description("每日任务")] DailyQuest = 2,            //日常
            }

            public Filter filter;
            /// <summary>
            /// Stays null until Init runs. SetFilter, ClearList and CheckTaskState all read it
            /// without a null check, so Init has to be called before any of them.
            /// </summary>
            public List<Quest> quests = null;
        }

        /// <summary>
        /// Created with the object, but its quests list is only allocated by Init.
        /// </summary>
        public ListArea listArea = new ListArea();

        #region 通用功能

        //发送网络请求 完成
        public void QuestFinish(int taskId)
        {
            // Claims one quest by id. The reply goes through OnTaskFinish, the same handler as the
            // one-key claim, so the reward panel and task list are refreshed the same way.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("quest/finish", OnTaskFinish, false, UrlParam.GenParams("id", taskId));
        }

        //一键领取触发返回
        public void OnTaskFinish(List<MsgData> allData)
        {
            // Walks the replies twice. The first pass only finds a team level up, so the stamina
            // item below is hidden whatever order the server sends the messages in.
            int msgId;
            // Starts true and only the first loop can make it false, so the stamina branch in the
            // second loop sees the final answer for the whole reply.
            bool flag = true;           //是否在下一页面打印一次体力领取数值，如果升级则不弹出
            // The level up sound plays once for each level up message in the reply.
            for (int i = 0; i < allData.Count; i++)
            {
                msgId = allData[i].MsgId;
                if (msgId == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL_UP))
                {
					SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0005", AudioManager.ChannelName.Sound);
                    flag = false;
                }
            }
            // The reward panel reads these two lists. They are emptied here so only this reply's
            // gains are shown, not those of an earlier mail or reward.
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            // Each message id is matched against a chain of branches. An id with no branch is
            // skipped and adds nothing to the reward lists.
            for (int i = 0; i < allData.Count; i++)
            {
                msgId = allData[i].MsgId;

                if (msgId == Convert.ToInt32(MsgId.ACK_CARNIVAL))
                {
                    // Replaces the player's carnival data with the one in the message. No reward
                    // entry is added for it.
                    CarnivalMsg message = MsgJson.JsonDeserializeObject<CarnivalMsg>(allData[i].Data);
                    Singleton<UserData>.me.player.Event.Carnivals = message.Carnivals;
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    // The entry's count is the message's Changed amount, and its item row is
                    // looked up in the ItemData table by the message's Id.
                    Net.Data.Item dataMsg = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);

                    Item setItem = new Item();
                    setItem.count = dataMsg.Changed;
                    setItem.ShowName = true;
                    setItem.item = Singleton<Table<ItemData>>.me.GetById(dataMsg.Id);
                    Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    BaseNetData message = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    // Unlike the diamond branch, coin has no Changed > 0 check, so a coin message
                    // of any value adds an entry.
                    Item setItem = Utils.CreateClientItem(message.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    BaseNetData message = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    // Only a positive change is listed, so a zero or negative diamond change never
                    // shows up as a gained item.
                    if (message.Changed > 0)
                    {
                        Item setItem = Utils.CreateClientItem(message.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                        Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_VIGOUR))
                {
                    // The stamina gain is not listed when the same reply held a level up.
                    if (flag)
                    {
                        // Only read when flag is still true, so with a level up in the reply the
                        // message is not even parsed.
                        VigourChange message = MsgJson.JsonDeserializeObject<VigourChange>(allData[i].Data);
                        Item setItem = Utils.CreateClientItem(message.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000, true, 1);
                        Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    // ACK_LEVEL_AND_EXP and ACK_TEAM_LEVEL go through the same code with the same
                    // arguments, so each adds one entry of the same kind whose count is the
                    // Changed amount.
                    CardLevelAndExp message = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Item setItem = Utils.CreateClientItem(message.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                {
                    // Same entry as the ACK_LEVEL_AND_EXP branch above.
                    CardLevelAndExp message = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Item setItem = Utils.CreateClientItem(message.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    // The parsed card object goes to two places, so both the crusade data and the
                    // reward panel's card list get this same message.
                    NewCard message = MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);
                    // A new card is added to the crusade data and also kept for the reward panel's
                    // card list.
                    DataManager.getCrusadeData().AddCarditem(message, true);
                    DataManager.getCallRewardData().mCardList.Add(message);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_SOUL_COIN))
                {
                    // Soul coin is parsed as Coin, while enchant and smelt coin use BaseNetData.
                    // All three read Changed and list only a positive amount.
                    Coin message = MsgJson.JsonDeserializeObject<Coin>(allData[i].Data);
                    if (message.Changed > 0)
                    {
                        Item setItem = Utils.CreateClientItem(message.Changed, 100008, Singleton<StringManager>.me.GetById(StringIndex.Name995), "LingHunShi01", 10000, true, 1);
                        Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_ENCHANT_COIN))
                {
                    BaseNetData message = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    if (message.Changed > 0)
                    {
                        Item setItem = Utils.CreateClientItem(message.Changed, 100006, Singleton<StringManager>.me.GetById(StringIndex.Name1262), "FuMoJiFen01", 10000, true, 1);
                        Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_SMELT_COIN))
                {
                    BaseNetData message = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    if (message.Changed > 0)
                    {
                        // Passes the same second argument as the enchant coin branch, with a
                        // different name and icon.
                        Item setItem = Utils.CreateClientItem(message.Changed, 100006, Singleton<StringManager>.me.GetById(StringIndex.Name1082), "RongLianBi01", 10000, true, 1);
                        Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_STAR_PRIZE))
                {
                    InstanceStarMsg message = MsgJson.JsonDeserializeObject<InstanceStarMsg>(allData[i].Data);
                    // Star prize state is stored straight into player data; nothing is shown for
                    // it.
                    Singleton<UserData>.me.player.Instance.StarPrize[message.Id] = message.Value;
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    // An equipment reward is added to the same mail item list as the items, with a
                    // count of 1 and its item row looked up by the equipment's EquipId.
                    NewEquip dataMsg = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);

                    Equip setItem = new Equip();
                    setItem.equip = dataMsg.Equip;
                    setItem.item = Singleton<Table<ItemData>>.me.GetById(dataMsg.Equip.EquipId);
                    setItem.count = 1;
                    setItem.ShowName = true;
                    Utils.AddToArrayList(setItem, DataManager.getMailData().mItemList, false);
                }
            }

            // Plays the reward sound and refreshes the reward panel before switching to it, so the
            // panel opens with the new list.
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);
            // The panel is rebuilt from the lists filled above before the switch, so the order
            // here matters. Switching first would show the previous list.
            UIMailReward uiReward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            uiReward.ClearUI();
            uiReward.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
            // Every completed quest is dropped here. updateTaskList then rebuilds the task panel
            // from the new player data.
            stateCompleteQueseList.Clear();
            // Runs after the claimable list is emptied, so the task panel refreshes with nothing
            // left to claim until CheckTaskState runs again.
            PanelManage.me.GetPanel<UiTask>(PanelID.TaskPanel).updateTaskList();
        }

#endregion
        //领取全部完成

        public void GetAllReward()
        {
            // The list is only filled by CheckTaskState. If that has not run since the last claim,
            // this branch is skipped and the tip below is shown instead.
            if (stateCompleteQueseList.Count > 0)
            {
                // Stays empty on a tab the switch does not handle, and in that case no request is
                // sent.
                string ids = string.Empty;
                // Both quest tabs send the same request. Any other tab sends nothing, yet the list
                // is still cleared below.
                switch (PanelManage.me.GetPanel<UiTask>(PanelID.TaskPanel).m_questType)
                {
                    // The main and daily tabs run identical code: both join the same list and send
                    // the same quest/onekeyget request.
                    case (int)TaskationsType.main:
                        ids = IdIntToString(stateCompleteQueseList);
                        // The server reply is handled by OnTaskFinish. The list is cleared again
                        // there, and also right after this switch.
                        SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("quest/onekeyget", OnTaskFinish, false, UrlParam.GenParams("ids", ids));
                        break;
                    case (int)TaskationsType.everyday:
                        ids = IdIntToString(stateCompleteQueseList);
                        SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("quest/onekeyget", OnTaskFinish, false, UrlParam.GenParams("ids", ids));
                        break;
                }
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name355), 2);
            }
            // The list is cleared as soon as the request is sent, not when the reply arrives. It
            // is cleared on the empty path too, so a second tap before CheckTaskState runs again
            // shows the empty tip.
            stateCompleteQueseList.Clear();
        }
        //字符数量组装
        public string IdIntToString(List<Quest> questList)
        {
            // Reset first so ids from an earlier call are not carried over. Example: ids 101 and
            // 205 give "101|205|" after the loop and "101|205" after the trim.
            questIds = string.Empty;
            foreach (Quest item in questList)
            {
                // Each id is followed by one "|", so the last character is always a separator when
                // the list has at least one item.
                questIds += item.data.Id.ToString() + "|";
            }
            // Drops the trailing "|" left by the loop.
            questIds = questIds.Remove(questIds.Length - 1);
            // With an empty list questIds stays empty and Remove gets -1, which String.Remove
            // rejects with an exception. GetAllReward only calls this after checking that the list
            // is not empty.
            return questIds;
        }

        //初始化
        public void Init()
        {
            // Sets the main tab and a fresh empty list, but does not fill it. SetFilter builds the
            // contents.
            listArea.filter = ListArea.Filter.CommonQuest;
            listArea.quests = new List<Quest>();
        }
        //判断任务是否完成
        public void CheckTaskState()
        {
            // Reads whatever tab the last SetFilter built. A red point check or isDaliyNull that
            // ran in between may have switched listArea to the other tab.
            stateCompleteQueseList.Clear();
            foreach (Quest quest in listArea.quests)
            {
                // State 1 is the value SetTaskStateByTaskType sets when a quest's goal is met.
                // Quests still at the starting state 2 are left out.
                if (quest.state == 1)
                {
                    stateCompleteQueseList.Add(quest);
                }

            }
        }
        //特殊管理
        public void SetFilter(ListArea.Filter filter)
        {
            // The filter is stored before the list is cleared. A value other than CommonQuest or
            // DailyQuest leaves the list empty.
            listArea.filter = filter;
            ClearList();
            if (filter == ListArea.Filter.CommonQuest)
            {
                AddCommonQuestToList();
            }
            else if (filter == ListArea.Filter.DailyQuest)
            {
                AddDaliyQuestToList();
            }
            // The list is sorted after it is filled. The order comes from Utils.CompareByFinish.
            listArea.quests.Sort(Utils.CompareByFinish);
        }

        public void update()
        {
        }
        #region
        void ClearList()
        {
            // Empties the list in place rather than making a new one, so other code that holds
            // this list sees it empty.
            listArea.quests.Clear();
        }
        //主线任务 
        private void AddCommonQuestToList()
        {
            // Each key is a quest id, used to look up its TaskData row, and each value is that
            // quest's finish count.
            foreach (KeyValuePair<int, int> kvp in Singleton<UserData>.me.player.Quest.Quests)
            {
                Quest quest = new Quest();
                quest.data = Singleton<Table<TaskData>>.me.GetById(kvp.Key);
                quest.finishCount = kvp.Value;
                // Every quest starts at state 2. Only SetTaskStateByTaskType can raise it to 1.
                quest.state = 2;
                // A quest id with no table row is logged and skipped, so it never reaches the
                // list.
                if (quest.data == null)
                {
                    Debuger.LogError("quest.data == nul____new quest csv is not same with old account___please use new account kvp.Key(" + kvp.Key + ")");
                    continue;
                }
                // Written before the type and level check so SetTaskStateByTaskType can keep this
                // text or overwrite it.
                quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;   //主线显示进度,例如：1/3

                // Keeps only type 1 quests whose NeedLevel the team has reached. Example: team
                // level 10 with NeedLevel 12 skips the quest, and its state is never worked out.
                if (quest.data.Type == 1 && Singleton<UserData>.me.player.TeamLevel >= quest.data.NeedLevel)
                {
                    SetTaskStateByTaskType(quest);
                    listArea.quests.Add(quest);
                }

            }
        }
        //日常任务是否为空
        public bool isDaliyNull()
        {
            // Builds the daily tab to count it, so after the call listArea is on the daily tab
            // whatever tab was shown before.
            SetFilter(UiQuestData.ListArea.Filter.DailyQuest);
            if (listArea.quests.Count < 1)
            {
                // True when no daily quest passed the type, level and state checks, and also when
                // the player has no quests at all.
                return true;
            }
            return false;
        }
        //日常
        private void AddDaliyQuestToList()
        {
            // Same steps as AddCommonQuestToList, except that it keeps type 2 and leaves out
            // quests whose state ends as 3.
            foreach (KeyValuePair<int, int> kvp in Singleton<UserData>.me.player.Quest.Quests)
            {
                Quest quest = new Quest();
                quest.data = Singleton<Table<TaskData>>.me.GetById(kvp.Key);
                quest.finishCount = kvp.Value;
                // Starts at 2, as in the main list, before the state is worked out.
                quest.state = 2;
                if (quest.data == null)
                {
                    Debuger.LogError("quest.data == nul____new quest csv is not same with old account___please use new account task.Key(" + kvp.Key + ")");
                    continue;
                }
                //每日任务目前无限定
                quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;   //每日任务 显示进度,例如：20/100

                // Example: a type 2 quest with NeedLevel 5 is listed from team level 5 upward,
                // subject to the state check below.
                if (quest.data.Type == 2 && Singleton<UserData>.me.player.TeamLevel >= quest.data.NeedLevel)
                {
                    SetTaskStateByTaskType(quest);
                    // The state is read after SetTaskStateByTaskType, so the check sees the final
                    // value, not the starting 2.
                    if (quest.state != 3)
                    {
                        listArea.quests.Add(quest);
                    }
                }
            }
        }
        /// <summary>
        /// 任务完成状态
        /// </summary>
        /// <param name="quest"></param>
        private void SetTaskStateByTaskType(Quest quest)
        {
            // Looked up once for cases 17 to 19. When it is null for a nonzero FinishId, those
            // cases stop early and the quest keeps its state and default progress text.
            Card tmpCard = Singleton<CardList>.me.GetSingleCard(quest.data.FinishId);
            // A QuestType with no case here, such as 22 or 38 to 55, goes to default. The quest
            // then keeps state 2 and the progress text the caller set.
            switch (quest.data.QuestType)
            {
                // These quest types count as complete at once and show no progress text.
                case 1:
                // Types 1 and 2 share this body. The goal is not checked at all: the quest is
                // marked complete and its text is blanked.
                case 2:
                    quest.FinishProgress = string.Empty;     //无进度
                    quest.state = 1;
                    break;
                // For types 3 to 8 and 33 to 57, the progress text is only rewritten once
                // complete. It would be the same "count/value" anyway, because the caller already
                // set that text.
                case 3:
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                case 4:    //挑战精英副本"所有章节)
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                case 5://挑战英雄副本"(所有章节)
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                case 6:    //比武场
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                case 7:
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                case 8:    //无尽之塔
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                // For types 9 to 14 the text is rewritten whether or not the goal is met. Example:
                // finishCount 3 with FinishValue 5 leaves state 2 and shows "3/5".
                case 9://招募
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 10://强化
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 11://突破
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 12://进化
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 13://宝具
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 14://觉醒
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                // Progress counts the cards owned, not finishCount. E.g. 12 cards against a
                // FinishValue of 20 shows "12/20".
                case 15://拥有卡牌数量  通过卡牌列表个数判断
                    // Reads the size of the card list, so finishCount from the quest data plays no
                    // part here.
                    int cardCount = Singleton<CardList>.me.cards.Count;
                    if (cardCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = cardCount + "/" + quest.data.FinishValue;
                    break;
                // Compares team level with FinishValue, e.g. level 15 against 20 shows "15/20".
                case 16:     //达到XX级     ,通过完成值FinishValue判断等级
                    // The text is written before the comparison, so it shows the current level
                    // even when the goal is not met.
                    quest.FinishProgress = Singleton<UserData>.me.player.TeamLevel + "/" + quest.data.FinishValue;
                    if (Singleton<UserData>.me.player.TeamLevel >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    break;
                case 17:     //卡等级
                    // A nonzero FinishId targets one card's level. A zero FinishId uses the
                    // highest level among all cards.
                    if (quest.data.FinishId != 0)  //判断卡等级
                    {
                        if (tmpCard == null)
                        {
                            break;
                        }
                        // Looks up the same FinishId a second time. The null check above is what
                        // guards this access to card.Level.
                        int cardLv = Singleton<CardList>.me.GetSingleCard(quest.data.FinishId).card.Level;
                        quest.FinishProgress = cardLv + "/" + quest.data.FinishValue;//卡等级
                        if (cardLv >= quest.data.FinishValue)
                        {
                            quest.state = 1;
                        }
                    }
                    else
                    {
                        // Keeps the highest level over all cards. With no cards it stays 0, so the
                        // quest is not complete.
                        int tmpLevel = 0;                           //竖着比较
                        // Keeps the highest level seen. Example: levels 4, 9 and 7 give 9, so
                        // FinishValue 8 marks the quest complete.
                        for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
                        {
                            if (Singleton<CardList>.me.cards[i].card.Level > tmpLevel)
                                tmpLevel = Singleton<CardList>.me.cards[i].card.Level;
                        }
                        quest.FinishProgress = tmpLevel + "/" + quest.data.FinishValue;//卡等级
                        if (tmpLevel >= quest.data.FinishValue)
                        {
                            quest.state = 1;
                        }
                    }
                    break;
                case 18:     //卡星级
                    // Same rule as case 17, using star rank instead of level.
                    if (quest.data.FinishId != 0)
                    {
                        if (tmpCard == null)
                        {
                            break;
                        }
                        // Guarded by the same tmpCard null check as in case 17.
                        int cardStar = Singleton<CardList>.me.GetSingleCard(quest.data.FinishId).card.Star;
                        quest.FinishProgress = cardStar + "/" + quest.data.FinishValue;//卡星级
                        if (cardStar >= quest.data.FinishValue)
                        {
                            quest.state = 1;
                        }
                    }
                    else
                    {
                        int tmpStar = 0;                           //竖着比较
                        // Keeps the highest star. Example: stars 2, 5 and 3 give 5, so FinishValue
                        // 5 marks the quest complete.
                        for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
                        {
                            if (Singleton<CardList>.me.cards[i].card.Star > tmpStar)
                                tmpStar = Singleton<CardList>.me.cards[i].card.Star;
                        }
                        quest.FinishProgress = tmpStar + "/" + quest.data.FinishValue;//卡星级
                        if (tmpStar >= quest.data.FinishValue)
                        {
                            quest.state = 1;
                        }
                    }
                    break;
                case 19:     //卡品质
                    // Same rule as case 17, using quality instead of level.
                    if (quest.data.FinishId != 0)
                    {
                        if (tmpCard == null)
                        {
                            break;
                        }
                        int cardQuality = Singleton<CardList>.me.GetSingleCard(quest.data.FinishId).card.Quality;
                        quest.FinishProgress = cardQuality + "/" + quest.data.FinishValue;//卡品质
                        if (cardQuality >= quest.data.FinishValue)
                        {
                            quest.state = 1;
                        }
                    }
                    else
                    {
                        int tmpQuality = 0;                           //竖着比较
                        // Keeps the highest quality over all cards. With no cards it stays 0.
                        for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
                        {
                            if (Singleton<CardList>.me.cards[i].card.Quality > tmpQuality)
                                tmpQuality = Singleton<CardList>.me.cards[i].card.Quality;
                        }
                        quest.FinishProgress = tmpQuality + "/" + quest.data.FinishValue;//卡品质
                        if (tmpQuality >= quest.data.FinishValue)
                        {
                            quest.state = 1;
                        }
                    }
                    break;
                // Same rule as types 9 to 14: complete when finishCount reaches FinishValue, and
                // the text is always rewritten.
                case 20:    //通过完成值ValueFinish次数判断
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                // Progress comes from BattleBytes.Cardinality() and not from finishCount.
                case 21:    // pvp
                    // The same Cardinality() value is read twice, once for the check and once for
                    // the text, so both reflect the battle data at the time of the call.
                    if (Singleton<UserData>.me.player.Battle.BattleBytes.Cardinality() >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = Singleton<UserData>.me.player.Battle.BattleBytes.Cardinality() + "/" + quest.data.FinishValue;
                    break;
                // Types 23 to 28 all use the finishCount rule with the text always rewritten.
                // Example: 2 of 3 refreshes shows "2/3" and stays at state 2.
                case 23:        //无尽之塔刷新
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 24:        //挑战遗迹
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 25:        //galicrol
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 26:        //日制限
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 27:        //眷属刷新
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                case 28:
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    break;
                // FinishId, not FinishValue, is the power target here, e.g. power 8000 against
                // FinishId 10000 shows "8000/10000".
                case 29:
                    // GetPower is called once, and the value is reused for both the check and the
                    // text.
                    int power = Singleton<UserData>.me.GetPower();
                    if (power >= quest.data.FinishId)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = power + "/" + quest.data.FinishId;
                    break;
                // Counts the cards whose star is at least FinishId, then compares that count with
                // FinishValue. E.g. stars 3, 5 and 6 with FinishId 5 give 2, so FinishValue 2
                // completes the quest.
                case 30:
                    // Resets for each call, so the count reflects the card list at the time of the
                    // call.
                    int starphaseOfOneCard = 0;
                    for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
                    {
                        // The test is at least, so a card whose star equals FinishId is counted.
                        if (Singleton<CardList>.me.cards[i].card.Star >= quest.data.FinishId)
                        {
                            starphaseOfOneCard++;
                        }
                    }

                    if (starphaseOfOneCard >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = starphaseOfOneCard + "/" + quest.data.FinishValue;
                    break;
                // Same rule as case 30, using level instead of star.
                case 31:
                    int levelphaseOfOneCard = 0;
                    for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
                    {
                        // A card whose level equals FinishId is counted. Example: levels 10, 20
                        // and 30 with FinishId 20 give 2.
                        if (Singleton<CardList>.me.cards[i].card.Level >= quest.data.FinishId)
                        {
                            levelphaseOfOneCard++;
                        }
                    }

                    if (levelphaseOfOneCard >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = levelphaseOfOneCard + "/" + quest.data.FinishValue;
                    break;
                // Same rule as case 30, using quality instead of star.
                case 32:
                    int qualityphaseOfOneCard = 0;
                    for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
                    {
                        // A card whose quality equals FinishId is counted, the same as in cases 30
                        // and 31.
                        if (Singleton<CardList>.me.cards[i].card.Quality >= quest.data.FinishId)
                        {
                            qualityphaseOfOneCard++;
                        }
                    }

                    if (qualityphaseOfOneCard >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                    }
                    quest.FinishProgress = qualityphaseOfOneCard + "/" + quest.data.FinishValue;

                    break;
                case 33:      //每日限制
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                case 34:    
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                case 35:
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                case 36:              //前往挑战世界Boss 次数
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;   
                    }
                    break;
                // Types 37, 56 and 57 fall through to one shared body.
                case 37:
                case 56:
                case 57: //前往挑战大孤岛 次数
                    if (quest.finishCount >= quest.data.FinishValue)
                    {
                        quest.state = 1;
                        quest.FinishProgress = quest.finishCount + "/" + quest.data.FinishValue;
                    }
                    break;
                // The quest keeps state 2 and the caller's progress text.
                default:
                    break;

            }
        }

        /// <summary>
        /// Jumps to the screen where a quest can be done. goArgs holds an instance id or a card id,
        /// depending on goId. Unknown goIds do nothing.
        /// </summary>
        public void GoTaskTarget(int goId, int goArgs)
        {
            // Writes both arguments to the debug log before any check, so a jump that is refused
            // still shows up in the log.
            Debuger.Log("GoTaskTarget:goId(" + goId + "),goArgs(" + goArgs + ")");
            switch (goId)
            {
                case 1://前往副本
                    // A nonzero instance id with a previous instance needs it in the player's cleared
                    // instances; otherwise a tip is shown and nothing opens. Zero opens view 1.
                    if (goArgs != 0 && DataManager.getInstaceDescData().GetPreInsId(goArgs) != 0 && !Singleton<UserData>.me.player.Instance.Instances.ContainsKey(DataManager.getInstaceDescData().GetPreInsId(goArgs)))
                    {
                        PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name817), ErrorID.Def);
                        return;
                    }
                    // Opens the instance panel on the default scene with a scene clear, hides the
                    // task panel, and only then sets the instance view.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.InstancePanel, GameData.DefSceneName);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    UIInstance instancePanel = PanelManage.me.GetPanel<UIInstance>(PanelID.InstancePanel);
                    if (goArgs == 0)
                    {
                        // With no instance id given, the panel is sent to view 1.
                        instancePanel.UpdataInsView(1);
                    }
                    else
                    {
                        instancePanel.UpdataInsView(goArgs);
                    }
                    break;
                case 2://前往高级副本
                    // Stops here if the high instance system is still locked.
                    if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.HighInstanceOpen, true))
                    {
                        return;
                    }
                    // Like case 1, but instance 20101 skips the previous instance check. Zero
                    // opens view 2.
                    if ((goArgs != 0) && !Singleton<UserData>.me.player.Instance.Instances.ContainsKey(DataManager.getInstaceDescData().GetPreInsId(goArgs)) && goArgs != 20101)
                    {
                        PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name818), ErrorID.Def);
                        return;
                    }
                    // Unlike case 1, the task panel is hidden first and no scene switch is done,
                    // so the current scene stays.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstancePanel);
                    UIInstance highInstancePanel = PanelManage.me.GetPanel<UIInstance>(PanelID.InstancePanel);
                    if (goArgs == 0)
                    {
                        // With no instance id given, the panel is sent to view 2.
                        highInstancePanel.UpdataInsView(2);
                    }
                    else
                    {
                        highInstancePanel.UpdataInsView(goArgs);
                    }
                    break;
                case 3://前往斗技场
                    // Hides the task panel before opening the trial panel. Most jump targets
                    // follow this hide-then-open order.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityTrialPanel);
                    break;
                case 4:
                    // Sets GameData's m_isRefreshArenaTimes before the arena panel is opened.
                    GameData.Ins.m_isRefreshArenaTimes = true;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaPanel);
                    break;
                case 5:
                    // Needs at least one card. The card panel then opens on the first card in the
                    // list.
                    if(Singleton<CardList>.me.cards.Count == 0)
                    {
                        return;
                    }
                    // Uses the id of the card at index 0 in the CardList, so which card is shown
                    // depends on that list's order.
                    Singleton<UiCardData>.me.RefreshToFirstCard(Singleton<CardList>.me.cards[0].card.Id);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel);
                    break;
                case 6://前往卡牌界面
                    // Cases 5 and 6 run the same code.
                    if (Singleton<CardList>.me.cards.Count == 0)
                    {
                        return;
                    }
                    Singleton<UiCardData>.me.RefreshToFirstCard(Singleton<CardList>.me.cards[0].card.Id);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel);
                    break;
                case 7://商城
                    // The task panel is not hidden here before the switch, unlike most other
                    // cases.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin);
                    break;
                case 8://圣剑系统
                    // Both god system unlocks must pass. The god data is refreshed before its
                    // panel opens.
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSystemOpen, true) && Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSrtengthOpen, true))
                    {
                        // The god list is rebuilt and its data reset before the panel opens, and
                        // the task panel is hidden after the switch.
                        DataManager.getGodData().setGodList();
                        DataManager.getGodData().ResData();
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GodPanel);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    }
                    break;
                case 9:
                    // The callback is set before the scene switch so it runs once the call scene
                    // has loaded.
                    Game.Ins.m_SceneLoadCompleteAct = onLoadComplete;
                    // Switches scene and panel at once. Hiding the task panel is left to
                    // onLoadComplete.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.CallHeroPanel, GameData.CallSceneName);
                    break;
                case 10://前往卡牌强化
                    // Opens the card panel only if the player owns that card id. Otherwise
                    // JudgeToCard shows a tip.
                    if (JudgeToCard(goArgs))
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel);
                    }
                    break;
                case 11:
                    // Cases 10, 11 and 12 run the same code, each checking ownership of the card
                    // id in goArgs.
                    if (JudgeToCard(goArgs))
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel);
                    }
                    break;
                case 12:
                    if (JudgeToCard(goArgs))
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel);
                    }
                    break;
                case 13:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    // Hides the task panel, then hands control to StartExpedMain instead of
                    // switching a panel here.
                    Singleton<ExpedBeforeBattle>.me.StartExpedMain(true);
                    break;
                case 14:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    // Hides the task panel first, then loads the sea way scene with its panel.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GreatRoute, GameData.SeaWaySceneName);
                    break;
                case 15:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.KOFMainPanel);
                    break;
                case 16:
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityTrainPanel);
                    break;
                case 17:     //前往领取体力   
                    // No unlock check or panel hiding: the stamina panel is opened straight away.
                    GameData.Ins.ShowVigourPanel();
                    break;
                case 18:    //买活动期间物品
                    // Cases 18 and 22 both check the shop unlock and differ only in the shop type
                    // they open.
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ShopOpen, true))
                    {
                        DataManager.getShopDataManager().OpenShop(NewShopType.PUTONGSHOP);
                    }
                    break;
                case 19:    //前往英雄培养
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardPeiYang, true))
                    {
                        // The card panel's tab is set before it opens, so it shows the cultivate
                        // tab first.
                        Singleton<UiCardData>.me.SetTab(UiCardData.Tab.Cultivate);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CardPanel);
                    }
                    break;
                case 20:    //前往附魔
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardEnchance, true))
                    {
                        // Sets up the advanced card data before its panel opens. Case 21 does the
                        // same with the break-through type.
                        DataManager.getUiCardAdvancedData().UPdateCardList();
                        // The advanced card data is rebuilt, set to index 1 and given its type
                        // before the panel opens, so the panel reads ready state.
                        DataManager.getUiCardAdvancedData().setIndex(1);
                        DataManager.getUiCardAdvancedData().ItemIndex = 1;
                        DataManager.getUiCardAdvancedData().mType = UiAdvancedType.Strengthen;
                        DataManager.getUiCardAdvancedData().getShowCard();
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UICardAdvancedPanel);
                    }
                    break;
                case 21:       //前往突破
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardBreak, true))
                    {
                        DataManager.getUiCardAdvancedData().UPdateCardList();
                        DataManager.getUiCardAdvancedData().setIndex(1);
                        DataManager.getUiCardAdvancedData().ItemIndex = 1;
                        DataManager.getUiCardAdvancedData().mType = UiAdvancedType.TuPo;
                        DataManager.getUiCardAdvancedData().getShowCard();
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UICardAdvancedPanel);
                    }
                    break;
                case 22:     //前往商城指甲
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ShopOpen, true))
                    {
                        DataManager.getShopDataManager().OpenShop(NewShopType.HEROSHOP);
                    }
                    break;
                case 23:     //前往广告
                    // Starts the video flow with the Task type and switches no panel here.
                    DataManager.getWatchVideoData().ProcessWatchVideo(EPlayVideoType.Task);
                    break;
                case 27:      //前往开宝石孔
                    // Jump ids 24 to 26 have no case and fall to default, which does nothing.
                    if(Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.JewelHole, true))
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MineMainPanel);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Runs after the call scene loads. It clears itself so a later scene load does not run it
        /// again.
        /// </summary>
        private void onLoadComplete()
        {
            // Hides the task panel only once the call scene has loaded, then clears the callback
            // before setting up the call panel's 3D objects.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TaskPanel);
            Game.Ins.m_SceneLoadCompleteAct = null;
            PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel).Set3DSceneObj();
        }
        

        /// <summary>
        /// True when the player owns cardId. In that case the card view is moved to that card
        /// first.
        /// </summary>
        private bool JudgeToCard(int cardId)
        {
            bool flag = false;
            bool flag2 = false;
            // Every pass tests the same ContainsKey, so the loop gives ContainsKey's answer when
            // the player has cards, and false when Cards is empty because the loop never runs.
            for (int i = 0; i < Singleton<UserData>.me.player.Cards.Count; i++)
            {
                if (Singleton<UserData>.me.player.Cards.ContainsKey(cardId))
                {
                    flag2 = true;
                    break;
                }
            }
            if (flag2)
            {
                flag = true;
                // Points the card view at the requested card, so the card panel that the caller
                // opens next shows it.
                Singleton<UiCardData>.me.RefreshToFirstCard(cardId);
            }
            else
            {
                // A missing card only shows a tip. The false return makes the caller skip the
                // panel switch.
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name367), 2);
            }
            return flag;
        }
        #endregion
        /// <summary>
        /// 红点判断
        /// </summary>
        public bool CheckRedPoint()
        {
            // 主线
            if (CheckZhuXianRedP())
            {
                // Returning here leaves listArea on the main tab. Reaching the daily check leaves
                // it on the daily tab instead.
                return true;
            }

            //日常
            if (CheckRiChangRedP())
            {
                return true;
            }
            return false;
        }
        //日常
        public bool CheckRiChangRedP()
        {
            // Rebuilds listArea as the daily tab, so the list and filter change as a side effect
            // of this check.
            SetFilter(UiQuestData.ListArea.Filter.DailyQuest);
            for (int i = 0; i < listArea.quests.Count; i++)
            {
                // TaskStatus.Finish is compared with the state 1 set by SetTaskStateByTaskType.
                if (listArea.quests[i].state == (int)TaskStatus.Finish)   //1						
                {
                    return true;
                }
            }
            return false;
        }
        //主线
        public bool CheckZhuXianRedP()
        {
            // Rebuilds listArea as the main tab before checking it, with the same side effect as
            // the daily check.
            SetFilter(UiQuestData.ListArea.Filter.CommonQuest);
            for (int i = 0; i < listArea.quests.Count; i++)
            {
                if (listArea.quests[i].state == (int)TaskStatus.Finish)   //1						
                {
                    // Stops at the first main quest whose goal is met.
                    return true;
                }
            }
            return false;
        }
    }
}
