using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Pet AI: holds the entries of xml/nai/cfg_nai.
    /// </summary>
    public class NAIMgr
    {
        private static NAIMgr _i;

        public static NAIMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new NAIMgr();
                }
                return _i;
            }
        }

        private XmlNodeList naiNodes;

        /// <summary>
        /// The text of xml/nai/cfg_nai; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                naiNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
