/// <summary>
/// Message box button flags; 0x1 and 0x10 use distinct bits.
/// </summary>
public enum  MESSBOX_FLAG
{
    MB_CANCEL = 0x00000001,
    MB_CONFIRM = 0x00000010,
}
