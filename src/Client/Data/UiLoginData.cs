/*
 * Holds the login state the login panels share (channel, login name, keysum, a uid list and a role
 * that defaults to 1) and builds random nicknames. GetRandomNick pools every non-null FirstN,
 * SecondN and LastN from all rows of the RandNickData table. It then picks one random entry from
 * each pool and joins them in that order. Init has to run before mUids is used, since the
 * constructor leaves it null.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using UnityEngine;
using Client;
using Net.Data;
using Net;
using DataMgr;

namespace Client.Data
{
    public class UiLoginData
    {
        public ChannelInfo mChannelInfo;
        public string mLoginName;
        public string mKeysum;
        public List<string> mUids;
        public int mRole = 1;

        public UiLoginData()
        {

        }

        public void Init()
        {
            mUids = new List<string>();
        }

        public string GetRandomNick(int role)
        {
            string result = string.Empty;
            RandNickData[] tabledatas = Singleton<Table<RandNickData>>.me.datas;
            RandNickData nickdata = null;
            List<string> FirstNs = new List<string>();
            List<string> SecondNs = new List<string>();
            List<string> LastNs = new List<string>();
            for (int i = 0; i < Singleton<Table<RandNickData>>.me.count; i++)
            {
                nickdata = tabledatas[i];

                if (nickdata.FirstN != null)
                {
                    FirstNs.Add(nickdata.FirstN);
                }
                if (nickdata.SecondN != null)
                {
                    SecondNs.Add(nickdata.SecondN);
                }
                if (nickdata.LastN != null)
                {
                    LastNs.Add(nickdata.LastN);
                }
            }
            // Random.Range with int arguments excludes its upper bound, so each index falls in
            // 0..Count-1. An empty pool gives 0, and the Count checks below keep that index from
            // being read. With pools of sizes 3, 0 and 5, the name is one first part followed by
            // one last part.
            int firstIndex = UnityEngine.Random.Range(0, FirstNs.Count);
            int secondIndex = UnityEngine.Random.Range(0, SecondNs.Count);
            int lastIndex = UnityEngine.Random.Range(0, LastNs.Count);
            if (FirstNs.Count != 0)
                result += FirstNs[firstIndex];
            if (SecondNs.Count != 0)
                result += SecondNs[secondIndex];
            if (LastNs.Count != 0)
                result += LastNs[lastIndex];
            Debuger.Log(StringManager.me.GetById(StringIndex.Name162) + result);
            return result;
        }

    }
}
