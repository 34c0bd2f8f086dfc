/// <summary>
/// Three body states with implicit values: Idle 0, Running 1, Jumping 2.
/// </summary>
public enum SpineBeginnerBodyState
{
	Idle,
	Running,
	Jumping
}
