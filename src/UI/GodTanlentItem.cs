/*
 * Binds one talent slot's game object to its server state and label text, and forwards clicks to a
 * handler the caller supplies. The constructor hooks the click listener once, then calls update.
 * Calling update again later re-reads the server state and swaps in a new handler. The server
 * value picks the slot's look: -1 shows the locked marker with the required level, 0 shows the
 * skill name at level zero, and any other value replaces the skill id.
 */
using System;
using System.Globalization;
using UnityEngine;
using DataMgr;
using Common;
using Client.Data;

namespace UI
{
    public class GodTanlentItem
    {
        public delegate void OnClickEvent(int isOpen,int sId,int index);
        public OnClickEvent onClickHandle;
        private GameObject m_clickState;
        private GameObject m_openState;
        private GameObject m_go;
        private string m_level = string.Empty;
        public int m_isOpen = 0;
        private int m_skillId;
        private int m_index;

        public GodTanlentItem(GameObject go, Card godData, int skillId, int limitLevel, int index, OnClickEvent click,int initId)
        {
            m_go = go;
            UIEventListener.Get(m_go).onClick = onClickHandler;
            this.update(godData, skillId, limitLevel, index,click,initId);
        }

        public void update(Card godData, int skillId, int limitLevel, int index, OnClickEvent click,int initId)
        {
            this.onClickHandle = click;
            m_skillId = skillId;
            m_index = index;
            int isOpen = DataManager.getGodData().GetServerGodData(godData, index, limitLevel);
            m_isOpen = isOpen;
            GameObject state = PanelTools.FindChild(m_go, "KaiQiZhuangTai");
            m_clickState = PanelTools.FindChild(state, "XuanZhong");
            m_openState = PanelTools.FindChild(state, "WeiKaiQi");
            TalentUpData skillData = DataManager.getGodData().getGodTalentData(skillId);
            UILabel level = PanelTools.Find<UILabel>(m_go, "kaiQiDengji/DengJi");
            // Clears the selection highlight; a click or the initId match below turns it back on.
            setClickState(false);            
            if (isOpen == -1)
            {
                m_openState.SetActive(true);
                m_level = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name62), limitLevel);
            }
            else if (isOpen == 0)
            {
                m_openState.SetActive(false);
                // An empty unlocked slot shows the skill name followed by level zero.
                m_level = skillData.Name + string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name20), 0);
            }
            else
            {
                // This server value becomes the skill id that later clicks pass to the handler.
                m_skillId = isOpen;
                m_openState.SetActive(false);
                // The value is divided by 100 and its two decimal digits are kept, so num is the
                // last two digits. For 1250, "12.50" gives 50, which picks the Name320 text. For
                // 1203, "12.03" gives 3.
                String value = (isOpen / 100f).ToString("0.00", CultureInfo.InvariantCulture);
                int num = int.Parse(value.Split(new[] { '.' })[1]);
                if (num == 50)
                {
                    m_level = Singleton<StringManager>.me.GetById(StringIndex.Name320);
                }
                else
                {
                    m_level = skillData.Name + string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name20), num);
                }

            }
            level.text = m_level;
            // The slot whose index equals initId selects itself at once, which calls the handler
            // assigned at the top of this method.
            if (m_index == initId)
            {
                onClickHandler(null);
            }
        }

        void onClickHandler(GameObject go)
        {
            onClickHandle(m_isOpen, m_skillId, m_index);
            setClickState(true);
        }

        public void setClickState(bool b)
        {
            m_clickState.SetActive(b);
        }

    }

}
