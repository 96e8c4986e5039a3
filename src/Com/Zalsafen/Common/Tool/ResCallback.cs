namespace Com.Zalsafen.Common.Tool
{
    /// <summary>
    /// Called with a resource loaded by UnityTools.GetRes: its path, its name, the resource (null
    /// when it is not there) and the caller's param.
    /// </summary>
    public delegate void ResCallback(string path, string name, object obj, object param);
}
