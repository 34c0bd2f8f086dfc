/// <summary>
/// Five story opera kinds take implicit values 0 to 4 in declared order.
/// </summary>
public enum StoryOperaType
{
	BanchStartNormal,
	BanchOverNormal,
	BanchStartFakeOne,
	BanchOverFakeOne,
	BanchStartFakeTwo
}
