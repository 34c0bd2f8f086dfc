using System.Collections.Generic;

namespace Client.Data
{
    /// <summary>
    /// The rewards of the last reply that UtilsRewards went through, for the reward screens.
    /// </summary>
    public class UtilsRewardData
    {
        private List<Item> mItemList = new List<Item>();

        public void Init()
        {
            mItemList.Clear();
        }

        public void ClearItemList()
        {
            mItemList.Clear();
        }

        public List<Item> GetItemList()
        {
            return mItemList;
        }

        /// <summary>
        /// Adds a reward. The same item twice is shown once with the counts added up, unless
        /// isReceiveRepeat asks to show each receipt on its own.
        /// </summary>
        public void AddToArrayList(Item item, bool isReceiveRepeat)
        {
            if (!isReceiveRepeat)
            {
                for (int i = 0; i < mItemList.Count; i++)
                {
                    if (mItemList[i].item.Id == item.item.Id)
                    {
                        mItemList[i].count += item.count;
                        return;
                    }
                }
            }
            mItemList.Add(item);
        }
    }
}
