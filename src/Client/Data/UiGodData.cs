/*
 * Builds a list of card table rows whose Type is 2 when Init runs; Select empties that list.
 */
using System.Collections;
using System.Collections.Generic;
using Client;
using Net;
using Net.Data;


namespace Client.Data
{
    public class UiGodData : Singleton<UiGodData>
    {
        public CardTableData mCardData;


        private List<CardTableData> mCardList;
        private ArrayList mAllCardData;
        public void Init()
        {
            mCardList = new List<CardTableData>();
            mAllCardData = Singleton<Table<CardTableData>>.me.GetAllData();
            for (int i = 0; i < mAllCardData.Count; i++)
            {
                CardTableData data = mAllCardData[i] as CardTableData;
                // Rows are read through an as cast from the table's ArrayList; only Type 2 rows
                // are kept.
                if (data.Type == 2)
                {
                    mCardList.Add(data);
                }
            }
        }
        public void Select(int index)
        {
            mCardList.Clear();
        }
    }

}
