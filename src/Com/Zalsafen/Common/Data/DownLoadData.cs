namespace Com.Zalsafen.Common.Data
{
    /// <summary>
    /// A download: where it is kept (nativeRelativeURL), what it gave (obj), the caller's param.
    /// </summary>
    public class DownLoadData
    {
        public int loadLvl;
        public string nativeRelativeURL;
        public object obj;
        public object param;
    }
}
