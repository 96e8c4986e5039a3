using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Mini games and mini stories: holds the entries of their xml files.
    /// </summary>
    public class MiniGameMgr
    {
        private static XmlNodeList gameNodes;
        private static XmlNodeList travelGameNodes;
        private static XmlNodeList storyNodes;
        private static XmlNodeList processNodes;
        private static XmlNodeList optionNodes;
        private static XmlNodeList consumeNodes;

        /// <summary>
        /// The text of xml/miniGames; its entries are kept as parsed.
        /// </summary>
        public static string xml
        {
            set
            {
                gameNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/travelMiniGames; its entries are kept as parsed.
        /// </summary>
        public static string travelXml
        {
            set
            {
                travelGameNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/miniStory; its entries are kept as parsed.
        /// </summary>
        public static string storyXml
        {
            set
            {
                storyNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/miniStoryProcess; its entries are kept as parsed.
        /// </summary>
        public static string processXml
        {
            set
            {
                processNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/miniStoryOption; its entries are kept as parsed.
        /// </summary>
        public static string optionXml
        {
            set
            {
                optionNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/miniStoryConsume; its entries are kept as parsed.
        /// </summary>
        public static string consumeXml
        {
            set
            {
                consumeNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
