/*
 * Holds the item behind a gift choice, together with its rows from the ItemGiftChooseData and
 * DropItemData tables, each looked up by the item's item.Value. SetDate and SetRandomData fill the
 * two halves separately, and SetDataNull clears both.
 */
using UnityEngine;

using Client.Data;

namespace Client.Data
{
    public class ChooseGiftData
    {
        public Item _itemData;
        public Item _itemRandomData;
        public ItemGiftChooseData chooseData;
        public DropItemData _dropData;
        public bool m_bIsJustShow;
        public bool m_singleCharge;
        public ChooseGiftData()
        {
        }

        public void Init()
        {
        }

        public void SetDate(Item _item, bool isJustShow = false)
        {
            m_bIsJustShow = isJustShow;
            _itemData = _item;
            m_singleCharge = false;
            if (_itemData!=null)
            {
                // With a null _item, chooseData keeps its previous value; only SetDataNull clears
                // it.
                chooseData = Table<ItemGiftChooseData>.me.GetById(_itemData.item.Value);   
            }
            
        }

        public void SetRandomData(Item _RandomData)
        {
            _itemRandomData = _RandomData;
            _dropData = Table<DropItemData>.me.GetById(_itemRandomData.item.Value);
        }

        public void SetDataNull()
        {
            _itemData = null;
            _itemRandomData = null;
            chooseData = null;
            _dropData = null;
        }
    }
}
