/*
 * Holds the player's frame choice and stat bonus fields for the frame panel. GetNewFrame reports
 * whether any owned frame is still unmarked in UsedFramesBit, and SendChangeToServer asks the
 * server to switch frames, with OnChangeHandle applying the new frame and refreshed card FP
 * values.
 */
using System;
using System.Collections.Generic;
using Net;
using Net.Data;
using Client;

namespace Client.Data
{
    public class UiFrameData
    {
        public int addHp;
        public int addMagicDefece;
        public int addPhyDefence;
        public int addAttack;
        public int addCrit;
        public int frameLengh;
        public List<int> valueIntList = new List<int>();
        public List<int> valueIntList1 = new List<int>();

        public int addHpProperty;
        public int addMagicDefeceProperty;
        public int addPhyDefenceProperty;
        public int addAttackProperty;
        public int addCritProperty;
        public void Init()
        {
         
        }

        /// <summary>
        /// Records the number of owned frames in frameLengh as a side effect, then returns true at
        /// the first table row that is non-null, owned and has no bit set; returns false when none
        /// qualifies.
        /// </summary>
        public bool GetNewFrame()
        {
            FrameTeamData[] framelist = Singleton<Table<FrameTeamData>>.me.datas;
            frameLengh = Singleton<UserData>.me.player.Achievements.Frames.Count;
            for (int i = 0; i < framelist.Length; i++)
            {
                if (framelist[i] != null && Singleton<UserData>.me.player.Achievements.Frames.ContainsKey(framelist[i].Id) && !Singleton<UserData>.me.player.Achievements.UsedFramesBit.Get(framelist[i].Id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears only the five add fields; the Property fields and value lists keep their values.
        /// </summary>
        public void RestValue()
        {
            addHp = 0;
            addMagicDefece = 0;
            addPhyDefence = 0;
            addAttack = 0;
            addCrit = 0;
        }

        public void SendChangeToServer(int id)
        {
            HttpMgr.me.SendMsg("changeframe", new MsgCallBackHandler(OnChangeHandle), false, new UrlParam[] { UrlParam.GenParams("id", id) });
        }

        private void OnChangeHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_CHANGE_FRAME))
                {
                    BaseNetData frameData = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    Singleton<UserData>.me.player.User.Frame = frameData.Value;
                    // After the frame id is stored, the frame grid, team head and team red point
                    // are refreshed in that order.
                    UI.UIFrameTeam framePanel = UI.PanelManage.me.GetPanel<UI.UIFrameTeam>(UI.PanelID.FrameTeamPanel);
                    framePanel.ShowGridList();
                    DataMgr.DataManager.getTeamInfoData().UpdateHead();
                    UI.PanelManage.me.GetPanel<UI.UiTeamInfo>(UI.PanelID.TeamInfoPanel).UpdateRedPoint();
                }
                else if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_CARD_FPS))
                {
                    FrameChangedFb changed = MsgJson.JsonDeserializeObject<FrameChangedFb>(listData[i].Data);
                    // Each card's Fp is replaced by the entry in FPs for that card's id.
                    for (int j = 0; j < Singleton<CardList>.me.cards.Count; j++)
                    {
                        Singleton<CardList>.me.cards[j].card.Fp = changed.FPs[Singleton<CardList>.me.cards[j].card.Id];
                    }
                }
            }
        }
    }

}
