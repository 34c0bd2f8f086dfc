using UnityEngine;
using UnityEngine.UI;

//! 关卡对话
public class StoryDialogTable : Table<StoryDialogData>
{
}
