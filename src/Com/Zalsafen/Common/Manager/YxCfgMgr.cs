/*
 * Fills the one shared YxCfgData from the text of a cfg.xml document, passed in by setting the
 * write-only xml property. Each child element is matched by its exact name to one field and its
 * trimmed text is stored there, parsed as an int for the three number settings. The data object is
 * changed in place and never replaced, so settings must be read after the xml is set.
 */
namespace Com.Zalsafen.Common.Manager
{
    using Com.Zalsafen.Common.Factory;
    using Com.Zalsafen.Common.Tool;
    using System.Xml;

    /// <summary>
    /// Reads cfg.xml: one element a setting, named after it, e.g. &lt;httpServer&gt;...&lt;/httpServer&gt;.
    /// </summary>
    public class YxCfgMgr
    {
        private static YxCfgMgr _i;

        /// <summary>
        /// One object for the whole run; each xml set overwrites only the settings it names and
        /// keeps the rest.
        /// </summary>
        public YxCfgData yxCfgData = new YxCfgData();

        private YxCfgMgr()
        {
        }

        public static YxCfgMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new YxCfgMgr();
                }
                return _i;
            }
        }

        public string xml
        {
            set
            {
                // Null or empty text leaves every setting as it was.
                if (CommonUtils.IsEmpty(value))
                {
                    return;
                }
                foreach (XmlNode node in XMLFactory.Elements(XMLFactory.GetChildNodes(value)))
                {
                    // The text is trimmed, so "<httpServer> a </httpServer>" stores "a" without
                    // the spaces or line breaks around it.
                    string val = node.InnerText.Trim();
                    // Names match case-sensitively, so "HttpServer" falls to the default case.
                    // When an element appears twice, the later one wins.
                    switch (node.Name)
                    {
                        case "httpServer":
                            yxCfgData.httpServer = val;
                            break;
                        case "loginServer":
                            yxCfgData.loginServer = val;
                            break;
                        case "payServer":
                            yxCfgData.payServer = val;
                            break;
                        case "downServer":
                            yxCfgData.downServer = val;
                            break;
                        case "findPwdServer":
                            yxCfgData.findPwdServer = val;
                            break;
                        case "aboutURL":
                            yxCfgData.aboutURL = val;
                            break;
                        case "faqURL":
                            yxCfgData.faqURL = val;
                            break;
                        case "marketURL":
                            yxCfgData.marketURL = val;
                            break;
                        case "marketURLIPhone":
                            yxCfgData.marketURLIPhone = val;
                            break;
                        case "strVer":
                            yxCfgData.strVer = val;
                            break;
                        case "intVer":
                            // "abc" or an empty element gives 0 here rather than an error.
                            yxCfgData.intVer = CommonUtils.ParseInt(val);
                            break;
                        case "intBoneSub":
                            yxCfgData.intBoneSub = CommonUtils.ParseInt(val);
                            break;
                        case "strPlatCode":
                            yxCfgData.strPlatCode = val;
                            break;
                        case "strPlatCodeIPhone":
                            yxCfgData.strPlatCodeIPhone = val;
                            break;
                        case "gameId":
                            yxCfgData.gameId = CommonUtils.ParseInt(val);
                            break;
                        case "productId":
                            yxCfgData.productId = val;
                            break;
                        case "productIdIPhone":
                            yxCfgData.productIdIPhone = val;
                            break;
                        case "cashTag":
                            yxCfgData.cashTag = val;
                            break;
                        case "cashTagIPhone":
                            yxCfgData.cashTagIPhone = val;
                            break;
                        case "language":
                            yxCfgData.language = val;
                            break;
                        case "nativeSaveFolder":
                            yxCfgData.nativeSaveFolder = val;
                            break;
                        default:
                            // An unknown element is only logged, and the loop goes on with the
                            // next one.
                            DebugTool.LogWarning("[YxCfgMgr.xml] unknown setting : ", node.Name);
                            break;
                    }
                }
            }
        }
    }
}
