/// <summary>
/// 小花招: one trick entry in a host battle's start info (the trickInfos list beside HostBuffInfo in
/// JsonStructs). No code reads an entry's fields, so it holds none.
/// </summary>
public class HosttrickInfo
{
}
