namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// The game's languages; the lower-case name is the folder under xml/lan/. NULL means not
    /// chosen yet.
    /// </summary>
    public enum Lang
    {
        NULL,
        ZH_CN,
        ZH_TW,
        JA_JP,
        KO_KR,
        EN_US,
        ES_ES,
        DE_DE,
    }
}
