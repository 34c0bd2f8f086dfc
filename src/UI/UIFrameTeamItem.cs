/*
 * Drives one row of the frame list: Awake caches the row's child widgets, and ShowView fills them
 * for a frame table row in one of three states, the player's current frame, an owned frame or a
 * locked one. For current and owned frames Showproperty also adds the row's two bonuses to the
 * totals in DataMgr's shared frame data and records their property codes in its valueIntList.
 * SetString later turns those codes and totals into one summary line and clears the codes. The
 * change button calls RestValue and sends the row's frame id to the server.
 */
using UnityEngine;
using Client;
using Client.Data;
namespace UI
{
    public class UIFrameTeamItem : MonoBehaviour
    {

        private UISprite m_gFramehead;
        private UILabel m_lFrameName;
        private GameObject m_gUsedTip;
        private GameObject m_gChangeBtn;
        private UILabel m_lproperty1;
        private UILabel m_lproperty2;
        private UILabel m_lTips;
        /// <summary>
        /// Frame row last passed to ShowView; OnChangeHandle sends its Id.
        /// </summary>
        private FrameTeamData m_data;
        private GameObject m_redPointTips;
        private UISprite m_frameHead;

        /// <summary>
        /// Child paths are looked up once; the fields stay valid while the row is pooled and
        /// reused.
        /// </summary>
        void Awake()
        {
            m_gFramehead = PanelTools.FindChild<UISprite>(this.gameObject, "Kuang");
            m_lFrameName = PanelTools.FindChild<UILabel>(this.gameObject, "KuangMing");
            m_gUsedTip = PanelTools.FindChild(this.gameObject, "ShiYongZhong");
            m_gChangeBtn = PanelTools.FindChild(this.gameObject, "Button");
            m_redPointTips = PanelTools.FindChild(m_gChangeBtn, "RedPoint");
            m_lproperty1 = PanelTools.Find<UILabel>(this.gameObject, "ShuXing/ShuXing1");
            m_lproperty2 = PanelTools.Find<UILabel>(this.gameObject, "ShuXing/ShuXing2");
            m_lTips = PanelTools.FindChild<UILabel>(this.gameObject, "JieSuo");
            m_frameHead = PanelTools.FindChild<UISprite>(this.gameObject, "TouXiang");
        }

        /// <summary>
        /// Rows are reused from a pool, so every widget that a state may turn on is turned off and
        /// both property labels cleared before each ShowView.
        /// </summary>
        private void init()
        {
            m_redPointTips.SetActive(false);
            m_gChangeBtn.SetActive(false);
            m_gUsedTip.SetActive(false);
            m_lTips.gameObject.SetActive(false);
            m_lproperty1.text = string.Empty;
            m_lproperty2.text = string.Empty;
        }

        public void ShowView(FrameTeamData data)
        {
            init();
            m_data = data;
            m_gFramehead.spriteName = "Team/" + data.FrameFigure;
            m_lFrameName.text = data.FrameName;
            // The portrait sprite shows the player's own head, the same on every row.
            ParameterDef.SetHeadAtlasAndIcon(m_frameHead, Singleton<UserData>.me.GetHeadPort());

            // Current frame: the used tip is shown, the change button stays hidden, and the
            // bonuses are counted.
            if (data.Id == Singleton<UserData>.me.player.User.Frame)
            {
                if(Singleton<UserData>.me.player.Achievements.Frames[data.Id] > 0)
                {
                    // A positive stored value is taken as an expiry time and server time is subtracted
                    // from it; only a positive difference is shown after the name.
                    long timeStamp = Singleton<UserData>.me.player.Achievements.Frames[data.Id] - Singleton<ServerTime>.me.serverTime;
                    if(timeStamp > 0)
                    {
                        m_lFrameName.text = data.FrameName + "(" + Utils.GetTimeDiffFormatString(timeStamp) + ")";
                    }
                }
                m_gUsedTip.SetActive(true);
                Showproperty(data,true);
            }
            else
            {
                // Owned but not current: shows the same remaining-time suffix as the current case
                // and the change button, with a red point when the frame's bit in UsedFramesBit is
                // not set.
                if (Singleton<UserData>.me.player.Achievements.Frames.ContainsKey(data.Id))
                {
                    if (Singleton<UserData>.me.player.Achievements.Frames[data.Id] > 0)
                    {
                        long timeStamp = Singleton<UserData>.me.player.Achievements.Frames[data.Id] - Singleton<ServerTime>.me.serverTime;
                        if (timeStamp > 0)
                        {
                            m_lFrameName.text = data.FrameName + "(" + Utils.GetTimeDiffFormatString(timeStamp) + ")";
                        }
                    }
                    m_gChangeBtn.SetActive(true);
                    if(!Singleton<UserData>.me.player.Achievements.UsedFramesBit.Get(data.Id))
                    {
                        m_redPointTips.SetActive(true);
                    }
                    Showproperty(data,true);
                }
                else
                {
                    // Locked: the unlock text is the frame's Desc followed by a fixed string;
                    // bonuses are shown but not added to the totals.
                    m_lTips.gameObject.SetActive(true);
                    m_lTips.text = data.Desc + Singleton<StringManager>.me.GetById(StringIndex.Name828);
                    Showproperty(data, false);
                }
            }

            // Assigning onClick replaces any handler set by an earlier ShowView of this reused
            // row, so one click sends one request.
            UIEventListener.Get(m_gChangeBtn).onClick = OnChangeHandle;

        }

