/*
 * Three reply callback shapes: a MsgData list, a JSON string, or a response string.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Net
{
    public delegate void MsgCallBackHandler(List<MsgData> jsonList);
    public delegate void MsgDataTrigger(string json);
    public delegate void MsgCallBackHandlerStr(string strResponse);
}
