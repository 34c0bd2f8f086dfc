/*
 * Holds two item lists, both null until Init creates them empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Random = UnityEngine.Random;
using UI;
using Net.Data;
using Net;

namespace Client.Data
{
    public class UiRewardBaseData
    {
        public List<Item> mItemList;
        public List<Item> mItemCountList;
        private int m_curMailId;

        public UiRewardBaseData()
        {

        }

        /// <summary>
        /// Each call replaces both lists with new empty ones.
        /// </summary>
        public void Init()
        {
            mItemCountList = new List<Item>();
            mItemList = new List<Item>();
        }
    }
}