        /// <summary>
        /// Adds Value1 to the total chosen by Property1: 1 attack, 2 physical defence, 3 magic
        /// defence, 4 hp, 6 crit; any other code adds nothing but is still recorded in
        /// valueIntList. For example Property1 4 with Value1 50 raises addHp by 50.
        /// </summary>
        private void SetPropotyValue1(FrameTeamData data)
        {
            switch (data.Property1)
            {
                case 1: DataMgr.DataManager.getFrameData().addAttack += data.Value1;
                    break;
                case 2: DataMgr.DataManager.getFrameData().addPhyDefence += data.Value1;
                    break;
                case 3: DataMgr.DataManager.getFrameData().addMagicDefece += data.Value1;
                    break;
                case 4: DataMgr.DataManager.getFrameData().addHp += data.Value1;
                    break;
                case 6: DataMgr.DataManager.getFrameData().addCrit += data.Value1;
                    break;

                default:
                    break;
            }
            DataMgr.DataManager.getFrameData().valueIntList.Add(data.Property1);
        }

        /// <summary>
        /// Same mapping as SetPropotyValue1, applied to Property2 and Value2.
        /// </summary>
        private void SetPropotyValue2(FrameTeamData data)
        {
            switch (data.Property2)
            {
                case 1: DataMgr.DataManager.getFrameData().addAttack += data.Value2;
                    break;
                case 2: DataMgr.DataManager.getFrameData().addPhyDefence += data.Value2;
                    break;
                case 3: DataMgr.DataManager.getFrameData().addMagicDefece += data.Value2;
                    break;
                case 4: DataMgr.DataManager.getFrameData().addHp += data.Value2;
                    break;
                case 6: DataMgr.DataManager.getFrameData().addCrit += data.Value2;
                    break;
                default:
                    break;
            }
            DataMgr.DataManager.getFrameData().valueIntList.Add(data.Property2);
        }

        /// <summary>
        /// Builds the summary from the shared totals for each code found in valueIntList: physical
        /// defence first, then attack, magic defence, hp and crit, each after three spaces except
        /// physical defence. With codes 1 and 4 and totals 20 and 100, the result is three spaces,
        /// the attack name, " +20", three spaces, the hp name and " +100". Clearing valueIntList at
        /// the end means a second call before new rows are shown returns an empty string.
        /// </summary>
        public string SetString()
        {
            string str = string.Empty;
            if (DataMgr.DataManager.getFrameData().valueIntList.Contains(2))
            {
                str = Singleton<StringManager>.me.GetById(StringIndex.Name110) + " +" + DataMgr.DataManager.getFrameData().addPhyDefence;
            }


            if (DataMgr.DataManager.getFrameData().valueIntList.Contains(1))
            {
                str = str + "   " + Singleton<StringManager>.me.GetById(StringIndex.Name109) + " +" + DataMgr.DataManager.getFrameData().addAttack;
            }
            if (DataMgr.DataManager.getFrameData().valueIntList.Contains(3))
            {
                str = str + "   " + Singleton<StringManager>.me.GetById(StringIndex.Name111) + " +" + DataMgr.DataManager.getFrameData().addMagicDefece;
            }
            if (DataMgr.DataManager.getFrameData().valueIntList.Contains(4))
            {
                str = str + "   " + Singleton<StringManager>.me.GetById(StringIndex.Name197) + " +" + DataMgr.DataManager.getFrameData().addHp;
            }
            if (DataMgr.DataManager.getFrameData().valueIntList.Contains(6))
            {
                str = str + "   " + Singleton<StringManager>.me.GetById(StringIndex.Name114) + " +" + DataMgr.DataManager.getFrameData().addCrit;
            }

            DataMgr.DataManager.getFrameData().valueIntList.Clear();
            return str;
        }

        /// <summary>
        /// Fills the labels, where a Property of 0 means no bonus. When only Property2 is set it
        /// goes into the first label, so a single bonus always appears on the top line. The totals
        /// change only when isTrue is set, which ShowView does for current and owned frames.
        /// </summary>
        private void Showproperty(FrameTeamData data, bool isTrue = false)
        {
            if (data.Property1 != 0)
            {
                m_lproperty1.text = Singleton<UserData>.me.GetpropertyById(data.Property1) + "+" + data.Value1;
            }
            else
            {
                m_lproperty1.text = string.Empty;
            }

            if (data.Property2 != 0)
            {
                if (m_lproperty1.text == string.Empty)
                {
                    m_lproperty1.text = Singleton<UserData>.me.GetpropertyById(data.Property2) + "+" + data.Value2;
                }
                else
                {
                    m_lproperty2.text = Singleton<UserData>.me.GetpropertyById(data.Property2) + "+" + data.Value2;
                }
            }
            else
            {
                m_lproperty2.text = string.Empty;
            }

            if (isTrue)
            {
                SetPropotyValue1(data);
                SetPropotyValue2(data);
            }
        }

        private void OnChangeHandle(GameObject go)
        {
            // RestValue is called on the shared frame data before the change request carries this
            // row's frame id.
            DataMgr.DataManager.getFrameData().RestValue();
            DataMgr.DataManager.getFrameData().SendChangeToServer(m_data.Id);
        }

    }
}
