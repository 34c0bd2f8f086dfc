/*
 * Passes messages to handlers kept in a fixed array with one slot per MessageType value below
 * MessageCount. RegistMessageHandler overwrites whatever handler is in a slot. TransponderMessage
 * calls every registered handler with the same arguments, whatever type each was registered under.
 * Ins looks the component up by scene path on every access and returns null when that object or
 * component is missing.
 */
using UnityEngine;

public class MessageTransponder : MonoBehaviour
{
    public enum MessageType
    {
        MessageNone,
        Message_UiBattle_BigSkill_Click,
        MessageCount,
    }

    public delegate void OnMessage(params object[] vars);


    OnMessage[] hands = new OnMessage[(int)MessageType.MessageCount];

    public static MessageTransponder Ins
    {
        get
        {
            GameObject temp = GameObject.Find("Game/MessageTransponder");
            if (null != temp)
            {
                MessageTransponder mt = temp.GetComponent<MessageTransponder>();
                if (null != mt)
                {
                    return mt;
                }
            }
            return null;
        }
    }


    public void RegistMessageHandler(MessageType mt, OnMessage handler)
    {
        hands[(int)mt] = handler;
    }

    public void TransponderMessage(params object[] vars)
    {
        for (int i = 0; i < hands.Length; ++i)
        {
            if (hands[i] != null)
            {
                hands[i](vars);
            }
        }
    }
}
