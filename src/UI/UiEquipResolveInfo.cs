//大师分解面板
using UnityEngine;
using System.Collections;
using UI;
using Client.Data;
using DataMgr;
using Common;
using System.Collections.Generic;
/****************************
 * 装备分解面板
 * *************************/
namespace UI
{
    /// <summary>
    /// Confirmation panel for disenchanting equipment: it lists possible drops and returns for the
    /// chosen resolveType, sends the request and routes the reply to the result panel.
    /// </summary>
    public class UiEquipResolveInfo : PanelBase
    {
        const PanelID id = PanelID.EquipResolveInfo;
        GameObject m_PuTongDes, m_GaoJiDes;
        GameObject item;
        GameObject QueDingBtn;
        /// <summary>
        /// Types 0 and 1 are handled; the value is sent to the server as the type parameter.
        /// </summary>
        public int resolveType;
        GameObject keNengHuoDe, fenjieHuoDe;
        UIScrollView mScroll;
        UIGrid kenengGrid, fenjieGrid;
        /// <summary>
        /// Items reported in the last server reply; cleared at the start of each reply.
        /// </summary>
        List<Net.Data.Item> huodeitems = new List<Net.Data.Item>();
        /// <summary>
        /// Blocks repeat sends: set false after a send and true again in ResolveCallBack.
        /// </summary>
        bool isCanResClick = true;
        public override string GetResPath()
        {
            return "UiEquipResolveInfo.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.EquipResolveInfo;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_PuTongDes = PanelTools.Find(Root, "PuTong");
            m_GaoJiDes = PanelTools.Find(Root, "GaoJi");
            m_clostBtn = PanelTools.Find(Root, "ButtonBack");
            QueDingBtn = PanelTools.Find(Root, "QueDingButton");
            UIEventListener.Get(QueDingBtn).onClick = OnQueDingClick;
            mScroll = PanelTools.Find<UIScrollView>(Root, "ScollViewBody/Scroll View");
            kenengGrid = PanelTools.Find<UIGrid>(Root, "ScollViewBody/Scroll View/KeNengHuoDe/Grid");
            fenjieGrid = PanelTools.Find<UIGrid>(Root, "ScollViewBody/Scroll View/FenJieHuoDe/Grid");
            // The root stays hidden after binding; onShow fills it when the panel opens.
            Root.SetActive(false);
            // The second prefab is the template cloned for every grid cell.
            item = prefabs[1];
        }
        protected override void onShow() 
        {
            base.onShow();
            // Any value other than 0 or 1 leaves both descriptions as they were.
            if (resolveType == 0)
            { 
                m_PuTongDes.SetActive(true);
                m_GaoJiDes.SetActive(false);
            }
            if (resolveType == 1)
            {
                m_PuTongDes.SetActive(false);
                m_GaoJiDes.SetActive(true);
            }
            // Scroll position resets on every open.
            mScroll.ResetPosition();
            GameUIManager.me.SetTopPanelDepth(mScroll.gameObject,0);
            UpdateUI();
        }
        protected override void OnCloseBtnClick(GameObject go) 
        {
            SetVisible(false);
        }
        void UpdateUI()
        {
            // Coin return for the current type comes from the resolve data, not from this panel.
            long fenHuan = DataManager.getEquipResolveData().ResolveCoin(resolveType);
            KeNengHuoDeItem(DataManager.getEquipResolveData().Items);
            FenJieHuoDeItem(fenHuan, DataManager.getEquipResolveData().FenJieFanHuan);

        }
        //可能获得的精英就是碎片
        void KeNengHuoDeItem(Dictionary<int, int> splititems)
        {
            // Old cells are destroyed before rebuilding, so reopening does not duplicate entries.
            PanelTools.DestroyGameObject(kenengGrid.gameObject);
            foreach (int id in splititems.Keys)
            {
                // Entries with zero quantity get no cell.
                if (splititems[id] == 0)
                {
                    continue;
                }
                GameObject itemob = PanelTools.AddChild(kenengGrid.gameObject,item);
                Client.Data.Item itemdata = new Client.Data.Item();
                itemdata.item = Singleton<Table<ItemData>>.me.GetById(id);
                itemdata.ShowName = true;
                itemob.transform.localScale = Vector3.one * 0.7f;
                itemob.GetComponent<BagItem>().InitShow(itemdata,false, BagItem.BagItemPanelType.Default);
            }
            // Reposition runs after a 0.01 s wait in UpdateGrid, not in the same call as the
            // AddChild calls.
            Game.Ins.StartCoroutine(UpdateGrid(kenengGrid));
        }

