namespace SLG
{
    /// <summary>
    /// Events sent through GlobalEventSet (and ObserverEvent, which shares its table). Callers
    /// remove PormoptCloseMsg as 39 and UpdateXiuXingZhiDiEvent as 47 by number.
    /// </summary>
    public enum eEventType
    {
        ChangeScene = 1,
        DIalogCommonFinish = 2,
        MainUpdateRole = 3,
        LoadCsvProgress = 4,
        LoadCsvComplete = 5,
        EquipRefresh = 6,
        GridDragDropStart = 7,
        GridDragDrop = 8,
        GridDragDropFinish = 9,
        KofAdjustFinish = 10,
        SystemLabourMessage = 11,
        PormoptCloseMsg = 39,
        UpdateXiuXingZhiDiEvent = 47,
    }
}
