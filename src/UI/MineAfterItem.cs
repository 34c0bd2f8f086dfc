/*
 * Drives one entry in the mine tips list: the constructor looks up the child widgets under the
 * given root and wires two click handlers, and SetMineData stores the mine's config and network
 * data and then redraws. The redraw shows either the owner panel or the empty-mine panel,
 * depending on whether network data was supplied. When the entry is the player's own, a pooled
 * effect is attached under the root. SetActive hands that effect back to the pool before changing
 * visibility.
 */
using UnityEngine;
using Client.Data;
using DataMgr;
using BattleClient;

namespace UI
{
    //挖出来的矿洞tips里面的每个小项
    class MineAfterItem
    {
        private GameObject info;
        private GameObject checkBtn;
        private UILabel name;
        private UILabel labourName;
        private UILabel fpNum;
        private UISprite addSpr;

        private GameObject unInfo;
        private UILabel monsterName;
        private UILabel unInfoFp;

        private MineConfigData m_data = null;
        private Net.Data.Mine m_netData = null;
        private int m_index = 0;
        private int m_addNum = 0;
        private bool m_isSelf = false;

        /// <summary>
        /// Holds the pooled effect only while the entry is the player's own; it is released in
        /// SetActive.
        /// </summary>
        GameObject effectGo;
        private const string MINE_EFFECT = "UI_Effect_Mine";

        GameObject Root;
        public MineAfterItem(GameObject go)
        {
            Root = go;

            info = PanelTools.Find(Root, "Infor");
            checkBtn = PanelTools.Find(info, "Chap");
            name = PanelTools.Find<UILabel>(info, "PlayName");
            labourName = PanelTools.Find<UILabel>(info, "LabourName/Name");
            fpNum = PanelTools.Find<UILabel>(info, "ZhanLi/Num");
            addSpr = PanelTools.Find<UISprite>(info, "Add");

            unInfo = PanelTools.Find(Root, "UnInfor");
            monsterName = PanelTools.Find<UILabel>(unInfo, "PlayName");
            unInfoFp = PanelTools.Find<UILabel>(unInfo, "ZhanLi/Num");

            // The check button sits under the owner panel, which is active only when network data
            // is present, so its handler can read the owner without a null check.
            UIEventListener.Get(checkBtn).onClick = OnCheckClick;
            // Clicking anywhere on the entry passes both the config and the network data on, so an
            // empty mine is reported with null network data.
            UIEventListener.Get(Root).onClick = OnIconClick;
        }

        void OnCheckClick(GameObject go)
        {
            DataManager.getMineData().CheckMinePeople(m_netData.MineOwner.Pid);
        }

        void OnIconClick(GameObject go)
        {
            DataManager.getMineData().CheckMineInfo(m_data, m_netData);
        }

        public void SetMineData(MineConfigData data, 
            Net.Data.Mine netData, int index, int addNum,bool isSelf)
        {
            m_data = data;
            m_netData = netData;
            m_index = index;
            m_addNum = addNum;
            m_isSelf = isSelf;

            // Each call fully redraws the entry, so the entry can be reused for a different mine.
            UpdateShow();
        }

        void UpdateShow()
        {
            if (m_isSelf)
            {
                // The effect is parented under the root, its transform is reset, and it is then
                // moved 25 units below the entry's centre.
                effectGo = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/Ui_Effects/", MINE_EFFECT, false);
                
                effectGo.transform.parent = Root.transform;
                Utils.ResetTransform(effectGo);
                effectGo.transform.localPosition = new Vector3(0, -25, 0);
            }

            // The mine name is a default; for an occupied mine it is replaced below by the owner's
            // nickname.
            name.text = m_data.MineName;

            // A null network record means the mine is unoccupied, so exactly one of the two panels
            // is shown.
            bool infoState = (m_netData != null);
            info.SetActive(infoState);
            unInfo.SetActive(!infoState);

            string str = Singleton<StringManager>.me.GetById(StringIndex.Name1130);

            if (infoState)
            {
                ///---------------有人占领信息---------------///
                name.text = Utils.GetNick(m_netData.MineOwner.Nick);
                string lab = m_netData.MineOwner.LabourName;
                // A labour id of zero means the owner has none, so a fixed localized string
                // replaces the labour name.
                if (m_netData.MineOwner.LabourId == 0)
                {
                    lab = Singleton<StringManager>.me.GetById(StringIndex.Name126);
                }

                labourName.text = Singleton<StringManager>.me.GetById(StringIndex.Name771) + lab;
                string fpStr = UserData.getPowerStr(m_netData.MineOwner.Fp);
                // The shared power prefix is followed by the owner's formatted power.
                fpNum.text = str + fpStr;
            }
            else
            {
                ///---------------无人占领信息---------------///
                InstanceData instaceData = Singleton<Table<InstanceData>>.me.GetById(m_data.InstanceId);
                // An unoccupied mine shows the mine name through a format string and the required
                // power of its instance.
                monsterName.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1534), m_data.MineName);
                string unStr = UserData.getPowerStr(instaceData.NeedFP);
                unInfoFp.text = str + unStr;
            }

            // The bonus sprite is shown only from three upward; for example, 2 hides it while 3
            // shows it. The icon is set either way.
            addSpr.gameObject.SetActive(m_addNum>=3);
            ParameterDef.SetIconAtlasAndIcon(addSpr, DataManager.getMineData().GetAddIcon(m_addNum), false);
        }


        public void SetPos(Vector3 pos)
        {
            Root.transform.position = pos;
        }

        /// <summary>
        /// Called with true as well as false, so any effect is released whenever visibility
        /// changes; a new effect appears only through SetMineData.
        /// </summary>
        public void SetActive(bool isActive)
        {
            // effectGo is cleared after being handed back, so repeated calls do not pass the same
            // object to the pool again.
            if(effectGo != null)
            {
                    Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(effectGo,"Effects/Ui_Effects/",false,false);
                    effectGo = null;
            }
            
            Root.SetActive(isActive);
        }

        public Vector3 GetWorldPos()
        {
            return Root.transform.position;
        }
    }
}
