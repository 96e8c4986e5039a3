namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The stages of the loading sequence (LoadLogic), in their order; a finished stage comes back
    /// to the loading screen as the first element of the dto's uiCallbackParam.
    /// </summary>
    public enum LoadProgress
    {
        HAND_SHAKE,
        LOADED_ROOT,
        LOGIN,
        UPD_RES_ING,
        LOADED_UPD_RES,
        LOAD_ACHIEVE,
        LOAD_USER,
        LOAD_BAG,
        LOAD_LVL
    }
}
