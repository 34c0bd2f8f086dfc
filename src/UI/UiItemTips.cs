/*
 * Shows an item tooltip and fills one shared set of labels and sprites. Two Display overloads read
 * an ItemData and a third takes raw values; each picks which count, level and price rows show by
 * item type or id, then shows the panel. The int ItemData overload places the tip beside the
 * target and flips it at the left and top screen edges. The raw overload uses a fixed pixel
 * offset, and the long overload leaves the position as it is. onShow sets the depth and registers
 * Root as the tips object; clicking the "Sprite" child hides it.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using DataMgr;
using Client;

namespace UI
{
    /// <summary>
    /// 物品提示面板
    /// </summary>
    public class UiItemTips : PanelBase
    {
        /// <summary>
        /// Shows a count in parentheses, built from two string table entries around the amount.
        /// </summary>
        private UILabel Amount;
        private UILabel NeedLevel;
        private UILabel Desc;
        private UILabel Title;
        private UILabel Price;
        private UILabel ItemType;
        private UISprite Icon;
        private UISprite Kuang;
        private UISprite Di;
        /// <summary>
        /// The first and third Display show it only for type 9; the long overload uses
        /// SetSuiPianShow instead.
        /// </summary>
        private GameObject suiPian; // 碎片

        /// <summary>
        /// This is the same object as Price's parent (ChuShouJiaGe); the isTrue branches hide it
        /// through this field, and the other branches through Price.transform.parent.
        /// </summary>
        private GameObject chushouJiage;
        private GameObject colliderClose;

        const PanelID id = PanelID.ItemTips;
        /// <summary>
        /// Reset from _data.Desc at the start of each ItemData overload, so equipment stats added
        /// by an earlier call do not pile up.
        /// </summary>
        private string descStr = string.Empty;
        public override string GetResPath()
        {
            return "UiItemTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ItemTips;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            suiPian = PanelTools.Find(Root, "DaoJu/SuiPian");
            Amount = PanelTools.Find<UILabel>(Root, "YongYouShuLiang");
            NeedLevel = PanelTools.Find<UILabel>(Root, "XuQiuDengJi");
            Desc = PanelTools.Find<UILabel>(Root, "MiaoShu");
            Title = PanelTools.Find<UILabel>(Root, "MingCheng");
            Price = PanelTools.Find<UILabel>(Root, "ChuShouJiaGe/JiaGe");
            Icon = PanelTools.Find<UISprite>(Root, "DaoJu/Tu");
            Kuang = PanelTools.Find<UISprite>(Root, "DaoJu/Kuang");
            Di = PanelTools.Find<UISprite>(Root, "DaoJu/Di");
            ItemType = PanelTools.FindChild<UILabel>(Root, "LeiXing");

            chushouJiage = PanelTools.Find(Root, "ChuShouJiaGe");
            colliderClose = PanelTools.Find(Root, "Sprite");
            UIEventListener.Get(colliderClose).onClick = OnCloseHandle;
            SetVisible(false);
            
        }

        private void OnCloseHandle(GameObject go)
        {
            SetVisible(false); 
        }

        protected override void onShow()
        {
            // onShow does not call base.onShow, so all depth handling for this panel happens here.
            if (isInit)
            {
                // Depth is reset to the top base only after initialisation, then raised on every
                // show.
                mDepthCount = 0;
                Singleton<Common.GameUIManager>.me.SetTopPanelDepth(Root, 0);
            }
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(Root);
            PanelManage.me.SetTipsObj(Root);

        }


        /// <summary>
        /// 显示
        /// </summary>
        public void Display(int amount, ItemData _data, GameObject go,int x = 0, int y = 0, bool isTrue = false)
        {
            descStr = _data.Desc;
            // Currency types have no level, price or count rows.
            if (_data.ItemType == 10000 || _data.ItemType == 10001
                || _data.ItemType == 10002)
            {
                NeedLevel.gameObject.SetActive(false);
                Price.transform.parent.gameObject.SetActive(false);
                Amount.gameObject.SetActive(false);
            }
            else
            {
                NeedLevel.gameObject.SetActive(true);
                Price.transform.parent.gameObject.SetActive(true);
                // Type 101 items are equipment: no count row, and base stats are appended to the
                // description.
                if (_data.ItemType == (int)ENUM_ITEMTYPE.Equip)
                {
                    Amount.gameObject.SetActive(false);
                    // With no equipment row for this id, the description stays as the item's plain
                    // text.
                    EquipmentData equipData = Singleton<Table<EquipmentData>>.me.GetById(_data.Id);
                    // Appends the base stat at its table value and at level 70 as BaseAttrValue +
                    // 69 * BaseAttrGrowth; e.g. value 100 and growth 5 show 100, then 100 + 345 =
                    // 445.
                    if (equipData != null)
                        descStr += ("\n" + Singleton<StringManager>.me.GetById(StringIndex.Name988) + "\n[96E650]" + DataManager.getEquipStrengthData().ConvertAttTypeToChinese(equipData.BaseAttrProperty, equipData.BaseAttrValue)
                            + "\n(Lv.70" + DataManager.getEquipStrengthData().ConvertAttTypeToChinese(equipData.BaseAttrProperty, equipData.BaseAttrValue + (70 - 1) * equipData.BaseAttrGrowth) + ")[-]");
                }
                else
                {
                    Amount.gameObject.SetActive(true);
                    Amount.text = string.Format("({0}{1}{2})", Singleton<StringManager>.me.GetById(StringIndex.Name44), amount, Singleton<StringManager>.me.GetById(StringIndex.Name43));
                }
                // The level and price rows are filled only for non-currency types; currency types
                // keep hidden rows with their old text.
                NeedLevel.text = string.Format("{0}{1}", Singleton<StringManager>.me.GetById(StringIndex.Name179), _data.NeedLevel);
                Price.text = _data.SellCoin.ToString();
            }

            ParameterDef.SetItemAtlasAndIcon(Icon, _data.Icon, false);
            Kuang.spriteName = CardUtils.getQualityBoxName(_data.Quality);
            // Quality 1 uses a fixed background; other qualities index m_BgQuality from 1, so
            // quality must map to at least 1.
            if (_data.Quality == 1)
            {
                Di.spriteName = "itemquality/pinzhi_bg";
            }
            else
            {
                // E.g. if GetQulaityInt returns 3, the background is m_BgQuality[2].
                Di.spriteName = GameData.m_BgQuality[(GameData.GetQulaityInt(_data.Quality) - 1)];
            }
            string descLabel = string.Empty;
            // Type 3 uses a fixed type label from the string table instead of the enum
            // description.
            if (_data.ItemType == 3)
            {
                descLabel = Singleton<StringManager>.me.GetById(StringIndex.Name1142);
            }
            else
            {
                descLabel = GameData.Ins.GetDesc((ENUM_ITEMTYPE)_data.ItemType);
            }
            // With isTrue, type 3 items hide count, level and price rows regardless of the
            // settings above.
            if (isTrue && _data.ItemType == 3)
            {
                Amount.gameObject.SetActive(false);
                NeedLevel.gameObject.SetActive(false);
                chushouJiage.gameObject.SetActive(false);
            }
            ItemType.text = Singleton<StringManager>.me.GetById(StringIndex.Name180) + descLabel;
            // Currency types override the type line with the currency description.
            if (_data.ItemType == 10000 || _data.ItemType == 10001 || _data.ItemType == 10002)
            {
                ItemType.text = Singleton<StringManager>.me.GetById(StringIndex.Name180) + GameData.Ins.GetDesc(ENUM_ITEMTYPE.HuoBi);
            }
            if (_data.ItemType == 9)
            {
                suiPian.SetActive(true);
            }
            else
            {
                suiPian.SetActive(false);
            }
            
            Desc.text = descStr;
            Title.text = _data.Name;

            // The target's centre in screen pixels; pw and ph come from the first UISprite under
            // the target, and wx and wy from the tip's "Bgg" background.
            Vector3 pos = UICamera.currentCamera.WorldToScreenPoint(go.transform.position);
            float pw = go.GetComponentInChildren<UISprite>().localSize.x;
            float ph = go.GetComponentInChildren<UISprite>().localSize.y;
            float wx = PanelTools.Find(Root, "Bgg").GetComponent<UISprite>().localSize.x;
            float wy = PanelTools.Find(Root, "Bgg").GetComponent<UISprite>().localSize.y;

            // Anchors the tip at the target's top-right corner in screen pixels.
            pos.x += pw * 0.5f;
            pos.y += ph * 0.5f;

            // If the tip would run off the left edge it moves to the right of the target; if it
            // runs off the top it moves below it.
            if (pos.x - wx < 0)
            {
                // E.g. an anchor x of 50, tip width 300 and target width 80: 50 - 300 is below 0,
                // so x becomes 50 + 300 + 80 = 430.
                pos.x = pos.x + wx + pw;
            }
            if (pos.y + wy > Screen.height)
            {
                // The same flip downwards: a tip that would pass Screen.height moves down by its
                // own height plus the target's height.
                pos.y = pos.y - wy - ph;
            }
            // The z that WorldToScreenPoint returned is kept, so the tip lands back at the
            // target's depth from the camera.
            Root.transform.position = UICamera.currentCamera.ScreenToWorldPoint(pos);
            SetVisible(true);
        }

        /// <summary>
        /// Overload for long amounts; it keeps the panel's current position instead of placing it
        /// beside the target.
        /// </summary>
        public void Display(long amount, ItemData _data, GameObject go, int x = 0, int y = 0, bool isTrue = false)
        {
            // Unlike the int overload, currency types are not checked for the rows here; only item
            // id 5 hides price and count.
            descStr = _data.Desc;
            // Item id 5 hides price and count rows.
            if (_data.Id == 5)
            {
                Price.transform.parent.gameObject.SetActive(false);
                Amount.gameObject.SetActive(false);
            }
            else
            {
                Price.transform.parent.gameObject.SetActive(true);
                Amount.gameObject.SetActive(true);
                Amount.text = string.Format("({0}{1}{2})", Singleton<StringManager>.me.GetById(StringIndex.Name44), amount, Singleton<StringManager>.me.GetById(StringIndex.Name43));
                Price.text = _data.SellCoin.ToString();
            }
            // The level row is always shown first; only the isTrue branch below can hide it again.
            NeedLevel.gameObject.SetActive(true);
            

            NeedLevel.text = string.Format("{0}{1}", Singleton<StringManager>.me.GetById(StringIndex.Name179), _data.NeedLevel);

            // Type 1 items take their icon from the head atlas rather than the item atlas.
            if (_data.ItemType == 1)
            {
                ParameterDef.SetHeadAtlasAndIcon(Icon, _data.Icon);
            }
            else
            {
                ParameterDef.SetItemAtlasAndIcon(Icon, _data.Icon, false);
            }
            Kuang.spriteName = CardUtils.getQualityBoxName(_data.Quality);
            // The background comes from CardUtils for every quality, with no separate quality 1
            // case.
            Di.spriteName = CardUtils.GetQulityToDiName(_data.Quality);
            string descLabel = string.Empty;
            if (_data.ItemType == 3)
            {
                descLabel = Singleton<StringManager>.me.GetById(StringIndex.Name1142);
            }
            else
            {
                descLabel = GameData.Ins.GetDesc((ENUM_ITEMTYPE)_data.ItemType);
            }
            // With isTrue the three rows are set for every type: hidden for type 3 and shown
            // otherwise, which also shows them again for id 5.
            if (isTrue)
            {
                Amount.gameObject.SetActive(_data.ItemType == 3 ? false : true);
                NeedLevel.gameObject.SetActive(_data.ItemType == 3 ? false : true);
                chushouJiage.gameObject.SetActive(_data.ItemType == 3 ? false : true);
            }
            ItemType.text = Singleton<StringManager>.me.GetById(StringIndex.Name180) + descLabel;
            if (_data.ItemType == 10000 || _data.ItemType == 10001 || _data.ItemType == 10002)
            {
                ItemType.text = Singleton<StringManager>.me.GetById(StringIndex.Name180) + GameData.Ins.GetDesc(ENUM_ITEMTYPE.HuoBi);
            }
            // The fragment marker here follows ItemFrag and GemPiece rather than type 9.
            SetSuiPianShow(_data.ItemType);

            Desc.text = descStr;
            Title.text = _data.Name;
            // Only this overload colours the title by quality.
            Utils.SetItemNameColor(Title, _data.Quality);
            SetVisible(true);
        }

        /// <summary>
        /// Fragment marker shows only for item and gem fragments.
        /// </summary>
        private void SetSuiPianShow(int type)
        {
            bool isSpri = false;
            switch ((ENUM_ITEMTYPE)type)
            {
                case ENUM_ITEMTYPE.ItemFrag:
                case ENUM_ITEMTYPE.GemPiece:
                    isSpri = true;
                    break;
                default:
                    break;
            }
            suiPian.SetActive(isSpri);
        }

        /// <summary>
        /// Follows the int ItemData overload but takes every value raw; nothing is looked up and
        /// descStr is not used.
        /// </summary>
        public void Display(int amount, string title, int level, string desc, int price, string iconStr, int itemtype, GameObject go,int quality, int x = 0, int y = 0)
        {
            if (itemtype == 10000 || itemtype == 10001
                || itemtype == 10002)
            {
                NeedLevel.gameObject.SetActive(false);
                Price.transform.parent.gameObject.SetActive(false);
                Amount.gameObject.SetActive(false);
            }
            else
            {
                NeedLevel.gameObject.SetActive(true);
                Price.transform.parent.gameObject.SetActive(true);
                // No equipment stats are appended here, since only the given description text is
                // shown.
                if (itemtype == 101)
                {
                    Amount.gameObject.SetActive(false);
                }
                else
                {
                    Amount.gameObject.SetActive(true);
                    Amount.text = string.Format("({0}{1}{2})", Singleton<StringManager>.me.GetById(StringIndex.Name44), amount, Singleton<StringManager>.me.GetById(StringIndex.Name43));
                }
                NeedLevel.text = string.Format("{0}{1}", Singleton<StringManager>.me.GetById(StringIndex.Name179), level);
                Price.text = price.ToString();
            }

            ParameterDef.SetItemAtlasAndIcon(Icon, iconStr, false);
            Kuang.spriteName = CardUtils.getQualityBoxName(quality);
            // Same quality rule as the ItemData overload: quality 1 gets the fixed background,
            // others index m_BgQuality from 1.
            if (quality == 1)
            {
                Di.spriteName = "itemquality/pinzhi_bg";
            }
            else
            {
                Di.spriteName = GameData.m_BgQuality[(GameData.GetQulaityInt(quality) - 1)];
            }
            ItemType.text = Singleton<StringManager>.me.GetById(StringIndex.Name180) + GameData.Ins.GetDesc((ENUM_ITEMTYPE)itemtype);
            if (itemtype == 10000 || itemtype == 10001 || itemtype == 10002)
            {
                ItemType.text = Singleton<StringManager>.me.GetById(StringIndex.Name180) + GameData.Ins.GetDesc(ENUM_ITEMTYPE.HuoBi);
            }
            if (itemtype == 9)
            {
                suiPian.SetActive(true);
            }
            else
            {
                suiPian.SetActive(false);
            }
            // The description is shown exactly as passed in.
            Desc.text = desc;
            Title.text = title;
            // Placed at the target plus the given screen-pixel offset, with no edge checks.
            Vector3 pos = UICamera.currentCamera.WorldToScreenPoint(go.transform.position);
            // x and y are read only by this overload; the ItemData overloads accept them but never
            // use them.
            pos.x += x;
            pos.y += y;
            Root.transform.position = UICamera.currentCamera.ScreenToWorldPoint(pos);
            SetVisible(true);
        }

        /// <summary>
        /// Raises the panel by three depth steps so it draws over panels opened after it.
        /// </summary>
        public void UpPanelDepth() {
            // The raise adds up, so each call lifts the panel another 3 above its current depth.
            Root.GetComponent<UIPanel>().depth += 3;
        }
    }
}
