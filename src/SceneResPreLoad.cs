/*
 * Preloads the asset bundles a battle needs and reports when those downloads are done. It collects
 * names from the BattleData: actor models, skill sounds found in skill scripts, scene background
 * music, role dialogue and cut-in clips, plus two effect bundles, and requests each one from
 * ResourceDownManager. While the requests run, handlers on ResourceClientEvent record each
 * reported URL in m_mapLoadingResources. Once every recorded URL has finished, the handlers are
 * detached and m_bIsEnd is set. StartUp starts a round, and IsEnd is polled afterwards. Inside
 * PreLoadAllResource, ActorModelResourceAdd must run before AudioSkillResourceAdd, because it
 * fills the skill map that the audio step reads.
 */
using System.Collections.Generic;
using UnityEngine;

using BattleInterface;
using BattleClient;

/// <summary>
/// 场景资源预加载逻辑
/// </summary>
public class SceneResPreLoad : Singleton<SceneResPreLoad>
{
    /// <summary>
    /// Skill expression types whose commands name a resource to preload; ProcessAddSkillType
    /// ignores commands of any type not listed here.
    /// </summary>
    public static SkillExpType[] SKILL_TYPE_ARRAY = { 
        SkillExpType.PlaySound, 
    };

    private bool m_bIsStart = false;
    /// <summary>
    /// Set when every counted download has finished, when none were counted, or when bundles are
    /// off; IsEnd returns it in bundle mode.
    /// </summary>
    private bool m_bIsEnd = false;
    /// <summary>
    /// Recomputed from zero on each CalcDownloadProgress call rather than kept as a running count.
    /// </summary>
    private int m_iDownloadedNum = 0;

    /// <summary>
    /// Download URL mapped to whether it has finished: false when its start is reported, true once
    /// its end is reported.
    /// </summary>
    private Dictionary<string, bool> m_mapLoadingResources = new Dictionary<string, bool>();
    /// <summary>
    /// Resource names found in skill scripts, grouped by expression type with no repeats per type;
    /// rebuilt by ActorModelResourceAdd and read by AudioSkillResourceAdd.
    /// </summary>
    private Dictionary<SkillExpType, List<string>> m_mapSkillExpDatas = new Dictionary<SkillExpType, List<string>>();
    /// <summary>
    /// Distinct model names, each requested once as an Actor resource.
    /// </summary>
    private List<string> m_listActorModelNames = new List<string>();

    public SceneResPreLoad()
    {
    }

    /// <summary>
    /// Resets the end flag and the URL map for a new round, so counts from an earlier preload do
    /// not carry over into this one.
    /// </summary>
    public void StartUp(BattleData battleData)
    {
        m_bIsStart = true;
        m_bIsEnd = false;

        m_mapLoadingResources.Clear();
        if (ResourceLoadConfig.IsUseBundle())
        {
            // Handlers are attached before any request goes out, so every download started by the
            // preload is counted.
            Singleton<ResourceClientEvent>.me.DownloadCountInc += OnDownloadCountInc;
            Singleton<ResourceClientEvent>.me.DownloadCountDec += OnDownloadCountDec;
            PreLoadAllResource(battleData);
            // If nothing was reported as downloading, for example because every file was cached,
            // the preload is finished immediately.
            if (m_mapLoadingResources.Count <= 0)
            {
                Singleton<ResourceClientEvent>.me.DownloadCountInc -= OnDownloadCountInc;
                Singleton<ResourceClientEvent>.me.DownloadCountDec -= OnDownloadCountDec;
                m_bIsEnd = true;
            }
        }
        else
        {
            // Without bundles nothing is downloaded here, so the round ends at once.
            m_bIsEnd = true;
        }
    }

    public bool IsEnd()
    {
        // With bundles off this is true even if StartUp was never called.
        if (ResourceLoadConfig.IsUseBundle() == false)
        {
            return true;
        }
        return m_bIsEnd;
    }

    /// <summary>
    /// Keyed by URL, so a repeated start for the same file is counted only once.
    /// </summary>
    private void OnDownloadCountInc(string strURL)
    {
        if (!m_mapLoadingResources.ContainsKey(strURL))
        {
            // The new entry starts as false, so the finished count stays below the total until
            // this URL also reports its end.
            m_mapLoadingResources.Add(strURL, false);
        }
        CalcDownloadProgress();
    }

