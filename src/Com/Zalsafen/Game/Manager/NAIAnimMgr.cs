using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Pet AI animations: holds the entries of xml/nai/cfg_naianimation.
    /// </summary>
    public class NAIAnimMgr
    {
        private static NAIAnimMgr _i;

        public static NAIAnimMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new NAIAnimMgr();
                }
                return _i;
            }
        }

        private XmlNodeList animNodes;

        /// <summary>
        /// The text of xml/nai/cfg_naianimation; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                animNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
