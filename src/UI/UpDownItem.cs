/*
 * Fills one arena rank row from a GameObject holding Rank, TouXiang and Name children. The
 * constructor finds them once, and UpdateOnline (cross-arena data) or UpdateUi (arena data) writes
 * a 1-based rank, a head sprite name and a nickname for either the player or the opponent. Both
 * methods reactivate the icon first, so a row whose icon an earlier call hid without enemyData
 * shows it again.
 */
using System;
using Client;
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    public class UpDownItem
    {

        public GameObject obj;
        public UILabel changeNum;
        public UISprite icon;
        public UILabel name;


        public UpDownItem(GameObject obj) 
        {
            this.obj = obj;
            changeNum = PanelTools.Find<UILabel>(obj, "Rank");
            icon = PanelTools.Find<UISprite>(obj, "TouXiang");
            name = PanelTools.Find<UILabel>(obj, "Name");
        }

         public void UpdateOnline(Boolean ismain) 
        {
            icon.gameObject.SetActive(true);
            Net.Data.ArenaBattleFinish ansult = DataManager.getArenaOnlineData().battleFinishData;
            if (ismain)
            {
                // Positions are 0-based and shown 1-based: Position 0 displays as "1".
                changeNum.text = (UserData.me.player.CrossArena.TopData.Position + 1).ToString();
                // The sprite name is "C0" plus the head id's text without its first character, so
                // head 1005 gives "C0005".
                icon.spriteName = "C0" + UserData.me.player.User.HeadPort.ToString().Substring(1);
                name.text = UserData.me.player.User.Nick;
	            
            }
            else
            {

                // A SelfPos of 0 falls back to the opponent's stored position, or to a blank rank
                // when there is no opponent; any other SelfPos shows SelfPos + 1, so 4 displays
                // "5".
                if (ansult.SelfPos == 0)
                {
                    if (DataManager.getArenaOnlineData().enemyData != null)
                    {
                        changeNum.text = (DataManager.getArenaOnlineData().enemyData.Position + 1).ToString();
                    }
                    else 
                    {
                        changeNum.text = string.Empty;
                    }
                }
                else 
                {
                    changeNum.text = (ansult.SelfPos + 1).ToString();
                }
                if (DataManager.getArenaOnlineData().enemyData != null)
                {
                    icon.spriteName = "C0" + DataManager.getArenaOnlineData().enemyData.Head.ToString().Substring(1);
                    name.text = DataManager.getArenaOnlineData().enemyData.Nick;
                }
                else 
                {
                    // Without enemyData the row shows no icon and no name.
                    icon.gameObject.SetActive(false);
                    name.text = string.Empty;
                }
                
              
            }      
        }

        /// <summary>
        /// Mirrors UpdateOnline with single-arena data: the player's Arena top position, and
        /// laseData in place of SelfPos for the opponent.
        /// </summary>
        public void UpdateUi(Boolean isMine)
        {
            icon.gameObject.SetActive(true);
            if (isMine)
            {
                changeNum.text = (UserData.me.player.Arena.TopData.Position + 1).ToString();
                icon.spriteName = "C0" + UserData.me.player.User.HeadPort.ToString().Substring(1);
                name.text = UserData.me.player.User.Nick;
	         
            }
            else
            {
        
                // When laseData is 0, the opponent's Position is shown with the +1 used in
                // every other branch.
                if (DataManager.getArenaData().laseData == 0)
                {
                    if (DataManager.getArenaData().enemyData != null)
                    {
                        changeNum.text = (DataManager.getArenaData().enemyData.Position + 1).ToString() ;
                    }
                    else
                    {
                        changeNum.text = string.Empty;        
                    }
                }
                else 
                {
                    // A nonzero laseData is shown 1-based, so 9 displays "10".
                    changeNum.text = (DataManager.getArenaData().laseData+1).ToString();
                }
                if (DataManager.getArenaData().enemyData != null)
                {
                    icon.spriteName = "C0" + DataManager.getArenaData().enemyData.Head.ToString().Substring(1);
                    name.text = DataManager.getArenaData().enemyData.Nick;
                }
                else 
                {
                    icon.gameObject.SetActive(false);
                    name.text = string.Empty;
                }
                
          
            }
        }
    }
}
