/*
 * A singleton whose string list stays null until Init creates it empty.
 */
using UnityEngine;
using DataMgr;
using Net;
using Net.Data;
using System.Collections.Generic;

namespace Client.Data
{
    public class UiTipsData:Singleton<UiTipsData>
    {
        public List<string> mStrList;
        public UiTipsData()
        {



        }

        public void Init()
        {
            mStrList = new List<string>();
        }
    }

}
