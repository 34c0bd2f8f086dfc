using System;

/// <summary>
/// One row of the activity table ("Event"): the activity's type, name, picture and order in the
/// activity list, the condition and hour offsets that open it, and its reward round, as
/// MEventData, UiNewActivityData and the activity screens read it.
/// </summary>
[Serializable]
public class EventData  //活动表
{
    public EventData()
    {
    }

    public int Id { get; set; }
    public int Type { get; set; }
    public string Name { get; set; }
    public string Desc { get; set; }
    public int ImageId { get; set; }
    public string ActivityTextureId { get; set; }
    public int Label { get; set; }
    public int DisplayOrder { get; set; }
    public int Condition { get; set; }
    public int[] StartTime { get; set; }
    public int[] EndTime { get; set; }
    public int RewardParam { get; set; }
}
