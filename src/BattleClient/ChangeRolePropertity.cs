/*
 * Debug on-screen panel that picks a battle role and a role property, then asks the battle host's
 * debugger to add or subtract an editable amount from that property. Each OnGUI pass draws the
 * selection rows, the index and property steppers, the amount box and the Sub/Add buttons. It
 * draws nothing while show is off or before BattleClient has initialised.
 */
using UnityEngine;
using BattleInterface;
using UI;
using BattleClient;

namespace BattleClient
{
    public class ChangeRolePropertity : MonoBehaviour
    {
        public int x;
        public int y;
        public int roleIndex;
        public int roleProperty;
        public int buffid;
        public bool show = true;
        /// <summary>
        /// Amount applied by the Sub and Add buttons; it is edited through the text area below.
        /// </summary>
        public long lDeitaValue = 100;
        void OnGUI()
        {
            if (!show)
                return;
            if (!Singleton<BattleClient>.me.hasInit)
                return;
            // The first row selects role slots 0 to 6.
            for (int i = 0; i < 7; i++)
            {
                if (GUI.Button(new Rect(x + i * 30, y - 90, 30, 30), i + ""))
                {
                    roleIndex = i;
                }
            }
            // The second row is labelled 0 to 6 but selects slots 9 to 15.
            for (int i = 0; i < 7; i++)
            {
                if (GUI.Button(new Rect(x + i * 30, y - 60, 30, 30), i+"" ))
                {
                    roleIndex = i+9;
                }
            }
            // Buttons for RoleProperty values 1 to 13, laid out 35 pixels apart starting at x.
            for (int i = 1; i < 14; i++)
            {
                RoleProperty property = (RoleProperty)i;
                if (GUI.Button(new Rect(x + i*35-35, y - 30, 35, 30), property.ToString()))
                {
                    roleProperty = i;
                }
            }    
            if (GUI.Button(new Rect(x, y, 50, 30), "<<"))
            {
                // The arrow buttons keep the index inside the role list used by the lookup below.
                if (roleIndex > 0)
                    roleIndex--;
            }
            if (GUI.Button(new Rect(x+70, y, 50, 30), ">>"))
            {
                if (roleIndex < Singleton<BattleClient>.me.roles.Length - 1)
                    roleIndex++;            
            }
            if (GUI.Button(new Rect(x + 140, y, 50, 30), "-"))
            {
                roleProperty--;
            }
            if (GUI.Button(new Rect(x + 210, y, 50, 30), "+"))
            {
                roleProperty++;
            }
            ClientRole role = Singleton<BattleClient>.me.roles[roleIndex];
            if (role != null)
            {
                // The text area is redrawn from lDeitaValue every frame, so typed text is kept
                // only when it parses as an int; anything else reverts on the next pass.
                string strChange = GUI.TextArea(new Rect(x + 260, y + 60, 60, 30), lDeitaValue + "");
                int iParsed;
                if (int.TryParse(strChange, out iParsed))
                {
                    lDeitaValue = iParsed;
                }

                if (GUI.Button(new Rect(x, y + 60, 120, 30), "Sub(" + role.data.Name + "):" + ((RoleProperty)roleProperty).ToString()))
                {
                    // Sends the role's own roleIndex, not the slot index used to look the role up.
                    HostChangePropertity(role.roleIndex, (RoleProperty)roleProperty, -lDeitaValue);
                }
                if (GUI.Button(new Rect(x + 120, y + 60, 120, 30), "Add(" + role.data.Name + "):" + ((RoleProperty)roleProperty).ToString()))
                {
                    HostChangePropertity(role.roleIndex, (RoleProperty)roleProperty, lDeitaValue);
                }
            } 
        }

        /// <summary>
        /// The client RoleProperty is cast to BattleInterface.RoleProperty by numeric value. When
        /// the host has no debugger, the request is dropped silently.
        /// </summary>
        private void HostChangePropertity(int iRoleIndex, RoleProperty eProp, long lDeita)
        {
            BattleInterface.BattleHostDebuger debuger = BattleInterface.GetHost.Get().GetBattleHostDebuger();
            if (debuger != null)
            {
                Debug.Log("HostChangePropertity:iRoleIndex(" + iRoleIndex + "),eProp(" + eProp + "),lDeita(" + lDeita + ")");
                debuger.ChangePropertity(iRoleIndex, (BattleInterface.RoleProperty)eProp, lDeita);
            }
        }
    }
}
