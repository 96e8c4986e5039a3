/// <summary>
/// Called when the resource version has come (RequestHandShake.EventGetResVer).
/// </summary>
public delegate void CallBackGetResVersion();
