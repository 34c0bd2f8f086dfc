using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Settings and small helpers shared by the whole client: which atlas a sprite's icon is in,
/// layers and children of objects, the screen shape, where tables are written.
/// </summary>
public class ParameterDef
{
    /// <summary>Whether the table files (CsvDataBytes) are encrypted. They are not.</summary>
    public static bool s_bCsvIsEncryptData = false;

    /// <summary>Set by the battle debugging tools; a real battle clears it.</summary>
    public static bool s_bIsBattleCheat = false;

    public static ERenderEfficient s_eRenderEfficient = ERenderEfficient.High;

    /// <summary>PanelInit writes 1 under this key once the start titles have played.</summary>
    private const string STR_IS_ALREADY_PLAY = "IsAlreadyPlay";

    /// <summary>Month card (types 1 and 3) and lifetime card (type 6) products.</summary>
    private static readonly int[] MONTH_CARD_PRODUCT_TYPES = { 1, 3, 6 };

    /// <summary>Wider than this (width / height) is a normal screen; 4:3 is not.</summary>
    private const float NORMAL_SCREEN_MIN_RATIO = 1.35f;

    #region atlas

    /// <summary>The shared atlases: the battle debugger's when it runs, else the game's.</summary>
    public static AtlasAllPrefab GetAtlasALlPrefab()
    {
        if (BattleClient.BattleClientDebug.GetInstance() != null)
        {
            return BattleClient.BattleClientDebug.GetInstance().m_atlasALlPrefab;
        }
        return Game.Ins != null ? Game.Ins.m_atlasALlPrefab : null;
    }

    /// <summary>Whether atlas holds the sprite strIcon.</summary>
    public static bool IsItem2Atlas(string strIcon, UIAtlas atlas)
    {
        return atlas != null && !string.IsNullOrEmpty(strIcon) && atlas.GetSprite(strIcon) != null;
    }

    /// <summary>
    /// Shows strIcon on sprite from the first of the atlases (pairs of normal and grey) that holds
    /// it, or from the first when none does.
    /// </summary>
    private static void SetAtlasAndIcon(UISprite sprite, string strIcon, bool isGrey, params UIAtlas[] pairs)
    {
        if (sprite == null)
        {
            return;
        }
        int index = 0;
        for (int i = 0; i < pairs.Length; i += 2)
        {
            if (IsItem2Atlas(strIcon, pairs[i]))
            {
                index = i;
                break;
            }
        }
        UIAtlas atlas = pairs.Length > index ? pairs[index] : null;
        if (isGrey && pairs.Length > index + 1 && pairs[index + 1] != null)
        {
            atlas = pairs[index + 1];
        }
        if (atlas != null)
        {
            sprite.atlas = atlas;
        }
        sprite.spriteName = strIcon;
    }

    public static void SetItemAtlasAndIcon(UISprite sprite, string strIcon, bool isGrey = false)
    {
        AtlasAllPrefab all = GetAtlasALlPrefab();
        if (all == null)
        {
            SetAtlasAndIcon(sprite, strIcon, isGrey);
            return;
        }
        SetAtlasAndIcon(sprite, strIcon, isGrey, all.atlasItems, all.atlasItemsGrey, all.atlasItems2, all.atlasItemsGrey2,
            all.atlasItems3, null, all.atlasItems4, null);
    }

    public static void SetHeadAtlasAndIcon(UISprite sprite, string strIcon, bool isGrey = false)
    {
        AtlasAllPrefab all = GetAtlasALlPrefab();
        if (all == null)
        {
            SetAtlasAndIcon(sprite, strIcon, isGrey);
            return;
        }
        SetAtlasAndIcon(sprite, strIcon, isGrey, all.atlasCardhead, all.atlasCardheadGrey, all.atlasHead2, all.atlasHeadGrey2);
    }

    public static void SetHeadAtlasFromIcon(UISprite sprite, string strIcon, bool isGrey = false)
    {
        SetHeadAtlasAndIcon(sprite, strIcon, isGrey);
    }

    public static void SetSkillAtlasAndIcon(UISprite sprite, string strIcon, bool isGrey = false)
    {
        AtlasAllPrefab all = GetAtlasALlPrefab();
        if (all == null)
        {
            SetAtlasAndIcon(sprite, strIcon, isGrey);
            return;
        }
        SetAtlasAndIcon(sprite, strIcon, isGrey, all.atlasSkill, all.atlasSkillGrey, all.atlasSkill2, all.atlasSkillGrey2);
    }

    public static void SetSkillAtlasFromIcon(UISprite sprite, string strIcon, bool isGrey = false)
    {
        SetSkillAtlasAndIcon(sprite, strIcon, isGrey);
    }

    public static void SetCommonAtlasAndIcon(UISprite sprite, string strIcon, bool isGrey = false)
    {
        AtlasAllPrefab all = GetAtlasALlPrefab();
        if (all == null)
        {
            SetAtlasAndIcon(sprite, strIcon, isGrey);
            return;
        }
        SetAtlasAndIcon(sprite, strIcon, isGrey, all.atlasCommon, all.atlasCommonGrey);
    }

    public static void SetIconAtlasAndIcon(UISprite sprite, string strIcon, bool isGrey = false)
    {
        AtlasAllPrefab all = GetAtlasALlPrefab();
        if (all == null)
        {
            SetAtlasAndIcon(sprite, strIcon, isGrey);
            return;
        }
        SetAtlasAndIcon(sprite, strIcon, isGrey, all.atlasIcon, all.atlasIconGrey, all.atlasIcon2, null);
    }

