/*
 * Adds no members to Table<SceneConfigData>; TableManager.Init registers that row type as
 * "SceneConfig".
 */
using UnityEngine;

public class SceneCofingTable : Table<SceneConfigData>
{
}
