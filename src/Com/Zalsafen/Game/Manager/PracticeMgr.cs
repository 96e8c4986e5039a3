using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Practice settings: holds the entries of xml/lan/&lt;lang&gt;/cfg_practice.
    /// </summary>
    public class PracticeMgr
    {
        private static PracticeMgr _i;

        public static PracticeMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new PracticeMgr();
                }
                return _i;
            }
        }

        private XmlNodeList practiceNodes;

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_practice; its entries are kept as parsed.
        /// </summary>
        public string Xml
        {
            set
            {
                practiceNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
