/*
 * Two sources for a gem selection, the main-panel inlay and the gem panel.
 */
using UnityEngine;

namespace Client.Data
{
    public enum GemSelectFrom
    {
        MainPanelSelect,//主界面的魔石镶嵌
        ExchangePanelSelect,//魔石界面
    }
}
