/*
 * Sums and shows the bonuses of the temporary formation held in GameData.Ins.m_gridTempArr.
 * Initimp looks up three blocks of labels once and hides the panel. Each onShow rebuilds the
 * totals from scratch. God slots add their grid property arrays and their card's final stats, and
 * aid slots add their float property arrays. The totals are written into the blocks: 5% of the
 * card stats in the first, god sums in the second and aid sums in the third. Closing only hides
 * the panel, so the labels keep the last values until the next show.
 */
using UnityEngine;

namespace UI
{
    public class UIGodGridDataShow : PanelBase
    {
        /// <summary>
        /// GetPanelID returns this constant.
        /// </summary>
        private const PanelID id = PanelID.UIGridGodDataShowPanel;
      

        /// <summary>
        /// Holds ScrollViewBody/ScrollView, not its Grid child. onShow passes it to SetUIPanelDepth
        /// before filling the labels.
        /// </summary>
        private GameObject grid;
       /// <summary>
       /// The first block's four labels, filled from 5% of the summed card stats.
       /// </summary>
       private UILabel m_ap;
        private UILabel m_hp;
        private UILabel m_dpp;
        private UILabel m_dmp;

        /// <summary>
        /// The second block's labels, filled from the summed god property arrays (godTempArr).
        /// </summary>
        private UILabel m_ap1;
        private UILabel m_hp1;
        private UILabel m_dpp1;
        private UILabel m_dmp1;
        private UILabel m_cp1;
        private UILabel m_dcp1;
        private UILabel m_tp1;
        private UILabel m_dtp1;
        private UILabel m_initEp1;
        private UILabel m_er1;
        private UILabel m_eblood1;
        private UILabel m_sp1;

