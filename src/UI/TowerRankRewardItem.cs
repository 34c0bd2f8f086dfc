/*
 * One reward card in the tower step-reward list. Awake caches the title, the claimed marker, the
 * claim button and four reward slots. InitItemUI fills the slots from _data, SetZhuangTaiAndPos
 * places the card and shows its claim state, and clicking the claim button sends the step-reward
 * request. Awake must have run and _data must be set before InitItemUI is called.
 */
using Client;
using Client.Data;
using Net;
using UnityEngine;

namespace UI
{
    public class TowerRankRewardItem : MonoBehaviour
    {
        public TowerStepReward _data;
        private UILabel labelTitle;
        private GameObject objYiLingQu;     //已领取
        private GameObject objLingQU;       //领取按钮
        BagItem[] bagitems;
        private void Awake()
        {
            labelTitle = PanelTools.Find<UILabel>(this.gameObject, "Bg/Label");
            objYiLingQu = PanelTools.FindChild(this.gameObject, "YiLingQu");
            objLingQU = PanelTools.FindChild(this.gameObject, "ButtonLingQu");
            // There are four slots for the four UiBagItem children, so diamond, coin and non-zero
            // item entries together must not exceed four.
            bagitems = new BagItem[4];
            for (int i = 0; i < 4; i++)
            {
                bagitems[i] = PanelTools.Find<BagItem>(this.gameObject, "RewardParent/UiBagItem" + i);
                UIEventListener.Get(objLingQU).onClick = OnLingQuClickHandle;
            }
        }

        private void OnLingQuClickHandle(GameObject go)
        {
            // Before sending, this registers the rank panel's UpdatePos on the tower data's
            // delege, so that refresh can be triggered through that delegate.
            DataMgr.DataManager.getQCTdata().delege += PanelManage.me.GetPanel<UiQianCengTaRankPanel>(PanelID.QianCengTaRank).UpdatePos;
            // Requests tower/stepreward with this card's reward Id; the reply goes to the tower
            // data's OnRewardFinish.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("tower/stepreward", DataMgr.DataManager.getQCTdata().OnRewardFinish,
                false, new UrlParam[] { UrlParam.GenParams("id", _data.Id) });
        }


        public void InitItemUI()
        {
            // itemPostion is the next free slot. Diamond goes first, then coin, then table items.
            // For example, diamond, coin and one item fill slots 0, 1 and 2, and slot 3 is hidden.
            int itemPostion = 0;
            labelTitle.text = _data.NeedStep.ToString();
            if (_data.Diamond != 0)
            {
                Item dia = Utils.CreateClientItem(_data.Diamond, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                dia.ShowName = false;
                bagitems[itemPostion].InitShow(dia);
                ++itemPostion;
            }
            if (_data.Coin != 0)
            {
                Item coin = Utils.CreateClientItem(_data.Coin, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                coin.ShowName = false;
                bagitems[itemPostion].InitShow(coin);
                ++itemPostion;
            }
            for (int i = 0; i < _data.Item.Length; i++)
            {
                // Item ids of zero are skipped and take no slot. ItemCount is read at the same
                // index, so it must be at least as long as Item.
                if (_data.Item[i] == 0)
                {
                    continue;
                }
                else
                {
                    Item item = new Item();
                    item.ShowName = true;
                    item.count = _data.ItemCount[i];
                    item.item = Singleton<Table<ItemData>>.me.GetById(_data.Item[i]);
                    bagitems[itemPostion].InitShow(item);
                    ++itemPostion;
                }
            }
            for (int i = itemPostion; i < 4; i++)
            {
                bagitems[i].gameObject.SetActive(false);
            }

        }


        public void SetZhuangTaiAndPos(int PosIndex)
        {
            // Cards are 280 units apart starting at -300, so index 0 sits at -300 and index 2 at
            // 260.
            gameObject.transform.localPosition = new Vector3(-300 + PosIndex * 280, 0, 0);
            switch (DataMgr.DataManager.getQCTdata().GetArenaPosRewardType(_data))
            {
                case 0://可领取
                    objLingQU.SetActive(true);
                    objYiLingQu.SetActive(false);
                    break; ;
                case 1://不可领取
                    objLingQU.SetActive(false);
                    objYiLingQu.SetActive(false);
                    break;
                case 2://领取完成
                    objLingQU.SetActive(false);
                    objYiLingQu.SetActive(true);
                    // A claimed card adds its reward to the tower data's cumulative totals, which
                    // the rank panel resets before this loop and displays after it.
                    DataMgr.DataManager.getQCTdata().AddcumulativeTowerStepReard(_data);
                    break;
                default:
                    break;
            }
        }

    }
}
