using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Races: holds the entries of xml/race and xml/race_award.
    /// </summary>
    public class RaceMgr
    {
        private static XmlNodeList raceNodes;
        private static XmlNodeList awardNodes;

        /// <summary>
        /// The text of xml/race; its entries are kept as parsed.
        /// </summary>
        public static string Xml
        {
            set
            {
                raceNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/race_award; its entries are kept as parsed.
        /// </summary>
        public static string xmlAward
        {
            set
            {
                awardNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
