namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// The first element of a SMART_EVENT's parameters: what happened on the socket.
    /// </summary>
    public enum SmartEvent
    {
        EVENT_CONNECT_SUCCESS,
        EVENT_CONNECT_FAIL,
        EVENT_LOGIN_SUCCESS,
        EVENT_LOGIN_FAIL,
        EVENT_JOIN_ROOM,
        EVENT_EXIT_ROOM,
    }
}
