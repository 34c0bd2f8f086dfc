/*
 * Adds no members to Table<InstanceChapterData>; TableManager.Init registers that row type as
 * "Chapter".
 */
using UnityEngine;

public class InstanceChapterTable : Table<InstanceChapterData>
{
}
