using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Park fireworks: holds the entries of the firework and firework view xml.
    /// </summary>
    public class FireworksMgr
    {
        private static XmlNodeList fireworkNodes;
        private static XmlNodeList fireworkEffectNodes;

        /// <summary>
        /// The text of xml/park_firework_cfg; its entries are kept as parsed.
        /// </summary>
        public static string fireworkXml
        {
            set
            {
                fireworkNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/park_firework_view_cfg; its entries are kept as parsed.
        /// </summary>
        public static string fireworkEffectXml
        {
            set
            {
                fireworkEffectNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