    private void OnDownloadCountDec(string strURL)
    {
        // A finish for a URL that was never started here is ignored.
        if (m_mapLoadingResources.ContainsKey(strURL))
        {
            // The entry is marked done rather than removed, so the total in CalcDownloadProgress
            // still includes it.
            m_mapLoadingResources[strURL] = true;
            CalcDownloadProgress();
        }
    }

    /// <summary>
    /// Counts finished entries against all entries. For example, with three URLs of which two are
    /// done, 2 &lt; 3 and nothing happens; when the third reports, 3 &gt;= 3 ends the round. The
    /// !m_bIsEnd check keeps the handlers from being detached twice.
    /// </summary>
    private void CalcDownloadProgress()
    {
        m_iDownloadedNum = 0;
        foreach (KeyValuePair<string, bool> pair in m_mapLoadingResources)
        {
            if (pair.Value)
            {
                m_iDownloadedNum++;
            }
        }
        //全部下载完成
        if (m_iDownloadedNum >= m_mapLoadingResources.Count && !m_bIsEnd)
        {
            // Detaching here means downloads started later by other code no longer change this
            // round's state.
            Singleton<ResourceClientEvent>.me.DownloadCountInc -= OnDownloadCountInc;
            Singleton<ResourceClientEvent>.me.DownloadCountDec -= OnDownloadCountDec;
            m_bIsEnd = true;
        }
    }

    /// <summary>
    /// Gathers every resource name first and only then issues the requests; models are requested
    /// before audio, and the two effect bundles last.
    /// </summary>
    private void PreLoadAllResource(BattleData battleData)
    {
        List<string> listAudioResources = new List<string>();

        //场景音乐
        string strSceneName = string.Empty;
        if (string.IsNullOrEmpty(battleData.battleSceneForOnlyOneWave))
        {
            // Without a single-wave scene, the first wave's scene is used; this throws if
            // monsterDatas is empty.
            strSceneName = battleData.monsterDatas[0].sceneName;
        }
        else
        {
            strSceneName = battleData.battleSceneForOnlyOneWave;
        }

        Debuger.LogWarning("PreLoadAllResource:strSceneName(" + strSceneName + ")");
        // The scene row is looked up by its SceneName column; if no row matches, no background
        // music is added.
        SceneConfigData sceneConfigData = Singleton<Table<SceneConfigData>>.me.GetByKey<string>("SceneName", strSceneName);
        if (sceneConfigData != null)
        {
            // Background music is loaded from under "battle/".
            listAudioResources.Add("battle/" + sceneConfigData.BgMusic);
        }

        //模型资源及部分音频资源
        ActorModelResourceAdd(battleData);

        AudioSkillResourceAdd(ref listAudioResources);
        AudioDuiBaiResourceAdd(battleData, ref listAudioResources);
        AudioCutinResourceAdd(battleData, ref listAudioResources);

        //加载所有资源
        Debuger.Log("m_listActorModelNames(" + m_listActorModelNames.Count + ")");
        // Each request goes to ResourceDownManager; only downloads reported through
        // DownloadCountInc while the handlers are attached count toward the end.
        for (int i = 0; i < m_listActorModelNames.Count; ++i)
        {
            Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Actor, m_listActorModelNames[i]);
        }

