/*
 * Tip panel for a gem or gem-soul item. SetShowGemId loads the item row and sets itemId. onShow
 * then runs UpdateGem, which derives a suit id from itemId and fills the property line, the item
 * header, the four suit members and the two-, three- and four-piece bonus texts from the gem
 * tables. Initimp looks up the widgets once, builds the four member views and starts the panel
 * hidden; clicking the dark backdrop hides it again.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;

namespace UI
{
    public class GemstoneTips : PanelBase
    {
        GameObject itemPiece;
        UILabel tarotProperLbl;
        UILabel suitToweName;
        UILabel suitThreeName;
        UILabel suitFourName;

        UISprite itemIcon;
        UISprite itemFrame;
        UISprite itemDi;
        UILabel itemName;
        UILabel itemHaveCount;
        UILabel itemDesc;
        UILabel suitLbl;
        GameObject heidi; 

        /// <summary>
        /// Gem souls keep their item id here, while gems are stored as id × 10, so both share one
        /// numbering for the table lookups.
        /// </summary>
        int itemId;
        ItemData itemShowInfo;
        int suitId;

        /// <summary>
        /// One view per suit member; UpdateGemItem fills all four from the suit row, which needs at
        /// least four entries in GemstoneGroup.
        /// </summary>
        GemBagDetailItem[] gemBagItems = new GemBagDetailItem[4];

        PanelID id = PanelID.GemTip;

        public GemstoneTips()
        {
            
        }

        public override string GetResPath()
        {
            return "UiTarotTips.prefabs";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            GameObject obj = PanelTools.Find(Root, "parent/Item");
            itemIcon = PanelTools.Find<UISprite>(obj, "Icon/ItemIcon");
            itemFrame = PanelTools.Find<UISprite>(obj, "Icon/ItemFrame");
            itemDi = PanelTools.Find<UISprite>(obj, "Icon/ItemBG");
            itemPiece = PanelTools.Find(obj, "Icon/Piece");
            itemName = PanelTools.Find<UILabel>(obj, "Name");
            itemHaveCount = PanelTools.Find<UILabel>(obj, "OwnNum/OwnNum");
            itemDesc = PanelTools.Find<UILabel>(obj, "DescText");
            tarotProperLbl = PanelTools.Find<UILabel>(obj, "Property/Value1");

            for (int i = 0; i < gemBagItems.Length; i++)
            {
                gemBagItems[i] = new GemBagDetailItem(PanelTools.Find(Root, "parent/Suit/Talent" + (i + 1)));
            }
            suitToweName = PanelTools.Find<UILabel>(Root, "parent/SuitAtt/Two/Label1");
            suitThreeName = PanelTools.Find<UILabel>(Root, "parent/SuitAtt/Three/Label1");
            suitFourName = PanelTools.Find<UILabel>(Root, "parent/SuitAtt/Four/Label1");
            suitLbl = PanelTools.Find<UILabel>(Root, "parent/Suit/Label");

            heidi = PanelTools.Find(Root, "HeiDi");
            UIEventListener.Get(heidi).onClick = CLoseHandle;

            // Starts hidden; calling SetShowGemId and then showing the panel fills it.
            SetVisible(false);
        }


        protected override void onShow()
        {
            // The base show runs first, then the contents are filled, then the panel is raised to
            // the top with a depth offset of 2.
            base.onShow();
            UpdateGem();
            Common.GameUIManager.me.SetTopPanelDepth(Root, 2);
        }

        public void SetShowGemId(int id)
        {
            itemShowInfo = Table<ItemData>.me.GetById(id);

            // Any other item type logs an error and leaves itemId as it was, so the tip shows the
            // previously set gem.
            switch ((ItemTypeEnum)itemShowInfo.ItemType)
            {
                case ItemTypeEnum.ITEM_TYPE_GEMSOUL:
                    {
                        itemId = id;
                    }
                    break;
                case ItemTypeEnum.ITEM_TYPE_GEM:
                    {
                        itemId = id * 10;
                    }
                    break;
                default:
                    {
                        Debuger.LogError("Error! GemstoneTips can't show other type item, ItemType(" + itemShowInfo.ItemType + ")");
                    }
                    break;
            }
        }

        void UpdateGem()
        {
            int gemId = itemId;
            // The hundreds digit of itemId plus 100 picks the suit: itemId 12340 gives 3 and suit
            // 103.
            suitId = (gemId / 100) % 10 + 100;

            UpdateGemProp(gemId);
            UpdateItem();
            UpdateGemItem();
            UpdateSuitProper();

            Common.GameUIManager.me.SetUIPanelDepth(Root);
        }

        void UpdateItem()
        {
            ItemData item = itemShowInfo;
            ParameterDef.SetItemAtlasAndIcon(itemIcon, item.Icon, false);
            itemFrame.spriteName = CardUtils.getQualityBoxName(item.Quality);
            // The piece marker shows only for card-type items.
            itemPiece.SetActive((int)ItemTypeEnum.ITEM_TYPE_CARD == item.ItemType);
            itemDi.spriteName = CardUtils.GetQulityToDiName(item.Quality);
            itemName.text = item.Name;
            itemDesc.text = item.Desc;

            itemHaveCount.text = Singleton<StringManager>.me.GetById(StringIndex.Name106) +
                Singleton<Client.Data.UiBagData>.me.GetDrugCountById(item.Id).ToString();
        }

        void CLoseHandle(GameObject go)
        {
            SetVisible(false);
        }

        void UpdateGemProp(int gemId)
        {
            // The break row is gemId × 10 + 1 and the enhance row is gemId / 10; for 12340 these
            // are 123401 and 1234. The first property adds the enhance value to the first break
            // value, and the second uses the second break value alone.
            int gemBreakId = gemId * 10 + 1;
            GemStoneBreak brekData = Table<GemStoneBreak>.me.GetById(gemBreakId);
            GemEnhanceProperData gemAttData = Table<GemEnhanceProperData>.me.GetById(gemId / 10);

            tarotProperLbl.text = DataMgr.DataManager.getGemData().ConvertAttTypeToChinese(brekData.PropertiesType[0],
                brekData.GemBreakValue[0] + gemAttData.PropertyValue, false, "：");
            tarotProperLbl.text += "     " + DataMgr.DataManager.getGemData().ConvertAttTypeToChinese(brekData.PropertiesType[1],
                brekData.GemBreakValue[1], false, "：");
        }

        void UpdateGemItem()
        {
            // Suit rows are keyed by suitId × 10 plus the piece count; row +2 supplies the suit
            // name and members, so suit 103 reads row 1032.
            int _gemId = suitId*10 + 2;
            GemStoneSuit suitData = Table<GemStoneSuit>.me.GetById(_gemId);
            suitLbl.text = suitData.Name;

            for (int i = 0; i < gemBagItems.Length; i++)
            {
                gemBagItems[i].UpdateShow(suitData.GemstoneGroup[i]);
            }
            
        }

        void UpdateSuitProper()
        {
            // Rows +2, +3 and +4 give the two-, three- and four-piece bonus descriptions, each
            // prefixed by its own label string.
            int _gemId = suitId * 10 + 2;
            GemStoneSuit suitDataTowe = Table<GemStoneSuit>.me.GetById(_gemId);
            suitToweName.text = Singleton<StringManager>.me.GetById(StringIndex.Name1482)
                + " " + suitDataTowe.Desc;

            _gemId = suitId * 10 + 3;
            GemStoneSuit suitDataThree = Table<GemStoneSuit>.me.GetById(_gemId);
            suitThreeName.text = Singleton<StringManager>.me.GetById(StringIndex.Name1483)
                + " " + suitDataThree.Desc;

            _gemId = suitId * 10 + 4;
            GemStoneSuit suitDataFour = Table<GemStoneSuit>.me.GetById(_gemId);
            suitFourName.text = Singleton<StringManager>.me.GetById(StringIndex.Name1484)
                + " " + suitDataFour.Desc;
        }
    }
}
