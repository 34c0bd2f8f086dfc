 /*
  * Debug overlay that prints one battle role's stats as a label at x, y. Ap, Hp, Mp, Dpp, Dmp and
  * Sp are always listed, and the show flags add Tp, Dtp, Cp, Dcp, MaxHp, MaxMp and Efb. Nothing is
  * drawn when show is off, BattleClient has not initialised, the slot is empty or roleIndex is
  * outside 0 to 17.
  */
 using BattleClient;
 using BattleInterface;
 using UI;
 using UnityEngine;

namespace BattleClient
{
    public class ShowRolesInfo : MonoBehaviour
    {
        public bool show;
        public bool showEfb;
        public bool showMaxMp;
        public bool showMaxHp;
        public bool showDcp;
        public bool showCp;
        public bool showDtp;
        public bool showTp;
        public int roleIndex;

        private GUIStyle m_GuiStyle = new GUIStyle();
        public int x;
        public int y;

        void Start()
        {
            m_GuiStyle.normal.textColor = new Color(255, 0, 0, 255);
        }
        void OnGUI()
        {
            if (!show)
                return;
            if (!Singleton<BattleClient>.me.hasInit)
                return;
            // Fixed bound of 18 slots, checked before the roles array lookup.
            if (roleIndex < 0 || roleIndex >= 18)
                return;
            ClientRole role = Singleton<BattleClient>.me.roles[roleIndex];
            if (role != null)
            {
                GUI.Label(new Rect(x, y, 500, 500), role.data.Name + ":" +
                 "Ap( + " + role.data.Ap + ")\n" +
                 "Hp( + " + role.data.Hp + ")\n" +
                 "Mp( + " + role.data.Mp + ")\n" +
                 "Dpp( + " + role.data.Dpp + ")\n" +
                 "Dmp( + " + role.data.Dmp + ")\n" +
                 "Sp( + " + role.data.Sp + ")\n" +
                 (showTp ? ("Tp( + " + role.data.Tp + ")\n") : string.Empty) +
                 (showDtp ? ("Dtp( + " + role.data.Dtp + ")\n") : string.Empty) +
                 (showCp ? ("Cp( + " + role.data.Cp + ")\n") : string.Empty) +
                 (showDcp ? ("Dcp( + " + role.data.Dcp + ")\n") : string.Empty) +
                 (showMaxHp ? ("MaxHp( + " + role.data.MaxHp + ")\n") : string.Empty) +
                 (showMaxMp ? ("MaxMp( + " + role.data.MaxMp + ")\n") : string.Empty) +
                 (showEfb ? ("Efb( + " + role.data.Efb + ")\n") : string.Empty));
            }
        }
    }
}
