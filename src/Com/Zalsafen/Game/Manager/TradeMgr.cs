using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The trade market: holds the fee entries of xml/marketFee.
    /// </summary>
    public class TradeMgr
    {
        private static XmlNodeList feeNodes;

        private static List<TradeFeeData> feeDatas = new List<TradeFeeData>();

        /// <summary>
        /// The text of xml/marketFee; its entries are kept as parsed, in their order: id, time (the
        /// hours a listing stays up), fee_type (ResourceTypeEnums) and fee.
        /// </summary>
        public static string xml
        {
            set
            {
                feeNodes = XMLFactory.GetChildNodes(value);
                feeDatas = new List<TradeFeeData>();
                foreach (XmlNode node in XMLFactory.Elements(feeNodes))
                {
                    TradeFeeData data = new TradeFeeData();
                    data.id = int.Parse(node.Attributes["id"].Value);
                    data.time = int.Parse(node.Attributes["time"].Value);
                    data.feeType = int.Parse(node.Attributes["fee_type"].Value);
                    data.feeCount = int.Parse(node.Attributes["fee"].Value);
                    feeDatas.Add(data);
                }
            }
        }

        /// <summary>
        /// The fee entry at that index of xml/marketFee.
        /// </summary>
        public static TradeFeeData GetFeeData(int idx)
        {
            return feeDatas[idx];
        }

        /// <summary>
        /// The index of the last fee entry.
        /// </summary>
        public static int FeeDataMaxIdx
        {
            get
            {
                return feeDatas.Count - 1;
            }
        }
    }
}
