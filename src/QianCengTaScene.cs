/*
 * Builds and swaps the 3D models for the tower scene: one enemy anchor and six hero anchors, each
 * holding at most one loaded model. LoadModels chooses what each anchor should show, ResourceModel
 * clears the anchor and asks ActorResMgr for a prefab, and CreateModelOjbect places the instance
 * when the load completes. The enemy instance and its LoopAnimation are kept so PlayDieAnima can
 * play the death clip and remove the model 1.5 seconds later. The scene registers itself with
 * UiQianCengTaPanel in Awake and unregisters in OnDisable, which is how the panel reaches these
 * methods.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UI;
using Client.Data;

public class QianCengTaScene : MonoBehaviour
{
    private UiQianCengTaPanel QCTPanel;
    public Transform enemy;
    /// <summary>
    /// One anchor per hero slot; LoadModels and ClearRoles index it 0 to 5, so all six entries must
    /// be assigned.
    /// </summary>
    public Transform[] myHero = new Transform[6];
    public Animation[] mAnimas = new Animation[3];
    private GameObject enemyObj;
    /// <summary>
    /// Set only when a real enemy model (id other than -1 and -2) finishes loading; PlayDieAnima
    /// disables it so the idle loop cannot override the death clip.
    /// </summary>
    private LoopAnimation enemyLoopAnima;
    private string baoxiang = string.Empty;

    void Awake()
    {
        Debuger.Log("千层塔初始化");
        QCTPanel = PanelManage.me.GetPanel<UiQianCengTaPanel>(PanelID.QianCengTaPanel);
        // Gives the panel a back reference to this scene; OnDisable removes it again.
        QCTPanel.SetSceneCS(this);


        // Resets the per-slot record of displayed card ids before any load, because LoadModels
        // skips slots whose recorded id already matches.
        DataMgr.DataManager.getQCTdata().ResetCardIDS();

        if (!DataMgr.DataManager.getQCTdata().IsFromActivity)
        {
            DataMgr.DataManager.getQCTdata().UpdatePanelState(false);
            Debuger.Log("更新界面状态");
        }

    }

    void OnDisable()
    {
        if (QCTPanel != null)
        {
            QCTPanel.ResetSceneCS();
        }
    }
    void resAniamState()
    {

    }
    public void DesEnemy()
    {
        if (enemy.childCount != 0)
        {
            // Only the first child is removed, because ResourceModel keeps at most one model under
            // each anchor.
            GameObject.DestroyImmediate(enemy.GetChild(0).gameObject);
        }
    }

    public void LoadModels(int[] _myHero,int _enemyid)
    {
        // The enemy is always reloaded, even when the id is unchanged; ResourceModel destroys the
        // old model first.
        ResourceModel(enemy, _enemyid, false);
        DataMgr.DataManager.getQCTdata().enemyId = _enemyid;

        if (_myHero == null)
        {
            return;
        }
        // Expects at least six entries in _myHero, one per anchor. A slot value of 0 shows the
        // placeholder when m_gridTempArr marks that slot, and nothing otherwise.
        for (int i = 0; i < 6; i++)
        {
            if (_myHero[i] == 0)
            {
                if (DataMgr.DataManager.getQCTdata().m_gridTempArr[i] != 0)
                {
                    ResourceModel(myHero[i], -1, true);
                }
                else
                {
                    if (myHero[i].childCount != 0)
                    {
                        GameObject.DestroyImmediate(myHero[i].GetChild(0).gameObject);
                    }
                }
            }
            else
            {
                Debuger.Log("当前显示模型：" + DataMgr.DataManager.getQCTdata().cardids[i] + "需要加载模型id" + _myHero[i]);
                // Skips reloading when the slot already shows this card, e.g. cardids[2] == 1005
                // and _myHero[2] == 1005 leaves the existing model in place.
                if (DataMgr.DataManager.getQCTdata().cardids[i] == _myHero[i])
                {
                    Debuger.Log("当前模型相同不需加载");
                }
                else
                {
                    ResourceModel(myHero[i], _myHero[i], true);
                }
            }
           
            // Records the requested id even when it is 0, so the next call compares against what
            // was asked for.
            DataMgr.DataManager.getQCTdata().cardids[i] = _myHero[i];
        }
    }

    private void ResourceModel(Transform pos, int cardid, bool isMyHero)
    {
        // Clearing first keeps one model per anchor; a new prefab arriving later is parented to an
        // empty anchor.
        if (pos.childCount != 0)
        {
            GameObject.DestroyImmediate(pos.GetChild(0).gameObject);
        }
        if (cardid == 0 && isMyHero)//未选中显示等待图标
        {
            return;
        }

        CardTableData table = null;
        // -1 marks the placeholder and has no table row. For one of the player's heroes, a missing
        // row stops the load, so an unknown id shows nothing.
        if (cardid != -1)                   //默认牌时候
        {
            table = Table<CardTableData>.me.GetById(cardid);
            if (table == null && isMyHero)
            {
                return;
            }
        }


        string path;
        // Picks the prefab: the placeholder model for hero -1 or enemy -2, the chest model for
        // enemy 0, and otherwise the card's table model name.
        if ((cardid == -1 && isMyHero) || (cardid == -2 && !isMyHero))//一键上阵英雄牌以及敌方未刷新普通怪
        {
            path = "g001_mubei";
        }
        else if (!isMyHero && cardid == 0)//敌方宝箱
        {
            path = "g001_baoxiang02";
        }
        else//普通
        {
            string temppath = UiCardData.me.GetCardModelName(table.Id, table.ModelName[0]);
            if (isMyHero)
            {
                // For the player's own hero, the owned card's model name replaces the table
                // default when CardList knows that card.
                Client.Data.Card card = CardList.me.GetSingleCard(cardid);
                if (card!=null)
                {
                    temppath = CardList.me.GetSingleCard(cardid).GetModelName();
                }
            }
           
            path = temppath;
        }
        Debuger.Log("模型正在加载：");
        ModelObjectInfo objinfo = new ModelObjectInfo();
        objinfo.vecPos = Vector3.one;
        objinfo.vecScale = Vector3.one;
        objinfo.fAngle = 0f;
        objinfo.tranParent = pos;
        // The id and side travel with the request so the callback can tell placeholders, chests
        // and the enemy apart.
        objinfo.iID = cardid;
        objinfo.bIsMyHero = isMyHero;


        ActorModelInfo modelinfo = new ActorModelInfo();
        modelinfo.objectInfo = objinfo;
        modelinfo.callBack = CreateModelOjbect;


        // The load completes through CreateModelOjbect, so the model may appear after this method
        // returns.
        ActorResMgr.me.LoadActorModel(path, modelinfo);
    }


    void CreateModelOjbect(GameObject objPreb, ModelObjectInfo objectInfo)
    {
        GameObject obj = Instantiate(objPreb);
        obj.transform.parent = objectInfo.tranParent;
        // Resets the local transform after parenting so the model sits exactly on the anchor.
        obj.transform.ResetLocal();

        // Only real card models get an idle LoopAnimation; the placeholder ids -1 and -2 get a
        // fixed Y rotation of -100 degrees instead.
        if (objectInfo.iID != -1 && objectInfo.iID != -2)
        {
            LoopAnimation loopanima = obj.AddComponent<LoopAnimation>();
            loopanima.m_state = "idle";
            if (!objectInfo.bIsMyHero)
            {
                enemyLoopAnima = loopanima;
            }
        }
        else
        {
            obj.transform.localRotation = Quaternion.Euler(new Vector3(0, -100, 0));
        }

        // The enemy chest (id 0) is not stored, so PlayDieAnima only applies to an enemy loaded
        // with a nonzero id.
        if (!objectInfo.bIsMyHero&&objectInfo.iID!=0)
        {
            enemyObj = obj;
        }
    }

    public void PlayAnimation()
    {
        // Plays the named clip on every Animation in mAnimas; each entry must be assigned.
        for (int i = 0; i < mAnimas.Length; i++)
        {
            mAnimas[i].Play("guochang");
        }
    }

    public void PlayDidAnimation()
    {
        for (int i = 0; i < mAnimas.Length; i++)
        {
            mAnimas[i].Play("idle");
        }
    }

    Action backdo;

    /// <summary>
    /// Requires an enemy that has finished loading with a real id, since enemyObj and
    /// enemyLoopAnima are used directly. The callback runs after the model is destroyed.
    /// </summary>
    public void PlayDieAnima(Action _backDo)
    {
        Debuger.Log("播放敌方死亡动画"+enemyObj.name);
        backdo =_backDo;
        Animation m_CurrentAnim = enemyObj.GetComponent<Animation>();
        enemyLoopAnima.enabled = false;
        AnimationClip clip = m_CurrentAnim.GetClip("death");
        // WrapMode.Once lets the death clip stop on its own instead of looping.
        m_CurrentAnim["death"].wrapMode = WrapMode.Once;
        m_CurrentAnim.Play("death");

        // Stopping by name before starting means a repeated call restarts the 1.5 second wait
        // rather than running two timers; the later callback replaces the earlier one.
        StopCoroutine("BackDo");
        StartCoroutine("BackDo");
    }

    IEnumerator BackDo()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(enemyObj);
        enemyObj = null;
        if (backdo!=null)
        {
            backdo();
        }
    }

    public void ClearRoles()
    {                 
        Debuger.Log("ClearRoles:");
        DesEnemy();
        // Children are collected before destroying, because DestroyImmediate removes them at once
        // and would shift child indices inside the loop.
        List<GameObject> objs = new List<GameObject>();
        for (int i = 0; i < myHero.Length; i++)
        {
            Transform obj = myHero[i];
            if (obj.childCount>0)
            {
                for (int j = 0; j < obj.childCount;j++)
                {
                    objs.Add(obj.GetChild(j).gameObject);
                }
            }
        }

        for (int i = 0; i < objs.Count;i++)
        {
            DestroyImmediate(objs[i]);
        }      
        objs.Clear();
    }
}
