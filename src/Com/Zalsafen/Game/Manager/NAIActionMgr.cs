using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Pet AI actions: holds the entries of xml/nai/cfg_naiaction and cfg_naiaction_cross.
    /// </summary>
    public class NAIActionMgr
    {
        private static NAIActionMgr _i;

        public static NAIActionMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new NAIActionMgr();
                }
                return _i;
            }
        }

        private XmlNodeList actionNodes;
        private XmlNodeList crossNodes;

        /// <summary>
        /// The text of xml/nai/cfg_naiaction; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                actionNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/nai/cfg_naiaction_cross; its entries are kept as parsed.
        /// </summary>
        public string crossXML
        {
            set
            {
                crossNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
