namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// How a downloaded resource is kept (DownLoadData.loadLvl): BUNDLE, an asset bundle.
    /// </summary>
    public enum BundleLoadLvl
    {
        BUNDLE
    }
}
