using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Interactions: holds the entries of xml/cfg_inter.
    /// </summary>
    public class InterMgr
    {
        private static InterMgr _i;

        public static InterMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new InterMgr();
                }
                return _i;
            }
        }

        private XmlNodeList interNodes;

        /// <summary>
        /// The names of the intimacy levels between two players, by level (0 up); a friend who
        /// harvests a placed item at level 3 or more gets a share by level (BagConst.EXTEND_MONEY).
        /// </summary>
        public static string[] DifferentInterLevelName
        {
            get { return Com.Zalsafen.Game.Tool.LocalLang.INTER_LEVEL_NAMES.Split('_'); }
        }

        /// <summary>
        /// The highest intimacy level between the player and the user visited, sent when the
        /// player harvests that user's placed item; the client is told no intimacy between players,
        /// so it is -1 (none), which the request leaves out.
        /// </summary>
        public int GetMaxInterLevelBetweenVisit()
        {
            return -1;
        }

        /// <summary>
        /// The text of xml/cfg_inter; its entries are kept as parsed.
        /// </summary>
        public string Xml
        {
            set
            {
                interNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
