using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Pet donation: holds the entries of the blessing, job and fee xml.
    /// </summary>
    public class PetDonateMgr
    {
        private static XmlNodeList blessingStageNodes;
        private static XmlNodeList blessingTypeNodes;
        private static XmlNodeList jobNodes;
        private static XmlNodeList blessingCompoundFeeNodes;
        private static XmlNodeList jobBlessingNodes;

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/donate_blessing_stage; its entries are kept as parsed.
        /// </summary>
        public static string blessingStageXml
        {
            set
            {
                blessingStageNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/donate_blessing_type; its entries are kept as parsed.
        /// </summary>
        public static string blessingTypeXml
        {
            set
            {
                blessingTypeNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/donate_job; its entries are kept as parsed.
        /// </summary>
        public static string jobXml
        {
            set
            {
                jobNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/donate_fee; its entries are kept as parsed.
        /// </summary>
        public static string blessingCompoundFeeXml
        {
            set
            {
                blessingCompoundFeeNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/donate_job_blessing; its entries are kept as parsed.
        /// </summary>
        public static string jobBlessingXml
        {
            set
            {
                jobBlessingNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }
}
