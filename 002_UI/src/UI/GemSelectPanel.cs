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
    public class GemSelectPanel : PanelBase
    {
        const PanelID id = PanelID.GemSelect;

        private GameObject m_gemPrefab;
        private GameObject m_piecePrefab;
        private GameObject m_grid;
        private GemSelectType m_type;
        private List<GameObject> m_items = new List<GameObject>();

        private GemStoneData GemData
        {
            get { return DataMgr.DataManager.getGemData(); }
        }

        public override string GetResPath()
        {
            return "UiGemstoneChoose.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_gemPrefab = prefabs[1];
            m_piecePrefab = prefabs[2];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_grid = PanelTools.Find(Root, "ScrollView/Grid");
            UIEventListener.Get(PanelTools.FindChild(Root, "KeXuan")).onClick = delegate (GameObject go) { UpdateType(GemSelectType.SelectGem); };
            UIEventListener.Get(PanelTools.FindChild(Root, "YiXiangQian")).onClick = delegate (GameObject go) { UpdateType(GemSelectType.HeveGemed); };
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateType(GemData.selectType);
        }

        /// <summary>Shows the view of the given kind.</summary>
        public void UpdateType(GemSelectType type)
        {
            m_type = type;
            GemData.SetSelectType(type);
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
            List<GemStone> gems = type == GemSelectType.SelectGem ? GemData.GetChooseStoneList() : GemData.GetHaveGemed();
            for (int i = 0; i < gems.Count; i++)
            {
                GemStone gem = gems[i];
                GameObject go = PanelTools.AddChild(m_grid, m_gemPrefab);
                RelifeGemItem row = new RelifeGemItem();
                row.Init(go);
                row.UpdateItem(gem);
                if (type == GemSelectType.SelectGem)
                {
                    UIEventListener.Get(go).onClick = delegate (GameObject b) { GemData.SendWearStoneMsg(gem.gemStone.Id); };
                }
                m_items.Add(go);
            }
            if (type == GemSelectType.SelectGem)
            {
                List<Item> pieces = GemData.GetChooseStonePieceList();
                for (int i = 0; i < pieces.Count; i++)
                {
                    Item piece = pieces[i];
                    GameObject go = PanelTools.AddChild(m_grid, m_piecePrefab);
                    ParameterDef.SetItemAtlasAndIcon(PanelTools.FindChild<UISprite>(go, "Icon"), piece.item.Icon, false);
                    PanelTools.FindChild<UILabel>(go, "Name").text = piece.item.Name;
                    PanelTools.FindChild<UILabel>(go, "Num").text = Singleton<UiBagData>.me.GetDrugCountById(piece.item.Id).ToString();
                    UIEventListener.Get(PanelTools.FindChild(go, "HeCheng")).onClick = delegate (GameObject b) { GemData.SendStoneMerge(piece.item.Id); };
                    m_items.Add(go);
                }
            }
            m_grid.GetComponent<UIGrid>().Reposition();
        }
    }
}
