namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// The client's events. PAY_RESP, the name the pay action dispatches, is the same event as
    /// PAY_SUCCESS, the name its listeners use.
    /// </summary>
    public enum YxEventType
    {
        HANDSHAKE,
        HANDSHAKE_NET,
        HANDSHAKE_SUCC,
        UPDATEVER,
        UPDATEVERMUST,
        STOPSERVER,
        TIME_WRONG,
        LOGIN_ANOTHER,
        LOGIN_SYNC,
        LOADED_ROOT,
        LOADED_ROOT_ONERES,
        LOAD_UPD_RES,
        PAY_SUCCESS,
        PAY_RESP = PAY_SUCCESS,
        SMART_EVENT,
        HTTPRESPONSE,
        NATIVE_LOGIN_CALLBACK,
        NATIVE_SWITCH_ACCOUNT_CALLBACK,
        WEBMULTCLIENT,
        UPLOADFILE,
        NET_ENABLE,
        COLLAPSE,
        NO_ROOM_INFO,
        OTHER_DEVICE_LOGIN,
        OFFLINE,
    }
}
