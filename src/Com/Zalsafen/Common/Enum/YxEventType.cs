namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// The client's events. Where the code dispatches one name and listens for another, the two
    /// names are the same event (VER_UPDATE and UPDATEVER, SMART_EVENT and SMARTEVENT, ...).
    /// </summary>
    public enum YxEventType
    {
        HANDSHAKE,
        HAND_SHAKE = HANDSHAKE,
        HANDSHAKE_NET,
        HAND_SHAKE_NATIVE = HANDSHAKE_NET,
        HANDSHAKE_SUCC,
        UPDATEVER,
        VER_UPDATE = UPDATEVER,
        UPDATEVERMUST,
        VER_UPDATE_MUST = UPDATEVERMUST,
        STOPSERVER,
        TIME_WRONG,
        LOGIN_ANOTHER,
        LOGIN_SYNC,
        LOADED_ROOT,
        LOADED_ROOT_ONERES,
        LOAD_UPD_RES,
        PAY_SUCCESS,
        PAY_RESP = PAY_SUCCESS,
        SMARTEVENT,
        SMART_EVENT = SMARTEVENT,
        HTTPRESPONSE,
        PLATLOGINCALLBACK,
        PLAT_LOGIN_OK = PLATLOGINCALLBACK,
        NATIVE_LOGIN_CALLBACK = PLATLOGINCALLBACK,
        SWITCHACCOUNTCALLBACK,
        PLAT_LOGOUT_OK = SWITCHACCOUNTCALLBACK,
        NATIVE_SWITCH_ACCOUNT_CALLBACK = SWITCHACCOUNTCALLBACK,
        WEBMULTCLIENT,
        UPLOADFILE,
        NET_ENABLE,
        COLLAPSE,
        NO_ROOM_INFO,
        OTHER_DEVICE_LOGIN,
        OFFLINE,
    }
}
