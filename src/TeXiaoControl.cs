/*
 * While enabled, hides every direct child of Root named "OpenSystemEffectActivity(Clone)" on each
 * frame. On disable, sets each object in texiaoList active or inactive to match the entry at the
 * same index in texiaoState.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeXiaoControl :MonoBehaviour
{
    public List<bool> texiaoState;
    public GameObject Root;
    public List<GameObject> texiaoList;
    bool isShow = false;

    void OnEnable()
    {
        isShow = true;

    }
    void Update()
    {
        if(isShow)
        {
            for(int i = 0;i < Root.transform.childCount;i++)
            {
                //如果名字等于
                if(Root.transform.GetChild(i).name == "OpenSystemEffectActivity(Clone)")
                {
                    Root.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }
    void OnDisable()
    {
        isShow = false;

        // texiaoState must have at least as many entries as texiaoList, since both are read with
        // the same index.
        for(int i = 0;i < texiaoList.Count;i++)
        {
            texiaoList[i].gameObject.SetActive(texiaoState[i]);

        }
    }
}
