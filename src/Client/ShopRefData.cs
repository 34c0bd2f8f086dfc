/*
 * Singleton holding one public UIButton reference; its Init method has an empty body.
 */
using UI;
using UnityEngine;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;

namespace Client
{
    namespace Data
    {
        public class ShopRefData : Singleton<ShopRefData>
        {
            public UIButton sureBtn;
            public void Init()
            {
                
            }
        }
    }
   
}
