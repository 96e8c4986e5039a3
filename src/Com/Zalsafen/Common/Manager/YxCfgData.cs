/*
 * A plain holder with no logic. YxCfgMgr writes the fields named by cfg.xml elements, while the
 * fields from systemLanguage down are not set by that reader.
 */
namespace Com.Zalsafen.Common.Manager
{
    using UnityEngine;

    /// <summary>
    /// The client's settings: those of xml/lan/&lt;lang&gt;/cfg.xml and the ones Global fills in.
    /// </summary>
    public class YxCfgData
    {
        public string httpServer;
        public string loginServer;
        public string payServer;
        public string downServer;
        public string findPwdServer;
        public string aboutURL;
        public string faqURL;
        public string marketURL;
        public string marketURLIPhone;

        public string strVer;
        /// <summary>
        /// intVer, intBoneSub and gameId come from CommonUtils.ParseInt, so they are 0 when their
        /// element is missing or not a whole number.
        /// </summary>
        public int intVer;
        public int intBoneSub;

        public string strPlatCode;
        public string strPlatCodeIPhone;
        public int gameId;
        public string productId;
        public string productIdIPhone;
        public string cashTag;
        public string cashTagIPhone;

        public string language;
        public string nativeSaveFolder;

        public SystemLanguage systemLanguage;
        public string globalGameObjectName;
        public string globalNativeCallbackName;
        public Transform global;
    }
}
