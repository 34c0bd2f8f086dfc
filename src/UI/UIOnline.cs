/*
 * Shows the online-reward panel: the accumulated online time, a claim button whose enabled state
 * and background follow the online data's reward flag, and a row of reward items. Initimp wires
 * the close and claim buttons and hides the panel. onShow and update both refresh the time label
 * and the button from the online data, and onShow also rebuilds the item row. Item views come from
 * a fixed cache of five slots that are created lazily and reused across shows, with every slot
 * hidden before the row is filled. Pressing an item opens the shared item-tips panel, and hiding
 * this panel closes any tips still open.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI {
    /// <summary>
    /// 在线奖励面板
    /// </summary>
    public class UIOnline : PanelBase {
        // 自己的ID
        private const PanelID id = PanelID.OnlineRewardPanel;

        private GameObject m_GetRewardBtn;  //获取奖励按钮
        private GameObject m_ItemList;  //奖励物品的父物体
        /// <summary>
        /// Slot i is created the first time GetPoolGo asks for it and is then kept and reused;
        /// RecoverPool only deactivates slots and never destroys them.
        /// </summary>
        private GameObject[] m_ItemsGo = new GameObject[5];  //奖励物品缓存
        private UILabel m_TimeLabel;    //在线时间
        /// <summary>
        /// Stays null until the first item press, which is why onHide checks it before hiding.
        /// </summary>
        private UiItemTips tips;

        public override string GetResPath() {
            return "UiEquipChange.prefab";
        }

        public override PanelID GetPanelID() {
            return PanelID.OnlineRewardPanel;
        }

        protected override void Initimp(List<GameObject> prefabs) {
            mIsCanEase = true;
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            m_GetRewardBtn = PanelTools.FindChild(Root, "Button");
            m_ItemList = PanelTools.FindChild(Root, "ScrollViewBody");
            UIEventListener.Get(m_GetRewardBtn).onClick = OnGetRewardHandle;
            m_TimeLabel = PanelTools.FindChild<UILabel>(Root, "Time");

            SetVisible(false);
        }
        protected override void onShow() {
            base.onShow();

            // The same refresh runs again in update, so the label keeps following m_onlineTime
            // while the panel is shown.
            m_TimeLabel.text = Utils.GetTimeDiffFormatStringChina(DataMgr.DataManager.getOnlineData().m_onlineTime);

            // Exactly one of the two backgrounds is active: "Background" when the reward can be
            // claimed, and "Background 1" otherwise.
            if(DataMgr.DataManager.getOnlineData().mIsCanGetReward) {
                m_GetRewardBtn.GetComponent<UIButton>().isEnabled = true;
                m_GetRewardBtn.transform.FindChild("Background").gameObject.SetActive(true);
                m_GetRewardBtn.transform.FindChild("Background 1").gameObject.SetActive(false);
            } else {
                m_GetRewardBtn.GetComponent<UIButton>().isEnabled = false;
                m_GetRewardBtn.transform.FindChild("Background").gameObject.SetActive(false);
                m_GetRewardBtn.transform.FindChild("Background 1").gameObject.SetActive(true);
            }

            CreateList();
        }

        // 生成物品显示
        private void CreateList() {
            // Hiding every cached slot first ensures that slots beyond the current item count stay
            // hidden when the list shrinks.
            RecoverPool();
            List<Client.Data.Item> items = DataMgr.DataManager.getOnlineData().getData();
            // mark shifts the row 50 units left when there are more than three items. For example,
            // 4 items sit at x = -50, 50, 150, 250, while 3 items sit at x = 0, 100, 200.
            int mark = items.Count > 3 ? 1 : 0;
            for (int i = 0, max = items.Count; i < max; ++i) {
                GameObject go = GetPoolGo(i);
                go.SetActive(true);
                // onPress is assigned rather than added to, so a reused slot keeps exactly one
                // handler however often the panel is shown.
                UIEventListener.Get(go).onPress = onPressTips;
                go.GetComponent<BagItem>().InitShow(items[i], true, BagItem.BagItemPanelType.Default);
                
                go.transform.localPosition =  new Vector3(i * 100 - mark * 50, 0);
            }
        }
        // 获取pool中的物体
        private GameObject GetPoolGo(int index) {
            if (m_ItemsGo[index] == null) {
                m_ItemsGo[index] = PanelTools.AddChild(m_ItemList, Game.Ins.mBagItemPrefab);
            }
            return m_ItemsGo[index];
        }
        // 回收pool
        private void RecoverPool() {
            for (int i = 0; i < m_ItemsGo.Length;++i) {
                if (m_ItemsGo[i] != null) {
                    m_ItemsGo[i].SetActive(false);
                }
            }
        }
        public override void update() {
            m_TimeLabel.text = Utils.GetTimeDiffFormatStringChina(DataMgr.DataManager.getOnlineData().m_onlineTime);
            if (DataMgr.DataManager.getOnlineData().mIsCanGetReward) {
                m_GetRewardBtn.GetComponent<UIButton>().isEnabled = true;
                m_GetRewardBtn.transform.FindChild("Background").gameObject.SetActive(true);
                m_GetRewardBtn.transform.FindChild("Background 1").gameObject.SetActive(false);
            } else {
                m_GetRewardBtn.GetComponent<UIButton>().isEnabled = false;
                m_GetRewardBtn.transform.FindChild("Background").gameObject.SetActive(false);
                m_GetRewardBtn.transform.FindChild("Background 1").gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// The flag is checked again here, so a click plays the sound and requests the reward only
        /// while the online data allows it.
        /// </summary>
        private void OnGetRewardHandle(GameObject go) {
            if (DataMgr.DataManager.getOnlineData().mIsCanGetReward) {
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
                DataMgr.DataManager.getOnlineData().GetReward();
            }
        }
        protected override void onHide()
        {
            base.onHide();
            if (tips != null)
            {
                tips.Hide();
            }
            
        }

        /// <summary>
        /// Closing only hides the panel, so the cached item slots survive until the next show.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go) {
            SetVisible(false);
        }
        
        private void onPressTips(GameObject go, bool b)
        {
            // The tips panel is looked up on every press, both press-down and release.
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (b)
            {
               // The count passed to the tips is the player's bag count for this item id, or 0
               // when the bag has no entry for it.
               Client.Data.Item item =  go.GetComponent<BagItem>().ItemData as Client.Data.Item;
                int itemCount = 0;
               if (Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(item.item.Id))
               {
                   itemCount = Singleton<Client.Data.UserData>.me.player.Bag.Item[item.item.Id];
               }


               tips.Display(itemCount, item.item, go, 0, 40, false);
            }
            else
            {
                tips.Hide();
                
            }
        }
    }
}
