/*
 * Shows the player's peak level, peak experience toward the next level and four upgradable peak
 * skills. On show, labels are filled from player data, and the four PeakSkillItem rows are created
 * once and refreshed on later shows. Clicking a row's upgrade button sends "card/uppeakskill" with
 * the skill type. A reply with ACK_PEAK_SKILL_LEVEL refreshes every row and queues a text effect
 * under the clicked row. update() releases the half-second click lock and activates queued effects
 * one at a time every 0.2 seconds, and hiding destroys all effects.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Net;
using Net.Data;
using UnityEngine;
namespace UI
{
    public class UiPeakLevelPanel : PanelBase
    {
        private const PanelID id = PanelID.PeakLevelPanel;
        private UILabel m_MaxLevel;
        private UILabel m_peakCurLevel;
        private UILabel m_peakMaxLevel;
        private UISlider m_peakExpSlider;
        private UILabel m_peakExp;
        private List<PeakSkillItem> m_peakSkillItems;
        /// <summary>
        /// Names at indexes 0 to 3 belong to rows Team1 to Team4. As field initializers, they are
        /// read from StringManager when the panel object is constructed.
        /// </summary>
        private string[] m_skillsName = { StringManager.me.GetById(StringIndex.Name112), StringManager.me.GetById(StringIndex.Name109), StringManager.me.GetById(StringIndex.Name110), StringManager.me.GetById(StringIndex.Name111) };
        private GameObject m_effectGo;
        /// <summary>
        /// Every effect object still alive, oldest first; it is used both for reuse and for
        /// destruction on hide.
        /// </summary>
        private List<GameObject> m_effects;
        /// <summary>
        /// Effects waiting to be activated by update(); each entry is also in m_effects.
        /// </summary>
        private Queue<GameObject> m_qEffects;
        private GameObject m_curClickGo;
        private PeakSkillData m_curpeakData;
        private string allStr = StringManager.me.GetById(StringIndex.Name888);
        float fAddTime;
        float m_fEffectPlayTime;
        /// <summary>
        /// Click lock: set when a request is sent and cleared by update() after 0.5 seconds,
        /// whether or not a reply has arrived.
        /// </summary>
        bool isSendMsg;
        public override string GetResPath()
        {
            return "UiDianFengDengJiMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return UI.PanelID.PeakLevelPanel;
        }

        protected override void  Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            m_effectGo = prefabs[1];
            m_effects = new List<GameObject>();
            m_qEffects = new Queue<GameObject>();
            m_peakSkillItems = new List<PeakSkillItem>();
            m_clostBtn = PanelTools.Find(Root, "Main/CloseButton");
            m_MaxLevel = PanelTools.Find<UILabel>(Root, "Main/Bong2/Shu/ShuXing/SX1Num");
            m_peakCurLevel = PanelTools.Find<UILabel>(Root, "Main/Bong2/Shu/ShuXing1/SX1Num");
            m_peakMaxLevel = PanelTools.Find<UILabel>(Root, "Main/Bong2/Shu/ShuXing2/SX1Num");
            m_peakExpSlider = PanelTools.Find<UISlider>(Root, "Main/Bong2/Shu/ShuXing3/DianFengJingYanTiao");
            m_peakExp = PanelTools.Find<UILabel>(Root, "Main/Bong2/Shu/ShuXing3/DianFengJingYanTiao/TiTle");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            m_MaxLevel.text = Client.Data.UserData.me.player.Ext.Consts.MaxTeamLevel.ToString();

            m_peakMaxLevel.text = UserData.me.player.Peak.TeamLevel.ToString();
            m_peakCurLevel.text = UserData.me.player.Peak.TeamLevel.ToString();
            // The experience needed comes from the next level's row. At level 3 it reads row 4, so
            // 120 of 400 shows "120/400" and the slider is at 0.3.
            int maxExp = Singleton<Table<PeakLevelData>>.me.GetById(UserData.me.player.Peak.TeamLevel + 1).Exp;
            m_peakExp.text = UserData.me.player.Peak.TeamExp + "/" + maxExp;
            m_peakExpSlider.value = (float)UserData.me.player.Peak.TeamExp / maxExp;

            // Rows are created only on the first show; later shows just refresh them.
            if (m_peakSkillItems.Count == 0)
            {
                for (int i = 1; i <= 4; i++)
                {
                    // The description prefix is allStr, then the skill name, then "+".
                    // PeakSkillItem appends the numeric value to it.
                    m_peakSkillItems.Add(new PeakSkillItem(PanelTools.Find(Root, "Main/Bong/Team" + i), i, m_skillsName[i - 1], OnUpSkillHandle,allStr + m_skillsName[i - 1] + "+"));
                }
            }
            else
            {
                updateItem();
            }
        }

        private void OnUpSkillHandle(PeakSkillData data,GameObject go)
        {
            // Clicks during the lock are ignored, so rapid taps send at most one request per half
            // second.
            if (!isSendMsg)
            {
                m_curClickGo = go;
                m_curpeakData = data;
                isSendMsg = true;
                // Resetting the timer makes the lock last the full 0.5 seconds from this send.
                fAddTime = 0;
                HttpMgr.me.SendMsg("card/uppeakskill", ItemCdkeyHandler, false, UrlParam.GenParams("type", data.Type));
            }

        }

        void ItemCdkeyHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                // Only the first matching message is handled, because of the break below.
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_PEAK_SKILL_LEVEL))
                {
                    updateItem();
                    // The effect is placed under the "effect" child of the row that was clicked.
                    GameObject subEffectGo = PanelTools.FindChild(m_curClickGo, "effect");
                    // Reuses the oldest effect once more than five exist; otherwise a new one is
                    // instantiated from the second prefab.
                    GameObject effectGo = getEffectGo();
                    if (effectGo == null)
                    {
                        effectGo = PanelTools.AddChild(subEffectGo, m_effectGo);
                    }
                    else
                    {
                        effectGo.transform.parent = subEffectGo.transform;
                    }
                    effectGo.transform.localPosition = new Vector3(0, 0, 0);
                    effectGo.transform.localRotation = Quaternion.identity;
                    effectGo.transform.localScale = Vector3.one;
                    // The data saved at click time had its Desc set by PeakSkillItem.update to the
                    // prefix plus the next level's value, which is the level just reached.
                    effectGo.GetComponent<UILabel>().text = m_curpeakData.Desc;
                    // The effect starts hidden; update() shows it when its turn in the queue
                    // comes.
                    effectGo.SetActive(false);
                    m_effects.Add(effectGo);
                    m_qEffects.Enqueue(effectGo);
                    break;
                }
            }
        }

        private GameObject getEffectGo()
        {
            // Keeps at most six effects: the first six upgrades each add one, and from the seventh
            // on the oldest is taken out and appended again.
            if (m_effects.Count > 5)
            {
                GameObject go = m_effects[0];
                m_effects.RemoveAt(0);
                return go;
            }
            return null;
        }

        private void updateItem()
        {
            for (int i = 0; i < m_peakSkillItems.Count; i++)
            {
                m_peakSkillItems[i].update();
            }
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onHide()
        {
            base.onHide();
            // Queued effects are also in m_effects, so clearing both after this destroys every
            // pending and shown effect.
            PanelTools.DestroyGameObject(m_effects);
            m_effects.Clear();
            m_qEffects.Clear();
        }

        public override void update()
        {
            // The lock timer uses scaled time, while the effect timer below uses unscaled time.
            fAddTime += Time.deltaTime;
            if (fAddTime > 0.5f)
            {
                isSendMsg = false;
                fAddTime = 0;
            }

            m_fEffectPlayTime += Time.unscaledDeltaTime;
            // At most one effect appears every 0.2 seconds, so three quick upgrades show about 0.2
            // seconds apart.
            if (m_qEffects.Count > 0 && m_fEffectPlayTime > 0.2f)
            {
                m_fEffectPlayTime = 0;
                m_qEffects.Dequeue().SetActive(true);
            }
        }
    }

    /// <summary>
    /// One peak skill row: it shows the skill's name, level, current effect and cost, and reports
    /// its data and object to the panel when the "ShengJi" button is clicked.
    /// </summary>
    class PeakSkillItem
    {
        private PeakSkillData m_data;
        private string m_name;
        private GameObject m_go;
        private int m_id;
        private string m_desc;
        private Action<PeakSkillData,GameObject> m_CallBackHandle;
        public PeakSkillItem(GameObject go,int id, string name,Action<PeakSkillData,GameObject> OnCallBack, string desc)
        {
            m_CallBackHandle = OnCallBack;
            m_desc = desc;
            m_go = go;
            m_id = id;
            m_name = name;
            update();
        }

        public void update()
        {
            // SkillLevels is indexed by the row id 1 to 4, and the value stored there is used as
            // the table id of the current row.
            m_data = Singleton<Table<PeakSkillData>>.me.GetById(Client.Data.UserData.me.player.Peak.SkillLevels[m_id]);
            // Desc first holds the current value, so the row's effect label shows what the skill
            // gives now.
            m_data.Desc = m_desc + m_data.Value;
            PanelTools.Find<UILabel>(m_go, "Name/SX1").text = m_name;
            PanelTools.Find<UILabel>(m_go, "Name/SX1Num").text = "Lv" + m_data.Level;
            PanelTools.Find<UILabel>(m_go, "XiaoGuo/SX1Num").text = m_data.Desc;
            PanelTools.Find<UILabel>(m_go, "XiaoHao/SX1Num").text = m_data.Coin.ToString();
            // After display, Desc is replaced with the next row's value for the upgrade effect;
            // this lookup needs row id + 1 to exist.
            m_data.Desc = m_desc + Singleton<Table<PeakSkillData>>.me.GetById(Client.Data.UserData.me.player.Peak.SkillLevels[m_id]+1).Value;
            // Assigning onClick, rather than adding to it, keeps a single handler however often
            // the row refreshes.
            UIEventListener.Get(PanelTools.FindChild(m_go, "ShengJi")).onClick = onClickHandle;
        }

        void onClickHandle(GameObject go)
        {
            // Passes the data with its next-level Desc together with the row object, which the
            // panel uses to place the effect.
            m_CallBackHandle(m_data,m_go);
        }

    }
}
