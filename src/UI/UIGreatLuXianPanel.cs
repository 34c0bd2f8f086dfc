/*
 * Lets the player pick one of three sea routes and an escort mode, and shows the state of nine
 * islands. Initimp finds the widgets and wires the clicks. onShow picks a random route and sets
 * each island's state icon from the seaway data. RefreshLuXian keeps the chosen route in seawayid,
 * and both escort buttons send it to the server. Closing or choosing an escort stores the next
 * panel in the seaway data's showPanelID before switching panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Net;
using Net.Data;
using Client.Data;
using Client;

namespace UI
{
    public class UIGreatLuXianPanel:PanelBase
    {
        #region 组件操作
        private const PanelID id = PanelID.GreatLuXian;
        /// <summary>
        /// Each of these four arrays is indexed by route: 0 north ("Bei"), 1 middle ("Zhong"), 2
        /// south ("Nan"). RefreshLuXian walks all three slots of each, so every slot must be filled
        /// in Initimp.
        /// </summary>
        public GameObject[] seawayBtn = new GameObject[3];
        public GameObject[] luXianBtns = new GameObject[3];
        public GameObject[] effects = new GameObject[3];
        public GameObject[] dianParent = new GameObject[3];
        public GameObject labourHuSongBtn;
        public GameObject myselfHuSongBtn;

        public UILabel lblHuSong;
        public UILabel lblLabourHuSong;

        /// <summary>
        /// Zero-based route index (0 to 2). It is sent to the server as seawayid + 1, so route 0
        /// goes out as 1.
        /// </summary>
        private int seawayid;

       /// <summary>
       /// The array has room for 15, but Initimp and onShow fill and read only the first 9, one per
       /// island.
       /// </summary>
       public UISprite[] StateIcons = new UISprite[15];

        public UIGreatLuXianPanel()
        {

        }

        public override PanelID GetPanelID()
        {
            return PanelID.GreatLuXian;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            labourHuSongBtn=PanelTools.Find(Root, "GongHuiButton");
            lblLabourHuSong = PanelTools.Find<UILabel>(Root, "GongHuiButton/Label");
            // Guild escort button. OnLabourHuSongClick turns the player away when they have no
            // Labour.
            UIEventListener.Get(labourHuSongBtn).onClick = OnLabourHuSongClick;

            myselfHuSongBtn=PanelTools.Find(Root, "ZiJiButton");
            lblHuSong = PanelTools.Find<UILabel>(Root, "ZiJiButton/Label");
            UIEventListener.Get(myselfHuSongBtn).onClick = OnMyselfHuSongClick;

            // These highlight sprites are shown only for the selected route; RefreshLuXian toggles
            // them.
            seawayBtn[0] = PanelTools.Find(Root, "SelectWay/Bei/Di/Sprite");
            seawayBtn[1] = PanelTools.Find(Root, "SelectWay/Zhong/Di/Sprite");
            seawayBtn[2] = PanelTools.Find(Root, "SelectWay/Nan/Di/Sprite");

            // All three route roots share one handler. It tells them apart by GameObject name, so
            // renaming "Bei", "Zhong" or "Nan" in the prefab breaks route selection.
            UIEventListener.Get(PanelTools.Find(Root, "SelectWay/Bei")).onClick =OnLuXianBtnClick;
            UIEventListener.Get(PanelTools.Find(Root, "SelectWay/Zhong")).onClick = OnLuXianBtnClick;
            UIEventListener.Get(PanelTools.Find(Root, "SelectWay/Nan")).onClick =OnLuXianBtnClick;

            Root.SetActive(false);

            // Runs i from 1 to 3 because the prefab children are named 1 to 3, while the arrays
            // take i - 1. Every effect starts hidden until RefreshLuXian shows the selected one.
            for(int i = 1;i < 4;i++)
            {
                effects[i - 1] = PanelTools.Find(Root, "Dian/Effects/UiSeawaySelectWay" + i.ToString());
                effects[i - 1].gameObject.SetActive(false);

                dianParent[i - 1] = PanelTools.Find(Root, "Dian/" + i.ToString());
            }

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

            // Island objects "Dao/1" to "Dao/9" must keep purely numeric names, because
            // OnClickTips parses the clicked object's name with int.Parse.
            for (int i = 0; i < 9; i++) {
                UIEventListener.Get(PanelTools.Find(Root,"Dao/"+ (i + 1))).onClick =OnClickTips;
                StateIcons[i] = PanelTools.Find<UISprite>(Root,"Dao/"+ (i + 1).ToString()+"/State");
            }
        }

        public override string GetResPath()
        {
            return "UiSeawaySelectWay.prefab";
        }

        protected override void onShow()
        {
            base.onShow();

            // Random.Range with int bounds excludes the upper bound, so each showing opens on
            // route 0, 1 or 2.
            seawayid = UnityEngine.Random.Range(0, 3);
            RefreshLuXian(seawayid);

            lblHuSong.text = Singleton<StringManager>.me.GetById(StringIndex.Name1096);
            lblLabourHuSong.text = Singleton<StringManager>.me.GetById(StringIndex.Name1098);

            // Reads Islands[0..8] by position, so the seaway data must hold at least nine islands
            // here.
            ClientIslandInfo[] DaoYuInfos = DataManager.getSeawayData().Islands;
            for (int i = 0; i < 9; i++) {
                // A PID of 0 marks an island as State004, and OnClickTips ignores clicks on it.
                // Any other PID chooses between State002 and State003 by the Labour name.
                if (DaoYuInfos[i].info.PID == 0) {
                    StateIcons[i].spriteName = "Word/Hai/State004";
                } else {
                    if (DaoYuInfos[i].info.Labour == string.Empty) {
                        StateIcons[i].spriteName = "Word/Hai/State002";
                    } else  if (DaoYuInfos[i].info.Labour == Singleton<UserData>.me.player.Labour.Name) {
                        StateIcons[i].spriteName = "Word/Hai/State003";
                    } else {
                        StateIcons[i].spriteName = "Word/Hai/State002";   
                    }
                }
            }
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);

            // Goes back to the ship panel and records it as the seaway's current panel before
            // switching.
            DataManager.getSeawayData().showPanelID = PanelID.GreatMyShip;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatMyShip, null, true);
        }

        protected override void onHide()
        {
            base.onHide();
        }

        private void OnLuXianBtnClick(GameObject go)
        {
            switch(go.name)
            {
                case "Bei":
                    RefreshLuXian(0);
                    break;
                case "Zhong":
                    RefreshLuXian(1);
                    break;
                case "Nan":
                    RefreshLuXian(2);
                    break;
            }
        }

        /// <summary>
        /// Shows the widgets of the route at index type and hides the other two. A type outside 0
        /// to 2 hides all three but is still stored in seawayid.
        /// </summary>
        private void RefreshLuXian(int type)
        {
            seawayid = type;
            for(int i = 0;i < 3;i++)
            {
                if(type == i)
                {
                    seawayBtn[i].SetActive(true);
                    effects[i].SetActive(true);
                    dianParent[i].SetActive(true);
                }
                else
                {
                    seawayBtn[i].SetActive(false);
                    effects[i].SetActive(false);
                    dianParent[i].SetActive(false);
                }
            }
        }

        private void OnLabourHuSongClick(GameObject go)
        {
            // A Labour Id of 0 shows a tip and stops, so nothing is sent to the server.
            if (Singleton<UserData>.me.player.Labour.Id == 0) {
                PanelManage.me.ShowCommonTips( Singleton<StringManager>.me.GetById(StringIndex.Name515),ErrorID.Def);
                return;
            }

            // Switches to the guild convoy panel first, then sends the guards request and the
            // selected route (1 to 3).
            DataManager.getSeawayData().showPanelID = PanelID.GreatLabourConvoy;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatLabourConvoy, null, true);

            SetVisible(false);

            DataManager.getSeawayData().SendLabourGuardsMsg();
            DataManager.getSeawayData().SendSelectSeawayMsg(seawayid + 1);
                
        }

        private void OnMyselfHuSongClick(GameObject go)
        {
            // The route is sent before the grid type is set and the defend panel opens.
            DataManager.getSeawayData().SendSelectSeawayMsg(seawayid + 1);

            DataManager.getGridData().m_gridType = GridType.EscortShipDefend;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatMyBoatDefend, null, true);
            SetVisible(false);
        }
        //点击到岛屿，查看 该岛屿具体信息
        private void OnClickTips(GameObject go) {
            // The clicked island's name, 1 to 9, maps to Islands[tag - 1].
            int tag = int.Parse( go.name);
            if (DataManager.getSeawayData().Islands[tag - 1].info.PID != 0) {
                // Removing before adding leaves exactly one OpenTips subscription, however often
                // islands are clicked. The tip panel opens only when the server reply fires
                // MsgBackDo.
                DataManager.getSeawayData().MsgBackDo -= OpenTips;
                DataManager.getSeawayData().MsgBackDo += OpenTips;
                DataManager.getSeawayData().SendGetIslandInfoMsg(tag);
            }
        }

        void OpenTips() {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatSelectWayTips, null, true);
        }
        #endregion
    }
}