    public static void SetMineAtlasAndIcon(UISprite sprite, string strIcon, bool isGrey = false)
    {
        AtlasAllPrefab all = GetAtlasALlPrefab();
        SetAtlasAndIcon(sprite, strIcon, isGrey, all != null ? all.atlasMine : null, null);
    }

    public static void SetTalentAtlasAndIcon(UISprite sprite, string strIcon, bool isGrey = false)
    {
        AtlasAllPrefab all = GetAtlasALlPrefab();
        SetAtlasAndIcon(sprite, strIcon, isGrey, all != null ? all.atlasTalent : null, null);
    }

    #endregion

    #region objects

    /// <summary>Puts trans and everything under it in layer.</summary>
    public static void SetChildLayer(Transform trans, int layer)
    {
        if (trans == null)
        {
            return;
        }
        trans.gameObject.layer = layer;
        for (int i = 0; i < trans.childCount; i++)
        {
            SetChildLayer(trans.GetChild(i), layer);
        }
    }

    /// <summary>Destroys every child of obj.</summary>
    public static void RemoveChildrenNodes(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        Transform trans = obj.transform;
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            GameObject child = trans.GetChild(i).gameObject;
            child.transform.parent = null;
            UnityEngine.Object.Destroy(child);
        }
    }

    /// <summary>Puts trans at its parent's origin, unrotated, at scale 1.</summary>
    public static void TransformLocalNormal(Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }

    /// <summary>The child named name of parent, made (at its origin) when there is none.</summary>
    public static Transform GetTransformSingleChild(Transform parent, string name)
    {
        Transform child = parent.Find(name);
        if (child == null)
        {
            child = new GameObject(name).transform;
            child.parent = parent;
            TransformLocalNormal(child);
        }
        return child;
    }

    /// <summary>The helper bone named name under bone (at any depth), else bone itself.</summary>
    public static Transform GetAnchorNewBoneDummy(Transform bone, string name)
    {
        Transform[] children = bone.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i] != bone && children[i].name == name)
            {
                return children[i];
            }
        }
        return bone;
    }

    /// <summary>The object named name in the scene, hidden or not, or null.</summary>
    public static GameObject SceneFindGameObject(string name)
    {
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Transform found = GetAnchorNewBoneDummy(root.transform, name);
            if (found.name == name)
            {
                return found.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Gives the renderers of obj (loaded from an asset bundle) the shaders of this player, found
    /// again by name.
    /// </summary>
    public static void SetGameOjbectMaterialsReset(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            Material[] materials = renderers[i].sharedMaterials;
            for (int j = 0; j < materials.Length; j++)
            {
                if (materials[j] != null && materials[j].shader != null)
                {
                    Shader shader = Shader.Find(materials[j].shader.name);
                    if (shader != null)
                    {
                        materials[j].shader = shader;
                    }
                }
            }
        }
    }

    #endregion

    #region screen, products, titles

    /// <summary>Whether the screen is wide (16:9, 16:10); a 4:3 screen is not.</summary>
    public static bool IsNormalScreen()
    {
        return Screen.height > 0 && (float)Screen.width / (float)Screen.height > NORMAL_SCREEN_MIN_RATIO;
    }

    /// <summary>Whether the product is a month card or the lifetime card (bought once).</summary>
    public static bool IsMonthCardByBuyProduct(ProductData data)
    {
        return data != null && Array.IndexOf(MONTH_CARD_PRODUCT_TYPES, data.ProductType) >= 0;
    }

    /// <summary>Whether the start titles have been played on this device.</summary>
    public static bool IsAlreadyPlayStartTitles()
    {
        return PlayerPrefs.GetInt(STR_IS_ALREADY_PLAY, 0) == 1;
    }

    #endregion

    #region files

    /// <summary>Makes the folder path names (or the folder of the file it names).</summary>
    public static void CreateDirectory(string path)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
    }

    /// <summary>
    /// Writes a table's data to filename. Encrypted tables (s_bCsvIsEncryptData) are not written:
    /// this client holds no table cipher.
    /// </summary>
    public static void CreateEncryptFile(MemoryStream ms, string filename)
    {
        if (s_bCsvIsEncryptData)
        {
            throw new NotSupportedException("Table encryption is not available: " + filename);
        }
        File.WriteAllBytes(filename, ms.ToArray());
    }

    /// <summary>
    /// Encrypted table data cannot be read: this client holds no table cipher (tables ship
    /// unencrypted, s_bCsvIsEncryptData is false).
    /// </summary>
    public static byte[] DecryptionDataBytes(byte[] data)
    {
        throw new NotSupportedException("Encrypted table data is not supported.");
    }

    #endregion

    /// <summary>
    /// Reports an error found by the client, with its stack (may be empty): to the log, and to
    /// the game's ExceptionReportCtrl, which uploads it.
    /// </summary>
    public static void ReportError(string message, string stackTrace)
    {
        Debug.LogError(message + (string.IsNullOrEmpty(stackTrace) ? string.Empty : "\n" + stackTrace));
        if (Game.Ins != null && Game.Ins.exceptionReport != null)
        {
            Game.Ins.exceptionReport.Report(message, stackTrace);
        }
    }
}