        Debuger.Log("listAudioResources(" + listAudioResources.Count + ")");
        for (int i = 0; i < listAudioResources.Count; ++i)
        {
            Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Audio, listAudioResources[i]);
        }

        //特效
        Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Effects, "effects");

        // The "effects" and "effectbuffs" bundles are requested for every battle, whatever it
        // contains.
        Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Effects, "effectbuffs");

    }

    /// <summary>
    /// Skips a name already in the list, so the summoned role, expedition models and the fixed
    /// model add no duplicates.
    /// </summary>
    private void AddActorModelNames(string strModel)
    {
        if (!m_listActorModelNames.Contains(strModel))
        {
            m_listActorModelNames.Add(strModel);
        }
    }

    /// <summary>
    /// Null entries are skipped; the others are scanned one after another, so all arrays add into
    /// the same map.
    /// </summary>
    private void GetSkillTypeFromRoleArray(RoleData[] aRoleDatas, ref Dictionary<SkillExpType, List<string>> mapSkillExpDatas)
    {
        for (int i = 0; i < aRoleDatas.Length; ++i)
        {
            RoleData dataRole = aRoleDatas[i];
            if (dataRole == null)
            {
                continue;
            }
            // Entries are written into the m_mapSkillExpDatas field, not into the map passed in as
            // a parameter.
            GetSkillTypeFromRoleData(dataRole, ref m_mapSkillExpDatas);
        }
    }

    private void GetSkillTypeFromRoleData(RoleData dataRole, ref Dictionary<SkillExpType, List<string>> mapSkillExpDatas)
    {
        string[] aSkillScript = dataRole.SkillScript;
        // Reading index 0 throws if a role has an empty SkillScript array.
        Debuger.Log("PreLoadRoleResource:aSkillScript(" + aSkillScript[0] + ")");
        for (int i = 0; i < aSkillScript.Length; ++i)
        {
            GetSkillTypeFromRoleScript(aSkillScript[i], ref mapSkillExpDatas);
        }
    }

    /// <summary>
    /// Turns every line of each skill group into comma-separated words. For example, "PlaySound, a,
    /// hit01 // note" loses its comment, is split and trimmed to ["PlaySound", "a", "hit01"], and
    /// is passed on because it has at least three words.
    /// </summary>
    private void GetSkillTypeFromRoleScript(string strSkillScript, ref Dictionary<SkillExpType, List<string>> mapSkillExpDatas)
    {
        Dictionary<SkillExpGroupUseage, string> mapSkillGroup = Singleton<ExpGroupSetMgr>.me.GetSkillGroupContentList(strSkillScript);
        foreach (KeyValuePair<SkillExpGroupUseage, string> pair in mapSkillGroup)
        {
            // Lines ending in "\r\n" keep a trailing '\r' after this split; the Trim below removes
            // it.
            string[] aSkillCommands = pair.Value.Split('\n');
            foreach (string strCommand in aSkillCommands)
            {
                int iCommentIndex = strCommand.IndexOf("//");
                // Anything after "//" is dropped, and a line shorter than two characters left over
                // is skipped.
                string strRealCommand = (iCommentIndex == -1 ? strCommand : strCommand.Substring(0, iCommentIndex));
                if (strRealCommand.Length < 2)
                {
                    continue;
                }
                string[] words = strRealCommand.Split(',');
                for (int iWord = 0; iWord < words.Length; iWord++)
                {
                    words[iWord] = words[iWord].Trim(new char[] { ' ', '\r', '\n', '\t' });
                }
                //参数少于3个的表达式不含资源名，无需处理
                if (words.Length >= 3)
                {
                    // Enum.Parse throws if the first word is not a SkillExpType name.
                    SkillExpType skillType = (SkillExpType)(System.Enum.Parse(typeof(SkillExpType), words[0]));
                    ProcessAddSkillType(skillType, words, ref mapSkillExpDatas);
                }
            }
        }
    }

    /// <summary>
    /// Records the resource name of a command whose type is in SKILL_TYPE_ARRAY, once per type; the
    /// caller guarantees at least three words, so index 2 is in range.
    /// </summary>
    private void ProcessAddSkillType(SkillExpType eTypeSkill, string[] words, ref Dictionary<SkillExpType, List<string>> mapSkillExpDatas)
    {
        for (int i = 0; i < SKILL_TYPE_ARRAY.Length; ++i)
        {
            SkillExpType skillType = SKILL_TYPE_ARRAY[i];
            //和需要的技能枚举类型匹配。读取资源名称
            if (eTypeSkill == skillType)
            {
                // PlaySound carries its resource name in the third field, for example "PlaySound,
                // x, hit01" gives "hit01"; any other type would use the second.
                int resourceIndex = 1;
                if (skillType == SkillExpType.PlaySound)
                {
                    resourceIndex = 2;
                }

                string strResourceName = words[resourceIndex];

                List<string> listSkillResList = null;
                // The list for a type is created the first time that type yields a resource name.
                if (!mapSkillExpDatas.TryGetValue(skillType, out listSkillResList))
                {
                    listSkillResList = new List<string>();
                    mapSkillExpDatas.Add(skillType, listSkillResList);
                }
                if (!listSkillResList.Contains(strResourceName))
                {
                    listSkillResList.Add(strResourceName);
                }
            }
        }
    }

    /// <summary>
    /// Adds every model name of every non-null role, skipping names the list already holds.
    /// </summary>
    private void GetModelNameFromRoleArray(RoleData[] aRoleDatas, ref List<string> listActorModelNames)
    {
        for (int i = 0; i < aRoleDatas.Length; ++i)
        {
            RoleData dataRole = aRoleDatas[i];
            if (dataRole == null)
            {
                continue;
            }
            for (int j = 0; j < dataRole.Model.Length; ++j)
            {
                string strModelName = dataRole.Model[j];
                if (!listActorModelNames.Contains(strModelName))
                {
                    listActorModelNames.Add(strModelName);
                }
            }
        }
    }

    /// <summary>
    /// Builds a distinct list of model names for cards of Type 2 in the card table, each name
    /// resolved by GetCardModelName from the card id and its first ModelName.
    /// </summary>
    private List<string> GetGodAnimalModels()
    {
        List<string> listGodAnimal = new List<string>();
        foreach (CardTableData card in Singleton<Table<CardTableData>>.me.datas)
        {
            if (card == null)
            {
                continue;
            }
            //表示为魂兽
            if (card.Type == 2 && !listGodAnimal.Contains(Singleton<Client.Data.UiCardData>.me.GetCardModelName(card.Id, card.ModelName[0])))
            {
                listGodAnimal.Add(Singleton<Client.Data.UiCardData>.me.GetCardModelName(card.Id, card.ModelName[0]));
            }
        }
        return listGodAnimal;
    }

    //卡牌模型资源
    private void ActorModelResourceAdd(BattleData battleData)
    {
        // Rebuilds both shared collections from scratch. Skill data and model names come from own
        // roles, opposite roles and the cards of every monster wave, in that order.
        foreach (KeyValuePair<SkillExpType, List<string>> pair in m_mapSkillExpDatas)
        {
            // Each list is cleared before the map is emptied, so lists still held elsewhere are
            // emptied too.
            pair.Value.Clear();
        }
        m_mapSkillExpDatas.Clear();
        GetSkillTypeFromRoleArray(battleData.roles, ref m_mapSkillExpDatas);
        GetSkillTypeFromRoleArray(battleData.oppositeRoles, ref m_mapSkillExpDatas);
        for (int i = 0; i < battleData.monsterDatas.Count; ++i)
        {
            BattleMosnterRoundData monsterData = battleData.monsterDatas[i];
            GetSkillTypeFromRoleArray(monsterData.mosnterCardsData, ref m_mapSkillExpDatas);
        }

        // Cleared so only this battle's models are requested.
        m_listActorModelNames.Clear();
        GetModelNameFromRoleArray(battleData.roles, ref m_listActorModelNames);
        GetModelNameFromRoleArray(battleData.oppositeRoles, ref m_listActorModelNames);
        for (int i = 0; i < battleData.monsterDatas.Count; ++i)
        {
            BattleMosnterRoundData monsterData = battleData.monsterDatas[i];
            GetModelNameFromRoleArray(monsterData.mosnterCardsData, ref m_listActorModelNames);
        }

        //召唤角色模型资源
        RoleData dataCallRole = battleData.callRole;
        if (dataCallRole != null && dataCallRole.Model != null)
        {
            // Only the first model of the summoned role is preloaded.
            AddActorModelNames(dataCallRole.Model[0]);
        }

        //远征需要拉取所有魂兽资源
        if (battleData.battleType == BattleType.BattleType_Exped)
        {
            // In expedition battles every Type 2 card model from the table is preloaded, not only
            // those taking part in the battle.
            List<string> listGodAnimalModels = GetGodAnimalModels();
            for (int i = 0; i < listGodAnimalModels.Count; ++i)
            {
                AddActorModelNames(listGodAnimalModels[i]);
            }
        }

        // This model is always added to the preload list, whatever the battle contains.
        AddActorModelNames("g001_xiaoyang");
    }

    //技能音效资源
    private void AudioSkillResourceAdd(ref List<string> listAudioResources)
    {
        // Only PlaySound names become audio paths, for example "hit01" gives "skill/hit01"; the
        // Contains check drops a path already queued by another source.
        string strResourceHeadPath = "skill/";
        foreach (KeyValuePair<SkillExpType, List<string>> pair in m_mapSkillExpDatas)
        {
            for (int i = 0; i < pair.Value.Count; ++i)
            {
                //技能音效类型
                if (pair.Key == SkillExpType.PlaySound)
                {
                    string strResource = strResourceHeadPath + pair.Value[i];
                    if (!listAudioResources.Contains(strResource))
                    {
                        listAudioResources.Add(strResource);
                    }
                }
            }
        }
    }
    //对白音效资源
    private void AudioDuiBaiResourceAdd(BattleData battleData, ref List<string> listAudioResources)
    {
        // Fake battles get no dialogue audio.
        if (battleData.battleType == BattleType.BattleType_FakeBattle)
        {//召唤师抽卡跳过
            return;
        }
        string strResourceHeadPath = "duibai/choukaduibai/";
        // Only the player's own roles are scanned here; opposite roles and monsters get no
        // dialogue clips.
        for (int i = 0; i < battleData.roles.Length; i++)
        {
            RoleData dataCard = battleData.roles[i];
            //暂时只有卡牌时才预加载  不考虑召唤兽
            if (dataCard != null && dataCard.Type == (int)BattleCardType.BattleCardType_Role)
            {
                // Dialogue audio name is "duibai/choukaduibai/<card id>_0".
                string strResource = strResourceHeadPath + dataCard.Id.ToString() + "_0";
                if (!listAudioResources.Contains(strResource))
                {
                    listAudioResources.Add(strResource);
                }
            }
        }
    }
    //CUTIN音效资源
    private void AudioCutinResourceAdd(BattleData battleData, ref List<string> listAudioResources)
    {
        string strResourceHeadPath = "cutin/";
        // Cut-in clips cover own roles, opposite roles and the cards of every monster wave,
        // flattened into one list first.
        List<RoleData> listCardDatas = new List<RoleData>();
        RoleArrayDatasAdd(battleData.roles, ref listCardDatas);
        RoleArrayDatasAdd(battleData.oppositeRoles, ref listCardDatas);
        for (int i = 0; i < battleData.monsterDatas.Count; ++i)
        {
            BattleMosnterRoundData monsterData = battleData.monsterDatas[i];
            RoleArrayDatasAdd(monsterData.mosnterCardsData, ref listCardDatas);
        }
        for (int i = 0; i < listCardDatas.Count; ++i)
        {
            RoleData dataCard = listCardDatas[i];
            //暂时只有卡牌时才预加载  不考虑召唤兽
            if (dataCard != null && dataCard.Type == (int)BattleCardType.BattleCardType_Role)
            {
                // The cut-in name comes from the table row of the role's Skill2; with no such row,
                // that role adds nothing.
                SkillTableData skillData = Singleton<Table<SkillTableData>>.me.GetById(dataCard.Skill2);
                // A CutInMic one character long or shorter is treated as absent; otherwise three
                // clips are loaded, for example "cutin/abc_1" to "cutin/abc_3".
                if (skillData != null && skillData.CutInMic.Length > 1)
                {
                    for (int j = 1; j <= 3; ++j)
                    {
                        string strResource = strResourceHeadPath + skillData.CutInMic + "_" + j.ToString();
                        if (!listAudioResources.Contains(strResource))
                        {
                            listAudioResources.Add(strResource);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Appends the non-null roles in order without removing duplicates; repeated paths are dropped
    /// later by the Contains checks on the audio list.
    /// </summary>
    private void RoleArrayDatasAdd(RoleData[] aRoleDatas, ref List<RoleData> listCardDatas)
    {
        for (int i = 0; i < aRoleDatas.Length; ++i)
        {
            RoleData dataRole = aRoleDatas[i];
            if (dataRole == null)
            {
                continue;
            }
            listCardDatas.Add(dataRole);
        }
    }
}