        void FenJieHuoDeItem(long coin,Dictionary<int,FenJieBack> fenjieitems)
        {
            PanelTools.DestroyGameObject(fenjieGrid.gameObject);
            // The first cell is always the coin entry, added even when the amount is 0.
            GameObject comob = PanelTools.AddChild(fenjieGrid.gameObject, item);
            // The long coin value is cast to int for the item count.
            Item coinitem = Utils.CreateClientItem((int)coin, 100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01",10000, true, 1);
            comob.transform.localScale = Vector3.one * 0.7f;
            comob.GetComponent<BagItem>().InitShow(coinitem,true, BagItem.BagItemPanelType.Default);
            foreach (int id in fenjieitems.Keys)
            {
                // An entry is skipped only when both its guaranteed and possible counts are zero.
                if (fenjieitems[id].bideNum == 0 && fenjieitems[id].kenengNum == 0)
                {
                    continue;
                }
                GameObject itemob = PanelTools.AddChild(fenjieGrid.gameObject, item);
                Client.Data.Item itemdata = new Client.Data.Item();
                
                if (resolveType == 0)
                {
                    // Type 0 gives ceil(bideNum × 0.6) + kenengNum, e.g. bideNum 5 and kenengNum 2
                    // give 3 + 2 = 5; type 1 gives the full 7.
                    itemdata.count = (int)System.Math.Ceiling(fenjieitems[id].bideNum * 0.6f) + fenjieitems[id].kenengNum;
                }
                if(resolveType ==1)
                {
                    itemdata.count =fenjieitems[id].bideNum + fenjieitems[id].kenengNum;
                }
                itemdata.ShowName = true;
                itemdata.item = Singleton<Table<ItemData>>.me.GetById(id);
                itemob.transform.localScale = Vector3.one * 0.7f;
                itemob.GetComponent<BagItem>().InitShow(itemdata,true, BagItem.BagItemPanelType.Default);

            }
            Game.Ins.StartCoroutine(UpdateGrid(fenjieGrid));
        }
        IEnumerator UpdateGrid(UIGrid grid)
        {
            yield return new WaitForSeconds(0.01f);
            grid.Reposition();
        }

        void OnQueDingClick(GameObject go)
        {
            if (!isCanResClick)
                return; 
            // With entries in resolveEquipList, a prompt is shown and the send waits for BackDo on
            // PormoptCloseMsg; isCanResClick stays true meanwhile.
            if (DataManager.getEquipResolveData().resolveEquipList.Count > 0)
            {
                PanelManage.me.ShowCommonTips_2(StringManager.me.GetById(StringIndex.Name463), UI.ErrorID.Def);
                ObserverEvent.RemoveEvent(SLG.eEventType.PormoptCloseMsg);
                ObserverEvent.AddEventListener(SLG.eEventType.PormoptCloseMsg,BackDo);

            }
            else
            {
                SendMsgResolve();
                isCanResClick = false; 
            }
        }
        void BackDo(ObserverEventArgs args)
        {
            // The event is removed before sending, so a later prompt close does not send again.
            ObserverEvent.RemoveEvent(SLG.eEventType.PormoptCloseMsg);
            SendMsgResolve();
            isCanResClick = false; 
        }
        void SendMsgResolve()
        {
            // Sends the ids from ResolveEquipId together with resolveType; the reply goes to
            // ResolveCallBack.
            Net.HttpMgr.me.SendMsg("equip/disenchant", ResolveCallBack, false, Net.UrlParam.GenParams("id", DataManager.getEquipResolveData().ResolveEquipId()), Net.UrlParam.GenParams("type", resolveType));

        }
        public void ResolveCallBack(List<Net.MsgData> data)
        {
            SetVisible(false);
            isCanResClick = true; 
            huodeitems.Clear();
            UiCardData.me.UpdateCard();
            // Refreshes whichever panel started the disenchant, card or bag.
            if (DataManager.getEquipResolveData()._from == ResolveFrom.card)
            {
                PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
            }
            if (DataManager.getEquipResolveData()._from == ResolveFrom.bag)
            {
                UIBag panel = PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel);
                panel.updateItem(true);
                panel.BagDetails.Hide();
                UiBagData.me.SetFilter(UiBagData.me.listArea.filter);
                panel.RepositionList();//设置更新道具和装备,重新定位
                panel.UpdateUi(false, 0);
            }
                // Sums the Changed field of every message with MsgId 7 parsed as Coin, and gathers
                // every MsgId 18 message parsed as Item.
                int coin = 0;
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i].MsgId == 7)
                    {
                        Net.Data.Coin coinData = Net.MsgJson.JsonDeserializeObject<Net.Data.Coin>(data[i].Data);
                        coin += coinData.Changed;
                    }
                    if (data[i].MsgId == 18)
                    {
                        Net.Data.Item itemData = Net.MsgJson.JsonDeserializeObject<Net.Data.Item>(data[i].Data);
                        huodeitems.Add(itemData);
                    }
                }
            // Shows the finish panel with the totals, then hides the resolve panel.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EquipResolveFinish);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.EquipResolve);
            PanelManage.me.GetPanel<UIEquipResolveFinish>(PanelID.EquipResolveFinish).UpdataUi(coin, huodeitems);
            AudioManager.me.Play("Audios/ui/U_0028", AudioManager.ChannelName.Sound, false, false);
            // The selection is cleared only after the results are handed to the finish panel.
            DataManager.getEquipResolveData().ClearAllItem();
            PanelManage.me.GetPanel<UIEquipResolve>(PanelID.EquipResolve).Res();
        }
    }
}
