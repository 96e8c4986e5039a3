using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Pet AI states: holds the entries of xml/nai/cfg_naistate.
    /// </summary>
    public class NAIStateMgr
    {
        private static NAIStateMgr _i;

        public static NAIStateMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new NAIStateMgr();
                }
                return _i;
            }
        }

        private XmlNodeList stateNodes;

        /// <summary>
        /// The text of xml/nai/cfg_naistate; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                stateNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
