/*
 * Four messages, a break and a reborn pair each with a PV variant.
 */
using UnityEngine;

namespace Client.Data
{
    public enum RelifeMsgType
    {
        GemBreakPv,
        GemBreak,
        GemRebornPV,
        GemReborn,
    }
}
