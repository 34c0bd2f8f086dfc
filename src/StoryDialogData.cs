/*
 * Holds a serializable row whose CardId, PosId and ExpressId are strings rather than ints,
 * alongside two group fields, a Method string and the dialog content.
 */
using System;

[Serializable]
public class StoryDialogData //剧情对话表
{
    public StoryDialogData() { }

    public int Id { get; set; }
    public int GroudType { get; set; }
    public int GroudID { get; set; }
    public string Method { get; set; }    //将时间轴与战斗关联
    public string CardId { get; set; }
    public string PosId { get; set; }
    public string ExpressId { get; set; }
    public string DialogContent { get; set; }
}
