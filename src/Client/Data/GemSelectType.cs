/*
 * Two gem selection states, selectable and already inlaid; SelectGem is 0.
 */
using UnityEngine;

namespace Client.Data
{
    public enum GemSelectType
    {
        SelectGem,//可选择的
        HeveGemed,//已镶嵌的
    }
}
