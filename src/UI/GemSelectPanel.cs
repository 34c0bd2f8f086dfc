using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The gem choice of a card's gem slot (prefab UiCard/UiGemstoneChoose): in the "selectable"
    /// view the bag gems that may go into the slot (a click sets it) and the gem shards there are
    /// enough of to merge (a click merges them); in the "set" view the gems set on cards.
    /// </summary>
    public class GemSelectPanel : UIListPopup
    {
        private GameObject m_piecePrefab;
        private GemSelectType m_type;

        private GemStoneData GemData
        {
            get { return DataMgr.DataManager.getGemData(); }
        }

        public GemSelectPanel()
            : base(PanelID.GemSelect, "UiGemstoneChoose.prefab")
        {
        }

        protected override void InitParts(List<GameObject> prefabs)
        {
            m_piecePrefab = prefabs[2];
            UIEventListener.Get(PanelTools.FindChild(Root, "KeXuan")).onClick = delegate (GameObject go) { UpdateType(GemSelectType.SelectGem); };
            UIEventListener.Get(PanelTools.FindChild(Root, "YiXiangQian")).onClick = delegate (GameObject go) { UpdateType(GemSelectType.HeveGemed); };
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateType(GemData.selectType);
        }

        /// <summary>Closed, the pick is no longer an exchange (a pick made resets it in GemWearHandle, a close did not, so the
        /// next empty slot's pick listed the exchange's gems).</summary>
        protected override void onHide()
        {
            base.onHide();
            GemData.selectFrom = GemSelectFrom.MainPanelSelect;
        }

        /// <summary>Shows the view of the given kind.</summary>
        public void UpdateType(GemSelectType type)
        {
            m_type = type;
            GemData.SetSelectType(type);
            ClearRows();
            // An exchange (GemDetailCommon.ExchangeHandle) lists the gems of the types GetExchangeTypeList leaves.
            List<GemStone> gems = type != GemSelectType.SelectGem ? GemData.GetHaveGemed()
                : GemData.selectFrom == GemSelectFrom.ExchangePanelSelect ? GemData.GetExchangeChooseStoneList() : GemData.GetChooseStoneList();
            for (int i = 0; i < gems.Count; i++)
            {
                GemStone gem = gems[i];
                GameObject go = AddRow(m_itemPrefab);
                RelifeGemItem row = new RelifeGemItem();
                row.Init(go);
                row.UpdateItem(gem);
                if (type == GemSelectType.SelectGem)
                {
                    UIEventListener.Get(go).onClick = delegate (GameObject b) { GemData.SendWearStoneMsg(gem.gemStone.Id); };
                }
            }
            if (type == GemSelectType.SelectGem)
            {
                List<Item> pieces = GemData.GetChooseStonePieceList();
                for (int i = 0; i < pieces.Count; i++)
                {
                    Item piece = pieces[i];
                    GameObject go = AddRow(m_piecePrefab);
                    ParameterDef.SetItemAtlasAndIcon(PanelTools.FindChild<UISprite>(go, "Icon"), piece.item.Icon, false);
                    PanelTools.FindChild<UILabel>(go, "Name").text = piece.item.Name;
                    PanelTools.FindChild<UILabel>(go, "Num").text = Singleton<UiBagData>.me.GetDrugCountById(piece.item.Id).ToString();
                    UIEventListener.Get(PanelTools.FindChild(go, "HeCheng")).onClick = delegate (GameObject b) { GemData.SendStoneMerge(piece.item.Id); };
                }
            }
            Reposition();
        }
    }
}
