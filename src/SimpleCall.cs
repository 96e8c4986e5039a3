/// <summary>
/// A callback with the caller's param (WaitToDestroy, the park facilities' AIs when they end).
/// </summary>
public delegate void SimpleCall(object param);
