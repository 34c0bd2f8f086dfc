/*
 * Builds the role models shown on the main scene from the player's lineup, and toggles the scene's
 * fixed objects. UpdateRole destroys the models it made earlier, then asks the actor resource
 * manager to load one model per valid lineup slot. CreateModelOjbect receives each loaded prefab,
 * instantiates it under its slot and records it in CreatGameObj, so the next UpdateRole can
 * destroy it. Awake must run before UpdateRole, because Awake creates that list.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;
using Client.Data;

/// <summary>
/// 主界面场景
/// </summary>
public class MainRoleScene : MonoBehaviour
{
    public GameObject[] aSceneObjects;
    private List<GameObject> CreatGameObj;
    void Awake()
    {
        CreatGameObj = new List<GameObject>();
    }

    /// <summary>
    /// 更新角色
    /// </summary>
    public void UpdateRole()
    {
        PanelTools.DestroyGameObject(CreatGameObj);
        CreatGameObj.Clear();
        Resources.UnloadUnusedAssets();

        // Counts only the roles actually placed, so models fill children role0, role1 and so on
        // without gaps. For example, lineup slots [0, 12, 0, 7] put card 12 under role0 and card 7
        // under role1.
        var roleSum = 0;
        for (int i = 0; i < 6; i++)
        {
            int cardID = Singleton<UserData>.me.player.Embattle.Heros[i];
            // A slot is skipped when it is empty (0), when the card is not in the player's
            // collection, or when CardList returns null for it.
            if (cardID != 0 && Singleton<UserData>.me.player.Cards.ContainsKey(cardID))
            {
                Card card = Singleton<CardList>.me.GetSingleCard(cardID);
                if (null != card)
                {
                    var modelName = card.GetModelName();
                    LoadModel(modelName, transform.FindChild("role" + roleSum),card.data.Id);
                    roleSum++;
                }
            }
        }
    }

    private void LoadModel(string modelName,Transform trans,int id)
    {
        ModelObjectInfo modelObjectInfo = new ModelObjectInfo();
        modelObjectInfo.vecPos = Vector3.zero;
        modelObjectInfo.vecScale = Vector3.one;
        modelObjectInfo.fAngle = 0;
        modelObjectInfo.strModelName = modelName;
        modelObjectInfo.iID = id;
        modelObjectInfo.tranParent = trans;
        ActorModelInfo actorModelInfo = new ActorModelInfo();
        actorModelInfo.objectInfo = modelObjectInfo;
        actorModelInfo.callBack = CreateModelOjbect;
        Singleton<ActorResMgr>.me.LoadActorModel(modelName, actorModelInfo);
    }
    private void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        GameObject objObject = GameObject.Instantiate(objPreb) as GameObject;
        CreatGameObj.Add(objObject);
        if (!objObject.activeSelf)
        {
            objObject.SetActive(true);
        }
        objObject.name = objectInfo.strModelName;
        objObject.transform.parent = objectInfo.tranParent;
        objObject.transform.localScale = Vector3.one;
        objObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        objObject.transform.localRotation = Quaternion.identity;

        // The added MainRoleData gets the card ID. The box collider, 0.5 by 2 by 0.5 and centred
        // 0.5 above the pivot, is what MainRoleData's click and touch raycasts hit.
        objObject.AddComponent<GotoPlay>();

        var mainroledata = objObject.AddComponent<MainRoleData>();
        var roleCollider = objObject.AddComponent<BoxCollider>();
        roleCollider.center = new Vector3(0, 0.5f, 0);
        roleCollider.size = new Vector3(0.5f, 2f, 0.5f);
        mainroledata.Id = objectInfo.iID;
    }

    /// <summary>
    /// 设置场景中对象的显示状态
    /// </summary>
    /// <param name="bShow">显示关闭</param>
    public void SetMainSceneShow(bool bShow)
    {
        if (null!=aSceneObjects)
        {
            for (int i = 0; i < aSceneObjects.Length; i++)
            {
                if (aSceneObjects[i] != null)
                {
                    aSceneObjects[i].SetActive(bShow);
                }
            }
        }
        else
        {
            Debuger.LogWarning("SetMainSceneShow: Warning aSceneObjects is Null!");
        }
    }
}
