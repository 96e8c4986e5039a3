using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Pet AI behaviours: holds the entries of xml/nai/cfg_naibehavior.
    /// </summary>
    public class NAIBehaviorMgr
    {
        private static NAIBehaviorMgr _i;

        public static NAIBehaviorMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new NAIBehaviorMgr();
                }
                return _i;
            }
        }

        private XmlNodeList behaviorNodes;

        /// <summary>
        /// The text of xml/nai/cfg_naibehavior; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                behaviorNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
