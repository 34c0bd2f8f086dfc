/*
 * Panel that sets its depth on Awake and, on UpdateUi, moves itself to a fixed spot, sets its clip
 * offset and destroys every item that AddItem created. AddItem instantiates ItemPrefab under
 * GridParent and tracks it in BagItemArr for that cleanup.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;

namespace UI
{
    public class EquipTransform : UiCommon
    {
        public GameObject ItemPrefab;

        // list 父节点
        public GameObject GridParent;

        private List<GameObject> BagItemArr;
        
        private void Awake()
        {
            BagItemArr=new List<GameObject>();
            InitDepth();
        }

        public void InitDepth()
        {
            Singleton<GameUIManager>.me.SetUIPanelDepth(gameObject);
        }

        public override void UpdateUi()
        {
            gameObject.transform.localPosition=new Vector3(-75,363,0);
            GetComponent<UIPanel>().clipOffset=new Vector2(0,-14);

            ClearListItems();
        }

        private void AddItem(int index,Equip item)
        {
            GameObject bagItemGo =(GameObject) Instantiate(ItemPrefab);
            BagItemArr.Add(bagItemGo);
            bagItemGo.transform.parent = GridParent.transform;
            bagItemGo.transform.localScale = Vector3.one;
            // Items stack downward 200 units per index; for example, index 3 sits at y = -600.
            bagItemGo.transform.localPosition=new Vector3(0,-(index*200),0);
            bagItemGo.transform.rotation=Quaternion.identity;
            bagItemGo.name = "bagItem" + index;
        }

        private void ClearListItems()
        {
            for (int i = 0; i < BagItemArr.Count; ++i)
            {
                GameObject currentGo = BagItemArr[i];
                Destroy(currentGo);
            }
            BagItemArr.Clear();
        }
        
    }
}
