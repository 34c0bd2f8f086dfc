/*
 * Shop selection panel that shows one tag card for each open shop in a horizontal scroll area,
 * with left and right buttons that page the clipped panel one card at a time. Each time it is
 * shown it gets the open shop list from the shop data manager, grows or shrinks the tag pool to
 * the same count, then gives every tag its type and refreshes it. ShopTagItem wraps one tag's
 * widgets, fills them from that shop's data and opens the shop on click when it is open.
 */
using System.Collections.Generic;
using UnityEngine;
using Net.Data;
using DataMgr;
using Client.Data;

namespace UI
{
    public class UiShopMain2Panel : PanelBase
    {
        const PanelID id = PanelID.ShopMain2;

        GameObject tagParent;
        GameObject tagItem;
        UIScrollView view;
        List<ShopTagItem> shopTags = new List<ShopTagItem>();

        GameObject LeftRightBtn;
        UIPanel mPanel;
        /// <summary>
        /// One card width; AddTag places cards 280 apart, so each button press pages by exactly one
        /// card.
        /// </summary>
        Vector2 move = new Vector2(280,0f);
        /// <summary>
        /// Clamped positions put the panel at y -30.
        /// </summary>
        Vector2 baseY = new Vector2(0f, 30f);
        public override PanelID GetPanelID()
        {
 	        return PanelID.ShopMain2;
        }

        public override string GetResPath()
        {
            return "UiShopMain2.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The second prefab is the tag template copied by AddTag.
            tagItem = prefabs[1];

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            view=PanelTools.FindChild<UIScrollView>(Root, "ScrollView");
            mPanel=view.GetComponent<UIPanel>();
            tagParent = PanelTools.FindChild(view.gameObject, "Grid");
            LeftRightBtn = PanelTools.FindChild(Root, "LeftOrRightBtn");
            UIEventListener.Get(PanelTools.Find(Root, "LeftOrRightBtn/RightClick")).onClick = OnnextShopClick;
            UIEventListener.Get(PanelTools.Find(Root, "LeftOrRightBtn/LeftClick")).onClick = OnPreShopClick;
            SetVisible(false);
        }
        
        protected override void onShow()
        {
            base.onShow();
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).FirstOpenShop();
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(view.gameObject);
            DataManager.getShopDataManager().CheckOpenShop();
            List<NewShopType> _shopTypes = DataManager.getShopDataManager().getOpenList();
            // The pool is resized before UpdateTagShow, which indexes shopTags by the position of
            // each shop in the list.
            UpdateTagNum(_shopTypes);
            UpdateTagShow(_shopTypes);
            view.ResetPosition();
            // The arrows show only when there are more than three shops; the paging clamps also
            // treat three cards as the visible count.
            LeftRightBtn.SetActive(_shopTypes.Count > 3);
        }

        void UpdateTagNum(List<NewShopType> _shopTypes)
        {
            // Example: 5 open shops and 3 tags give two AddTag calls; 2 shops and 3 tags give one
            // DestoryTag call.
            if (_shopTypes.Count > shopTags.Count)
            {
                int djnum = Mathf.Abs(_shopTypes.Count - shopTags.Count);
                for (int i = 0; i < djnum; i++)
                {
                    AddTag();
                }
            }
            else if (_shopTypes.Count < shopTags.Count)
            {
                int dnum = Mathf.Abs(_shopTypes.Count - shopTags.Count);
                for (int i = 0; i < dnum; i++)
                {
                    DestoryTag();
                }
            }
        }
        void DestoryTag()
        {
            // Tags are always removed from the end, so the remaining ones keep their positions.
            int index=shopTags.Count - 1;
            shopTags[index].DestoryObj();
            shopTags.RemoveAt(index);
        }