        /// <summary>
        /// The third block's labels, filled from the summed aid hero property arrays (aidTempArr).
        /// </summary>
        private UILabel m_ap2;
        private UILabel m_hp2;
        private UILabel m_dpp2;
        private UILabel m_dmp2;
        private UILabel m_cp2;
        private UILabel m_dcp2;
        private UILabel m_tp2;
        private UILabel m_dtp2;
        private UILabel m_initEp2;
        private UILabel m_er2;
        private UILabel m_eblood2;
        private UILabel m_sp2;
        public override string GetResPath()
        {
            // The prefab the panel loads.
            return "UIGridRule.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        /// <summary>
        /// Every label path must exist in the prefab. The first block reads "text" children, while
        /// the other two blocks read "Label" children.
        /// </summary>
        protected override void Initimp(System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
        {
            // Stored in the base class field m_clostBtn.
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");

            GameObject jiaCheng1 = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid/JiaCheng1");
            m_ap = PanelTools.Find<UILabel>(jiaCheng1, "ap/text");
            m_hp = PanelTools.Find<UILabel>(jiaCheng1, "hp/text");
            m_dpp = PanelTools.Find<UILabel>(jiaCheng1, "dpp/text");
            m_dmp = PanelTools.Find<UILabel>(jiaCheng1, "dmp/text");
            GameObject jiaCheng2 = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid/JiaCheng2");
            m_ap1 = PanelTools.Find<UILabel>(jiaCheng2, "ap/Label");
            m_hp1 = PanelTools.Find<UILabel>(jiaCheng2, "hp/Label");
            m_dpp1 = PanelTools.Find<UILabel>(jiaCheng2, "dpp/Label");
            m_dmp1 = PanelTools.Find<UILabel>(jiaCheng2, "dmp/Label");
            m_cp1 = PanelTools.Find<UILabel>(jiaCheng2, "cp/Label");
            m_dcp1 = PanelTools.Find<UILabel>(jiaCheng2, "dcp/Label");
            m_tp1 = PanelTools.Find<UILabel>(jiaCheng2, "tp/Label");
            m_dtp1 = PanelTools.Find<UILabel>(jiaCheng2, "dtp/Label");
            m_initEp1 = PanelTools.Find<UILabel>(jiaCheng2, "initEnergy/Label");
            m_er1 = PanelTools.Find<UILabel>(jiaCheng2, "EnergyRecover/Label");
            m_eblood1 = PanelTools.Find<UILabel>(jiaCheng2, "EnergyBlood/Label");
            m_sp1 = PanelTools.Find<UILabel>(jiaCheng2, "sp/Label");
            
            GameObject jiaCheng4 = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid/JiaCheng4");
            m_ap2 = PanelTools.Find<UILabel>(jiaCheng4, "ap/Label");
            m_hp2 = PanelTools.Find<UILabel>(jiaCheng4, "hp/Label");
            m_dpp2 = PanelTools.Find<UILabel>(jiaCheng4, "dpp/Label");
            m_dmp2 = PanelTools.Find<UILabel>(jiaCheng4, "dmp/Label");
            m_cp2 = PanelTools.Find<UILabel>(jiaCheng4, "cp/Label");
            m_dcp2 = PanelTools.Find<UILabel>(jiaCheng4, "dcp/Label");
            m_tp2 = PanelTools.Find<UILabel>(jiaCheng4, "tp/Label");
            m_dtp2 = PanelTools.Find<UILabel>(jiaCheng4, "dtp/Label");
            m_initEp2 = PanelTools.Find<UILabel>(jiaCheng4, "initEnergy/Label");
            m_er2 = PanelTools.Find<UILabel>(jiaCheng4, "EnergyRecover/Label");
            m_eblood2 = PanelTools.Find<UILabel>(jiaCheng4, "EnergyBlood/Label");
            m_sp2 = PanelTools.Find<UILabel>(jiaCheng4, "sp/Label");

            grid = PanelTools.Find(Root, "ScrollViewBody/ScrollView");

            mIsCanEase = true;
            // The panel starts hidden, and the labels stay empty until the first onShow fills
            // them.
            SetVisible(false);
        }

        /// <summary>
        /// Counts the non-zero entries among the first six grid slots.
        /// </summary>
        private int godIndex()
        {
            // Traced: first six slots [5, 0, 3, 0, 0, 0] give 2.
            int index = 0;
            for (int i = 0; i < 6; i++)
            {
                if (GameData.Ins.m_gridTempArr[i] != 0)
                    index++;
            }
            return index;
        }

        /// <summary>
        /// Sums the bonuses for the current temporary formation each time the panel opens, so the
        /// totals follow the latest slots.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            // Depth is set before any label changes.
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(grid);
            // The arrays are new on every show, so totals from an earlier open never carry over.
            int[] godTempArr = new int[13];
            int[] cardTempArr = new int[13];
      
            // Aid properties are floats and are cut to int when shown, except for the two percent
            // labels.
            float[] aidTempArr = new float[13];
      
            // Slots 6 to 10 hold god IDs and slots 11 up hold aid hero IDs; an ID of 0 means the
            // slot is empty.
            for (int i = 6; i < 11; i++)
            {
              
                if (GameData.Ins.m_gridTempArr[i] != 0)
                {
                    // The god's property array is added index by index into godTempArr.
                    int[] godDataArray = DataMgr.DataManager.getGridData().getGodAllProperty(GameData.Ins.m_gridTempArr[i]);
                    // Property arrays longer than 13 would overflow godTempArr.
                    for (int j = 0; j < godDataArray.Length; j++)
                    {
                        godTempArr[j] += godDataArray[j];
                    }
                     // The same god ID also supplies a card whose final stats feed the first
                     // block.
                     Client.Data.Card card = Singleton<Client.Data.CardList>.me.GetSingleGodCard(GameData.Ins.m_gridTempArr[i]);
                        // Card totals are stored in order attack, physical defense, magic defense,
                        // HP; the labels below read them back in that order.
                        cardTempArr[0] += card.data.FinalAttack;
                        cardTempArr[1] += card.data.FinalPhysicalDefense;
                        cardTempArr[2] += card.data.FinalMagicDefense;
                        cardTempArr[3] += card.data.FinalHp;
                }
            }
            // Runs from slot 11 to the end of the array, however long the line-up is.
            for (int j = 11; j < GameData.Ins.m_gridTempArr.Length; j++)
            {
                if (GameData.Ins.m_gridTempArr[j] != 0)
                {
                    
                    // Added the same way as god arrays, but into the float totals.
                    float[] godDataArray = DataMgr.DataManager.getGridData().getAidHeroProperty(GameData.Ins.m_gridTempArr[j]);
                    for (int g = 0; g < godDataArray.Length; g++)
                    {
                        aidTempArr[g] += godDataArray[g];
                    }
                }
            }
            
                // The first block shows 5% of the summed card stats, cut down to an int, e.g. 1234
                // attack shows 61.
                int count = 1;
            // count is 1, so the factor stays 0.05. The int cast drops the fraction, e.g. 39
            // attack gives 1.95, which shows 1.
            m_ap.text = ((int)(cardTempArr[0] * 0.05f * count)).ToString();
            m_hp.text = ((int)(cardTempArr[3] * 0.05f * count)).ToString();
            m_dpp.text = ((int)(cardTempArr[1] * 0.05f * count)).ToString();
            m_dmp.text = ((int)(cardTempArr[2] * 0.05f * count)).ToString();


            // God totals are ints and show unchanged. Attack is at index 0, HP at 3, and the two
            // defenses at 1 and 2.
            m_ap1.text = (godTempArr[0] ).ToString();
            m_hp1.text = (godTempArr[3]).ToString();
            m_dpp1.text = (godTempArr[1] ).ToString();
            m_dmp1.text = (godTempArr[2]).ToString();
            // Values are stored in hundredths of a percent, e.g. 250 shows "2.50%".
            m_cp1.text = ((godTempArr[5]) / 100f).ToString("0.00")+"%";
            m_dcp1.text = ((godTempArr[6]) / 100f).ToString("0.00")+"%";
            m_tp1.text = (godTempArr[7]).ToString();
            m_dtp1.text = (godTempArr[8]).ToString();
            m_initEp1.text = (godTempArr[9]).ToString();
            // m_er1 reads index 11 and m_eblood1 reads index 10, the reverse of their label order.
            m_er1.text = (godTempArr[11]).ToString();
            m_eblood1.text = (godTempArr[10]).ToString();
            m_sp1.text = (godTempArr[12]).ToString();

            // Cast to int drops the fraction, e.g. 12.9 shows 12.
            m_ap2.text = ((int)(aidTempArr[0])).ToString();
            m_hp2.text = ((int)(aidTempArr[3])).ToString();
            m_dpp2.text = ((int)aidTempArr[1] ).ToString();
            m_dmp2.text = ((int)aidTempArr[2]).ToString();
            // Same hundredths-of-a-percent form as the god block, e.g. 250 shows "2.50%".
            m_cp2.text = ((aidTempArr[5]) / 100f).ToString("0.00")+"%";
            m_dcp2.text = ((aidTempArr[6]) / 100f).ToString("0.00")+"%";
            m_tp2.text = ((int)(aidTempArr[7])).ToString();
            m_dtp2.text = ((int)(aidTempArr[8])).ToString();
            m_initEp2.text = ((int)(aidTempArr[9])).ToString();
            m_er2.text = ((int)(aidTempArr[11])).ToString();
            m_eblood2.text = ((int)(aidTempArr[10])).ToString();
            // The aid speed label reads index 4, while the god speed label reads index 12.
            m_sp2.text = ((int)(aidTempArr[4])).ToString();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // Only hides the panel. Fields and labels remain for the next show.
            SetVisible(false);
        }
    }
}
