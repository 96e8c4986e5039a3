namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The actions that move the tasks' progress (TaskMgr.UpdateTaskProgress); a task of
    /// xml/lan/&lt;lang&gt;/cfg_task names its action by this number.
    /// </summary>
    public enum ETaskActionType
    {
        E_FEED_MEAL = 1,
        E_FEED_WATER = 2,
        E_TOUCH_PET = 3,
        E_BATH_WIPE_SOAP = 4,
        E_BATH_WASH = 5,
        E_BATH_BRUSHING = 6,
        E_CLEAN_TO_MAX = 7,
        E_PLAY_BALL = 8,
        E_CATCH_BALLS = 9,
        E_CATCH_FRISBEE = 10,
        E_FIND_FURNITURE = 11,
        E_MARKET_OPEN_MARKET = 12,
    }
}
