/*
 * Displays one arena rank-reward entry: a title from NeedLevel, up to four reward slots, and
 * either a claim button or a claimed marker. Awake caches the child widgets and wires the claim
 * button, which sends the entry's Id through SendArenaPosServer. InitItemUI then fills the slots
 * from _data, and SetZhuangTaiAndPos places the entry and picks the button state, so both need
 * Awake to have run and _data to be set.
 */
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    public class RankRewardItem : MonoBehaviour
    {

        /// <summary>
        /// Reward table row that InitItemUI, SetZhuangTaiAndPos and the claim click all read, so it
        /// must be assigned before any of them runs.
        /// </summary>
        public ArenaPosRewardData _data;
        private UILabel labelTitle;
        private GameObject objYiLingQu;
        private GameObject objLingQU;
        private BagItem[] bagitems;

        void Awake()
        {
            labelTitle = PanelTools.Find<UILabel>(gameObject, "Bg/Label");
            objYiLingQu = PanelTools.FindChild(gameObject, "YiLingQu");
            objLingQU = PanelTools.FindChild(gameObject, "ButtonLingQu");
            // Four fixed slots, RewardParent/UiBagItem0 to UiBagItem3, which InitItemUI fills in
            // order.
            bagitems = new BagItem[4];
            for (int i = 0; i < 4; i++)
            {
                bagitems[i] = PanelTools.Find<BagItem>(gameObject, "RewardParent/UiBagItem" + i);
                UIEventListener.Get(objLingQU).onClick = OnLingQuClickHandle;
            }
        }

        private void OnLingQuClickHandle(GameObject go)
        {
            DataManager.getArenaData().SendArenaPosServer(_data.Id);
        }

        public void InitItemUI()
        {
            // index is the next free slot: diamond, then coin, then each nonzero item id take
            // slots in that order, so an entry may hold at most four nonzero rewards. Example: a
            // diamond plus one item fill slots 0 and 1, and slots 2 and 3 are hidden.
            int index = 0;
            labelTitle.text = _data.NeedLevel.ToString();
            if (_data.Diamond != 0)
            {
                Client.Data.Item clientItem = Utils.CreateClientItem(_data.Diamond, 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
                clientItem.ShowName = false;
                bagitems[index].InitShow(clientItem);
                index++;
            }
            if (_data.Coin != 0)
            {
                Client.Data.Item clientItem = Utils.CreateClientItem(_data.Coin, 100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000);
                clientItem.ShowName = false;
                bagitems[index].InitShow(clientItem);
                index++;
            }
            for (int i = 0; i < _data.Item.Length; i++)
            {
                if (_data.Item[i] != 0)
                {
                    Client.Data.Item clientItem = new Client.Data.Item();
                    clientItem.ShowName = true;
                    clientItem.count = _data.ItemCount[i];
                    clientItem.item = Table<ItemData>.me.GetById(_data.Item[i]);
                    bagitems[index].InitShow(clientItem);
                    index++;
                }
            }
            for (int i = index; i < 4; i++)
            {
                bagitems[i].gameObject.SetActive(false);
            }
           
        }

        public void SetZhuangTaiAndPos(int PosIndex)
        {
            // Entries are spaced 280 units apart, so index 0 sits at x -300 and index 2 at x 260.
            gameObject.transform.localPosition = new Vector3(-300 + PosIndex * 280, 0);
            // Type 0 shows the claim button, type 2 shows the claimed marker and type 1 shows
            // neither; any other value leaves both as they were.
            switch (DataManager.getArenaData().GetArenaPosRewardType(_data))
            {
                case 0:
                    objLingQU.SetActive(true);
                    objYiLingQu.SetActive(false);
                    break;
                case 1:
                    objLingQU.SetActive(false);
                    objYiLingQu.SetActive(false);
                    break;
                case 2:
                    objLingQU.SetActive(false);
                    objYiLingQu.SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }
}
