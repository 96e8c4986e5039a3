using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Speech bubbles: holds the entries of xml/cfg_bubble.
    /// </summary>
    public class BubbleMgr
    {
        private static BubbleMgr _i;

        public static BubbleMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new BubbleMgr();
                }
                return _i;
            }
        }

        private XmlNodeList bubbleNodes;

        /// <summary>
        /// The text of xml/cfg_bubble; its entries are kept as parsed.
        /// </summary>
        public string Xml
        {
            set
            {
                bubbleNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