        void UpdateTagShow(List<NewShopType> _shopTypes)
        {
            int length = _shopTypes.Count;
            for (int i = 0; i < length; i++)
            {
                shopTags[i].setType(_shopTypes[i]);
                shopTags[i].UpdateTagShow();
            }
        }
        void OnnextShopClick(GameObject go)
        {
            // clipOffset and the panel's position move by opposite amounts, so the content slides
            // under a clip area that stays in place.
            mPanel.clipOffset+=move;
            mPanel.transform.localPosition -= (Vector3)move;
            // Clamps at the last page: with 5 tags the offset stops at 560 and the panel at (-560,
            // -30).
            if (mPanel.clipOffset.x >= move.x * (shopTags.Count - 3))
            {
                mPanel.clipOffset = move * (shopTags.Count - 3);
                mPanel.transform.localPosition = -(move * (shopTags.Count - 3)) - baseY;
            }
        }
        void OnPreShopClick(GameObject go)
        {
            mPanel.clipOffset -= move;
            mPanel.transform.localPosition += (Vector3)move;
            // Clamps at the first page, putting the panel back at (0, -30).
            if (mPanel.clipOffset.x <= 0)
            {
                mPanel.clipOffset = Vector2.zero;
                mPanel.transform.localPosition = Vector3.zero - (Vector3)baseY;
            }
        }

 	    protected override void OnCloseBtnClick(GameObject go)
 	    {
            base.OnCloseBtnClick(go);
        }

        void AddTag()
        {
            int _childCount=shopTags.Count;
            GameObject tag = PanelTools.AddChild(tagParent, tagItem);
            // The new card's x is its index times 280, right of the existing ones.
            tag.transform.localPosition = new Vector3(_childCount*280,0,0);
            ShopTagItem _shopTag = new ShopTagItem();
            _shopTag.Init(tag);
            shopTags.Add(_shopTag);
            
        }
    }

    /// <summary>
    /// One shop tag: its widgets and shop type. setType must be called before UpdateTagShow, which
    /// looks up the data for that type.
    /// </summary>
    public class ShopTagItem
    {
        UILabel shopName;
        UITexture shopIcon;
        UITexture shopTagIcon;
        UILabel shopDecs;
        GameObject redPoint;
        GameObject suo;

        GameObject gameObj;
        NewShopType shopType;

        string iconStr;

        public ShopTagItem()
        {
        }

        public void Init(GameObject obj)
        {
            gameObj = obj;
            shopName = PanelTools.Find<UILabel>(obj, "Title/Label");
            shopDecs = PanelTools.Find<UILabel>(obj, "MiaoShu/Label");
            shopIcon = PanelTools.Find<UITexture>(obj, "MiaoShu/TuBiao");
            shopTagIcon = PanelTools.Find<UITexture>(obj, "Title/BG");
            redPoint = PanelTools.Find(obj, "RedPoint");
            suo = PanelTools.Find(obj, "Lock");
            UIEventListener.Get(obj).onClick = OnClick;
        }

        public void DestoryObj()
        {
            GameObject.Destroy(gameObj);
        }

        public void setType(NewShopType type)
        {
            shopType = type;
        }
        public void UpdateTagShow()
        {
            //Show Shop Name, Check About redPoint, Show Icon,  by shopType.
            ShopDataBase _database = DataManager.getShopDataManager().getSingleData(shopType);
            shopName.text = _database.getShopName();
            shopDecs.text = _database.getShopDesc();
            // The lock shows for a closed shop, and the red dot is never shown on a locked tag.
            suo.SetActive(!_database.IsOpen());
            redPoint.SetActive(_database.RedPoint()&&!suo.activeSelf);
            // Textures are loaded only when shopIcon has changed since the last refresh; the tag
            // background is reloaded only together with it.
            if (iconStr != _database.shopIcon)
            {
                Texture iconTex=Resources.Load<Texture>("UiTexUseCode/Shop/" + _database.shopIcon);
                // If the texture isn't found, the previous one stays.
                if (iconTex != null)
                {
                    shopIcon.mainTexture = iconTex;
                }
                iconStr = _database.shopIcon;
                Texture shopTagIconTex = Resources.Load<Texture>("UiTexUseCode/Shop/" + _database.shopTagIcon);
                if (shopTagIconTex != null)
                {
                    shopTagIcon.mainTexture = shopTagIconTex;
                }
            }
        }
        public void OnClick(GameObject go)
        {
            ShopDataManager _manager = DataManager.getShopDataManager();
            // Clicks on a closed shop do nothing.
            if (_manager.getSingleData(shopType).IsOpen())
            {
                _manager.OpenShop(shopType);
            }
        }


    }
}
